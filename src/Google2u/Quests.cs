/*
 * Holds the quests table as fixed in-code rows behind one static instance; each row gives a range
 * for the target amount, ranges for the gem and gold rewards, the reward type and a group number.
 */
namespace Google2u
{
	public class QuestsRow
	{
		public int _MinAmount;
		public int _MaxAmount;
		public int _MinRewardGems;
		public int _MaxRewardGems;
		public int _MinRewardGold;
		public int _MaxRewardGold;
		public string _RewardType;
		/// <summary>
		/// Holds a {0} placeholder, as in "Kill {0} enemies".
		/// </summary>
		public string _Description;
		public int _Group;

		public QuestsRow(int minAmount, int maxAmount, int minRewardGems, int maxRewardGems, int minRewardGold, int maxRewardGold, string rewardType, string description, int group)
		{
			_MinAmount = minAmount; _MaxAmount = maxAmount;
			_MinRewardGems = minRewardGems; _MaxRewardGems = maxRewardGems;
			_MinRewardGold = minRewardGold; _MaxRewardGold = maxRewardGold;
			_RewardType = rewardType; _Description = description; _Group = group;
		}
	}

	/// <summary>
	/// The daily quests sheet: one row per quest class. Quests of one group never run on the same day.
	/// </summary>
	public sealed class Quests
	{
		/// <summary>
		/// This order must match the rows array, which GetRow indexes by the id's value.
		/// </summary>
		public enum rowIds { DEAL_DAMAGE, FIND_KEYS, FIND_TREASURES, HAVE_GOLD, KILL_ENEMIES, LOOT_GOLD, SPEND_GEMS };

		public static readonly Quests Instance = new Quests();

		/// <summary>
		/// Group numbers pair the rows: 0 holds damage and kills, 1 keys and treasures, 2 the two
		/// gold quests, and 3 only gem spending.
		/// </summary>
		readonly QuestsRow[] rows =
		{
			new QuestsRow(50, 150, 2, 4, 100, 200, "BOTH", "Deal {0} damage", 0),
			new QuestsRow(2, 4, 2, 4, 100, 200, "BOTH", "Find {0} keys", 1),
			new QuestsRow(1, 2, 3, 5, 150, 300, "GEMS", "Find {0} treasures", 1),
			new QuestsRow(500, 1000, 0, 0, 100, 200, "GOLD", "Have {0} gold", 2),
			new QuestsRow(5, 15, 2, 4, 100, 200, "BOTH", "Kill {0} enemies", 0),
			new QuestsRow(100, 300, 1, 3, 0, 0, "GEMS", "Loot {0} gold", 2),
			new QuestsRow(5, 20, 0, 0, 200, 400, "GOLD", "Spend {0} gems", 3),
		};

		public QuestsRow GetRow(rowIds in_RowID)
		{
			return rows[(int)in_RowID];
		}
	}
}
