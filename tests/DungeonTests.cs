/*
 * Drives the Dungeon scene as a player would and checks floor building, tile reachability, fights,
 * loot, skills, death and floor exits. The constructor loads a fresh dungeon for every test. Most
 * tests then empty the floor with ClearFloor and place chosen loot or enemies with Put and
 * PutEnemy, so outcomes do not depend on the random build. Tap sends a touch and runs one frame,
 * so a tile's immediate reaction shows at once, while delayed hits and effects need Engine.Run to
 * pass game time. Results are read back from the hero, the GUI texts and the counters under L.
 */
using System.Collections.Generic;
using System.Linq;
using ChartboostSDK;
using Google2u;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;
using L = BrivaVia.Lantelin;

public class DungeonTests : GameTest
{
    /// <summary>
    /// Tests that change HeroCfg or the dungeon number call Load again, so the new values apply to
    /// a freshly built dungeon.
    /// </summary>
    public DungeonTests() { Load("Dungeon"); }

    static DungeonManager Manager { get { return DungeonManager.Instance; } }
    static DungeonLayout Layout { get { return Manager.DungeonFloorController.Layout; } }
    static DungeonHero Hero { get { return Manager.Hero; } }
    static DungeonTile Tile(int row, int col) { return Layout.GetTile(row, col).Tile; }

    /// <summary>
    /// Walks the layout row by row; Layout is read on every step, so after a floor change it yields
    /// the new floor's tiles.
    /// </summary>
    static IEnumerable<DungeonTile> Tiles()
    {
        for (int row = 0; row < Layout.Rows; row++)
            for (int col = 0; col < Layout.Columns; col++) yield return Tile(row, col);
    }

    /// <summary>
    /// The frame after the tap lets the game handle it, so the caller can assert on the result
    /// straight away.
    /// </summary>
    static void Tap(DungeonTile tile)
    {
        EasyTouch.Tap(tile.gameObject);
        Engine.Frame();
    }

    /// <summary>Empties every tile, then puts one thing on a tile, as the builder would.</summary>
    static void ClearFloor()
    {
        // Disposes each tile's hidden content but leaves the tiles' own flags, such as isExit and
        // isTreasure, which a later test still finds after calling this.
        foreach (var tile in Tiles().Where(t => t.SpawnOnUncover != null)) tile.SpawnOnUncover.Dispose();
    }

    static T Put<T>(string prefab, int row, int col) where T : Component
    {
        // Looks the prefab up by name among the loot prefabs, then the specials; First throws if
        // no prefab has that name.
        var source = Manager.LootManager.lootPrefabs.Select(w => w.item).Concat(Manager.SpecialsManager.specialsPrefabs.Select(w => w.item)).First(p => p.name == prefab);
        var stuff = PoolManager.Pools["DungeonStuff"].Spawn(source).GetComponent<UncoverableStuff>();
        // Tags the pooled copy with the player's current dungeon and the floor on show, then hides
        // it under the tile.
        stuff.SetDungeonFloor(Player.Instance.CurrentDungeonNumber, Manager.Floor);
        Tile(row, col).SpawnOnUncover = stuff;
        // Null when the prefab has no component of type T.
        return stuff.GetComponent<T>();
    }

    static Enemy PutEnemy(int row, int col, Enemies.rowIds type = Enemies.rowIds.SKELETON_1, int dungeon = 5, bool boss = false)
    {
        // The enemy exists from here on and only its UStuff sits on the tile, so tests can hit or
        // stun it whether or not it is uncovered.
        var enemy = Manager.EnemyManager.SpawnEnemy(type, dungeon, 5, boss);
        Tile(row, col).SpawnOnUncover = enemy.UStuff;
        return enemy;
    }

    /// <summary>
    /// Reads damage from the enemy's on-screen text, so boss and skill effects are checked as
    /// shown; int.Parse throws if the text is not a whole number.
    /// </summary>
    static int EnemyDmg(Enemy enemy) { return int.Parse(enemy.GetComponent<EnemyUI>().dmgText.text); }

    [Fact]
    public void AFloorFillsEveryCellAndHidesTheKeyInOneEnemy()
    {
        // Index i maps to row i / Columns and column i % Columns; with 5 columns, i = 7 is cell
        // (1, 2).
        Assert.All(Enumerable.Range(0, Layout.Rows * Layout.Columns), i => Assert.NotNull(Layout.GetTile(i / Layout.Columns, i % Layout.Columns).Tile));
        var enemies = Tiles().Select(t => t.SpawnOnUncover == null ? null : t.SpawnOnUncover.GetComponent<Enemy>()).Where(e => e != null).ToList();
        Assert.Equal(Layout.floorInfo.enemyCount, enemies.Count);
        // Exactly one enemy holds a DungeonKey to drop on death.
        Assert.Single(enemies, e => e.SpawnOnDeath != null && e.SpawnOnDeath.GetComponent<DungeonKey>() != null);
        // The start cell (0, 0) is open and its right and lower neighbours are reachable, but (0,
        // 2), two steps away, is not; the exit is the bottom-right cell.
        Assert.False(Tile(0, 0).Covered);
        Assert.True(Tile(0, 1).Accesible && Tile(1, 0).Accesible);
        Assert.False(Tile(0, 2).Accesible);
        Assert.True(Tile(Layout.Rows - 1, Layout.Columns - 1).isExit);
        Assert.Equal("Floor 1", Manager.Gui.floorCountText.text);
        // Entering the dungeon showed one Chartboost ad.
        Assert.Equal(1, Chartboost.Shown);
        Assert.Equal(new[] { "DEMORALIZE", "STUN", "DOUBLE_ATTACK", "RESURRECTION" }, Manager.Gui.skillPanel.slotTexts.Select(t => t.text));

        // Even a tiny fill rate must still place at least one enemy.
        Manager.builder.config.enemyFillRate = 0.001f;
        Assert.True(Manager.builder.BuildDungeonFloor(1, 2, false).floorInfo.enemyCount > 0);
        Manager.builder.config.enemyFillRate = Manager.builder.config.specialsProbability = 1f;
        // With every cell asked to hold an enemy or a special, the build runs on another thread.
        // Wait returns false after 5000 ms, so a build that never ends fails the test instead of
        // hanging it.
        Assert.True(System.Threading.Tasks.Task.Run(() => Manager.builder.BuildDungeonFloor(1, 3, false)).Wait(5000));
    }

    [Fact]
    public void OnlyReachableTilesOpenAndALiveEnemyBlocksItsNeighbours()
    {
        ClearFloor();
        // (0, 2) touches nothing uncovered yet, so the first tap leaves it covered; once (0, 1) is
        // open, the same tap works.
        var enemy = PutEnemy(0, 2);
        Tap(Tile(0, 2));
        Assert.True(Tile(0, 2).Covered);
        Tap(Tile(0, 1));
        Assert.False(Tile(0, 1).Covered);
        Tap(Tile(0, 2));
        Assert.False(Tile(0, 2).Covered);
        // A live uncovered enemy blocks the cells around it, diagonals included: (1, 3) is only
        // diagonal to (0, 2), while (1, 0) touches neither and stays free.
        Assert.True(Tile(1, 2).Blocked && Tile(1, 3).Blocked);
        Assert.False(Tile(1, 0).Blocked);

        Tap(Tile(1, 2));
        Assert.True(Tile(1, 2).Covered);
        // Killing the enemy outright lifts the block without any combat taps.
        enemy.GotHit(enemy.HP);
        Assert.False(Tile(1, 2).Blocked);
        Tap(Tile(1, 2));
        Assert.False(Tile(1, 2).Covered);
    }

    [Fact]
    public void TheSlowerSideStrikesSecondAndAStunnedEnemyNotAtAll()
    {
        // Initiative 0 makes the hero strike second.
        Player.Instance.HeroCfg.initiative = 0;
        Load("Dungeon");
        ClearFloor();
        var enemy = PutEnemy(0, 1);
        Tap(Tile(0, 1));
        int enemyHp = enemy.HP, dmg = EnemyDmg(enemy);

        // The first tap only uncovered the enemy; this one starts a fight. The enemy's hit lands
        // at once, while the hero's single point of damage lands only after about a second of game
        // time.
        Tap(Tile(0, 1));
        Assert.Equal(100 - dmg, Hero.HP);
        Assert.Equal(enemyHp, enemy.HP);
        Engine.Run(1.1f);
        Assert.Equal(enemyHp - 1, enemy.HP);

        // With two stunned turns the enemy skips its strike, the hero still hits, and one turn of
        // stun is used up.
        enemy.StunnedForTurns = 2;
        Tap(Tile(0, 1));
        Engine.Run(1.1f);
        Assert.Equal(100 - dmg, Hero.HP);
        Assert.Equal(enemyHp - 2, enemy.HP);
        Assert.Equal(1, enemy.StunnedForTurns);
    }

    [Fact]
    public void ABossRaisesTheOthersDamageUntilItDies()
    {
        ClearFloor();
        var minion = PutEnemy(0, 1);
        var boss = PutEnemy(2, 0, Enemies.rowIds.SKELETON_4, boss: true);
        Tap(Tile(0, 1));
        int dmg = EnemyDmg(minion);
        // (2, 0) cannot be reached from the open cells, so it is uncovered directly instead of
        // tapped.
        Tile(2, 0).Uncover();
        Assert.True(boss.GetComponent<EnemyUI>().bossIcon.activeSelf);
        // While the boss is uncovered and alive, the minion shows 2 more damage; killing the boss
        // brings it back down.
        Assert.Equal(dmg + 2, EnemyDmg(minion));
        boss.GotHit(boss.HP);
        Assert.Equal(dmg, EnemyDmg(minion));
    }

    [Fact]
    public void AKilledEnemyLeavesWhatItHeld()
    {
        ClearFloor();
        var enemy = PutEnemy(0, 1, dungeon: 1);
        enemy.SpawnOnDeath = Manager.LootManager.SpawnDungeonKey();
        Tap(Tile(0, 1));
        // Each round is a tap followed by 1.1 s so the hero's delayed hit lands; the loop ends
        // once the tile no longer holds the enemy.
        while (Tile(0, 1).SpawnOnUncover == enemy.UStuff)
        {
            Tap(Tile(0, 1));
            Engine.Run(1.1f);
        }
        // The key takes the enemy's place; one more tap picks it up, counts it and empties the
        // tile.
        Assert.NotNull(Tile(0, 1).SpawnOnUncover.GetComponent<DungeonKey>());
        Assert.Equal(1, L.Stats.KilledEnemies.Daily);
        Tap(Tile(0, 1));
        Assert.True(Hero.HasKey);
        Assert.Equal(1, L.Stats.KeysFound.Daily);
        Assert.Null(Tile(0, 1).SpawnOnUncover);
    }

    /// <summary>
    /// The first tap uncovers the tile and the second uses what it reveals.
    /// </summary>
    static void Collect(int row, int col)
    {
        Tap(Tile(row, col));
        Tap(Tile(row, col));
    }

    [Fact]
    public void LootPaysTheHero()
    {
        ClearFloor();
        Put<Coin>("Coin", 0, 1);
        Put<Gem>("Gem", 1, 0);
        Put<Sword>("Sword", 0, 2);
        Collect(0, 1);
        // Gold starts at 100 here: one coin gives 101, then with DoubleGold the next coin gives 2,
        // making 103, and LootedGold counts 1 + 2 = 3.
        Assert.Equal(101, L.Currency.Gold.Amount);
        Player.Instance.DoubleGold = true;
        Put<Coin>("Coin", 0, 1);
        Collect(0, 1);
        Assert.Equal(103, L.Currency.Gold.Amount);
        Assert.Equal(3, L.Stats.LootedGold.Daily);
        Collect(1, 0);
        Assert.Equal(11, L.Currency.Gems.Amount);
        Collect(0, 2);
        Assert.Equal(2, Hero.TotalDmg);

        // Hit down to 70, the potion heals 1 to reach 71; FullHealth then fills to 100, healing
        // 29, so HPHealed counts 1 + 29 = 30.
        Hero.GotHit(30);
        Put<HealPotion>("HealPotion", 0, 2);
        Collect(0, 2);
        Assert.Equal(71, Hero.HP);
        var full = Put<FullHealth>("FullHealth", 0, 2);
        Collect(0, 2);
        Assert.Equal(100, Hero.HP);
        // A used FullHealth stays on its tile; tapped again after a hit, it heals nothing and
        // shows its empty sprite.
        Hero.GotHit(50);
        Tap(Tile(0, 2));
        Engine.Run(1.1f);
        Assert.Equal(50, Hero.HP);
        Assert.Equal("FullHealthEmpty", full.spriteRenderer.sprite.name);
        Assert.Equal(30, L.Stats.HPHealed.Daily);
    }

    [Fact]
    public void ABarrelKillsTheEnemiesAroundItAndLeavesLoot()
    {
        ClearFloor();
        // A barrel at (0, 1), an enemy next to it at (0, 2), and a far enemy at (2, 0) outside the
        // blast.
        Put<Barrel>("Barrel", 0, 1);
        PutEnemy(0, 2, dungeon: 1);
        var far = PutEnemy(2, 0, dungeon: 1);
        // These taps uncover the barrel, the nearby enemy, the path cell (1, 0) and the far enemy;
        // the last tap sets the barrel off.
        Tap(Tile(0, 1));
        Tap(Tile(0, 2));
        Tap(Tile(1, 0));
        Tap(Tile(2, 0));
        Tap(Tile(0, 1));

        // Only the adjacent enemy dies; the barrel's cell keeps something that is no longer a
        // barrel, and the far enemy stays in place.
        Assert.Equal(1, L.Stats.KilledEnemies.Daily);
        Assert.Null(Tile(0, 2).SpawnOnUncover);
        Assert.Same(far.UStuff, Tile(2, 0).SpawnOnUncover);
        var left = Tile(0, 1).SpawnOnUncover;
        Assert.NotNull(left);
        Assert.Null(left.GetComponent<Barrel>());
        // The explosion object exists right after the blast and is gone within two seconds of game
        // time.
        Assert.NotNull(Engine.Find("Explosion(Clone)"));
        Engine.Run(2f);
        Assert.Null(Engine.Find("Explosion(Clone)"));
    }

    [Fact]
    public void SkillsDemoralizeStunAndStrikeTwice()
    {
        // Slots run DEMORALIZE, STUN, DOUBLE_ATTACK, RESURRECTION, and skill_N in HeroCfg matches
        // SkillTapped(N - 1): here demoralize is at level 2 and double attack at level 10.
        Player.Instance.HeroCfg.skill_1_lvl = 2;
        Player.Instance.HeroCfg.skill_3_lvl = 10;
        Load("Dungeon");
        ClearFloor();
        var enemy = PutEnemy(0, 1, dungeon: 10);
        int dmg = EnemyDmg(enemy);
        Tap(Tile(0, 1));
        // Demoralize lowers the shown damage by 2 but never below 1: 5 becomes 3 and 2 becomes 1.
        Assert.Equal(System.Math.Max(1, dmg - 2), EnemyDmg(enemy));

        // Slot 1 is STUN: it opens target choice, and tapping the enemy stuns it for one turn
        // without dealing damage.
        Manager.Gui.skillPanel.SkillTapped(1);
        Assert.True(Engine.Find("ChooseEnemy").GetComponent<ChooseEnemy>().panel.activeSelf);
        int hp = enemy.HP;
        Tap(Tile(0, 1));
        Assert.Equal("1", enemy.GetComponent<EnemyUI>().stunnedTurnsText.text);
        Assert.Equal(hp, enemy.HP);
        Assert.Contains("Changed", enemy.GetComponent<EnemyUI>().stunStatAnimator.triggers);

        // While stunned, the enemy does not hit back, and the double attack takes 2 HP.
        Tap(Tile(0, 1));
        Engine.Run(2f);
        Assert.Equal(100, Hero.HP);
        Assert.Equal(hp - 2, enemy.HP);
        Tap(Tile(0, 1));
        Engine.Run(2f);
        // The stun has run out, so the enemy's shown damage now lands on the hero.
        Assert.Equal(0, enemy.StunnedForTurns);
        Assert.Equal(100 - EnemyDmg(enemy), Hero.HP);

        // With skill_2 locked, slot 1 no longer enters enemy selection.
        Player.Instance.HeroCfg.skill_2_locked = true;
        Manager.Gui.skillPanel.SkillTapped(1);
        Assert.False(Manager.FightController.EnemySelectionMode);
    }

    [Fact]
    public void LockedSkillsDoNothing()
    {
        // Locking demoralize leaves damage unchanged; locking resurrection makes the first lethal
        // hit open the death panel, whereas in the death test the first lethal hit leaves 25 HP.
        Player.Instance.HeroCfg.skill_1_locked = Player.Instance.HeroCfg.skill_4_locked = true;
        Load("Dungeon");
        ClearFloor();
        var enemy = PutEnemy(0, 1);
        int dmg = EnemyDmg(enemy);
        Tap(Tile(0, 1));
        Assert.Equal(dmg, EnemyDmg(enemy));
        Hero.GotHit(1000);
        Assert.True(Manager.Gui.deathPanel.panel.activeSelf);
    }

    [Fact]
    public void TheGamblersWheelAndTheLotteryPayGold()
    {
        ClearFloor();
        Put<Gambler>("Gambler", 0, 1);
        Put<LotteryGuy>("LotteryGuy", 1, 0);
        Collect(0, 1);
        var wheel = Manager.Gui.gamblersWheel;
        Assert.True(wheel.panel.activeSelf);
        // A spin takes 50 of the starting 100 at once; within 6 s a prize of 10 to 1000 arrives
        // and is shown as the result.
        wheel.Spin();
        Assert.Equal(50, L.Currency.Gold.Amount);
        Engine.Run(6f);
        Assert.InRange(L.Currency.Gold.Amount, 60, 1050);
        Assert.Equal(wheel.resultText.text, "" + (L.Currency.Gold.Amount - 50));
        // With 10 gold a spin is refused, and the gambler stays on its tile.
        L.Currency.Gold.Amount = 10;
        wheel.Spin();
        Assert.Equal("Not enough gold", wheel.messageText.text);
        Assert.NotNull(Tile(0, 1).SpawnOnUncover);

        Collect(1, 0);
        // Gold was 10 before the ticket, so gold minus 10 is the prize and must be one of
        // goldPrizes; the lottery then closes and leaves its tile.
        Manager.Gui.lottery.TicketTapped();
        Assert.Contains(L.Currency.Gold.Amount - 10, Manager.Gui.lottery.goldPrizes);
        Assert.False(Manager.Gui.lottery.panel.activeSelf);
        Assert.Null(Tile(1, 0).SpawnOnUncover);
    }

    [Fact]
    public void DeathIsResurrectedOnceThenRevivedByAdOrGemsOrGivenUp()
    {
        var death = Manager.Gui.deathPanel;
        // The resurrection skill catches the first lethal hit, leaving 25 HP and no death panel.
        Hero.GotHit(1000);
        Assert.Equal(25, Hero.HP);
        Assert.False(death.panel.activeSelf);

        // The second lethal hit shows the panel; reviving by ad shows one more ad and restores 50
        // HP.
        Hero.GotHit(1000);
        Assert.True(death.panel.activeSelf && death.reviveByAdButton.activeSelf);
        int shown = Chartboost.Shown;
        death.ReviveByAdTapped();
        Assert.Equal(50, Hero.HP);
        Assert.Equal(shown + 1, Chartboost.Shown);

        Hero.GotHit(1000);
        // Only one ad revive is offered: the button is now hidden, and the gem price of 20 is more
        // than the hero holds.
        Assert.False(death.reviveByAdButton.activeSelf);
        Assert.Equal("20", death.revivePriceText.text);
        death.ReviveByAdTapped();
        death.ReviveForGemsTapped();
        Assert.Equal("Not enough gems", death.messageText.text);
        // 25 gems pay the price of 20, leaving 5; three resurrections are counted (skill, ad,
        // gems).
        L.Currency.Gems.Amount = 25;
        death.ReviveForGemsTapped();
        Assert.Equal(50, Hero.HP);
        Assert.Equal(5, L.Currency.Gems.Amount);
        Assert.Equal(20, L.Stats.GemsSpend.Daily);
        Assert.Equal(3, L.Stats.Resurrections.Daily);

        Hero.GotHit(1000);
        // The next gem price is 30; giving up returns to MainMenu after a frame and sends a
        // HeroDied event.
        Assert.Equal("30", death.revivePriceText.text);
        death.GiveUpTapped();
        Engine.Frame();
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Assert.Contains(Analytics.Events, e => e.Key == "HeroDied");
    }

    [Fact]
    public void TheExitNeedsTheKeyAndTheLastFloorsTreasureCompletesTheDungeon()
    {
        Player.Instance.CurrentDungeonNumber = 5;
        Load("Dungeon");
        // With a two-floor limit, the second floor is the last one.
        Manager.MAX_DUNGEON_FLOOR = 2;
        var exit = Tiles().Single(t => t.isExit);
        // The exit is out of reach, so it is uncovered directly; without the key, tapping it shows
        // the find-key panel and the floor stays 1.
        exit.Uncover();
        Tap(exit);
        Assert.True(Manager.Gui.findKeyPanel.activeSelf);
        Assert.Equal(1, Manager.Floor);

        // With the key the floor advances, the key is spent, and the last floor has no exit.
        Hero.HasKey = true;
        Tap(exit);
        Assert.Equal(2, Manager.Floor);
        Assert.Equal("Floor 2", Manager.Gui.floorCountText.text);
        Assert.False(Hero.HasKey);
        Assert.DoesNotContain(Tiles(), t => t.isExit);
        ClearFloor();
        Put<Coin>("Coin", 0, 1);
        Collect(0, 1);

        var treasure = Tiles().Single(t => t.isTreasure);
        treasure.Uncover();
        // Without the key the treasure shows nothing; with it, the reward panel offers 500 gold.
        Tap(treasure);
        var info = Manager.Gui.treasureHunt.treasureInfo;
        Assert.False(info.panel.activeSelf);
        Hero.HasKey = true;
        Tap(treasure);
        Assert.Equal("500", info.goldRewardAmount.text);
        info.Hide();
        Engine.Frame();

        // Closing the panel ends the dungeon: back to MainMenu, the next dungeon unlocked, gold
        // and gems paid, the treasure counted, and only the matching Dungeon5Beaten stat set.
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Assert.Equal(6, Player.Instance.MaxDungeon);
        Assert.Equal((605, 20), (L.Currency.Gold.Amount, L.Currency.Gems.Amount));
        Assert.Equal(1, L.Stats.TreasuresFound.Overall);
        Assert.True(L.Stats.Dungeon5Beaten.Overall);
        Assert.False(L.Stats.Dungeon15Beaten.Overall);
        Assert.Contains(Analytics.Events, e => e.Key == "Gold.Source.Coin");
    }

    [Fact]
    public void KillingEveryEnemyOfAFloorPaysTheSweepReward()
    {
        ClearFloor();
        // An enemy count of 1 makes this single kill clear the floor; the sweep then pays +30
        // gold, taking 100 to 130.
        Layout.floorInfo.enemyCount = 1;
        Player.Instance.CurrentDungeonNumber = 3;
        var enemy = PutEnemy(0, 1, dungeon: 1);
        Tap(Tile(0, 1));
        enemy.GotHit(enemy.HP);
        var sweep = Manager.Gui.sweepEnemyReward;
        Assert.True(sweep.panel.activeSelf);
        Assert.Equal("+30", sweep.goldText.text);
        Assert.Equal((130, 11), (L.Currency.Gold.Amount, L.Currency.Gems.Amount));
        var analytics = Manager.dungeonAnalytics;
        Assert.Equal(30, analytics.GoldCollected_EnemySweep);
        // Leaving reports the sweep gold as an analytics event with Amount 30, then resets the
        // per-dungeon tally to 0.
        Manager.LeaveDungeon();
        Assert.Contains(Analytics.Events, e => e.Key == "Gold.Source.EnemySweep" && (int)e.Value["Amount"] == 30);
        Assert.Equal(0, analytics.GoldCollected_EnemySweep);
    }
}
