using System;
using System.Drawing;
using System.ComponentModel;

namespace SolbeRia.Utilities.ComponentModel
{
    /// <summary>
    /// This class is needed to provide a simple displayable form of the font
    /// in the Property grid component.
    /// </summary>
	public class SimplifiedFontConverter : FontConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			return null; // no sub-members for font
		}

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return false;
		}
	}
}
