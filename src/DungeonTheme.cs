/*
 * Holds one prefab array per tile kind and returns a uniformly random element of it for each
 * request.
 */
using UnityEngine;

/// <summary>
/// The tile prefabs of one look of the dungeon; each kind is picked at random.
/// </summary>
public class DungeonTheme : MonoBehaviour
{
    public DungeonTile[] startingTilePrefabs;
    public DungeonTile[] exitTilePrefabs;
    public DungeonTile[] treasureTilePrefabs;
    public DungeonTile[] playableTilePrefabs;
    public DungeonTile[] nonPlayableTilePrefabs;

    public DungeonTile GetNextStartingTilePrefab() { return PickOne(startingTilePrefabs); }
    public DungeonTile GetNextExitTilePrefab() { return PickOne(exitTilePrefabs); }
    public DungeonTile GetNextTreasureTilePrefab() { return PickOne(treasureTilePrefabs); }
    public DungeonTile GetNextPlayableTilePrefab() { return PickOne(playableTilePrefabs); }
    public DungeonTile GetNextNonPlayableTilePrefab() { return PickOne(nonPlayableTilePrefabs); }

    private static DungeonTile PickOne(DungeonTile[] prefabs)
    {
        // The int overload of Random.Range excludes the maximum, so every element can be picked;
        // an empty array makes Range(0, 0) return 0, and the indexing then throws.
        return prefabs[Random.Range(0, prefabs.Length)];
    }
}
