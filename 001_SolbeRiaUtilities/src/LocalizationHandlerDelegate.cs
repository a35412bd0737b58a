namespace SolbeRia.Utilities
{
	/// <summary>
	/// Looks up the localized text of a key.
	/// </summary>
	public delegate string LocalizationHandlerDelegate(string key);
}
