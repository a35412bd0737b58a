namespace SolbeRia.Utilities {
	/// <summary>
	/// A class which is localizable.
	/// </summary>
	/// <remarks>
	/// To use this class you should set the <see cref="LocalizationHandler"/>
	/// property so that you can localize the way you want. The reason for doing
	/// it this way is that the localization may be done by some component in an
	/// ActiveX for example which needs references to the component to do the localization.
	/// </remarks>
	public abstract class Localizable : ILocalizable
	{
		/// <summary>
		/// Backing field of <see cref="LocalizationHandler"/>.
		/// </summary>
		private LocalizationHandlerDelegate _localizationHandler;

		public LocalizationHandlerDelegate LocalizationHandler {
			get {
				return _localizationHandler;
			}
			set {
				_localizationHandler = value;
			}
		}

		/// <summary>
		/// Localize <paramref name="key"/>.
		/// </summary>
		/// <returns>
		/// The localized version of the key.
		/// </returns>
		public string Localize(string key) {
			if (_localizationHandler != null) {
				return _localizationHandler(key);
			}
			else {
				return key;
			}
		}
	}
}
