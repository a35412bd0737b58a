/*
 * Declares P/Invoke signatures for shell path and URL helpers in shlwapi.dll, using the Auto
 * charset. Callers must size the StringBuilder buffers that receive results. URL_UNESCAPE is a
 * flag for UrlCombine, whose int result is compared against S_OK.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace SolbeRia.Utilities.Win32
{
	public abstract class Shlwapi
	{
		public static readonly uint URL_UNESCAPE = 0x10000000;

		public static readonly int S_OK = 0;

		// --------------------------------------------------------------

		[DllImport("shlwapi.dll", CharSet=CharSet.Auto)]
		public static extern bool PathRelativePathTo(StringBuilder result, string from, uint 
			attrFrom, string to, uint attrTo);

		[DllImport("shlwapi.dll", CharSet=CharSet.Auto)]
		public static extern bool PathCanonicalize(StringBuilder result, string path);

		[DllImport("shlwapi.dll", CharSet=CharSet.Auto)]
		public static extern int PathCommonPrefix(string file1, string file2, 
			StringBuilder result);

		/// <summary>
		/// pcchCombined carries the buffer size in and the length needed or written back out.
		/// </summary>
		[DllImport("shlwapi.dll", CharSet=CharSet.Auto)]
		public static extern int UrlCombine(string baseStr, string relativeStr, 
			StringBuilder result, ref uint pcchCombined, uint dwFlags);
	}
}
