using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;

namespace SolbeRia.Utilities.ComponentModel
{
	/// <summary>
	/// <see cref="EnumConverter">EnumConverter</see> class that enables the
	/// user to set the enum values to names which are localized, which means
	/// that all of the names that appear in the <see cref="PropertyGrid">PropertyGrid</see>
	/// can be localized, rather than those values being hardcoded.
	/// </summary>
	/// <remarks>
	/// To localize values we create a <see cref="LocalizedNamedField">LocalizedNamedField</see>
	/// for every enum field we're interested in. The names of our fields are
	/// then translated by a <see cref="LocalizationHandlerDelegate">LocalizationHandlerDelegate</see>.
	/// Like this:
	/// <code>
	/// public static string Localize(string name)
	/// {
	/// 	&lt;Insert localization code here&gt;
	/// }
	/// LocalizableEnumConverter.LocalizationHandler = new LocalizationHandlerDelegate(Localize);
	/// </code>
	/// </remarks>
	/// <example>
	/// <para>
	/// Here we have two enums, which have some attributes applied.
	/// <i>EnumPM</i> utilizes the standard <see cref="EnumConverter">EnumConverter</see>,
	/// which will return the enum name directly. <i>EnumPMLocalized</i>
	/// utilizes the <i>LocalizableEnumConverter</i> class which will
	/// use our lookup table to return the correct string in the current locale.
	/// </para>
	/// <para>
	/// The list which is presented to you in the dropdowns in the
	/// <see cref="PropertyGrid">PropertyGrid</see> software is generated as
	/// all of the values in the enum - QualityMode.Fast, QualityMode.Normal
	/// and QualityMode.Best in the example below - which are converted
	/// into strings. Enum members may be hidden by applying the
	/// <see cref="System.ComponentModel.BrowsableAttribute">BrowsableAttribute</see>(false) 
	/// </para>
	/// 
	/// public enum <b>EnumPM</b> 
	/// {
	/// [ <b>Browsable</b>(false) ] none = -1,
	/// [ <b>Description</b>(&quot;Fast&quot;) ] Fast,
	/// [ <b>Description</b>(&quot;Normal&quot;) ] Normal,
	/// [ <b>Description</b>(&quot;Best&quot;)] Best
	/// }
	/// | 
	/// public enum <b>EnumPMLocalized</b> 
	/// {
	/// [ <b>Browsable</b>(false) ] none = -1,
	/// [ <b>LocalizableDescription</b>(&quot;Fast&quot;) ] Fast,
	/// [ <b>LocalizableDescription</b>(&quot;Normal&quot;) ] Normal,
	/// [ <b>LocalizableDescription</b>(&quot;Best&quot;)] Best
	/// }
	/// </example>
	/// <see cref="System.ComponentModel.BrowsableAttribute">BrowsableAttribute</see>
	public class LocalizableEnumConverter: EnumConverter
	{
		SortedList<object, string> _objectToName = new SortedList<object, string>();

		private static LocalizationHandlerDelegate _localizationHandler;
		public static LocalizationHandlerDelegate LocalizationHandler
		{
			get
			{
				return _localizationHandler;
			}
			set
			{
				_localizationHandler = value;
			}
		}

		public LocalizableEnumConverter(Type type)
			: base(type)
		{
			// Investigate type, find members included in dropdowns
			// and their textual representations
			Type reflectionType = TypeDescriptor.GetReflectionType(type);
			if (reflectionType == null)
				reflectionType = type;

			FieldInfo[] fields = reflectionType.GetFields(BindingFlags.Public | BindingFlags.Static);
			ArrayList resultArray = null;
			if (fields != null && fields.Length > 0)
			{
				resultArray = new ArrayList(fields.Length);
			}

			if (resultArray != null)
			{
				foreach (FieldInfo field in fields)
				{
					// Include members unless [Browsable(false)] is specified
					BrowsableAttribute browsableAttribute = null;
					foreach (Attribute attribute in field.GetCustomAttributes(typeof(BrowsableAttribute), false))
					{
						browsableAttribute = attribute as BrowsableAttribute;
					}

					if (browsableAttribute == null || browsableAttribute.Browsable)
					{
						object value = null;
						try
						{
							if (field.Name != null)
							{
								value = Enum.Parse(EnumType, field.Name);
							}
						}
						catch (ArgumentException)
						{
							// Ignore unexpected exceptions
						}

						if (value != null)
						{
							// Field is defined and browsable
							LocalizedNamedField namedField = new LocalizedNamedField(field, LocalizableEnumConverter.LocalizationHandler);

							// Add to lookup tables
							// Names that share a value keep the first name's text.
							string text = namedField.ToString();
							if (!_objectToName.ContainsKey(value))
								_objectToName.Add(value, text);
						}
					}
				}
			}
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <returns>
		/// An Object that represents the converted value.
		/// </returns>
		/// <param name="context">
		/// An <see cref="ITypeDescriptorContext"/> that provides a format context.
		/// </param>
		/// <param name="culture">A <see cref="CultureInfo"/>. If <b>null</b> is passed, the current culture is assumed</param>
		/// <param name="value">The <see cref="Object"/> to convert</param>
		/// <param name="destinationType">The <see cref="Type"/> to convert the <see param="value"/> parameter to</param>
		/// <exception cref="System.ArgumentNullException">The <see param="destinationType"/> parameter is <b>null</b></exception>
		/// <exception cref="System.NotSupportedException">The conversion cannot be performed</exception>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == null)
				throw new ArgumentNullException("destinationType");

			if (destinationType == typeof(string))
			{
				// Conversion from Type to string
				if (value == null)
					return string.Empty;

				if (_objectToName.ContainsKey(value))
				{
					return _objectToName[value];
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Converts the given object to the converter's native type.
		/// </summary>
		/// <param name="context">
		/// An <see cref="T:System.ComponentModel.ITypeDescriptorContext">ITypeDescriptorContext</see> that provides a format context.
		/// </param>
		/// <param name="culture">A <see cref="T:System.Globalization.CultureInfo">CultureInfo</see> If <b>null</b> is passed, the current culture is assumed.</param>
		/// <param name="value">The <see cref="T:System.Object">Object</see> to convert</param>
		/// <returns>
		/// An <see cref="T:System.Object">Object</see> that represents the converted value.
		/// </returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				// See if we have a known field with the localized name in the given culture
				string text = ((string)value).Trim();
				int index = _objectToName.IndexOfValue(text);
				if (index >= 0)
					return _objectToName.Keys[index];
			}

			return base.ConvertFrom(context, culture, value);
		}
	}
}
