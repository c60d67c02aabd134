/*
 * Exposes an achievement driven by an integer stat: the base class's CurrentTier selects which
 * entry of tiers every getter reads, and Completed compares the stat's overall value against that
 * tier's limit.
 */
using UnityEngine;

namespace BrivaVia {
    /// <summary>
    /// An achievement whose progress is evaluated from an int stat.
    /// </summary>
    public class Achievement_Int : AbstractAchievement {
        public Stat_Int sourceStat; // Where we get the progress from
        public Tier_Int[] tiers; // Customizable data for the achievement's levels/tiers
        
        private Tier_Int CurrentTierClass {
            get { return tiers[CurrentTier]; }
        }
        public override int MaxTier {
            // With three tiers MaxTier is 2, so CurrentTier runs from 0 to 2 and the index in
            // CurrentTierClass stays in range; tiers needs at least one entry.
            get { return tiers.Length - 1; }
        }

        public override bool HasProgress {
            get { return true; }
        }
        public override float CurrentProgress {
            get { return sourceStat.Overall; }
        }
        public override float MaxProgress {
            get { return CurrentTierClass.limit; } 
        }
        public override bool Completed {
            // The check is inclusive, so a stat overall of 1000 against a limit of 1000 already
            // counts as completed.
            get { return sourceStat.Overall >= CurrentTierClass.limit; }
        }
        
        public override string Name {
            get { return CurrentTierClass.name; }
        }
        public override string Description {
            get { return CurrentTierClass.description; }
        }
        public override Sprite Icon {
            get { return CurrentTierClass.icon; }
        }
        public override Currency RewardCurrency {
            get { return CurrentTierClass.rewardCurrency; }
        }
        public override int RewardAmount {
            get { return CurrentTierClass.rewardAmount; }
        }
    }
    
    [System.Serializable]
    public class Tier_Int {
        public string name = "Achievement Name";
        public string description = "Achievement description";
        public Sprite icon;
        
        public Currency rewardCurrency;
        /// <summary>
        /// The threshold for this tier, also returned as MaxProgress.
        /// </summary>
        public int limit = 1000;
        public int rewardAmount = 10;

    }
}
