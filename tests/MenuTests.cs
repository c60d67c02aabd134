/*
 * Drives the main menu's gold and gem shops, loyalty card, starter pack, options, dungeon
 * selection and ad caching through their UI components in a loaded MainMenu scene. A purchase
 * succeeds only for a product id first marked paid with NPBinding.Billing.MarkPaidForTest, so
 * several tests check the unpaid outcome before the paid one. Custom server data and the codes
 * file are written to SaveDir and served through the shared Scenes URLs, which are cleared again
 * in finally blocks. Reloads check what purchases saved, and backdated save keys make a game day
 * look elapsed.
 */
using System.IO;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;
using L = BrivaVia.Lantelin;

public class MenuTests : GameTest
{
    public MenuTests() { Load("MainMenu"); }

    /// <summary>
    /// Writes the JSON, loads MainMenu with it as custom data, clears the URL even on failure, and
    /// runs a frame so the loaded data reaches the UI the callers inspect.
    /// </summary>
    void LoadWithCustomData(string json)
    {
        string file = Path.Combine(SaveDir, "custom.json");
        File.WriteAllText(file, json);
        Scenes.CustomDataUrl = "file://" + file;
        try { Load("MainMenu"); }
        finally { Scenes.CustomDataUrl = ""; }
        Engine.Frame();
    }

    /// <summary>
    /// The lookup runs on every access, so it finds the current gem shop after a reload.
    /// </summary>
    static MerchantGems Shop { get { return Find<MerchantGems>("GemShop"); } }

    static void OpenGemShop()
    {
        MMManager.Instance.Gui.ShowMerchantGemsPanel();
        Engine.Frame();
    }

    [Fact]
    public void TheGoldMerchantTradesGemsOrOpensTheGemShop()
    {
        // With 60 gems, the first offer costs 50 and adds 6,000 to the starting 100 gold (6,100),
        // and the 50 counts toward GemsSpend.
        L.Currency.Gems.Amount = 60;
        Find<BuyGoldButton>("BuyGold1").Tapped();
        Assert.Equal((10, 6100), (L.Currency.Gems.Amount, L.Currency.Gold.Amount));
        Assert.Equal(50, L.Stats.GemsSpend.Daily);
        Assert.Equal("6,000", Find<BuyGoldButton>("BuyGold1").goldAmountText.text);

        // The second offer cannot be paid from the 10 gems left, so gems stay at 10 and the gem
        // shop panel opens instead.
        Find<BuyGoldButton>("BuyGold2").Tapped();
        Assert.Equal(10, L.Currency.Gems.Amount);
        Assert.True(Engine.Find("GemShopPanel").activeSelf);
    }

    [Fact]
    public void GemPacksStayUnpaidUnlessTheStorePaysThenTheFirstIsDoubled()
    {
        // Before the shop is opened, the init panel shows and the error panel is hidden.
        Assert.True(Shop.initPanel.activeSelf);
        Assert.False(Shop.errorPanel.activeSelf);
        OpenGemShop();
        var pack = Find<BuyGemsButton>("BuyGems0");
        Assert.Equal("140", pack.gemsAmountText.text);

        // Without a paid mark the tap changes nothing and ads stay on.
        pack.Tapped();
        Assert.Equal(10, L.Currency.Gems.Amount);
        Assert.False(Player.Instance.AdsRemoved);

        // Once paid, the first purchase of the 70-gem pack is doubled to 140 (10 + 140 = 150) and
        // removes ads; the double badge then hides, the label shows 70, and the next purchase adds
        // 70 (220).
        NPBinding.Billing.MarkPaidForTest("com.example.dungeon.gems70");
        pack.Tapped();
        Assert.Equal(150, L.Currency.Gems.Amount);
        Assert.False(pack.doubleGO.activeSelf);
        Assert.Equal("70", pack.gemsAmountText.text);
        Assert.True(Player.Instance.AdsRemoved);
        pack.Tapped();
        Assert.Equal(220, L.Currency.Gems.Amount);
    }

    [Fact]
    public void ASaleFromCustomDataRaisesPacksAndShowsItsBanner()
    {
        Assert.False(Engine.Find("bannerGO").activeSelf);
        // The first custom bool turns the sale on, the string becomes the banner text, and the
        // float multiplies the packs: 140 × 1.5 = 210, shown as a +70 bonus.
        LoadWithCustomData(@"{""custom_bools"":[true,false],""custom_floats"":[1.5],""custom_strings"":[""Half more!""]}");
        Assert.True(Engine.Find("bannerGO").activeSelf);
        Assert.Equal("Half more!", Shop.storeInfoText.text);
        OpenGemShop();
        Assert.Equal("+70", Find<BuyGemsButton>("BuyGems0").gemsBonusAmountText.text);

        // On sale, the 360 pack is doubled as a first purchase and then multiplied by 1.5, so 360
        // × 2 × 1.5 = 1,080 gems are added to the starting 10.
        NPBinding.Billing.MarkPaidForTest("com.example.dungeon.gems360");
        Find<BuyGemsButton>("BuyGems1").Tapped();
        Assert.Equal(10 + 1080, L.Currency.Gems.Amount);
    }

    [Fact]
    public void DoubleGoldAndLoyaltyCardsAreBoughtAndRestored()
    {
        // BuyDoubleGold does nothing until its product is paid; after buying, DoubleGold is set
        // and its button hides.
        Shop.BuyDoubleGold();
        Assert.False(Player.Instance.DoubleGold);
        NPBinding.Billing.MarkPaidForTest("com.example.dungeon.doublegold");
        NPBinding.Billing.MarkPaidForTest("com.example.dungeon.weeklycard");
        Shop.BuyDoubleGold();
        Assert.True(Player.Instance.DoubleGold);
        Assert.False(Shop.doubleGoldButton.activeSelf);

        // The weekly card shows 800 gems in total; buying pays 100 now (110) and puts 700 in the
        // pool.
        Find<BuyLoyaltyCardButton>("BuyLoyaltyCard0").Tapped();
        var description = Shop.loyaltyCardDescription;
        Assert.Equal("800", description.totalGemsAmount.text);
        description.BuyTapped();
        Assert.Equal(110, L.Currency.Gems.Amount);
        Assert.Equal("700", Shop.loyaltyPanel.gemPoolText.text);

        // Restoring purchases grants the card again: another 100 gems (210) and 700 more in the
        // pool (1,400).
        Shop.RestorePurchases();
        Assert.Equal(210, L.Currency.Gems.Amount);
        Assert.Equal("1,400", Shop.loyaltyPanel.gemPoolText.text);
    }

    [Fact]
    public void TheLoyaltyPoolPaysItsShareOnceAGameDay()
    {
        var loyalty = Shop.loyaltyPanel;
        // After BuyWeeklyCard the first claim pays 100 gems (110); the second claim in the same
        // game day pays nothing and disables the button.
        loyalty.BuyWeeklyCard();
        Assert.True(loyalty.IsLoyaltyReadyToBeClaimed);
        loyalty.ClaimLoyaltyTapped();
        loyalty.ClaimLoyaltyTapped();
        Assert.Equal(110, L.Currency.Gems.Amount);
        Assert.False(loyalty.claimButton.interactable);
        Assert.False(loyalty.IsLoyaltyReadyToBeClaimed);

        Load("MainMenu");
        Assert.False(Shop.loyaltyPanel.IsLoyaltyReadyToBeClaimed);
        // Backdating the loyalty game day by an hour makes the claim available again after the
        // reloads; the next claim pays another 100 (210) and the taken total reads 200.
        L.Saver.Lantelin.Save(System.DateTime.Now.AddHours(-1).ToBinary(), "NextGameDayChecker_Hours.LoyaltyCard_Hours.nextGameDay");
        Load("MainMenu");
        Load("MainMenu");
        Assert.True(Shop.loyaltyPanel.IsLoyaltyReadyToBeClaimed);
        Shop.loyaltyPanel.ClaimLoyaltyTapped();
        Assert.Equal(210, L.Currency.Gems.Amount);
        Assert.Equal("200", Shop.loyaltyPanel.gemsTakenText.text);
    }

    [Fact]
    public void TheStarterPackIsOfferedForADayAfterTheFirstTreasure()
    {
        // The offer starts only after the first treasure is found and lasts 86,400 seconds, so a
        // fresh countdown reads 24:00:00 or just under.
        var pack = Find<StarterPackPanel>("StarterPack");
        Assert.False(pack.IsOfferOn());
        L.Stats.TreasuresFound.Add(1);
        Load("MainMenu");
        pack = Find<StarterPackPanel>("StarterPack");
        Engine.Frame();
        Assert.True(pack.starterPackButton.activeSelf);
        Assert.InRange(pack.GetOfferRemainingSeconds(), 86390, 86400);
        Assert.Matches("^(24:00:00|23:59:5.)$", Find<StarterPackCountdown>("StarterPackButtonCountdown").timeLabel.text);

        // BuyTapped with no paid product leaves gold at 100 and the offer still on.
        pack.BuyTapped();
        Assert.Equal(100, L.Currency.Gold.Amount);
        Assert.True(pack.IsOfferOn());

        // The offer's end time is in the Game saver, not the Lantelin one; backdating it by a
        // minute ends the offer and hides the button.
        L.Saver.Game.Save(System.DateTime.Now.AddMinutes(-1).ToBinary(), "StarterPack.EndTime");
        Load("MainMenu");
        Assert.False(Find<StarterPackPanel>("StarterPack").IsOfferOn());
        Assert.False(Find<StarterPackPanel>("StarterPack").starterPackButton.activeSelf);
    }

    [Fact]
    public void OptionsRedeemCodesAndToggleDevMode()
    {
        string codes = Path.Combine(SaveDir, "codes.txt");
        // A one-code file plus custom data whose second bool is true makes the code redeemer open
        // in Options; without that flag it stays closed.
        File.WriteAllText(codes, @"{""Codes"":[{""version"":1,""valid"":true,""testMode"":false,""testDevices"":[],""code"":""GEMS50"",""description"":""50 gems"",""rewardType"":0,""rewardAmount"":50,""platforms"":[""Android""]}]}");
        Scenes.CodesUrl = "file://" + codes;
        try { LoadWithCustomData(@"{""custom_bools"":[false,true],""custom_floats"":[1],""custom_strings"":[""""]}"); }
        finally { Scenes.CodesUrl = ""; }
        var options = Find<Options>("Options");
        var panel = options.codeRedeemerPanel;
        Find<AudioToggle>("muteToggle").Toggle(true);

        options.Show();
        Assert.True(options.muteToggle.isOn);
        Assert.True(panel.panel.activeSelf);
        // Each input gives its message: empty asks for a code, an unknown code is refused, the
        // valid code in any case shows its description and pays 50 gems (60), and repeating it is
        // refused.
        foreach (var (code, message) in new[] { ("", "Enter a code"), ("NOPE", "Not a valid code"), ("gems50", "50 gems"), ("GEMS50", "Code already redeemed") })
        {
            panel.codeInput.text = code;
            panel.RedeemTapped();
            Engine.Frame();
            Assert.Equal(message, panel.messageText.text);
        }
        Assert.Equal(60, L.Currency.Gems.Amount);

        // DEVMODE opens the developer panel, and CheatAddMaxDungeon(4) takes MaxDungeon from its
        // starting 1 to 5.
        panel.codeInput.text = "DEVMODE";
        panel.RedeemTapped();
        Assert.True(options.devModePanel.activeSelf);
        options.CheatAddMaxDungeon(4);
        Assert.Equal(5, Player.Instance.MaxDungeon);
    }

    [Fact]
    public void CodesStayClosedWithoutTheServersFlag()
    {
        var options = Find<Options>("Options");
        options.Show();
        Assert.False(options.codeRedeemerPanel.panel.activeSelf);
        options.Hide();
        Assert.False(options.panel.activeSelf);
    }

    [Fact]
    public void OpenDungeonsAreEnteredForOneFoodAndLockedOnesNot()
    {
        // With MaxDungeon 2, the first two of the five rows are open, and row index 2 (Dungeon 3)
        // is locked.
        Player.Instance.MaxDungeon = 2;
        Load("MainMenu");
        Find<DungeonSelectionManager>("DungeonSelection").ShowDungeonSelection();
        var rows = Find<EnhancedUI.EnhancedScroller.EnhancedScroller>("Scroller").cells.Select(c => c.GetComponent<SelectDungeonButtonUI>()).ToList();
        Assert.Equal(5, rows.Count);
        Assert.Equal("Dungeon 3", rows[2].title.text);
        Assert.False(rows[2].button.interactable);
        Assert.True(rows[1].button.interactable);

        // With no food the tap shows the no-food panel and stays in the menu; with 3 food it loads
        // the Dungeon scene after a frame, sets dungeon number 2 and spends one food.
        L.Energy.Food.CurrentAmount = 0;
        rows[1].Tapped();
        Assert.True(Engine.Find("NoFoodPanel").activeSelf);
        Assert.Equal("MainMenu", Engine.ActiveScene);

        L.Energy.Food.CurrentAmount = 3;
        rows[1].Tapped();
        Engine.Frame();
        Assert.Equal("Dungeon", Engine.ActiveScene);
        Assert.Equal(2, Player.Instance.CurrentDungeonNumber);
        Assert.Equal(2, L.Energy.Food.CurrentAmount);
    }

    [Fact]
    public void TheMenuCachesAnAdUnlessAdsAreRemoved()
    {
        // The first load caches one ad; with AdsRemoved the count is still 1 after a reload, so no
        // further ad is cached.
        Assert.Equal(1, Chartboost.Cached);
        Player.Instance.AdsRemoved = true;
        Load("MainMenu");
        Assert.Equal(1, Chartboost.Cached);
    }
}
