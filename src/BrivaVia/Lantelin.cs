/*
 * Gives static access to one scene-wide Lantelin component and the manager components assigned to
 * its fields, so other code can write Lantelin.Saver or Lantelin.Utils without holding a
 * reference. The instance is found lazily by a scene search and then cached, and destroying it
 * clears the cache so the next access searches again.
 */
using UnityEngine;

namespace BrivaVia {
	public class Lantelin : MonoBehaviour {

		public LantelinUtils utils;
		public SaverManager saver;
		public Timer timer;
		public CurrencyManager currency;
		public EnergyManager energy;
		public SignUp signUp;
		public NextTimeChecker nextTimeChecker;
		public Casino casino;
		public RateMe rateMe;
		public StatsManager stats;
		public SocialManager social;
		public AchievementManager achievements;

		private static Lantelin instance = null;
		/// <summary>
		/// FindObjectOfType runs only while the cache is null, so when no Lantelin exists every
		/// access repeats the search and gets null.
		/// </summary>
		private static Lantelin Instance {
			get {
				if (instance == null) {
					instance = (Lantelin)GameObject.FindObjectOfType(typeof(Lantelin));
				}
				return instance;
			}
		}

		/// <summary>
		/// Clearing the static cache stops later accesses from reaching this component once it is
		/// destroyed.
		/// </summary>
		void OnDestroy() {
			instance = null;
		}

		// Static access methods
		public static LantelinUtils Utils { get { if (Instance == null) { return null; } return Instance.utils; } }
		/// <summary>
		/// Each accessor returns null instead of throwing when no Lantelin is found, so callers
		/// that chain further members, such as Lantelin.Saver.Lantelin, need one present in the
		/// scene.
		/// </summary>
		public static SaverManager Saver { get { if (Instance == null) { return null; } return Instance.saver; } }
		public static Timer Timer { get { if (Instance == null) { return null; } return Instance.timer; } }
		public static CurrencyManager Currency { get { if (Instance == null) { return null; } return Instance.currency; } }
		public static EnergyManager Energy { get { if (Instance == null) { return null; } return Instance.energy; } }
		public static SignUp SignUp { get { if (Instance == null) { return null; } return Instance.signUp; } }
		public static NextTimeChecker NextTimeChecker { get { if (Instance == null) { return null; } return Instance.nextTimeChecker; } }
		public static Casino Casino { get { if (Instance == null) { return null; } return Instance.casino; } }
		public static RateMe RateMe { get { if (Instance == null) { return null; } return Instance.rateMe; } }
		public static StatsManager Stats { get { if (Instance == null) { return null; } return Instance.stats; } }
		public static SocialManager Social { get { if (Instance == null) { return null; } return Instance.social; } }
		public static AchievementManager Achievements { get { if (Instance == null) { return null; } return Instance.achievements; } }
	}

}
