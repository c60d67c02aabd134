// The start: plays the game as a person would. It loads the main menu, enters dungeon 1 for one
// food, then taps its way through the floors (uncovering reachable tiles, taking loot, fighting,
// taking the key to the exit) until the treasure, or until it gives up, and prints what it did.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using L = BrivaVia.Lantelin;

/// <summary>
/// Plays one whole session from the command line. Main seeds Unity's random generator from the
/// first argument and points saves at a new temp folder. It mutes the console so only Say's lines
/// reach the real output, loads the main menu and taps the first dungeon row. Play then runs one
/// action per loop pass. An action answers the death panel, closes an open panel, waits out a
/// fight, or picks and taps one tile. This goes on until the scene leaves the dungeon, nothing is
/// left to tap, or MaxActions passes have run. The finally block restores the console and deletes
/// the temp folder on every way out of the try.
/// </summary>
public static class Program
{
    /// <summary>
    /// Caps the passes of Play's loop at 5000, so a floor where taps stop changing anything still
    /// ends.
    /// </summary>
    const int MaxActions = 5000;

    public static int Main(string[] args)
    {
        // With no argument the seed is 1. A non-numeric argument makes int.Parse throw here,
        // before the temp folder is chosen.
        int seed = args.Length > 0 ? int.Parse(args[0]) : 1;
        // Pick draws from this generator, so the same seed repeats the same choices among covered
        // tiles.
        UnityEngine.Random.InitState(seed);
        // A fresh GUID-named folder per run means no save file from another run is found there.
        Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "dungeon-game-" + Guid.NewGuid().ToString("N"));
        var log = Console.Out;
        // log keeps the real output. Anything else written through Console is dropped until the
        // finally block swaps it back.
        Console.SetOut(TextWriter.Null);
        try
        {
            // The scene builders must be registered before LoadScene can name them.
            Scenes.Register();
            SceneManager.LoadScene("MainMenu");
            // The scene is given time to run before any of its state is read.
            Engine.Run(1f);
            Say(log, "Main menu (seed " + seed + "): " + Purse());
            PrintQuests(log);

            var selection = Engine.Find("DungeonSelection").GetComponent<DungeonSelectionManager>();
            selection.ShowDungeonSelection();
            // ShowDungeonSelection is called first so the scroller's cells exist to be listed and
            // tapped.
            var rows = Engine.Find("Scroller").GetComponent<EnhancedUI.EnhancedScroller.EnhancedScroller>().cells;
            Say(log, "Dungeon selection: " + string.Join(", ", rows.Select(r => r.GetComponent<SelectDungeonButtonUI>().title.text
                + (r.GetComponent<SelectDungeonButtonUI>().button.interactable ? "" : " (locked)"))));
            Say(log, "Tap: Dungeon 1");
            // rows[0] is the first dungeon. A row whose button is not interactable was listed as
            // locked.
            rows[0].GetComponent<SelectDungeonButtonUI>().Tapped();
            Engine.Run(0.5f);
            // If the tap did not switch to the Dungeon scene, the message takes missing food as
            // the reason.
            if (Engine.ActiveScene != "Dungeon")
            {
                Say(log, "Could not enter: no food");
                return 0;
            }

            int floorReached = Play(log);

            // Gives the scene switch after leaving the dungeon time to finish before the purse is
            // read.
            Engine.Run(1f);
            Say(log, "Back in the " + Engine.ActiveScene + ". Floor reached: " + floorReached + ". " + Purse());
            // The QuestSlot objects exist only in the main menu scene, so quests are printed only
            // there.
            if (Engine.ActiveScene == "MainMenu") PrintQuests(log);
            return 0;
        }
        finally
        {
            Console.SetOut(log);
            if (Directory.Exists(Engine.PersistentDataPath)) Directory.Delete(Engine.PersistentDataPath, true);
        }
    }

    static void Say(TextWriter log, string line) { log.WriteLine(line); }

    static string Purse()
    {
        return "gold " + L.Currency.Gold.Amount + ", gems " + L.Currency.Gems.Amount + ", food " + L.Energy.Food.CurrentAmount + "/" + L.Energy.Food.MaxAmount;
    }

    static void PrintQuests(TextWriter log)
    {
        // Three slots, matching the three questParents built by Scenes.MainMenu. An empty slot has
        // no quest and is skipped.
        for (int i = 0; i < 3; i++)
        {
            var slot = Engine.Find("QuestSlot" + i).transform;
            if (slot.childCount == 0) continue;
            var ui = slot.GetChild(0).GetComponent<QuestUI>();
            // Claimed wins over ready to claim. Otherwise the progress shows as current/max, for
            // example 3/10.
            string state = ui.claimedObject.activeSelf ? "claimed" : ui.claimButton.interactable ? "ready to claim" : ui.progress.valueCurrent + "/" + ui.progress.valueMax;
            Say(log, "  Quest: " + ui.descriptionText.text + " - " + state);
        }
    }

    /// <summary>Plays the dungeon until the game returns to the menu; answers the floor reached.</summary>
    static int Play(TextWriter log)
    {
        // Looked up once. The same manager, GUI and hero are read on every pass.
        var manager = DungeonManager.Instance;
        var gui = manager.Gui;
        var hero = manager.Hero;
        // What stays on its tile once used (the gambler, a drunk fountain) is tapped only once.
        var used = new System.Collections.Generic.HashSet<(DungeonTile, UncoverableStuff)>();
        // floor holds the last floor announced. Starting at 0 means the first real floor is
        // announced as soon as manager.Floor differs.
        int floor = 0, deaths = 0;

        // The loop also stops as soon as the scene is no longer the Dungeon, for example after
        // giving up.
        for (int action = 0; action < MaxActions && Engine.ActiveScene == "Dungeon"; action++)
        {
            if (manager.Floor != floor)
            {
                floor = manager.Floor;
                // Cleared per floor so pairs recorded on the last floor cannot hold back tiles of
                // this one.
                used.Clear();
                Say(log, "Floor " + floor + " (" + gui.floorCountText.text + "), hero HP " + hero.HP + ", damage " + hero.TotalDmg);
            }

            // A death is answered before anything else: first a free revive by ad, then gems if
            // enough, else giving up.
            if (gui.deathPanel.panel.activeSelf)
            {
                deaths++;
                if (gui.deathPanel.reviveByAdButton.activeSelf)
                {
                    gui.deathPanel.ReviveByAdTapped();
                    Say(log, "  The hero died: revived by an ad, HP " + hero.HP);
                }
                else if (L.Currency.Gems.Amount >= int.Parse(gui.deathPanel.revivePriceText.text))
                {
                    gui.deathPanel.ReviveForGemsTapped();
                    Say(log, "  The hero died: revived for " + gui.deathPanel.revivePriceText.text + " gems, HP " + hero.HP);
                }
                else
                {
                    Say(log, "  The hero died again: giving up");
                    gui.deathPanel.GiveUpTapped();
                }
                Engine.Run(0.2f);
                // Each death answer ends the pass so the next one sees the revived or departing
                // state.
                continue;
            }
            // Only one panel is answered per pass; ClosePanels reports whether one was open.
            if (ClosePanels(log, gui)) continue;
            if (manager.FightController.Fighting)
            {
                Engine.Run(0.1f);
                continue;
            }

            // Tiles are re-read every pass because taps change them. In the target chain, the exit
            // or treasure needs the key and must be uncovered, or covered but accessible and not
            // blocked. The loot choice calls used.Add inside the filter, so a pair already tapped
            // fails it; only tiles scanned up to the first match are added. The explore choice
            // excludes exit and treasure tiles. The last choice is the uncovered enemy with the
            // lowest HP.
            var tiles = Tiles(manager.DungeonFloorController.Layout);
            // With the key, straight to the exit; else loot, then explore, then fight the weakest enemy (one holds the key).
            var target = tiles.FirstOrDefault(t => (t.isExit || t.isTreasure) && hero.HasKey && (!t.Covered || t.Accesible && !t.Blocked))
                ?? tiles.FirstOrDefault(t => !t.Covered && t.SpawnOnUncover != null && t.SpawnOnUncover.GetComponent<Enemy>() == null && used.Add((t, t.SpawnOnUncover)))
                ?? Pick(tiles.Where(t => t.Covered && t.LayoutTile.playable && t.Accesible && !t.Blocked && !t.isExit && !t.isTreasure).ToList())
                ?? tiles.Where(t => !t.Covered && t.SpawnOnUncover != null && t.SpawnOnUncover.GetComponent<Enemy>() != null)
                    .OrderBy(t => t.SpawnOnUncover.GetComponent<Enemy>().HP).FirstOrDefault();
            // Null only when all four choices in the chain found nothing.
            if (target == null)
            {
                Say(log, "  Nothing left to tap");
                break;
            }
            Tap(log, target, hero);
        }
        // The last floor announced, or 0 if none was.
        return floor;
    }

    static DungeonTile Pick(System.Collections.Generic.List<DungeonTile> tiles)
    {
        // The int Range excludes its upper bound, so the index is 0 to Count-1. An empty list
        // gives null, which lets the next ?? choice run.
        return tiles.Count == 0 ? null : tiles[UnityEngine.Random.Range(0, tiles.Count)];
    }

    static System.Collections.Generic.List<DungeonTile> Tiles(DungeonLayout layout)
    {
        var tiles = new System.Collections.Generic.List<DungeonTile>();
        // Row by row, so FirstOrDefault in Play prefers earlier rows, then earlier columns.
        for (int row = 0; row < layout.Rows; row++)
            for (int col = 0; col < layout.Columns; col++) tiles.Add(layout.GetTile(row, col).Tile);
        return tiles;
    }

    static string What(UncoverableStuff stuff)
    {
        // Enemies are described with the boss flag, HP and the damage their UI shows. Other stuff
        // uses its object name without the "(Clone)" suffix Unity adds to instantiated copies.
        if (stuff == null) return "nothing";
        var enemy = stuff.GetComponent<Enemy>();
        if (enemy != null) return (enemy.Boss ? "boss " : "") + enemy.Type + " (HP " + enemy.HP + ", damage " + enemy.GetComponent<EnemyUI>().dmgText.text + ")";
        return stuff.name.Replace("(Clone)", "");
    }

    static void Tap(TextWriter log, DungeonTile tile, DungeonHero hero)
    {
        // Covered state and contents are captured before the tap, because the tap changes both and
        // the message depends on what was there before.
        string where = "(" + tile.LayoutTile.Row + "," + tile.LayoutTile.Column + ")";
        bool covered = tile.Covered;
        var stuff = tile.SpawnOnUncover;
        EasyTouch.Tap(tile.gameObject);
        Engine.Run(0.1f);
        while (DungeonManager.Instance != null && DungeonManager.Instance.FightController.Fighting) Engine.Run(0.1f);
        // An uncovered tile with nothing on it is only chosen as the exit or treasure with the
        // key. For an enemy, the same SpawnOnUncover after the tap means it still stands; a
        // different one means it died and left that.
        if (covered)
            Say(log, "  Uncover " + where + ": " + (tile.isExit ? "the exit" : tile.isTreasure ? "the treasure" : What(tile.SpawnOnUncover)));
        else if (stuff == null)
            Say(log, "  Tap the " + (tile.isExit ? "exit" : "treasure") + " with the key");
        else if (stuff.GetComponent<Enemy>() != null)
            Say(log, "  Fight " + where + ": " + (tile.SpawnOnUncover == stuff ? What(stuff) : "killed, left " + What(tile.SpawnOnUncover)) + "; hero HP " + hero.HP);
        else
            Say(log, "  Take " + What(stuff) + " at " + where + ": " + Purse() + ", HP " + hero.HP + (hero.HasKey ? ", has the key" : ""));
    }

    /// <summary>Answers the panel a tap opened, as a person would; true when one was open.</summary>
    static bool ClosePanels(TextWriter log, DungeonGUIManager gui)
    {
        // Panels are checked in a fixed order and only the first open one is handled per call.
        if (gui.treasureHunt.treasureInfo.panel.activeSelf)
        {
            Say(log, "  Treasure: " + gui.treasureHunt.treasureInfo.goldRewardAmount.text + " gold, " + gui.treasureHunt.treasureInfo.gemsRewardAmount.text + " gems");
            gui.treasureHunt.treasureInfo.Hide();
            Engine.Run(0.2f);
            return true;
        }
        if (gui.sweepEnemyReward.panel.activeSelf)
        {
            Say(log, "  Every enemy of the floor killed: " + gui.sweepEnemyReward.goldText.text + " gold, " + gui.sweepEnemyReward.gemsText.text + " gems");
            gui.sweepEnemyReward.Hide();
            return true;
        }
        if (gui.findKeyPanel.activeSelf)
        {
            Say(log, "  The exit wants the key");
            gui.HideFindKey();
            return true;
        }
        if (gui.gamblersWheel.panel.activeSelf)
        {
            gui.gamblersWheel.Spin();
            // The wheel is given 7 time units after Spin before its result texts are read.
            Engine.Run(7f);
            // A non-empty message text is reported instead of the gold amount.
            Say(log, "  Gambler's wheel: " + (gui.gamblersWheel.messageText.text != "" ? gui.gamblersWheel.messageText.text : "won " + gui.gamblersWheel.resultText.text + " gold") + "; " + Purse());
            gui.gamblersWheel.Hide();
            return true;
        }
        if (gui.lottery.panel.activeSelf)
        {
            // The lottery panel is not hidden here. The ticket tap itself is the answer.
            gui.lottery.TicketTapped();
            Say(log, "  Lottery ticket: " + gui.lottery.prizeText.text + " gold");
            return true;
        }
        return false;
    }
}
