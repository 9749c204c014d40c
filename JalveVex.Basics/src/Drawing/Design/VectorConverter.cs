using System;
using System.ComponentModel;
using System.Globalization;

namespace JalveVex.Basics.Drawing.Design
{
	/// <summary>
	/// Converts a Vector to and from text of the form "x; y", the numbers in the given culture
	/// (the current culture when none is given).
	/// </summary>
	public class VectorConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type type)
		{
			if(type == typeof(string)) return true;
			return base.CanConvertTo(context, type);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType == typeof(string) && value is Vector)
			{
				if(culture == null) culture = CultureInfo.CurrentCulture;
				Vector v = (Vector)value;
				return v.X.ToString(culture) + "; " + v.Y.ToString(culture);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type type)
		{
			if(type == typeof(string)) return true;
			return base.CanConvertFrom(context, type);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if(value is string)
			{
				if(culture == null) culture = CultureInfo.CurrentCulture;
				// Text without exactly two parts, or with a part that is not a number, throws.
				string[] parts = ((string)value).Trim('(', ')', ' ').Split(';');
				if(parts.Length != 2)
					throw new FormatException("Expected \"x; y\": " + value);
				return new Vector(float.Parse(parts[0].Trim(), culture), float.Parse(parts[1].Trim(), culture));
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
