using System;
using System.ComponentModel;
using System.Globalization;

namespace JalveVex.Basics.Drawing.Design
{
	/// <summary>
	/// Converts a Unit to and from its name; the standard values are the units offered for display.
	/// </summary>
	internal class UnitConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type type)
		{
			if(type == typeof(string)) return true;
			return base.CanConvertTo(context, type);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType == typeof(string) && value is Unit)
				return ((Unit)value).Name;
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
				return Unit.FromName(((string)value).Trim());
			return base.ConvertFrom(context, culture, value);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Millimeter, Centimeter and Inch; the internal unit is not offered.
		/// </summary>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(new Unit[] { Unit.Millimeter, Unit.Centimeter, Unit.Inch });
		}
	}
}
