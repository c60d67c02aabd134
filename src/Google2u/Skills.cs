namespace Google2u
{
	/// <summary>
	/// The skills sheet: the skills a hero can take into a dungeon.
	/// </summary>
	public sealed class Skills
	{
		public enum rowIds { DEMORALIZE, STUN, DOUBLE_ATTACK, RESURRECTION };
	}
}
