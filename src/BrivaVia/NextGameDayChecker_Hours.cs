/*
 * Splits each day into blocks of gameDayHours counted from midnight and keeps a persisted
 * deadline, nextGameDay, after which a new game day counts as started. SetCheckAtNow moves the
 * deadline to the end of the current block, but only once the old deadline has passed.
 */
using UnityEngine;

namespace BrivaVia {
	public class NextGameDayChecker_Hours : MonoBehaviour {

		private System.DateTime nextGameDay;
		private bool initialized = false;

		public int gameDayHours = 8;

		// Load is called to initialize class
		private void Initialize() {
			if (!initialized) {
				initialized = true;
				// Defaulting to the current block's start means that, with nothing saved, the
				// deadline has already passed and the first check reports a new game day.
				nextGameDay = GetLatestGameDayStart();

				Load();
			}
		}

		// Public methods
		public bool IsNextGameDay() {
			Initialize();

			return System.DateTime.Compare(System.DateTime.Now, nextGameDay) > 0;
		}

		public void SetCheckAtNow() {
			Initialize();
			if (System.DateTime.Compare(System.DateTime.Now, nextGameDay) > 0) {
				nextGameDay = GetLatestGameDayStart().Add(new System.TimeSpan(gameDayHours, 0, 0));
				Save();
			}
		}

		private System.DateTime GetLatestGameDayStart() {
			if (24 % gameDayHours != 0) {
				Debug.LogWarning("GameDay length (" + gameDayHours + "h) is not whole fraction of a day(24h). Game days will not be calculated properly!");
			}

			System.DateTime now = System.DateTime.Now;
			// Integer division floors the hour to a block start. With 8-hour days, 14:35 gives
			// 14/8=1, so the block starts at 08:00 and the next deadline is 16:00.
			int reCalculatedToGameDayHour = (now.Hour/gameDayHours) * gameDayHours;
			return new System.DateTime(now.Year, now.Month, now.Day, reCalculatedToGameDayHour, 0, 0);
		}

		public int GetSecondToNextGameDay() {
			Initialize();
			if (System.DateTime.Compare(System.DateTime.Now, nextGameDay) > 0) { return 0; }
			return (int)(nextGameDay.Subtract(System.DateTime.Now)).TotalSeconds;
		}

		// Save/Load Methods
		private void Save() {
			Lantelin.Saver.Lantelin.Save (nextGameDay.ToBinary(), "NextGameDayChecker_Hours." + gameObject.name + ".nextGameDay");
		}

		private void Load() {
			string path = "NextGameDayChecker_Hours." + gameObject.name + ".nextGameDay";
			if (Lantelin.Saver.Lantelin.Exists(path)) {
				nextGameDay = System.DateTime.FromBinary( Lantelin.Saver.Lantelin.Load<long>(path) );
			}
		}
	}

}
