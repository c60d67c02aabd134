/*
 * An asset listing layout prefabs, handing out one at random per request.
 */
using UnityEngine;

[CreateAssetMenu]
public class DungeonLayouts : ScriptableObject
{
	public DungeonLayout[] layoutPrefabs;

	public DungeonLayout GetNextLayoutPrefab()
	{
		return layoutPrefabs[Random.Range(0, layoutPrefabs.Length)];
	}
}
