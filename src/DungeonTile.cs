using UnityEngine;

/// <summary>
/// A tile of a floor. A tap on a covered, playable, accessible and unblocked tile uncovers it; a
/// tap on an uncovered one goes to what it holds, or opens the exit or the treasure.
/// </summary>
public class DungeonTile : MonoBehaviour
{
    public bool CanSpawnStuff = true;
    public bool isExit;
    public bool isTreasure;

    public DungeonLayoutTile LayoutTile { get; set; }
    public DungeonLayout Layout { get; set; }
    public bool Covered { get; private set; }
    public bool Accesible { get; set; }
    public bool Blocked { get; set; }

    private bool blockSource;
    public bool BlockSource
    {
        get { return blockSource; }
        set
        {
            if (blockSource != value)
            {
                blockSource = value;
                Layout.TileBlockSourceChanged();
            }
        }
    }

    private UncoverableStuff spawnOnUncover;
    /// <summary>
    /// The stuff is parented on the tile and covered until the tile is uncovered.
    /// </summary>
    public UncoverableStuff SpawnOnUncover
    {
        get { return spawnOnUncover; }
        set
        {
            spawnOnUncover = value;
            if (spawnOnUncover != null)
            {
                spawnOnUncover.Tile = this;
                spawnOnUncover.transform.parent = transform;
                spawnOnUncover.transform.localPosition = Vector3.zero;
                spawnOnUncover.Cover();
            }
        }
    }

    public void Init(int dungeonNumber, int floor)
    {
        Covered = true;
        Accesible = false;
        Blocked = false;
        blockSource = false;
        spawnOnUncover = null;
    }

    void OnEnable()
    {
        EasyTouch.On_SimpleTap += HandleOn_SimpleTap;
    }

    void OnDisable()
    {
        EasyTouch.On_SimpleTap -= HandleOn_SimpleTap;
    }

    void HandleOn_SimpleTap(Gesture gesture)
    {
        if (gesture.pickedObject == gameObject)
        {
            Tapped();
        }
    }

    private void Tapped()
    {
        if (Covered)
        {
            if (LayoutTile.playable && Accesible && !Blocked)
            {
                Uncover();
            }
        }
        else if (SpawnOnUncover != null)
        {
            SpawnOnUncover.Tapped();
        }
        else if (isExit)
        {
            DungeonManager.Instance.ExitTapped();
        }
        else if (isTreasure)
        {
            DungeonManager.Instance.TreasureTapped();
        }
    }

    public void Uncover()
    {
        Covered = false;
        if (SpawnOnUncover != null)
        {
            SpawnOnUncover.GotUncovered();
        }
        Layout.TileUncovered();
    }
}
