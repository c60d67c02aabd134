/*
 * Row contract: it returns one column's data as a string, found by column id.
 */
namespace Google2u
{
	public interface IGoogle2uRow
	{
		string GetStringData (string in_colID);
	}
}
