// Stand-in for the Chartboost ad service (not rebuilt): logs, and counts the interstitials cached
// and shown; shows nothing.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        /// <summary>
        /// Chartboost's CBLocation has many more named locations; only Level Start exists in this
        /// stub.
        /// </summary>
        public static readonly CBLocation LevelStart = new CBLocation("Level Start");
        public override string ToString() { return name; }
    }

    public static class CBExternal
    {
        public static void init() { Debug.Log("Chartboost: init"); }
    }

    public static class Chartboost
    {
        public static int Cached, Shown;
        static Chartboost() { Engine.ResetHooks.Add(() => { Cached = Shown = 0; }); }
        public static void cacheInterstitial(CBLocation location) { Cached++; Debug.Log("Chartboost: interstitial cached at " + location); }
        public static void showInterstitial(CBLocation location) { Shown++; Debug.Log("Chartboost: interstitial shown at " + location); }
    }
}
