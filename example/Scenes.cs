// The two scenes, built as the engine would load them: named objects, prefabs, pools and every
// project reference wired by hand. The start and the tests load these same scenes.
using System.Linq;
using BrivaVia;
using Google2u;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the main menu and dungeon scenes by hand, so the game scripts find the objects and
/// references they expect. Register hands each builder to Engine under its scene name, and the
/// builder runs when that scene loads. Common adds what both scenes share, including the Lantelin
/// tree from MakeLantelin. MainMenu and MenuPanels add the HUD, shops, quests and dungeon
/// selection. Dungeon adds pools, themes, layouts, enemy groups, prefabs and the GUI panels.
/// Throughout, an object is created before any field is pointed at it, and names matter wherever
/// other code looks objects up by name.
/// </summary>
public static class Scenes
{
    /// <summary>Settings: where the server's custom data is read; empty means none.</summary>
    public static string CustomDataUrl = "";
    /// <summary>Settings: where the code redeemer reads the codes; empty means none.</summary>
    public static string CodesUrl = "";

    /// <summary>
    /// Only names are registered here. Each load of a scene runs its builder again and makes a
    /// fresh set of objects.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Dungeon", Dungeon);
    }

    /// <summary>
    /// Creates a named object carrying T and returns that component.
    /// </summary>
    static T Part<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// SetParent with false keeps the new object's local transform values. With a null parent the
    /// object stays at the scene root.
    /// </summary>
    static GameObject Make(string name, Transform parent, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>What both scenes hold: the game clock, the Lantelin framework and the key-phrase cheats.</summary>
    static void Common()
    {
        Make("ServicesInitializer", null, typeof(ServicesInitializer));
        MakeLantelin();
        Make("Player", null, typeof(Player));
        Make("ChartBoost", null, typeof(ChartBoostImmortal));
        var audio = Part<AudioMaster>("AudioMaster", null);
        // Every public AudioClip field of AudioMaster gets an empty clip named after the field, so
        // none of them is null.
        foreach (var clip in typeof(AudioMaster).GetFields())
            if (clip.FieldType == typeof(AudioClip)) clip.SetValue(audio, new AudioClip { name = clip.Name });

        // The key phrase is the trigger for KeyPhraseTypedTrigger. The child label, localized with
        // menu.cheats, is the object ShowCheatInfo shows.
        var cheats = Make("Cheats", null, typeof(KeyPhraseTypedTrigger), typeof(RefreshLocalizationCheat), typeof(ShowCheatInfo));
        cheats.GetComponent<KeyPhraseTypedTrigger>().keyPhrase = "cheatKeyPhrase";
        var info = Make("CheatInfo", cheats.transform, typeof(Text), typeof(LocalizedString));
        info.GetComponent<LocalizedString>().key = "menu.cheats";
        cheats.GetComponent<ShowCheatInfo>().cheatLabelGameObject = info;
    }

    /// <summary>One object with a named child per part: the save keys use the names.</summary>
    static Lantelin MakeLantelin()
    {
        var lantelin = Part<Lantelin>("Lantelin", null);
        var root = lantelin.transform;
        lantelin.utils = Part<LantelinUtils>("Utils", root);
        lantelin.saver = Part<SaverManager>("Saver", root);
        // Two savers sit under the SaverManager. Only the game saver is given a filename,
        // GameSave.txt.
        lantelin.saver.Lantelin = Part<SimpleSaver>("LantelinSaver", lantelin.saver.transform);
        var game = Part<SimpleSaver>("GameSaver", lantelin.saver.transform);
        game.filename = "GameSave.txt";
        lantelin.saver.Game = game;
        lantelin.timer = Part<BrivaVia.Timer>("Timer", root);

        lantelin.currency = Part<CurrencyManager>("Currency", root);
        lantelin.currency.Gold = Part<Currency>("Gold", lantelin.currency.transform);
        // Gold starts at 100. Gems keep the component's default starting amount.
        lantelin.currency.Gold.startingAmount = 100;
        lantelin.currency.Gems = Part<Currency>("Gems", lantelin.currency.transform);

        lantelin.energy = Part<EnergyManager>("Energy", root);
        lantelin.energy.Food = Part<Energy>("Food", lantelin.energy.transform);
        // One food replenishes every 10 minutes.
        lantelin.energy.Food.replenishDuration = new TimerSpan { minutes = 10, seconds = 0 };

        lantelin.signUp = Part<BrivaVia.SignUp>("SignUp", root);
        lantelin.signUp.RewardPath = Part<RewardPath>("RewardPath", lantelin.signUp.transform);
        // A seven-step sign-up reward path that starts over after the last step.
        lantelin.signUp.RewardPath.rewardPathLength = 7;
        lantelin.signUp.RewardPath.cyclic = true;

        var checkers = lantelin.nextTimeChecker = Part<NextTimeChecker>("NextTimeChecker", root);
        checkers.SignUp_RewardPath = Part<NextDayChecker>("SignUp_RewardPath", checkers.transform);
        checkers.Quests = Part<NextDayChecker>("Quests", checkers.transform);
        checkers.SignUp_RewardPath_Hours = Part<NextGameDayChecker_Hours>("SignUp_RewardPath_Hours", checkers.transform);
        checkers.Quests_Hours = Part<NextGameDayChecker_Hours>("Quests_Hours", checkers.transform);
        checkers.LoyaltyCard_Hours = Part<NextGameDayChecker_Hours>("LoyaltyCard_Hours", checkers.transform);

        lantelin.casino = Part<Casino>("Casino", root);
        lantelin.casino.Jackpot = Part<JackpotSpin>("Jackpot", lantelin.casino.transform);
        // The realWeight values sum to 100 (40+30+20+9+1), while every visualWeight is the same
        // 10.
        lantelin.casino.Jackpot.spinItems = new[]
        {
            new SpinItem { realWeight = 40, visualWeight = 10 }, new SpinItem { realWeight = 30, visualWeight = 10 },
            new SpinItem { realWeight = 20, visualWeight = 10 }, new SpinItem { realWeight = 9, visualWeight = 10 },
            new SpinItem { realWeight = 1, visualWeight = 10 },
        };

        lantelin.rateMe = Part<RateMe>("RateMe", root);
        lantelin.rateMe.GooglePlay_link = "market://details?id=com.example.dungeon";

        lantelin.stats = Part<StatsManager>("Stats", root);
        // Each public field of StatsManager gets a child object named after the field, holding a
        // component of that field's type. This only works while every public field there is a
        // Component type. The achievements below read these stats, so this must come first.
        foreach (var field in typeof(StatsManager).GetFields())
            field.SetValue(lantelin.stats, Make(field.Name, lantelin.stats.transform, field.FieldType).GetComponent(field.FieldType));

        lantelin.social = Part<SocialManager>("Social", root);
        lantelin.social.Server = Part<Server>("Server", lantelin.social.transform);
        // Read while the scene is built, so CustomDataUrl must be set before the scene loads.
        lantelin.social.Server.url = CustomDataUrl;

        lantelin.achievements = Part<AchievementManager>("Achievements", root);
        var killer = Part<Achievement_Int>("EnemyKiller", lantelin.achievements.transform);
        killer.sourceStat = lantelin.stats.KilledEnemies;
        // Two kill tiers: 10 kills pays 5 gems, 100 kills pays 20 gems.
        killer.tiers = new[]
        {
            new Tier_Int { name = "Enemy killer", limit = 10, rewardAmount = 5, rewardCurrency = lantelin.currency.Gems },
            new Tier_Int { name = "Enemy slayer", limit = 100, rewardAmount = 20, rewardCurrency = lantelin.currency.Gems },
        };
        var looter = Part<Achievement_Int>("GoldLooter", lantelin.achievements.transform);
        looter.sourceStat = lantelin.stats.LootedGold;
        // One tier: 1000 looted gold pays 500 gold.
        looter.tiers = new[] { new Tier_Int { name = "Gold looter", limit = 1000, rewardAmount = 500, rewardCurrency = lantelin.currency.Gold } };
        lantelin.achievements.Achievements = new AbstractAchievement[] { killer, looter };
        return lantelin;
    }

    static void MainMenu()
    {
        Make("Languages", null, typeof(Languages));
        Common();
        var hud = Make("Hud", null).transform;
        var gold = Part<CurrencyLabel>("GoldLabel", hud);
        gold.gold = true;
        // Each label gets its Text added here. Only the gold label sets gold true; the gems label
        // keeps the default.
        gold.text = gold.gameObject.AddComponent<Text>();
        var gems = Part<CurrencyLabel>("GemsLabel", hud);
        gems.text = gems.gameObject.AddComponent<Text>();
        var food = Part<EnergyLabel>("FoodLabel", hud);
        food.text = food.gameObject.AddComponent<Text>();
        var foodTime = Part<EnergyTimeLabel>("FoodTimeLabel", hud);
        foodTime.text = foodTime.gameObject.AddComponent<Text>();
        // The reward panel starts hidden.
        Filled<RewardPanel>("RewardPanel", null).panel.SetActive(false);

        MenuPanels();

        var quests = Part<DailyQuestManager>("DailyQuests", null);
        quests.questParents = new Transform[3];
        // The slots are named QuestSlot0 to QuestSlot2, the names Program.PrintQuests looks up.
        for (int i = 0; i < quests.questParents.Length; i++) quests.questParents[i] = Make("QuestSlot" + i, quests.transform).transform;
        var questTypes = new[] { typeof(DealDamage), typeof(FindKeys), typeof(FindTreasures), typeof(HaveGold), typeof(KillEnemies), typeof(LootGold), typeof(SpendGems) };
        quests.questWeightedPrefabs = new WeightedQuest[questTypes.Length];
        for (int i = 0; i < questTypes.Length; i++)
        {
            var quest = (AbstractQuest)Engine.Prefab(questTypes[i].Name, questTypes[i], typeof(QuestUI)).GetComponent(questTypes[i]);
            // Each prefab's type is the Quests row id with the same index, so the order of
            // questTypes decides which row each quest gets.
            quest.type = (Google2u.Quests.rowIds)i;
            Engine.Fill(quest.GetComponent<QuestUI>());
            // All seven quests have weight 1.
            quests.questWeightedPrefabs[i] = new WeightedQuest { item = quest, weight = 1f };
        }
        var questsTime = Part<NextGameDayHoursTimeLabel>("QuestsTimeLabel", null);
        questsTime.quests = true;
        questsTime.text = questsTime.gameObject.AddComponent<Text>();

        var signUp = Make("SignUpPanel", null).transform;
        // One sign-up button per SignUp row id, each named after its day.
        foreach (Google2u.SignUp.rowIds day in System.Enum.GetValues(typeof(Google2u.SignUp.rowIds)))
        {
            var button = Part<SignUpRewardButton>("SignUp_" + day, signUp);
            button.type = day;
            Engine.Fill(button.gameObject.AddComponent<SignUpRewardButtonUI>());
        }
        var title = Make("Title", null, typeof(Text), typeof(LocalizedString));
        title.GetComponent<LocalizedString>().key = "menu.title";
    }

    static T Filled<T>(string name, Transform parent) where T : Component
    {
        return Engine.Fill(Part<T>(name, parent));
    }

    /// <summary>The shops, offers, options and the dungeon selection of the main menu.</summary>
    static void MenuPanels()
    {
        var gui = Part<MMGUIManager>("Gui", null);
        gui.noFoodPanel = Make("NoFoodPanel", gui.transform);
        gui.noFoodPanel.SetActive(false);
        // MMManager is pointed at the GUI that owns the no-food panel, which starts hidden.
        Part<MMManager>("MMManager", null).Gui = gui;

        string[] gemIds = { "gems70", "gems360", "gems750", "gems1550", "gems4000", "gems8200" };
        string[] cardIds = { "weeklycard", "monthlycard", "seasoncard", "annualcard" };
        var starterPack = Filled<StarterPackPanel>("StarterPack", null);
        starterPack.starterPackProductID = "com.example.dungeon.starterpack";
        starterPack.starterPackButtonCountdownLabel = Filled<StarterPackCountdown>("StarterPackButtonCountdown", starterPack.transform);
        starterPack.countdownLabel = Filled<StarterPackCountdown>("StarterPackCountdown", starterPack.transform);
        // Both countdown labels point back at the starter pack panel.
        starterPack.starterPackButtonCountdownLabel.starterPackPanel = starterPack.countdownLabel.starterPackPanel = starterPack;
        starterPack.panel.SetActive(false);

        var shop = Filled<MerchantGems>("GemShop", null);
        gui.merchantGemsPanel = Make("GemShopPanel", shop.transform);
        gui.merchantGemsPanel.SetActive(false);
        // The six gem product ids, gem amounts and prices are matched by index, for example index
        // 1 is gems360, 360 gems, $4.99.
        shop.productIDs = System.Array.ConvertAll(gemIds, id => "com.example.dungeon." + id);
        shop.gemsAmounts = new[] { 70, 360, 750, 1550, 4000, 8200 };
        shop.dollarPrices = new[] { "$0.99", "$4.99", "$9.99", "$19.99", "$49.99", "$99.99" };
        shop.doubleGoldProductID = "com.example.dungeon.doublegold";
        // The four loyalty cards likewise match ids, prices and starting gems by index.
        shop.loyaltyCardsProductIDs = System.Array.ConvertAll(cardIds, id => "com.example.dungeon." + id);
        shop.loyaltyDollarPrices = new[] { "$2.99", "$9.99", "$29.99", "$79.99" };
        shop.loyaltyInitGemsAmounts = new[] { 100, 400, 2000, 7000 };
        shop.storeInfoText.enabled = false;
        shop.buyGemsButtons = new BuyGemsButton[6];
        for (int i = 0; i < 6; i++)
        {
            shop.buyGemsButtons[i] = Filled<BuyGemsButton>("BuyGems" + i, gui.merchantGemsPanel.transform);
            // buyOption is the index into those gem arrays. The bonus marker starts hidden.
            shop.buyGemsButtons[i].buyOption = i;
            shop.buyGemsButtons[i].gemsMerchant = shop;
            shop.buyGemsButtons[i].gemsBonusAmountGO.SetActive(false);
        }
        for (int i = 0; i < 4; i++)
        {
            var card = Filled<BuyLoyaltyCardButton>("BuyLoyaltyCard" + i, gui.merchantGemsPanel.transform);
            // cardOption indexes the four loyalty card arrays.
            card.cardOption = i;
            card.gemsMerchant = shop;
        }
        var description = shop.loyaltyCardDescription = Filled<LoyaltyCardDescription>("LoyaltyCardDescription", shop.transform);
        // Four titles, descriptions, daily gem amounts and day counts, matched by index to the
        // four cards.
        description.titleTexts = new[] { "Weekly card", "Monthly card", "Season card", "Annual card" };
        description.descriptionTexts = new[] { "Gems every day for a week", "Gems every day for a month", "Gems every day for a season", "Gems every day for a year" };
        description.futureGemsAmounts = new[] { 100, 120, 150, 180 };
        description.futureDays = new[] { 7, 30, 120, 360 };
        description.panel.SetActive(false);
        shop.loyaltyPanel = Filled<LoyaltyPanel>("LoyaltyPanel", null);
        shop.loyaltyPanel.panel.SetActive(false);

        var merchant = Part<InAppMerchant>("InAppMerchant", null);
        var ids = new System.Collections.Generic.List<string>(shop.productIDs);
        ids.Add(shop.doubleGoldProductID);
        ids.AddRange(shop.loyaltyCardsProductIDs);
        ids.Add(starterPack.starterPackProductID);
        // The merchant gets every product id: six gem packs, double gold, four cards and the
        // starter pack, twelve in all.
        merchant.productIDs = ids.ToArray();

        var gold = Part<MerchantGold>("GoldShop", null);
        // Index-matched: 10 gems buy 1000 gold, 50 buy 6000, 100 buy 15000.
        gold.gemsPrices = new[] { 10, 50, 100 };
        gold.goldAmounts = new[] { 1000, 6000, 15000 };
        for (int i = 0; i < 3; i++)
        {
            var button = Filled<BuyGoldButton>("BuyGold" + i, gold.transform);
            button.buyOption = i;
            button.goldMerchant = gold;
        }

        Filled<SaleBanner>("SaleBanner", null);

        var options = Filled<Options>("Options", null);
        options.panel.SetActive(false);
        options.devModePanel.SetActive(false);
        options.starterPackPanel = starterPack;
        options.muteToggle.gameObject.AddComponent<AudioToggle>();
        var codes = options.codeRedeemerPanel = Filled<CodeRedeemerPanel>("CodeRedeemerPanel", options.transform);
        codes.codeRedeemer = Part<CodeRedeemer>("CodeRedeemer", codes.transform);
        // Read while the scene is built, so CodesUrl must be set before the scene loads.
        codes.codeRedeemer.url = CodesUrl;

        var selection = Filled<DungeonSelectionManager>("DungeonSelection", null);
        selection.panel.SetActive(false);
        // The scroller is named Scroller and sits under the selection panel; Program finds it by
        // that name once the panel is shown.
        selection.scroller = Part<EnhancedUI.EnhancedScroller.EnhancedScroller>("Scroller", selection.panel.transform);
        var row = Engine.Prefab("SelectDungeonButton", typeof(SelectDungeonButton), typeof(SelectDungeonButtonUI));
        Engine.Fill(row.GetComponent<SelectDungeonButtonUI>());
        // The row prefab is given to the selection manager as the template for each dungeon row.
        selection.selectDungeonButtonPrefab = row.GetComponent<SelectDungeonButton>();
    }

    /// <summary>
    /// Like Make, but the object comes from Engine.Prefab.
    /// </summary>
    static GameObject Asset(string name, Transform parent, params System.Type[] components)
    {
        var go = Engine.Prefab(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static DungeonTile TilePrefab(string name, bool canSpawnStuff, bool exit = false, bool treasure = false)
    {
        var tile = Asset(name, null, typeof(DungeonTile), typeof(SpriteRenderer)).GetComponent<DungeonTile>();
        // Only playable floor tiles are marked able to spawn stuff. Start, exit, treasure and wall
        // tiles are not.
        tile.CanSpawnStuff = canSpawnStuff;
        tile.isExit = exit;
        tile.isTreasure = treasure;
        return tile;
    }

    /// <summary>
    /// Each string is one row, and X marks a playable cell; any other character is not. The column
    /// count comes from the first row, so rows must be the same length and at least one must be
    /// given. playableCells runs row by row; for example "X.XX.X" gives true, false, true, true,
    /// false, true.
    /// </summary>
    static DungeonLayout LayoutPrefab(string name, params string[] rows)
    {
        var layout = Asset(name, null, typeof(DungeonLayout)).GetComponent<DungeonLayout>();
        layout.rows = rows.Length;
        layout.columns = rows[0].Length;
        layout.playableCells = string.Concat(rows).Select(c => c == 'X').ToArray();
        return layout;
    }

    /// <summary>A loot or special prefab: its script, and a sprite shown while it is uncovered.</summary>
    static T StuffPrefab<T>(string name) where T : Component
    {
        var go = Asset(name, null, typeof(UncoverableStuff), typeof(T), typeof(SpriteRenderer), typeof(UncoverableStuff_SpriteRenderer));
        // The sprite link is set so this prefab's own renderer is the one shown once it is
        // uncovered.
        go.GetComponent<UncoverableStuff_SpriteRenderer>().sRenderer = go.GetComponent<SpriteRenderer>();
        return go.GetComponent<T>();
    }

    static ParticleSystem Particles(string name)
    {
        return Asset(name, null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
    }

    static void Dungeon()
    {
        Common();
        // Each pool's name matches its object's name.
        foreach (var pool in new[] { "DungeonTiles", "DungeonStuff", "Enemies", "Particles" }) Part<PathologicalGames.SpawnPool>(pool, null).poolName = pool;

        var themes = new DungeonTheme[2];
        for (int i = 0; i < themes.Length; i++)
        {
            themes[i] = Asset("Theme" + i, null, typeof(DungeonTheme)).GetComponent<DungeonTheme>();
            // Each of the two themes has one start, exit, treasure and wall tile, and two playable
            // tile variants.
            themes[i].startingTilePrefabs = new[] { TilePrefab("StartTile" + i, false) };
            themes[i].exitTilePrefabs = new[] { TilePrefab("ExitTile" + i, false, exit: true) };
            themes[i].treasureTilePrefabs = new[] { TilePrefab("TreasureTile" + i, false, treasure: true) };
            themes[i].playableTilePrefabs = new[] { TilePrefab("FloorTile" + i + "a", true), TilePrefab("FloorTile" + i + "b", true) };
            themes[i].nonPlayableTilePrefabs = new[] { TilePrefab("WallTile" + i, false) };
        }
        var layouts = ScriptableObject.CreateInstance<DungeonLayouts>();
        // Both layouts are 6 by 6. Hall has 30 playable cells and Crossing has 31.
        layouts.layoutPrefabs = new[]
        {
            LayoutPrefab("Hall", "XXXXXX", "X.XX.X", "XXXXXX", "XX..XX", "X.XX.X", "XXXXXX"),
            LayoutPrefab("Crossing", "XXX.XX", "XXX.XX", "XXXXXX", ".XXXX.", "XXXXXX", "XX.XXX"),
        };
        var config = ScriptableObject.CreateInstance<DungeonConfig>();
        config.themes = themes;
        config.layouts = layouts;
        // Two enemy groups, each with four enemy ids and two boss ids.
        var groups = config.enemyGroups = new[] { ScriptableObject.CreateInstance<DungeonEnemyGroup>(), ScriptableObject.CreateInstance<DungeonEnemyGroup>() };
        groups[0].enemyIDs = new[] { Enemies.rowIds.SKELETON_1, Enemies.rowIds.SKELETON_2, Enemies.rowIds.OGRE_1, Enemies.rowIds.OGRE_2 };
        groups[0].bossIDs = new[] { Enemies.rowIds.SKELETON_4, Enemies.rowIds.OGRE_4 };
        groups[1].enemyIDs = new[] { Enemies.rowIds.SKELETON_3, Enemies.rowIds.OGRE_3, Enemies.rowIds.DARK_KNIGHT_1, Enemies.rowIds.DARK_KNIGHT_2 };
        groups[1].bossIDs = new[] { Enemies.rowIds.DARK_KNIGHT_3, Enemies.rowIds.DARK_KNIGHT_4 };

        var manager = Part<DungeonManager>("DungeonManager", null);
        manager.builder = Part<DungeonBuilder>("DungeonBuilder", null);
        manager.builder.config = config;
        manager.builder.dungeonParent = Make("Dungeon", null).transform;
        manager.DungeonFloorController = Part<DungeonFloorController>("DungeonFloorController", null);
        manager.FightController = Part<FightController>("FightController", null);
        manager.dungeonAnalytics = Part<DungeonAnalytics>("DungeonAnalytics", null);
        Part<SkillMaster>("SkillMaster", null);

        var effects = manager.EffectManager = Part<EffectManager>("EffectManager", null);
        effects.fireHitPrefab = Particles("FireHit");
        effects.healPrefab = Particles("Heal");
        effects.resurrectionPrefab = Particles("Resurrection");

        var models = Part<EnemyModelDatabase>("EnemyModelDatabase", null);
        // Each ENEMY_MODEL value must have a public field named enemyModel_ plus that value.
        // GetField finds the field by that name and sets it to a model object named after the
        // value.
        foreach (ENEMY_MODEL model in System.Enum.GetValues(typeof(ENEMY_MODEL)))
            typeof(EnemyModelDatabase).GetField("enemyModel_" + model).SetValue(models, Asset(model.ToString(), null, typeof(ModelController)).transform);
        var enemyManager = manager.EnemyManager = Part<EnemyManager>("EnemyManager", null);
        enemyManager.modelDatabase = models;
        var enemyPrefab = Asset("Enemy", null, typeof(UncoverableStuff), typeof(Enemy), typeof(EnemyUI), typeof(UncoverableStuff_GameObject));
        // The enemy prefab's UI and object-display parts are filled before its other fields are
        // set.
        Engine.Fill(enemyPrefab.GetComponent<EnemyUI>());
        Engine.Fill(enemyPrefab.GetComponent<UncoverableStuff_GameObject>());
        var enemy = enemyPrefab.GetComponent<Enemy>();
        enemy.modelParent = Asset("ModelParent", enemyPrefab.transform).transform;
        enemy.onDieParticlesPrefab = Particles("EnemyDied");
        enemy.corpsePrefab = Asset("Corpse", null, typeof(SpriteRenderer)).transform;
        enemyManager.enemyPrefab = enemyPrefab.transform;

        var loot = manager.LootManager = Part<LootManager>("LootManager", null);
        loot.dungeonKeyPrefab = StuffPrefab<DungeonKey>("Key").transform;
        var barrel = StuffPrefab<Barrel>("Barrel");
        barrel.explosionParticlesPrefab = Particles("Explosion").gameObject;
        loot.barrelPrefab = barrel.transform;
        var fullHealth = StuffPrefab<FullHealth>("FullHealth");
        fullHealth.spriteRenderer = fullHealth.GetComponent<SpriteRenderer>();
        fullHealth.fullSprite = new Sprite { name = "FullHealthFull" };
        fullHealth.emptySprite = new Sprite { name = "FullHealthEmpty" };
        fullHealth.healthTakenEffect = Particles("HealthTaken");
        // The loot weights total 78. A coin has weight 30 of 78, and a gem 5 of 78.
        loot.lootPrefabs = new[]
        {
            new LootPrefabWeight { item = StuffPrefab<Coin>("Coin").transform, weight = 30 },
            new LootPrefabWeight { item = StuffPrefab<Gem>("Gem").transform, weight = 5 },
            new LootPrefabWeight { item = StuffPrefab<HealPotion>("HealPotion").transform, weight = 10 },
            new LootPrefabWeight { item = fullHealth.transform, weight = 10 },
            new LootPrefabWeight { item = StuffPrefab<Sword>("Sword").transform, weight = 15 },
            new LootPrefabWeight { item = barrel.transform, weight = 8 },
        };
        var specials = manager.SpecialsManager = Part<DungeonSpecialsManager>("SpecialsManager", null);
        var lotteryGuy = StuffPrefab<LotteryGuy>("LotteryGuy");
        lotteryGuy.male = false;
        // Gambler and lottery guy have equal weight.
        specials.specialsPrefabs = new[]
        {
            new SpecialPrefabWeight { item = StuffPrefab<Gambler>("Gambler").transform, weight = 1 },
            new SpecialPrefabWeight { item = lotteryGuy.transform, weight = 1 },
        };

        var heroModels = Part<HeroModelDatabase>("HeroModelDatabase", null);
        heroModels.heroModel_KNIGHT = Asset("Knight", null, typeof(ModelController)).transform;
        heroModels.heroModel_MAGE = Asset("Mage", null, typeof(ModelController)).transform;
        var hero = manager.Hero = Part<DungeonHero>("Hero", null);
        // The hero's UI component is added and filled before the hero's model position is made.
        Engine.Fill(hero.gameObject.AddComponent<DungeonHeroUI>());
        hero.modelPosition = Make("ModelPosition", hero.transform).transform;

        var gui = manager.Gui = Filled<DungeonGUIManager>("DungeonGui", null);
        // Every dungeon panel starts hidden. Program.ClosePanels reads their active state to tell
        // which one a tap opened.
        gui.findKeyPanel.SetActive(false);
        gui.fader = Part<UIFader>("Fader", gui.transform);
        gui.skillPanel = Part<Dung_SkillPanel>("SkillPanel", gui.transform);
        // Skill slot texts go into the existing slotTexts array, which must already hold at least
        // four entries, named Skill1 to Skill4.
        for (int i = 0; i < 4; i++) gui.skillPanel.slotTexts[i] = Part<Text>("Skill" + (i + 1), gui.skillPanel.transform);
        gui.deathPanel = Filled<DeathPanel>("DeathPanel", gui.transform);
        gui.deathPanel.panel.SetActive(false);
        gui.sweepEnemyReward = Filled<SweepEnemiesReward>("SweepEnemiesReward", gui.transform);
        gui.sweepEnemyReward.panel.SetActive(false);
        gui.bloodSplash = Filled<BloodSplash>("BloodSplash", gui.transform);
        gui.bloodSplash.splashImage.enabled = gui.bloodSplash.enabled = false;
        gui.treasureHunt = Part<DungeonTreasureHunt>("TreasureHunt", gui.transform);
        gui.treasureHunt.treasureInfo = Filled<TreasureInfo>("TreasureInfo", gui.treasureHunt.transform);
        gui.treasureHunt.treasureInfo.panel.SetActive(false);
        gui.gamblersWheel = Filled<GamblersWheel>("GamblersWheel", gui.transform);
        gui.gamblersWheel.panel.SetActive(false);
        // Five gold rewards on the gambler's wheel.
        gui.gamblersWheel.itemGoldRewards = new[] { 10, 40, 80, 150, 1000 };
        gui.lottery = Filled<LotteryPanel>("Lottery", gui.transform);
        gui.lottery.panel.SetActive(false);
        // Four possible lottery gold prizes.
        gui.lottery.goldPrizes = new[] { 10, 25, 50, 100 };
        // The enemy chooser panel is created hidden and not stored on the GUI.
        Filled<ChooseEnemy>("ChooseEnemy", gui.transform).panel.SetActive(false);
    }
}
