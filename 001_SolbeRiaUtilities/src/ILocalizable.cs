namespace SolbeRia.Utilities
{
	/// <summary>
	/// An object whose texts are localized through a <see cref="LocalizationHandlerDelegate"/>.
	/// </summary>
	public interface ILocalizable
	{
		LocalizationHandlerDelegate LocalizationHandler { get; set; }

		string Localize(string key);
	}
}
