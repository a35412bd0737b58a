using System.Collections.Generic;
using System.Windows.Forms;

namespace SolbeRia.Utilities.UI
{
	/// <summary>
	/// Keeps the localization keys of controls and column headers, grouped by their parent, and
	/// sets their captions through <see cref="LocalizationHandler"/>.
	/// </summary>
	public static class CaptionManager
	{
		private class Caption
		{
			public object Parent;
			public object Item;
			public string Key;
		}

		private static List<Caption> _captions = new List<Caption>();

		public static LocalizationHandlerDelegate LocalizationHandler { get; set; }

		/// <summary>
		/// Registers a control or column header with its key; a second call for the same item
		/// replaces the first.
		/// </summary>
		public static void AddCaption(object parent, object item, string key)
		{
			foreach (Caption caption in _captions)
			{
				if (caption.Item == item)
				{
					caption.Parent = parent;
					caption.Key = key;
					return;
				}
			}
			_captions.Add(new Caption { Parent = parent, Item = item, Key = key });
		}

		/// <summary>
		/// Returns the localized text of a key, or null when there is none.
		/// </summary>
		public static string GetCaption(string key)
		{
			if (LocalizationHandler == null || string.IsNullOrEmpty(key))
			{
				return null;
			}
			return LocalizationHandler(key);
		}

		public static void UpdateCaptions()
		{
			UpdateCaptions(null);
		}

		/// <summary>
		/// Sets the captions of a parent's items, or of all items when parent is null. Items
		/// whose key has no text keep their caption.
		/// </summary>
		public static void UpdateCaptions(object parent)
		{
			foreach (Caption caption in _captions)
			{
				if (parent != null && caption.Parent != parent)
				{
					continue;
				}
				string text = GetCaption(caption.Key);
				if (string.IsNullOrEmpty(text))
				{
					continue;
				}
				Control control = caption.Item as Control;
				ColumnHeader header = caption.Item as ColumnHeader;
				if (control != null)
				{
					control.Text = text;
				}
				else if (header != null)
				{
					header.Text = text;
				}
			}
		}

		public static void RemoveCaptions(object parent)
		{
			for (int i = _captions.Count - 1; i >= 0; i--)
			{
				if (_captions[i].Parent == parent)
				{
					_captions.RemoveAt(i);
				}
			}
		}
	}
}
