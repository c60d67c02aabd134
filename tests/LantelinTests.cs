/*
 * Exercises the Lantelin services through the L alias against a loaded MainMenu scene: currencies,
 * food energy, timers, stats, achievements, the sign-up reward path, time checkers, savers, code
 * redemption, server custom data and rate-me. Each test changes state, then reloads MainMenu to
 * prove the change was written to the save and read back. Elapsed time is simulated by writing a
 * past DateTime under the matching save key with SaveTime before a reload, so nothing has to wait
 * in real time. Engine.Run advances simulated seconds and Engine.Frame a single frame, letting
 * timers, labels and file loads catch up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BrivaVia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using L = BrivaVia.Lantelin;

public class LantelinTests : GameTest
{
    /// <summary>
    /// Every test begins with MainMenu loaded, so the labels and services looked up by name below
    /// already exist.
    /// </summary>
    public LantelinTests() { Load("MainMenu"); }

    /// <summary>
    /// Stores the time in DateTime.ToBinary form under the given key, so the next load reads it as
    /// the saved moment; callers pass past times to make a period look elapsed.
    /// </summary>
    static void SaveTime(string key, DateTime time) { L.Saver.Lantelin.Save(time.ToBinary(), key); }

    [Fact]
    public void CurrenciesClampAtZeroAreSavedAndShown()
    {
        // A fresh save starts at 100 gold and 10 gems, which is why adding 5 gems later shows 15.
        var gold = L.Currency.Gold;
        Assert.Equal(100, gold.Amount);
        Assert.Equal("100", Find<Text>("GoldLabel").text);
        // 100 - 130 would be -30; the asserts expect the amount clamped to 0 and the label updated
        // at once, without a frame.
        gold.Amount -= 130;
        L.Currency.Gems.Amount += 5;
        Assert.Equal(0, gold.Amount);
        Assert.Equal("0", Find<Text>("GoldLabel").text);

        // The reload reads the amounts back from the save, so the clamped 0 gold and the 10 + 5
        // gems must have been persisted.
        Load("MainMenu");
        Assert.Equal(0, L.Currency.Gold.Amount);
        Assert.Equal("15", Find<Text>("GemsLabel").text);
    }

    [Fact]
    public void SpentFoodRefillsOnItsTimerUpToTheMaximum()
    {
        var food = L.Energy.Food;
        // -1 means no refill is pending while food is full.
        Assert.Equal(-1, food.SecondsToReplenish);
        // With their food flags cleared, this extra EnergyLabel and EnergyTimeLabel are expected
        // to leave their Text empty while the scene's food labels update.
        var other = Build(() => new GameObject("Other", typeof(Text), typeof(EnergyLabel), typeof(EnergyTimeLabel)).GetComponent<Text>());
        other.GetComponent<EnergyLabel>().food = other.GetComponent<EnergyTimeLabel>().food = false;
        // Spending 2 of 5 starts the refill timer: after a second the label reads 3/5 and 598 to
        // 600 seconds remain, shown as 09:5x.
        food.CurrentAmount -= 2;
        Engine.Run(1.1f);
        Assert.True(string.IsNullOrEmpty(other.text));
        Assert.Equal("3/5", Find<Text>("FoodLabel").text);
        Assert.InRange(food.SecondsToReplenish, 598, 600);
        Assert.StartsWith("09:5", Find<Text>("FoodTimeLabel").text);

        Load("MainMenu");
        Assert.Equal(3, L.Energy.Food.CurrentAmount);
        // Backdating the next refill by 25 minutes covers both missing units at 600 seconds each,
        // so the reload fills food to 5, shows MAX and stops the timer because nothing is left to
        // refill.
        SaveTime("Timer.TimerAction.Energy.Food.nextActionDateTime", DateTime.Now.AddMinutes(-25));
        Load("MainMenu");
        Engine.Run(1.1f);
        Assert.Equal(5, L.Energy.Food.CurrentAmount);
        Assert.Equal("MAX", Find<Text>("FoodTimeLabel").text);
        Assert.False(L.Timer.GetTimer("Energy.Food").IsRunning);
    }

    [Fact]
    public void TimerActionsCountTheIntervalsMissed()
    {
        // Registering an existing name returns the first action and keeps its 10-second span; an
        // unknown name throws KeyNotFoundException.
        var action = L.Timer.RegisterTimer("Test", new TimerSpan { seconds = 10 });
        Assert.Same(action, L.Timer.RegisterTimer("Test", new TimerSpan { seconds = 99 }));
        Assert.Throws<KeyNotFoundException>(() => L.Timer.GetTimer("Nope"));
        action.StartCountDown();
        // With the next action 25 seconds in the past and a 10-second span, the due moment at -25
        // and the missed ones at -15 and -5 make 3 ready intervals, and the next falls at +5,
        // hence the 3 to 5 second range.
        SaveTime("Timer.TimerAction.Test.nextActionDateTime", DateTime.Now.AddSeconds(-25));

        // TimerAction.Load rebuilds a separate action from the saved prefix, so the checks below
        // run on that copy.
        var loaded = TimerAction.Load("Timer.TimerAction.Test");
        int ready = 0;
        loaded.ActionReady += count => ready = count;
        loaded.CheckReadiness();

        Assert.Equal(3, ready);
        Assert.InRange(loaded.GetRemainingSecondsToAction(), 3, 5);
        // Stopping the loaded copy is saved, so after a reload the registered timer is not running
        // either.
        loaded.StopCountDown();
        Load("MainMenu");
        Assert.False(L.Timer.GetTimer("Test").IsRunning);

        var again = L.Timer.GetTimer("Test");
        again.StartCountDown();
        // StartCountDown on a started timer begins again from now: even with the saved time
        // backdated by 5 seconds, 9 to 10 seconds remain.
        SaveTime("Timer.TimerAction.Test.nextActionDateTime", DateTime.Now.AddSeconds(-5));
        again.StartCountDown();
        Assert.InRange(TimerAction.Load("Timer.TimerAction.Test").GetRemainingSecondsToAction(), 9, 10);

        // The overdue timer fires in the first second after the reload, and a new timer registered
        // from inside its ActionReady handler is expected to exist afterwards.
        SaveTime("Timer.TimerAction.Test.nextActionDateTime", DateTime.Now.AddSeconds(-5));
        Load("MainMenu");
        L.Timer.GetTimer("Test").ActionReady += count => L.Timer.RegisterTimer("Other", new TimerSpan { seconds = 5 });
        Engine.Run(1.1f);
        Assert.True(L.Timer.ExistsTimer("Other"));
    }

    [Fact]
    public void StatsKeepDailyAndOverallTotals()
    {
        // Stats keep a daily and an overall count. ResetDaily clears only the daily side, so after
        // it one kill gives daily 1 and overall 3 + 1 = 4, HPHealed is 0 for the day, and the
        // dungeon flag stays true only overall.
        L.Stats.KilledEnemies.Add(3);
        L.Stats.HPHealed.Add(2);
        L.Stats.Dungeon5Beaten.SetTrue();
        L.Stats.ResetDaily();
        L.Stats.KilledEnemies.Add(1);

        Load("MainMenu");
        Assert.Equal(1, L.Stats.KilledEnemies.Daily);
        Assert.Equal(4, L.Stats.KilledEnemies.Overall);
        Assert.Equal(0, L.Stats.HPHealed.Daily);
        Assert.False(L.Stats.Dungeon5Beaten.Daily);
        Assert.True(L.Stats.Dungeon5Beaten.Overall);
        // ResetAll also clears the overall totals.
        L.Stats.ResetAll();
        Assert.Equal(0, L.Stats.KilledEnemies.Overall);
    }

    [Fact]
    public void AchievementsPayEachTierOnceAndStopAtTheLast()
    {
        // The first achievement tracks KilledEnemies, and claiming with no kills pays nothing,
        // leaving the starting 10 gems.
        var killer = L.Achievements.Achievements[0];
        killer.Claim();
        Assert.Equal(10, L.Currency.Gems.Amount);

        // At 10 kills the first tier pays 5 gems (10 to 15), and a second claim in the same tier
        // pays nothing.
        L.Stats.KilledEnemies.Add(10);
        killer.Claim();
        killer.Claim();
        Assert.Equal(15, L.Currency.Gems.Amount);
        Assert.Equal("Enemy slayer", killer.Name);

        // At 100 kills the next tier pays 20 (15 to 35) and the repeat claim is ignored again;
        // after the reload the achievement stays on tier index 1, marked claimed, so it does not
        // move past it.
        L.Stats.KilledEnemies.Add(90);
        killer.Claim();
        killer.Claim();
        Assert.Equal(35, L.Currency.Gems.Amount);
        Load("MainMenu");
        Assert.True(L.Achievements.Achievements[0].CurrentTierClaimed);
        Assert.Equal(1, L.Achievements.Achievements[0].CurrentTier);
    }

    [Fact]
    public void TheRewardPathMovesOnOneRewardAGameDayAndStartsOver()
    {
        // Claiming marks the current reward claimed, but the index moves only when a new game day
        // has begun, so an immediate reload stays on 0.
        var path = L.SignUp.RewardPath;
        Assert.Equal(0, path.CurrentReward);
        path.ClaimCurrentReward();
        Assert.True(path.CurrentRewardClaimed);

        Load("MainMenu");
        Assert.Equal(0, L.SignUp.RewardPath.CurrentReward);
        // Backdating the next game day by an hour makes the reload advance to reward 1, unclaimed.
        SaveTime("NextGameDayChecker_Hours.SignUp_RewardPath_Hours.nextGameDay", DateTime.Now.AddHours(-1));
        Load("MainMenu");
        Assert.Equal(1, L.SignUp.RewardPath.CurrentReward);
        Assert.False(L.SignUp.RewardPath.CurrentRewardClaimed);

        // With index 6 both current and last claimed, the reload starts the path over at 0 with
        // reward 0 unclaimed.
        L.Saver.Lantelin.Save(6, "SignUp.RewardPath.currentReward");
        L.Saver.Lantelin.Save(6, "SignUp.RewardPath.lastRewardClaimed");
        Load("MainMenu");
        Assert.Equal(0, L.SignUp.RewardPath.CurrentReward);
        Assert.False(L.SignUp.RewardPath.IsRewardClaimed(0));
    }

    [Fact]
    public void CheckersTellANewDayHourMinuteAndGameDay()
    {
        // Checkers with no saved check report a new period at once; after SetCheckAtNow none does,
        // and the game-day countdown lies between 1 second and 8 hours.
        var day = new GameObject("D").AddComponent<NextDayChecker>();
        var gameDay = new GameObject("G").AddComponent<NextGameDayChecker_Hours>();
        var hour = new GameObject("H").AddComponent<NextHourChecker>();
        var minute = new GameObject("M").AddComponent<NextMinuteChecker>();
        Assert.True(day.IsNextDay() && gameDay.IsNextGameDay() && hour.IsNextHour() && minute.IsNextMinute());

        day.SetCheckAtNow(); gameDay.SetCheckAtNow(); hour.SetCheckAtNow(); minute.SetCheckAtNow();
        Assert.False(day.IsNextDay() || gameDay.IsNextGameDay() || hour.IsNextHour() || minute.IsNextMinute());
        Assert.InRange(gameDay.GetSecondToNextGameDay(), 1, 8 * 3600);

        // The saved checks are keyed by GameObject name, so new D and H checkers after the reload
        // read the backdated times and see a new day and hour, while a new G checker still reads
        // the check made at now.
        SaveTime("NextTimeChecker.Day.D.lastCheck", DateTime.Now.AddDays(-1));
        SaveTime("NextTimeChecker.Hour.H.lastCheck", DateTime.Now.AddHours(-1));
        Load("MainMenu");
        Assert.InRange(new GameObject("G").AddComponent<NextGameDayChecker_Hours>().GetSecondToNextGameDay(), 1, 8 * 3600);
        Assert.True(new GameObject("D").AddComponent<NextDayChecker>().IsNextDay());
        Assert.False(new GameObject("G").AddComponent<NextGameDayChecker_Hours>().IsNextGameDay());
        Assert.True(new GameObject("H").AddComponent<NextHourChecker>().IsNextHour());
    }

    [Fact]
    public void SaversKeepWhatTheySupport()
    {
        // SimpleSaver writes the file named by filename into the save directory and keeps lists
        // and dictionaries; DeleteSave removes the stored keys.
        var saver = new GameObject("Saver").AddComponent<SimpleSaver>();
        saver.filename = "Test.txt";
        Assert.False(saver.SaveExists());
        saver.Save(new List<int> { 1, 2 }, "list");
        saver.Save(new Dictionary<string, float> { { "a", 1.5f } }, "dict");
        Assert.Equal(new List<int> { 1, 2 }, saver.LoadList<int>("list"));
        Assert.Equal(1.5f, saver.LoadDictionary<string, float>("dict")["a"]);
        Assert.True(File.Exists(Path.Combine(SaveDir, "Test.txt")));
        saver.DeleteSave();
        Assert.False(saver.Exists("list"));

        // SaverPlayerPrefs keeps bool, float and string but not long or lists: the long is never
        // stored, LoadList returns null, and each refusal is logged.
        var prefs = new GameObject("Prefs").AddComponent<SaverPlayerPrefs>();
        prefs.Save(true, "b");
        prefs.Save(2.5f, "f");
        prefs.Save("x", "s");
        prefs.Save(5L, "long");
        prefs.Save(new List<int>(), "list");
        Assert.True(prefs.Load<bool>("b"));
        Assert.Equal(2.5f, prefs.Load<float>("f"));
        Assert.Equal("x", prefs.Load<string>("s"));
        Assert.False(prefs.Exists("long"));
        Assert.Null(prefs.LoadList<int>("list"));
        Assert.Contains("Unsupported type by SaverPlayerPrefs", Logs);
        Assert.Contains("Save list is not supported in SaverPlayerPrefs", Logs);
    }

    [Fact]
    public void CodesAreCheckedAgainstTheCodesFile()
    {
        // The codes file lists a valid Android code, an invalid one, a test-mode code for this
        // device, a test-mode code for another device, and an iOS-only code, all built by Code.
        string file = Path.Combine(SaveDir, "codes.txt");
        File.WriteAllText(file, @"{""Codes"":[" +
            Code(1, "GOLD100", true, false, "Android") + "," + Code(2, "OLD", false, false, "Android") + "," +
            Code(3, "TESTER", true, true, "Android", SystemInfo.deviceUniqueIdentifier) + "," +
            Code(4, "NOTYOU", true, true, "Android", "another") + "," + Code(5, "APPLE", true, false, "iOS") + "]}");
        var redeemer = new GameObject("Codes").AddComponent<CodeRedeemer>();
        redeemer.url = "file://" + file;
        var answers = new List<string>();
        redeemer.CodeRedeemable += code => answers.Add(code + ": ok");
        redeemer.CodeNonredeemable += (code, why) => answers.Add(code + ": " + why);

        // Answers arrive only after Engine.Frame, in the order asked. Lowercase gold100 still
        // matches, and only the valid Android code and the test code for this device are
        // redeemable.
        foreach (var code in new[] { "gold100", "nope", "OLD", "TESTER", "NOTYOU", "APPLE" }) redeemer.CheckCode(code);
        Engine.Frame();
        // A code marked redeemed is refused, a malformed file gives the parse error, and an empty
        // url gives Null data.
        redeemer.SetCodeRedeemed("GOLD100");
        redeemer.CheckCode("GOLD100");
        File.WriteAllText(file, "{broken");
        redeemer.CheckCode("GOLD100");
        redeemer.url = "";
        redeemer.CheckCode("GOLD100");
        Engine.Frame();

        Assert.Equal(new[] { "gold100: ok", "nope: Not a valid code", "OLD: Not a valid code", "TESTER: ok", "NOTYOU: Not a valid code",
            "APPLE: Not a valid code", "GOLD100: Code already redeemed", "GOLD100: Data can not be parsed", "GOLD100: Null data" }, answers);
        // GetCodeData returns the parsed entry, so its reward amount is the 100 that Code writes.
        Assert.Equal(100, redeemer.GetCodeData("GOLD100").rewardAmount);
    }

    /// <summary>
    /// Builds one JSON entry for the codes file. The booleans are lowercased because bool.ToString
    /// gives True and False, and JSON needs true and false. Every entry gets reward type 0 and
    /// amount 100.
    /// </summary>
    static string Code(int version, string code, bool valid, bool testMode, string platform, params string[] devices)
    {
        return "{\"version\":" + version + ",\"valid\":" + valid.ToString().ToLower() + ",\"testMode\":" + testMode.ToString().ToLower() +
            ",\"testDevices\":[" + string.Join(",", Array.ConvertAll(devices, d => "\"" + d + "\"")) + "],\"code\":\"" + code +
            "\",\"description\":\"\",\"rewardType\":0,\"rewardAmount\":100,\"platforms\":[\"" + platform + "\"]}";
    }

    [Fact]
    public void TheServerLoadsCustomDataFromItsUrl()
    {
        // Without a custom-data URL the server data is neither ready nor being loaded.
        var data = L.Social.Server.CustomData;
        Assert.False(data.IsReady || data.LoadingCustomData);

        string file = Path.Combine(SaveDir, "custom.json");
        File.WriteAllText(file, @"{""custom_bools"":[true,false],""custom_floats"":[2],""custom_strings"":[""Sale!""]}");
        // CustomDataUrl is shared, so the finally clears it even if the load throws, and later
        // loads do not fetch this file.
        Scenes.CustomDataUrl = "file://" + file;
        try { Load("MainMenu"); }
        finally { Scenes.CustomDataUrl = ""; }

        // The data is read again after the reload, which is when the URL is used.
        data = L.Social.Server.CustomData;
        Assert.True(data.IsReady);
        Assert.False(data.LoadingCustomData);
        Assert.Equal(new[] { true, false }, data.Data.custom_bools);
        Assert.Equal(2f, data.Data.custom_floats[0]);
        Assert.Equal("Sale!", data.Data.custom_strings[0]);
    }

    [Fact]
    public void RateMeOpensTheStoreAndRemembersTheRating()
    {
        // OpenRateMe is expected to open the store listing URL, and AlreadyRated survives a
        // reload.
        Assert.True(L.RateMe.IsRateMeAvailable);
        L.RateMe.OpenRateMe();
        Assert.Equal("market://details?id=com.example.dungeon", Engine.OpenedURL);
        L.RateMe.AlreadyRated = true;
        Load("MainMenu");
        Assert.True(L.RateMe.AlreadyRated);
    }
}
