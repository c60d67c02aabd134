/*
 * Drives a dungeon run by floor number: Start sets floor 1 and builds it, and each exit tap made
 * with the key tears down the current layout and builds the next. The hero's key flag is cleared
 * for every new floor, so the exit and the treasure both need a key found on the current floor.
 * Both ways out send the analytics data before loading the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs one dungeon: builds its floors one after another, opens the exit with the key, and on the
/// last floor the treasure, which completes the dungeon.
/// </summary>
public class DungeonManager : MonoBehaviour
{
    private static DungeonManager instance = null;
    public static DungeonManager Instance
    {
        get
        {
            // Only looks up a scene object and never creates one, so it is null outside a dungeon
            // scene.
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType(typeof(DungeonManager)) as DungeonManager;
            }
            return instance;
        }
    }

    public DungeonFloorController DungeonFloorController;
    public DungeonHero Hero;
    public LootManager LootManager;
    public EnemyManager EnemyManager;
    public FightController FightController;
    public DungeonSpecialsManager SpecialsManager;
    public EffectManager EffectManager;
    public DungeonGUIManager Gui;
    public DungeonAnalytics dungeonAnalytics;
    public DungeonBuilder builder;

    public int MAX_DUNGEON_FLOOR = 10;

    public int Floor { get; private set; }

    private DungeonLayout layout;

    void Start()
    {
        if (!Player.Instance.AdsRemoved)
        {
            ChartBoostImmortal.Instance.ShowAd();
        }

        Floor = 1;
        BuildFloor();
    }

    private void BuildFloor()
    {
        // The last argument is true only on floor MAX_DUNGEON_FLOOR, which is 10 by default.
        layout = builder.BuildDungeonFloor(Player.Instance.CurrentDungeonNumber, Floor, Floor == MAX_DUNGEON_FLOOR);
        DungeonFloorController.Layout = layout;
        // StartingTile is read right after building, so the builder must have called
        // SetStartingTile on this layout.
        layout.StartingTile.Uncover();
        Gui.floorCountText.text = "Floor " + Floor;
        Hero.HasKey = false;
    }

    /// <summary>
    /// Without the key the find-key popup opens; with it the next floor is built.
    /// </summary>
    public void ExitTapped()
    {
        if (!Hero.HasKey)
        {
            Gui.ShowFindKeyPopup();
            return;
        }

        builder.DeconstructDungeon(layout);
        Floor++;
        BuildFloor();
    }

    public void TreasureTapped()
    {
        if (!Hero.HasKey)
        {
            Gui.ShowFindKeyPopup();
            return;
        }

        Gui.ShowDungeonTreasureHunt(DungeonCompleted);
    }

    private void DungeonCompleted()
    {
        int dungeon = Player.Instance.CurrentDungeonNumber;
        // Unlocks the next dungeon without ever lowering progress: with MaxDungeon 7, beating
        // dungeon 3 keeps 7, while beating dungeon 7 makes it 8.
        Player.Instance.MaxDungeon = Mathf.Max(Player.Instance.MaxDungeon, dungeon + 1);

        var stats = BrivaVia.Lantelin.Stats;
        // The checks add up, so beating dungeon 30 sets the 5, 15 and 30 flags at once.
        if (dungeon >= 5) stats.Dungeon5Beaten.SetTrue();
        if (dungeon >= 15) stats.Dungeon15Beaten.SetTrue();
        if (dungeon >= 30) stats.Dungeon30Beaten.SetTrue();
        if (dungeon >= 50) stats.Dungeon50Beaten.SetTrue();
        if (dungeon >= 100) stats.Dungeon100Beaten.SetTrue();
        if (dungeon >= 150) stats.Dungeon150Beaten.SetTrue();

        dungeonAnalytics.SendAnalyticsData();
        SceneManager.LoadScene("MainMenu");
    }

    public void LeaveDungeon()
    {
        dungeonAnalytics.SendAnalyticsData();
        SceneManager.LoadScene("MainMenu");
    }
}
