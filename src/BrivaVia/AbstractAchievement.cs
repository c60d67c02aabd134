using System;
using UnityEngine;

namespace BrivaVia {
    /// <summary>
    /// An abstract base class for structuring achievements with tiers that provide rewards when completed.
    /// </summary>
    public abstract class AbstractAchievement : MonoBehaviour {
        /// <summary>
        /// Index of the last tier. CurrentTier never advances past it.
        /// </summary>
        public abstract int MaxTier { get; } // Max number of tiers

        public event Action TierClaimed; // Invoked whenever player claims the reward for current level
        public event Action<Currency, int> RewardGranted; // Invoked right after player is awarded a reward
        
        private int currentTier; // Highest unclaimed level.
        private bool currentTierClaimed; // False if there are more unclaimed levels
        private bool initialized; // Makes sure load is called first
        
        /// <summary>
        /// Any read or write triggers the one-time Load first, so a setter compares against saved
        /// state and never overwrites data that was never read.
        /// </summary>
        public int CurrentTier { // Highest unclaimed level of the achievement
            get {
                Initialize();
                return currentTier;
            }
            private set {
                Initialize();
                if (currentTier != value) {
                    currentTier = value;
                    Save();
                }
            }
        }
        public bool CurrentTierClaimed {
            get {
                Initialize();
                return currentTierClaimed;
            }
            private set {
                Initialize();
                if (currentTierClaimed != value) {
                    currentTierClaimed = value;
                    Save();
                }
            }
        }
        
        
        public abstract bool HasProgress { get; } // If achievement shows progress or it is a binary thing (true/false)
        public abstract float CurrentProgress { get; } // How much the player has achieved of the goal
        public abstract float MaxProgress { get; } // Goal
        public abstract bool Completed { get; } // If achievement's goal is fulfilled

        public abstract string Name { get; } // Data to show in the UI
        public abstract string Description { get; }
        public abstract Sprite Icon { get; }
        public abstract Currency RewardCurrency { get; }
        public abstract int RewardAmount { get; } // Amount of currency to reward per level
        
        
        /// <summary>
        /// Loads at most once per instance, on first property access rather than in a Unity
        /// callback.
        /// </summary>
        private void Initialize() {
            if (!initialized) {
                initialized = true;
                Load();
            }
        }
        
        /// <summary>
        /// Does nothing unless the goal is met and the tier is still unclaimed. The reward is
        /// granted before the tier changes, because RewardCurrency and RewardAmount read the
        /// current tier. Advancing first would pay the next tier's reward.
        /// </summary>
        public void Claim() {
            if (!Completed || CurrentTierClaimed) {
                return;
            }
            
            RewardCurrency.Amount += RewardAmount;
            
            if (RewardGranted != null) {
                RewardGranted.Invoke(RewardCurrency, RewardAmount);
            }
            
            // Below the last tier, claiming moves on to the next tier. On the last tier the index
            // stays, and the claimed flag blocks any further claims.
            if (CurrentTier < MaxTier) {
                CurrentTier++;
            }
            else {
                CurrentTierClaimed = true;
            }
            
            if (TierClaimed != null) {
                TierClaimed.Invoke();
            }
        }
        
        /// <summary>
        /// Keys are built from gameObject.name, so two achievements with the same name share one
        /// save slot, and renaming the object loses its progress. Both values are written whenever
        /// either one changes.
        /// </summary>
        protected virtual void Save() {
            Lantelin.Saver.Lantelin.Save<int>(currentTier, "Achievement." + gameObject.name + ".currTier");
            Lantelin.Saver.Lantelin.Save<bool>(currentTierClaimed, "Achievement." + gameObject.name + ".currTierClaimed");
        }
        
        /// <summary>
        /// A missing key keeps the field's default: tier 0, not claimed.
        /// </summary>
        protected virtual void Load() {
            string currTierKey = "Achievement." + gameObject.name + ".currTier";
            if (Lantelin.Saver.Lantelin.Exists(currTierKey)) {
                currentTier = Lantelin.Saver.Lantelin.Load<int>(currTierKey);
            }
            
            string currTierClaimedKey = "Achievement." + gameObject.name + ".currTierClaimed";
            if (Lantelin.Saver.Lantelin.Exists(currTierClaimedKey)) {
                currentTierClaimed = Lantelin.Saver.Lantelin.Load<bool>(currTierClaimedKey);
            }
        }
    }
}
