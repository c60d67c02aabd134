/*
 * Holds the seven-day sign-up reward table as fixed rows behind one static instance.
 */
namespace Google2u
{
	public class SignUpRow
	{
		public int _Day;
		public string _RewardType;
		public int _RewardAmount;

		public SignUpRow(int day, string rewardType, int rewardAmount)
		{
			_Day = day; _RewardType = rewardType; _RewardAmount = rewardAmount;
		}
	}

	/// <summary>
	/// The sign-up sheet: the reward of each day of the reward path.
	/// </summary>
	public sealed class SignUp
	{
		/// <summary>
		/// Ids count from zero while _Day counts from 1: DAY_3 has value 2 and returns the row for
		/// day 3, which gives 5 gems.
		/// </summary>
		public enum rowIds { DAY_1, DAY_2, DAY_3, DAY_4, DAY_5, DAY_6, DAY_7 };

		public static readonly SignUp Instance = new SignUp();

		readonly SignUpRow[] rows =
		{
			new SignUpRow(1, "GOLD", 100), new SignUpRow(2, "GOLD", 200), new SignUpRow(3, "GEMS", 5), new SignUpRow(4, "GOLD", 500),
			new SignUpRow(5, "GEMS", 10), new SignUpRow(6, "GOLD", 1000), new SignUpRow(7, "GEMS", 25),
		};

		public SignUpRow GetRow(rowIds in_RowID)
		{
			return rows[(int)in_RowID];
		}
	}
}
