/*
 * Lookup contract: given a row string, it returns the matching IGoogle2uRow.
 */
namespace Google2u
{
	public interface IGoogle2uDB
	{
		IGoogle2uRow GetGenRow (string in_rowString);
	}
}
