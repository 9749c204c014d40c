/*
 * Shows and parses float property values in the measurement unit supplied by an
 * IMeasureUnitService found through the descriptor context, converting to and from
 * Unit.InternalUnit. Without that service, the number is passed through unconverted in the given
 * culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace JalveVex.Basics.Drawing.Design 
{
	public class MeasuredFloatConverter : TypeConverter 
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type type) 
		{
			if(type == typeof(string)) return true;
			return base.CanConvertTo(context, type);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			float f = (float)value; 
			if(destinationType == typeof(string)) 
			{
				IMeasureUnitService cs = null; 
				if(context != null) cs = (IMeasureUnitService)context.GetService(typeof(IMeasureUnitService));
				if(cs == null) 
					return f.ToString(culture);
				float f2 = Unit.Convert(f,Unit.InternalUnit,cs.MeasureUnit);
				// The display is rounded to three decimals, so a converted 2.54321 shows as 2.543.
				f2 = (float)Math.Round(f2,3);
				return f2.ToString(culture);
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
				IMeasureUnitService cs = null; 
				if(context != null) cs = (IMeasureUnitService)context.GetService(typeof(IMeasureUnitService));
				if(cs == null) 
					return float.Parse((string)value,culture);
				float f = float.Parse((string)value,culture);
				// Parsed input is converted from the service's unit back to the internal unit
				// without rounding, so typed text is stored as its exact conversion.
				float f2 = Unit.Convert(f,cs.MeasureUnit,Unit.InternalUnit);
				return f2;
			}

			return base.ConvertFrom(context, culture, value);
		}
	}
}
