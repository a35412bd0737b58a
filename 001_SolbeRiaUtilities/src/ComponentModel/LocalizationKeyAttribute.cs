using System;

namespace SolbeRia.Utilities.ComponentModel
{
	/// <summary>
	/// Names the localization key of a type, an enum value or a field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Field, AllowMultiple = false)]
	public class LocalizationKeyAttribute : Attribute
	{
		public LocalizationKeyAttribute(string key)
		{
			Key = key;
		}

		public string Key { get; private set; }
	}
}
