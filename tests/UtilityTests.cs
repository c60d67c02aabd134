/*
 * Checks the non-visual helpers: the game time service with its debug and profiling wrappers, the
 * Timer, weighted and deck-based randomness, shuffling, and the jackpot spin sequence. Tests mix
 * direct calls with simulated engine time and inspect captured log messages and errors, so their
 * results depend on the test engine's clock and logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrivaVia;
using UnityEngine;
using Xunit;

public class UtilityTests : GameTest
{
    [Fact]
    public void GameTimeFollowsSpeedAndPause()
    {
        Build(() => new GameObject("ServicesInitializer", typeof(ServicesInitializer)));
        Engine.Frame(0.1f);
        Assert.Equal(0.1f, Services.GameTime.tpf, 5);

        var time = Services.GameTime;
        // Pausing makes tpf 0 whatever the speed; setting Pause to true twice and then false once
        // still unpauses, and tpf becomes the last 0.1 s frame times speed 3, that is 0.3.
        time.Pause = true;
        time.Speed = 3f;
        Assert.Equal(0f, time.tpf);
        time.Pause = true;
        time.Pause = false;
        Assert.Equal(0.3f, time.tpf, 5);

        // The debug wrapper logs each speed change with its old and new value; once null is
        // registered, GameTime reads 0 instead of failing.
        Services.RegisterGameTime(TimeServiceDebug.FromTimeService(time));
        Services.GameTime.Speed = 2f;
        Assert.Contains("TimeServiceDebug - Speed Set from: 3, to: 2", Logs);
        Services.RegisterGameTime(null);
        Assert.Equal(0f, Services.GameTime.tpf);
    }

    /// <summary>A clock whose every read takes 5 ms of real time.</summary>
    class SlowClock : ITimeService
    {
        /// <summary>
        /// The sleep makes every read take measurable time, so the profiler's total must come out
        /// above zero.
        /// </summary>
        public float tpf { get { System.Threading.Thread.Sleep(5); return 0.5f; } }
        public float Speed { get; set; }
        public bool Pause { get; set; }
    }

    [Fact]
    public void TheProfilerSumsEachReadOfTheClock()
    {
        // The profiler passes the wrapped clock's value through; the latest log after the second
        // read reports Calls: 2 along with total and average time.
        var time = TimeServiceProfiler.FromService("clock", new SlowClock());
        Assert.Equal(0.5f, time.tpf);
        float unused = time.tpf;
        var report = System.Text.RegularExpressions.Regex.Match(Logs.Last(), "^clock - OverallTime: (.+)ms, Calls: 2, Average: .+ms$");
        Assert.True(report.Success, Logs.Last());
        Assert.True(float.Parse(report.Groups[1].Value) > 0);
        Assert.Throws<KeyNotFoundException>(() => SimpleProfiler.Instance.MarkEnd("never started"));
    }

    [Fact]
    public void TimerFiresEachPeriodAndRemapsWhatIsLeft()
    {
        int fired = 0;
        // With Time 2, 1.5 s is not enough, and another 0.7 s reaches 2.2 and fires once; AutoOff
        // then deactivates the timer, so a further 5 s fires nothing.
        var timer = new Timer { Time = 2f, AutoOff = true };
        timer.TimeIsUpEvent += () => fired++;
        timer.Update(1.5f);
        Assert.Equal(0, fired);
        timer.Update(0.7f);
        Assert.Equal(1, fired);
        Assert.False(timer.Active);
        timer.Update(5f);
        Assert.Equal(1, fired);

        var slow = new Timer { Time = 10f };
        slow.Update(7f);
        // Remapping keeps the fraction that is left: 3 of 10 s remain, and 0.3 × 20 gives 6.
        slow.RemapTime(20f);
        Assert.Equal(6f, slow.RemainingTime, 4);

        var real = new Timer { RealTime = true, AutoOff = false };
        real.Time = 10f;
        real.TimeIsUpEvent += () => fired++;
        Engine.Run(9.5f);
        // At 9.5 of 10 s, 5% is left, so remapping to 1 s leaves about 0.05 s and the next second
        // of engine time is enough to fire; Update(0) adds no time itself.
        real.RemapTime(1f);
        Assert.InRange(real.RemainingTime, 0.001f, 1f);
        Engine.Run(1f);
        real.Update(0);
        Assert.Equal(2, fired);
        // Remapping to 0 from another thread must return within 2 s, and the next Update fires
        // again, so a zero period counts as already up.
        Assert.True(System.Threading.Tasks.Task.Run(() => real.RemapTime(0f)).Wait(2000));
        real.Update(0);
        Assert.Equal(3, fired);
    }

    [Fact]
    public void WeightedRandomNeverPicksAZeroWeight()
    {
        var wr = new WeightedRandom<int>();
        Assert.Throws<ArgumentOutOfRangeException>(() => wr.Next());
        // With weights 1, 0 and 3, item 2 should win about three quarters of 400 picks, roughly
        // 300; the range 250–350 allows for chance, and item 1 must never appear.
        wr.SetWeights(new[] { ItemWeight<int>.FromItemWeight(0, 1f), ItemWeight<int>.FromItemWeight(1, 0f), ItemWeight<int>.FromItemWeight(2, 3f) });
        var picks = Enumerable.Range(0, 400).Select(i => wr.Next()).ToList();
        Assert.DoesNotContain(1, picks);
        Assert.InRange(picks.Count(p => p == 2), 250, 350);
    }

    [Fact]
    public void RandomDeckDealsEachCardOnce()
    {
        // A finite deck of 3 deals 0, 1 and 2 in some order and then -1; an endless deck of 2
        // starts over, so each pair of draws covers both cards.
        var deck = RandomDeck.FromDeckSize(3, false);
        Assert.Equal(new[] { 0, 1, 2 }, new[] { deck.Next(), deck.Next(), deck.Next() }.OrderBy(i => i));
        Assert.Equal(-1, deck.Next());

        var endless = RandomDeck.FromDeckSize(2, true);
        Assert.Equal(new[] { 0, 1, 0, 1 }, new[] { endless.Next(), endless.Next() }.OrderBy(i => i).Concat(new[] { endless.Next(), endless.Next() }.OrderBy(i => i)));

        // Size 0 returns null and logs an error instead of throwing.
        Assert.Null(RandomDeck.FromDeckSize(0, true));
        Assert.Contains("Deck size must be at least 1", Engine.Errors);
    }

    [Fact]
    public void ShuffleKeepsEveryElementAndRandomEnumIsDeclared()
    {
        var array = Enumerable.Range(0, 20).ToArray();
        // The fixed seed makes the shuffle reproducible, so checking that the order changed is
        // deterministic.
        KickStarterUtils.Shuffle(new System.Random(3), array);
        Assert.NotEqual(Enumerable.Range(0, 20), array);
        Assert.Equal(Enumerable.Range(0, 20), array.OrderBy(i => i));
        Assert.True(Enum.IsDefined(typeof(ENEMY_MODEL), KickStarterUtils.GetRandomEnum<ENEMY_MODEL>()));
    }

    [Fact]
    public void JackpotShowsVisualSpinsAndStopsOnARealOne()
    {
        var jackpot = new GameObject("Jackpot").AddComponent<JackpotSpin>();
        // Item 0 has only visual weight and item 1 only real weight, so the intermediate spins
        // show 0 and the last one lands on 1.
        jackpot.spinItems = new[] { new SpinItem { realWeight = 0, visualWeight = 1 }, new SpinItem { realWeight = 1, visualWeight = 0 } };
        Engine.Frame();
        var spins = new List<int>();

        // Two visual spins are reported by 1.4 s, none more by 2.3 s, and the final real spin by
        // 2.4 s.
        jackpot.Spin(3, (i, count, item) => spins.Add(item));
        Engine.Run(1.4f);
        Assert.Equal(new[] { 0, 0 }, spins);
        Engine.Run(0.9f);
        Assert.Equal(new[] { 0, 0 }, spins);
        Engine.Run(0.1f);
        Assert.Equal(new[] { 0, 0, 1 }, spins);
        // GetSpins(2) yields one visual pick followed by the real one, the same order the timed
        // spin reported.
        Assert.Equal(new[] { 0, 1 }, jackpot.GetSpins(2));
    }
}
