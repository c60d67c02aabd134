/*
 * Tracks a sequence of daily rewards: currentReward is the index on offer, and lastRewardClaimed
 * is the highest index taken, or -1 for none. Claiming records the index and restarts the shared
 * SignUp_RewardPath_Hours timer. Initialization advances the index by one if it is claimed and
 * that game day has passed, so the index moves at most once per component lifetime. Both values
 * are saved under fixed keys.
 */
using UnityEngine;

namespace BrivaVia {
	public class RewardPath : MonoBehaviour {

		public bool cyclic = false;

		public int rewardPathLength = 30;
		private int currentReward = 0;
		private int lastRewardClaimed = -1;

		private bool initialized = false;

		public int CurrentReward {
			get {
				Initialize();
				return currentReward;
			}
			private set {
				if (currentReward != value) {
					currentReward = value;
					Save();

					if (CurrentRewardChangedEvent != null) { CurrentRewardChangedEvent(); }
				}
			}
		}

		public bool CurrentRewardClaimed {
			get {
				Initialize();
				return lastRewardClaimed == CurrentReward;
			}
		}

		private void Initialize() {
			if (!initialized) {
				// The flag is set before Load and CheckNextReward because CurrentRewardClaimed and
				// Save read CurrentReward, which calls Initialize again.
				initialized = true;
				Load();
				CheckNextReward();
			}
		}

		void Start() {
			Initialize();
		}

		private void ResetPath() {
			lastRewardClaimed = -1;
			CurrentReward = 0;
			CheckNextReward();
			Save();
		}

		private void CheckNextReward() {
			if (CurrentRewardClaimed) {

				if (Lantelin.NextTimeChecker.SignUp_RewardPath_Hours.IsNextGameDay()) {
					CurrentReward++;

					if (cyclic) {
						// With cyclic on and a length of 30, advancing past index 29 reaches 30
						// and resets the path to index 0 with nothing claimed. Without cyclic, the
						// index keeps growing past the length.
						if (CurrentReward >= rewardPathLength) {
							ResetPath();
						}
					}


				}
			}
		}

		// Public methods
		public void ClaimCurrentReward() {
			if (!CurrentRewardClaimed) {
				Lantelin.NextTimeChecker.SignUp_RewardPath_Hours.SetCheckAtNow();
				
				lastRewardClaimed = CurrentReward;
				Save();

				if (CurrentRewardClaimedEvent != null) { CurrentRewardClaimedEvent(); }
			}
		}

		public bool IsRewardClaimed(int rewardIndex) {
			Initialize();
			// Treats rewards as claimed in order, so every index up to the last one claimed counts
			// as taken.
			return rewardIndex <= lastRewardClaimed;
		}

		#region Save/Load Methods
		private void Save() {
			Lantelin.Saver.Lantelin.Save (CurrentReward, "SignUp.RewardPath.currentReward");
			Lantelin.Saver.Lantelin.Save (lastRewardClaimed, "SignUp.RewardPath.lastRewardClaimed");
		}

		private void Load() {
			if (Lantelin.Saver.Lantelin.Exists("SignUp.RewardPath.currentReward")) {
				currentReward = Lantelin.Saver.Lantelin.Load<int>("SignUp.RewardPath.currentReward");
			} 
			if (Lantelin.Saver.Lantelin.Exists("SignUp.RewardPath.lastRewardClaimed")) {
				lastRewardClaimed = Lantelin.Saver.Lantelin.Load<int>("SignUp.RewardPath.lastRewardClaimed");
			}

		}
		#endregion

		#region Events
		public event System.Action CurrentRewardClaimedEvent;
		public event System.Action CurrentRewardChangedEvent;
		#endregion
	}


}
