using UnityEngine;

namespace BrivaVia {
    /// <summary>
    /// An achievement whose goal is achieved when evaluated boolean stat overrall is true.
    /// </summary>
    public class Achievement_Bool : AbstractAchievement {
        public Tier_Bool[] tiers; // Customizable data for the achievement's levels/tiers
        
        
        /// <summary>
        /// Indexed by the persisted tier. An empty array, or a saved tier beyond the array after
        /// tiers are removed, throws here.
        /// </summary>
        private Tier_Bool CurrentTierClass {
            get { return tiers[CurrentTier]; }
        }
        /// <summary>
        /// With 3 tiers this is 2. An empty array gives -1.
        /// </summary>
        public override int MaxTier {
            get { return tiers.Length - 1; }
        }

        public override bool HasProgress {
            get { return false; } // No progress, just a switch. no progress bar in UI
        }
        public override float CurrentProgress {
            get { return 0f; } // This achievement doesn't have a goal amount
        }
        public override float MaxProgress {
            get { return 1f; } // Can be complete or not
        }
        /// <summary>
        /// Each tier has its own stat. The Float and Int variants instead share one source stat
        /// across all tiers.
        /// </summary>
        public override bool Completed {
            get { return CurrentTierClass.boolStat.Overall; } // Evaluate the stat as damn simple t/f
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
    public class Tier_Bool {
        public string name = "Achievement Name";
        public string description = "Achievement description";
        public Sprite icon; // Achievement's icon to be displayed in the Achievements menu
        
        public Stat_Bool boolStat;
        public Currency rewardCurrency; // Currency to get awarded with
        public int rewardAmount = 10; // How much currency to award
    }
}
