/*
 * Checks the daily quests, quest progress bars, sign-up reward buttons, audio muting and the
 * reward panel queue in a loaded MainMenu scene. Quests are read from the first child of each of
 * the three QuestSlot objects. CompleteEveryQuest pushes every relevant daily stat and the gold
 * balance high enough to finish any quest. Reloading MainMenu, sometimes after backdating the
 * quests' game day, shows what is kept and what is renewed.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using L = BrivaVia.Lantelin;

public class MetaGameTests : GameTest
{
    public MetaGameTests() { Load("MainMenu"); }

    /// <summary>
    /// Each slot holds its quest as the first child; call again after a reload to get the current
    /// quests.
    /// </summary>
    static AbstractQuest[] Quests()
    {
        return Enumerable.Range(0, 3).Select(i => Engine.Find("QuestSlot" + i).transform.GetChild(0).GetComponent<AbstractQuest>()).ToArray();
    }

    /// <summary>
    /// Gold is set rather than added because a HAVE_GOLD quest depends on the balance, not on a
    /// daily stat.
    /// </summary>
    static void CompleteEveryQuest()
    {
        L.Stats.KilledEnemies.Add(100);
        L.Stats.DamageDealt.Add(1000);
        L.Stats.KeysFound.Add(10);
        L.Stats.TreasuresFound.Add(10);
        L.Stats.LootedGold.Add(1000);
        L.Stats.GemsSpend.Add(100);
        L.Currency.Gold.Amount = 5000;
    }

    [Fact]
    public void DailyQuestsOfDistinctGroupsAreClaimedOnceAndRenewedEachGameDay()
    {
        var quests = Quests();
        Assert.Equal(3, quests.Select(q => q.Group).Distinct().Count());
        Assert.All(quests, q => Assert.False(q.IsReadyToClaim));

        CompleteEveryQuest();
        var ui = quests[0].GetComponent<QuestUI>();
        Assert.True(ui.claimButton.interactable);
        int gold = L.Currency.Gold.Amount, gems = L.Currency.Gems.Amount;
        // The first claim pays gold or gems and opens the reward panel; the second pays nothing
        // and leaves the claimed marker on.
        ui.ClaimedTapped();
        Assert.True(L.Currency.Gold.Amount > gold || L.Currency.Gems.Amount > gems);
        gold = L.Currency.Gold.Amount; gems = L.Currency.Gems.Amount;
        ui.ClaimedTapped();
        Assert.Equal((gold, gems), (L.Currency.Gold.Amount, L.Currency.Gems.Amount));
        Assert.False(ui.claimButton.interactable);
        Assert.True(ui.claimedObject.activeSelf);
        Assert.True(Engine.Find("RewardPanel").GetComponent<RewardPanel>().panel.activeSelf);

        var types = quests.Select(q => q.type).ToArray();
        // A reload keeps the same quest types and claimed state: quest 0 stays claimed, while
        // quest 1 is ready because today's stats still complete it.
        Load("MainMenu");
        Assert.Equal(types, Quests().Select(q => q.type));
        Assert.False(Quests()[0].IsReadyToClaim);
        Assert.True(Quests()[1].IsReadyToClaim);
        Assert.Equal(100, L.Stats.KilledEnemies.Daily);

        // After a backdated game day, daily stats reset and each slot again holds one quest; only
        // a HAVE_GOLD quest may be ready at once, since the 5,000 gold balance remains.
        L.Saver.Lantelin.Save(DateTime.Now.AddHours(-1).ToBinary(), "NextGameDayChecker_Hours.Quests_Hours.nextGameDay");
        Load("MainMenu");
        Assert.Equal(0, L.Stats.KilledEnemies.Daily);
        Assert.All(Quests(), q => Assert.False(q.IsReadyToClaim && q.type != Google2u.Quests.rowIds.HAVE_GOLD));
        Assert.Equal(3, Engine.Find("QuestSlot0").transform.childCount + Engine.Find("QuestSlot1").transform.childCount + Engine.Find("QuestSlot2").transform.childCount);
    }

    [Fact]
    public void QuestProgressFollowsTheDaysStat()
    {
        var quest = Quests()[0];
        var bar = quest.GetComponent<QuestUI>().progress;
        Assert.Equal(0, bar.valueCurrent);
        CompleteEveryQuest();
        Assert.True(bar.valueCurrent >= bar.valueMax);
        Assert.False(quest.GetComponent<QuestUI>().descriptionText.gameObject.activeSelf);
    }

    [Fact]
    public void OnlyTodaysSignUpRewardCanBeClaimed()
    {
        // Day 2 is not today's reward: it is dimmed to 0.75 alpha and tapping it pays nothing.
        var day1 = Engine.Find("SignUp_DAY_1").GetComponent<SignUpRewardButton>();
        var day2 = Engine.Find("SignUp_DAY_2").GetComponent<SignUpRewardButton>();
        Assert.Equal("Day 2", day2.GetComponent<SignUpRewardButtonUI>().dayText.text);
        Assert.Equal(0.75f, day2.GetComponent<SignUpRewardButtonUI>().cGroup.alpha);
        Assert.Equal("5", Engine.Find("SignUp_DAY_3").GetComponent<SignUpRewardButtonUI>().gemsAmount.text);

        day2.Tapped();
        Assert.Equal(100, L.Currency.Gold.Amount);
        // Day 1 pays 100 gold only once, shows it claimed and on the reward panel, and records a
        // Gold.Source.SignUp analytics event with Amount 100.
        day1.Tapped();
        day1.Tapped();
        Assert.Equal(200, L.Currency.Gold.Amount);
        Assert.True(day1.GetComponent<SignUpRewardButtonUI>().claimedGO.activeSelf);
        Assert.Equal("100", Find<RewardPanel>("RewardPanel").amountText.text);
        Assert.Contains(UnityEngine.Analytics.Analytics.Events, e => e.Key == "Gold.Source.SignUp" && (int)e.Value["Amount"] == 100);
    }

    [Fact]
    public void MutingIsSavedAndSilencesTheListener()
    {
        Find<AudioToggle>("muteToggle").Toggle(true);
        Assert.Equal(0f, AudioListener.volume);
        // Engine.Reset clears the engine, so the save path and scenes are set again before
        // loading; the mute must then come back from the save.
        Engine.Reset();
        Engine.PersistentDataPath = SaveDir;
        Scenes.Register();
        Load("MainMenu");
        Assert.True(AudioMaster.Instance.AudioMuted);
        Assert.Equal(0f, AudioListener.volume);
        Find<AudioToggle>("muteToggle").Toggle(false);
        Assert.Equal(1f, AudioListener.volume);
        AudioMaster.Instance.PlayLootGold();
        Assert.Equal("lootGold", AudioMaster.Instance.GetComponent<AudioSource>().played.Single().name);
    }

    [Fact]
    public void RewardsThatArriveTogetherAreShownInTurn()
    {
        var panel = Find<RewardPanel>("RewardPanel");
        // A reward shown while another is open waits its turn: the first Hide moves from the gold
        // reward to the gems one, and the second closes the panel.
        panel.ShowGold(10, "Loot");
        panel.ShowGems(3, "Daily Goodies");
        Assert.Equal("10", panel.amountText.text);
        Assert.True(panel.goldIcon.activeSelf);
        panel.Hide();
        Assert.Equal("3", panel.amountText.text);
        Assert.Equal("Daily Goodies", panel.titleText.text);
        Assert.True(panel.gemsIcon.activeSelf);
        panel.Hide();
        Assert.False(panel.panel.activeSelf);
    }
}
