using Microsoft.Win32;

namespace SolbeRia.Utilities.Settings
{
	/// <summary>
	/// A named value below the user's registry key of the utilities.
	/// </summary>
	public class RegistrySetting
	{
		internal static string _regkey = @"Software\SolbeRia\Utilities";

		public static readonly RegistrySetting FirstTimeStart = new RegistrySetting("FirstTimeStart");

		private string _name;

		public RegistrySetting(string name)
		{
			_name = name;
		}

		/// <summary>
		/// Writes the value as text; returns false when the key can't be written.
		/// </summary>
		public bool SetValue(object value)
		{
			try
			{
				using (RegistryKey regkey = Registry.CurrentUser.CreateSubKey(_regkey))
				{
					regkey.SetValue(_name, value.ToString());
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
	}

	public enum FirstTimeStart
	{
		YES
	}
}
