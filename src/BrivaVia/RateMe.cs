using UnityEngine;

namespace BrivaVia {
	public class RateMe : MonoBehaviour {

		private bool alreadyRated = false;
		private bool initialized = false;

		public string iOS_link = string.Empty;
		public string GooglePlay_link = string.Empty;

		// Properties
		public bool AlreadyRated {
			get {
				Initialize();
				return alreadyRated;
			}
			set {
				Initialize();

				if (alreadyRated != value) {
					alreadyRated = value;
					Save();
				}

			}
		}

		public bool IsRateMeAvailable {
			get {
				return !string.IsNullOrEmpty(GetLink());
			}
		}

		private void Initialize() {
			if (!initialized) {
				initialized = true;
				Load();
			}
		}

		// Public method
		public void OpenRateMe() {
			if (IsRateMeAvailable) {
				Application.OpenURL(GetLink());
			}
		}

		private string GetLink() {
			// Choose link for specific platform
			
#if UNITY_IOS
			return iOS_link;
#else
			return GooglePlay_link;
#endif

		}


		// Save/Load Methods
		private void Save() {
			Lantelin.Saver.Lantelin.Save (AlreadyRated, "RateMe.alreadyRated");
		}

		private void Load() {
			if (Lantelin.Saver.Lantelin.Exists("RateMe.alreadyRated")) {
				alreadyRated = Lantelin.Saver.Lantelin.Load<bool>("RateMe.alreadyRated");
			}
		}
	}

}
