using System;
using System.ComponentModel;
using System.Globalization;
using SolbeRia.Utilities.Resources;

namespace SolbeRia.Utilities.ComponentModel
{
	/// <summary>
	/// LocalizableBooleanConverter.
	/// </summary>
	public class LocalizableBooleanConverter : BooleanConverter
	{
		/// <summary> 
		/// Converts the object to the specified type.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == null) 
			{
				throw new ArgumentNullException("destinationType");
			}

			if (destinationType != typeof(string)) 
			{
				throw GetConvertToException(value, destinationType);
			}

			if (value == null)
			{
				return string.Empty;
			}

			try
			{
				if (value is bool)
				{
					if ((bool)value)
					{
						return (Strings.TRUE);
					}
					else if (!(bool)value)
					{
						return (Strings.FALSE);
					}
				}

				if ((value is string) && 
					(((string)value) == Strings.TRUE || ((string)value) == Strings.FALSE))
				{
					return value;
				}
		
			}
			catch
			{
			}

			return value.ToString();
		}

		/// <summary>
		/// Returns a converted object from the value.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				string findValue = ((string)value).Trim();
				if (findValue == Strings.TRUE)
				{
					return (true);
				}
				else if (findValue == Strings.FALSE)
				{
					return (false);
				}
				else 
				{
					return bool.Parse(findValue);
				}
			}
			else 
			{
				return base.ConvertFrom(context, culture, value);
			}
		}
	}
}
