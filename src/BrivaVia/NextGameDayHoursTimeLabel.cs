/*
 * Shows a countdown to the next game day for one hours-based checker, chosen by inspector flags,
 * and refreshes it once a second. Enabling picks the checker and starts the refresh coroutine, and
 * disabling sets a flag that ends its loop.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using static BrivaVia.Lantelin;

namespace BrivaVia
{
    public class NextGameDayHoursTimeLabel : MonoBehaviour
    {
        public Text text;
        NextGameDayChecker_Hours gameDayToShow = null;
        public bool quests;
        public bool rewardPath;
        public bool loyaltyCard;
        bool done = false;

        void OnEnable()
        {
            done = false;
            gameDayToShow = GetGameDayToShow();
            StartCoroutine(RefreshCoroutine());
        }

        void OnDisable()
        {
            done = true;
        }

        /// <summary>
        /// The flags are checked in order, so the first one set wins. If none is set, this returns
        /// null.
        /// </summary>
        NextGameDayChecker_Hours GetGameDayToShow()
        {
            if (quests) return Lantelin.NextTimeChecker.Quests_Hours;
            if (rewardPath) return Lantelin.NextTimeChecker.SignUp_RewardPath_Hours;
            if (loyaltyCard) return Lantelin.NextTimeChecker.LoyaltyCard_Hours;
            return null;
        }

        IEnumerator RefreshCoroutine()
        {
            // OnEnable resets done before starting the coroutine, so each enable begins a new
            // loop.
            while (!done)
            {
                text.text = Utils.GetFormattedTime_Hours(gameDayToShow.GetSecondToNextGameDay());
                yield return new WaitForSeconds(1f);
            }
        }
    }
}
