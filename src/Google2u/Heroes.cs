namespace Google2u
{
	/// <summary>
	/// The heroes sheet: the heroes a player can lead, each with its own model.
	/// </summary>
	public sealed class Heroes
	{
		public enum rowIds { KNIGHT, MAGE };
	}
}
