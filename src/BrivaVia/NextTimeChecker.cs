/*
 * Holds inspector-assigned checker references that other components reach through
 * Lantelin.NextTimeChecker, as RewardPath does.
 */
using UnityEngine;

namespace BrivaVia {
	public class NextTimeChecker : MonoBehaviour {

		public NextDayChecker SignUp_RewardPath;
		public NextDayChecker Quests;

		public NextGameDayChecker_Hours SignUp_RewardPath_Hours;
		public NextGameDayChecker_Hours Quests_Hours;
		public NextGameDayChecker_Hours LoyaltyCard_Hours;
	}

}
