/*
 * Formats durations and amounts for display, and compares two DateTimes either by calendar fields
 * or by real elapsed time. The three time formatters expand a second count into a TimeSpan and
 * differ only in which unit absorbs the overflow. The IsAtLeastNext checks walk the fields from
 * year downward and are what the Next*Checker components call against their last saved check.
 */
using UnityEngine;

namespace BrivaVia {
	public class LantelinUtils : MonoBehaviour {

		/// <summary>
		/// Returned by the three time formatters for any negative second count.
		/// </summary>
		private string timeNone = "--:--";

		public string GetFormattedTime(int seconds) {
			if (seconds < 0) { return timeNone; }

			// Example: 90061 seconds is 1 day, 1 hour, 1 minute and 1 second, giving
			// "01:01:01:01"; 3661 seconds has no days and gives "01:01:01".
			System.TimeSpan timeSpan = new System.TimeSpan(0, 0, seconds);
			if (timeSpan.Days > 0) {
				return string.Format("{0:00}:{1:00}:{2:00}:{3:00}", timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			} else {
				return string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			}
		}

		public string GetFormattedTime_Hours(int seconds) {
			if (seconds < 0) { return timeNone; }

			System.TimeSpan timeSpan = new System.TimeSpan(0, 0, seconds);
			// Days are folded into hours, so 90061 seconds gives "25:01:01" instead of rolling
			// over.
			return string.Format("{0:00}:{1:00}:{2:00}" , timeSpan.Days*24 + timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		}

		public string GetFormattedTime_Minutes(int seconds) {
			if (seconds < 0) { return timeNone; }

			System.TimeSpan timeSpan = new System.TimeSpan(0, 0, seconds);
			// Everything above seconds is folded into minutes, so 3661 seconds gives "61:01".
			return string.Format("{0:00}:{1:00}", timeSpan.Days*24*60 + timeSpan.Hours*60 + timeSpan.Minutes, timeSpan.Seconds);
		}

		/// <summary>
		/// Only year and month are compared and lower fields are ignored: Jan 31 23:59 to Feb 1
		/// 00:00 counts as next month, while Feb 1 to Feb 28 does not. An equal or earlier
		/// futureEvent returns false.
		/// </summary>
		public bool IsAtLeastNextMonth(System.DateTime futureEvent, System.DateTime pastEvent) {
			if (pastEvent.Year < futureEvent.Year) { return true; }
			if (pastEvent.Year > futureEvent.Year) { return false; }
			
			if (pastEvent.Month < futureEvent.Month) { return true; }
			if (pastEvent.Month > futureEvent.Month) { return false; }
			
			return false;
		}

		/// <summary>
		/// The same rule runs down to the day, so a date change one minute apart returns true,
		/// while 23 hours within one date returns false.
		/// </summary>
		public bool IsAtLeastNextDay(System.DateTime futureEvent, System.DateTime pastEvent) {
			if (pastEvent.Year < futureEvent.Year) { return true; }
			if (pastEvent.Year > futureEvent.Year) { return false; }

			if (pastEvent.Month < futureEvent.Month) { return true; }
			if (pastEvent.Month > futureEvent.Month) { return false; }

			if (pastEvent.Day < futureEvent.Day) { return true; }
			if (pastEvent.Day > futureEvent.Day) { return false; }

			return false;
		}

		public bool IsAtLeastNextHour(System.DateTime futureEvent, System.DateTime pastEvent) {
			if (pastEvent.Year < futureEvent.Year) { return true; }
			if (pastEvent.Year > futureEvent.Year) { return false; }
			
			if (pastEvent.Month < futureEvent.Month) { return true; }
			if (pastEvent.Month > futureEvent.Month) { return false; }
			
			if (pastEvent.Day < futureEvent.Day) { return true; }
			if (pastEvent.Day > futureEvent.Day) { return false; }

			if (pastEvent.Hour < futureEvent.Hour) { return true; }
			if (pastEvent.Hour > futureEvent.Hour) { return false; }

			return false;
		}

		public bool IsAtLeastNextMinute(System.DateTime futureEvent, System.DateTime pastEvent) {
			if (pastEvent.Year < futureEvent.Year) { return true; }
			if (pastEvent.Year > futureEvent.Year) { return false; }
			
			if (pastEvent.Month < futureEvent.Month) { return true; }
			if (pastEvent.Month > futureEvent.Month) { return false; }
			
			if (pastEvent.Day < futureEvent.Day) { return true; }
			if (pastEvent.Day > futureEvent.Day) { return false; }
			
			if (pastEvent.Hour < futureEvent.Hour) { return true; }
			if (pastEvent.Hour > futureEvent.Hour) { return false; }
			
			if (pastEvent.Minute < futureEvent.Minute) { return true; }
			if (pastEvent.Minute > futureEvent.Minute) { return false; }
			
			return false;
		}

		/// <summary>
		/// This measures real duration, unlike the IsAtLeastNext checks. For example, 90 minutes
		/// apart with hoursElapsed 1 gives 1.5 &gt;= 1, which is true; when pastEvent is later, the
		/// span is negative and a positive hoursElapsed gives false.
		/// </summary>
		public bool ElapsedAtLeastXHours(System.DateTime futureEvent, System.DateTime pastEvent, int hoursElapsed) {
			System.TimeSpan span = futureEvent.Subtract(pastEvent);
			
			return span.TotalHours >= hoursElapsed;
		}

		public string GetFormatedAmount(int amount) {
			// N0 adds the current culture's group separators and no decimals, for example 1234567
			// as "1,234,567" under a culture that uses commas.
			return string.Format("{0:N0}", amount);
		}
	}

}
