using UnityEngine;

namespace BrivaVia {
    /// <summary>
    /// An achievement whose progress is evaluated from a float stat.
    /// </summary>
    public class Achievement_Float : AbstractAchievement {
        /// <summary>
        /// One stat drives every tier, so progress carries over from tier to tier instead of
        /// restarting.
        /// </summary>
        public Stat_Float sourceStat; // Where we get the progress from
        public Tier_Float[] tiers; // Customizable data for the achievement's levels/tiers
        
        private Tier_Float CurrentTierClass {
            get { return tiers[CurrentTier]; }
        }
        /// <summary>
        /// With 3 tiers this is 2. An empty array gives -1, and CurrentTierClass then throws.
        /// </summary>
        public override int MaxTier {
            get { return tiers.Length - 1; }
        }

        public override bool HasProgress {
            get { return true;}
        }
        public override float CurrentProgress {
            get { return sourceStat.Overall; }
        }
        public override float MaxProgress {
            get { return CurrentTierClass.limit; } 
        }
        /// <summary>
        /// Inclusive: with limit 1000, a value of exactly 1000 completes the tier. Because the stat
        /// is shared, a next tier whose limit is at or below the current value is complete as soon
        /// as it becomes current.
        /// </summary>
        public override bool Completed {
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
    public class Tier_Float {
        public string name = "Achievement Name";
        public string description = "Achievement description";
        public Sprite icon; // Achievement's icon to be displayed in the Achievements menu
        
        public Currency rewardCurrency; // Currency to get awarded with
        public float limit = 1000; // How much progress needed to complete this achievement
        public int rewardAmount = 10; // How much money to award
    }
}
