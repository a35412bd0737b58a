/*
 * Holds static product information and gives access to the assembly's localized string resources.
 * GetString and GetObject use the culture set through CultureInfo, and a null culture makes the
 * resource manager use the current UI culture.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using SolbeRia.Utilities.Properties;

namespace SolbeRia.Utilities.Resources
{
	internal abstract class Res
	{
		public static string PRODUCTNAME = "SolbeRia .NET Utility Classes";

		/// <summary>
		/// Falls back to 1.0 when no entry assembly is available.
		/// </summary>
		public static Version PRODUCTVERSION = Assembly.GetEntryAssembly() != null ?
									Assembly.GetEntryAssembly().GetName().Version :	new Version(1, 0);
		public static string PRODUCTVERSIONSTRING = string.Format("{0:D}.{1:D}.{2:D2}.{3:D2}",
									PRODUCTVERSION.Major, PRODUCTVERSION.Minor, PRODUCTVERSION.Build, PRODUCTVERSION.Revision);
		public static string COPYRIGHT = "(c) 2008 SolbeRia Imaging GmbH";

		public static string WEBSITE = "http://www.solberia.example";
		
		private static ResourceManager _resMgr = new ResourceManager("SolbeRia.Utilities.Resources.Strings", 
								  Assembly.GetExecutingAssembly());
		private static CultureInfo _cultureInfo = null;

		public static string GetString(string name)
		{
			return(_resMgr.GetString(name, _cultureInfo));
		}

		public static object GetObject(string name)
		{
			return(_resMgr.GetObject(name, _cultureInfo));
		}

		public static Bitmap GetImage(string name)
		{
			// Images come from the project's own resource manager and ignore the culture chosen
			// here.
			return(Properties.Resources.ResourceManager.GetObject(name) as Bitmap);
		}

		/// <summary>
		/// Joins the entry assembly's directory with the localized help file name. Any failure,
		/// such as a missing entry assembly, yields an empty string.
		/// </summary>
		public static string GetHelpFile()
		{
			try
			{
				string uriString = Assembly.GetEntryAssembly().CodeBase;
				Uri uri = new Uri(uriString);
				return(Path.Combine(Path.GetDirectoryName(uri.LocalPath), GetString("NAME_HELPFILE")));
			}
			catch
			{
			}
			return("");
		}

		public static CultureInfo CultureInfo
		{
			get { return(_cultureInfo); }
			set { _cultureInfo = value; }
		}
	}
}
