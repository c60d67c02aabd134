/*
 * Holds the enemies table as fixed in-code rows behind one static instance; GetRow maps a row id
 * straight to an array position.
 */
namespace Google2u
{
	public class EnemiesRow
	{
		public string _Model;
		public int _Initiative;
		public float _HP_mult;
		public float _DMG_mult;

		public EnemiesRow(string model, int initiative, float hpMult, float dmgMult)
		{
			_Model = model; _Initiative = initiative; _HP_mult = hpMult; _DMG_mult = dmgMult;
		}
	}

	/// <summary>
	/// The enemies sheet: one row per enemy model, with its initiative and its HP and damage
	/// multipliers.
	/// </summary>
	public sealed class Enemies
	{
		public enum rowIds
		{
			SKELETON_1, SKELETON_2, SKELETON_3, SKELETON_4, OGRE_1, OGRE_2, OGRE_3, OGRE_4,
			/// <summary>
			/// This order must match the rows array, since GetRow indexes it by the id's value:
			/// OGRE_1 is 4 and returns the fifth row.
			/// </summary>
			DARK_KNIGHT_1, DARK_KNIGHT_2, DARK_KNIGHT_3, DARK_KNIGHT_4
		};

		public static readonly Enemies Instance = new Enemies();

		/// <summary>
		/// Each row's _Model repeats its id's name.
		/// </summary>
		readonly EnemiesRow[] rows =
		{
			new EnemiesRow("SKELETON_1", 8, 0.8f, 0.8f), new EnemiesRow("SKELETON_2", 8, 0.9f, 0.9f),
			new EnemiesRow("SKELETON_3", 9, 1f, 1f), new EnemiesRow("SKELETON_4", 10, 1.1f, 1.1f),
			new EnemiesRow("OGRE_1", 4, 1.3f, 1f), new EnemiesRow("OGRE_2", 4, 1.4f, 1.1f),
			new EnemiesRow("OGRE_3", 5, 1.5f, 1.2f), new EnemiesRow("OGRE_4", 5, 1.6f, 1.3f),
			new EnemiesRow("DARK_KNIGHT_1", 6, 1.1f, 1.2f), new EnemiesRow("DARK_KNIGHT_2", 6, 1.2f, 1.3f),
			new EnemiesRow("DARK_KNIGHT_3", 7, 1.3f, 1.4f), new EnemiesRow("DARK_KNIGHT_4", 7, 1.4f, 1.5f),
		};

		public EnemiesRow GetRow(rowIds in_RowID)
		{
			return rows[(int)in_RowID];
		}
	}
}
