/*
 * A three-valued yes, no or error state, and a callback that returns a file's page count.
 */
namespace SolbeRia.PdfDt
{
	public enum TriState
	{
		Yes  = 0,
		No   = 1,
		Error  = 2
	}
	
	public delegate int PageCountDelegate(string fileName);
}
