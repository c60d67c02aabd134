using UnityEngine;

/// <summary>
/// What a tile holds: loot, an enemy or a special. It tells its other scripts by message when it
/// is placed on a floor, covered, uncovered, tapped and disposed.
/// </summary>
public class UncoverableStuff : MonoBehaviour
{
    public DungeonTile Tile { get; set; }
    public int DungeonNumber { get; private set; }

    public void SetDungeonFloor(int dungeonNumber, int floor)
    {
        DungeonNumber = dungeonNumber;
        SendMessage("SM_DungeonFloorSet", SendMessageOptions.DontRequireReceiver);
    }

    public void Cover()
    {
        SendMessage("SM_Cover", SendMessageOptions.DontRequireReceiver);
    }

    public void GotUncovered()
    {
        SendMessage("SM_GotUncovered", SendMessageOptions.DontRequireReceiver);
    }

    public void Tapped()
    {
        SendMessage("SM_StuffTapped", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Frees its tile, then its scripts return it to its pool.
    /// </summary>
    public void Dispose()
    {
        if (Tile != null && Tile.SpawnOnUncover == this)
        {
            Tile.SpawnOnUncover = null;
        }
        Tile = null;
        SendMessage("SM_Dispose", SendMessageOptions.DontRequireReceiver);
    }
}
