/*
 * Persists the time of the last check, keyed by GameObject name, and reports whether the clock
 * hour has changed since then by calendar fields, not by sixty elapsed minutes.
 */
using UnityEngine;

namespace BrivaVia {
	public class NextHourChecker : MonoBehaviour {

		/// <summary>
		/// MinValue makes IsNextHour true until SetCheckAtNow runs or a loaded value replaces it.
		/// </summary>
		private System.DateTime lastCheck = System.DateTime.MinValue;
		private bool initialized = false;

		// Load is called to initialize class
		private void Initialize() {
			if (!initialized) {
				Load();
				initialized = true;
			}
		}

		// Public methods
		public bool IsNextHour() {
			Initialize();

			return Lantelin.Utils.IsAtLeastNextHour(System.DateTime.Now, lastCheck);
		}

		public void SetCheckAtNow() {
			lastCheck = System.DateTime.Now;
			Save();
		}

		// Save/Load Methods
		private void Save() {
			Lantelin.Saver.Lantelin.Save (lastCheck.ToBinary(), "NextTimeChecker.Hour." + gameObject.name + ".lastCheck");
		}

		private void Load() {
			string path = "NextTimeChecker.Hour." + gameObject.name + ".lastCheck";
			if (Lantelin.Saver.Lantelin.Exists(path)) {
				lastCheck = System.DateTime.FromBinary( Lantelin.Saver.Lantelin.Load<long>(path) );
			}
		}
	}

}
