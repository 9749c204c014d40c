/*
 * Converts BorderLine values to and from text made of a width, a style and a color separated by
 * spaces. It also rebuilds a BorderLine from its Style, Color and Width values when the grid edits
 * a sub-property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using JalveVex.Basics.Utils;
using System.Globalization;

namespace JalveVex.Basics.Drawing.Design
{
	internal class BorderLineConverter : UniTypeConverter
	{
		public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues) 
		{
			// Each entry is unboxed to its exact type, so the dictionary must hold a LineStyle, a
			// Color and a float under these three keys.
			return new BorderLine((LineStyle)propertyValues["Style"],(Color)propertyValues["Color"],(float)propertyValues["Width"]);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type type) 
		{
			if(type == typeof(string)) 
				return true;
			return base.CanConvertTo(context, type);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			BorderLine b = (BorderLine)value; 
			if(destinationType == typeof(string)) 
			{
				TypeConverter clrConverter = TypeDescriptor.GetConverter(typeof(Color));
				// The width is written in the given culture, the style by its enum name and the
				// color in invariant form, which matches what ConvertFrom parses back.
				return b.Width.ToString(culture) + " " + b.Style.ToString() + " " 
					+ clrConverter.ConvertToInvariantString(b.Color);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}


		public override bool CanConvertFrom(ITypeDescriptorContext context, Type type) 
		{
			if(type == typeof(string)) 
				return true;
			return base.CanConvertFrom(context, type);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
		{
			if(value is string) 
			{
				string s = (string)value;
				string[] strValues = s.Split(' ');
				float Width = float.Parse(strValues[0],culture);
				TypeConverter styleConverter = TypeDescriptor.GetConverter(typeof(LineStyle));
				LineStyle Style = (LineStyle)styleConverter.ConvertFromInvariantString(strValues[1]);
				TypeConverter clrConverter = TypeDescriptor.GetConverter(typeof(Color));
				string str = string.Empty;
				// Every token after the second belongs to the color. The tokens are joined with no
				// separator, so a color written with spaces reaches the color converter with those
				// spaces removed.
				for(int i = 2; i < strValues.Length; i++) str += strValues[i];
				Color Color = (Color)clrConverter.ConvertFromInvariantString(str);
				return new BorderLine(Style,Color,Width);
			}

			return base.ConvertFrom(context, culture, value);
		}
	}
}
