/*
 * Serves expandable property-grid values. It shows a value through ToString, lists its properties
 * sorted by name, and rebuilds a new instance from edited sub-property values. It also produces an
 * InstanceDescriptor from a constructor marked with AutoConstructorAttribute, so designers can
 * serialize the value as a constructor call.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

namespace JalveVex.Basics.Utils
{
	public class UniTypeConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type type) 
		{
			if(type == typeof(InstanceDescriptor)) return true;
			if(type == typeof(string)) return true;
			return base.CanConvertTo(context, type);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			if(destinationType == typeof(string)) 
			{
				// A null value displays as "[None]", the same label FillPatternEditor uses for no
				// pattern.
				if(value == null) return "[None]";
				return value.ToString();
			}
			if(destinationType == typeof(InstanceDescriptor)) 
			{
				Type t = value.GetType();
				ConstructorInfo cons = null;
				AutoConstructorAttribute consAttr = null;
				// Only the first public constructor carrying AutoConstructorAttribute is used; if
				// there is none, null is returned.
				foreach(ConstructorInfo scons in t.GetConstructors()) 
				{
					object[] attrs = scons.GetCustomAttributes(typeof(AutoConstructorAttribute),true);
					if(attrs.Length != 0) 
					{
						consAttr = attrs[0] as AutoConstructorAttribute;
						cons = scons;
						break;
					}
				}
				if(cons == null) return null;
				// Only the Special kind builds a descriptor. Each parameter names, through
				// ConstructorParamAttribute, the property whose current value is passed in that
				// position, and a parameter without the attribute throws.
				if(consAttr.Kind == AutoConstructorKind.Special) 
				{
					ParameterInfo[] pars = cons.GetParameters();
					object[] paramValues = new object[pars.Length];
					int i;
					for(i = 0; i < pars.Length; i++) 
					{
						object[] attrs = pars[i].GetCustomAttributes(typeof(ConstructorParamAttribute),true);
						if(attrs.Length == 0) throw new Exception("Param must have ConstructorParamAttribute");
						ConstructorParamAttribute paramAttr = attrs[0] as ConstructorParamAttribute;
						paramValues[i] = t.GetProperty(paramAttr.SourceProperty).GetValue(value,null);
					}
					return new InstanceDescriptor(cons,paramValues);
				}
				return null;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) 
		{
			return true;
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues) 
		{
			// The current value is read only to learn its runtime type, and a null value yields
			// null.
			object ret = context.PropertyDescriptor.GetValue(context.Instance);
			if(ret == null) return null;
			Type t = ret.GetType();
			object obj;
			// A class needs a public parameterless constructor, while a value type comes from
			// Activator. After that, every writable property named in the dictionary is copied
			// over.
			if(t.IsClass) 
				obj = t.GetConstructor(new Type[] {}).Invoke(null);
			else obj = Activator.CreateInstance(t);
			PropertyInfo[] props = t.GetProperties();
			foreach(PropertyInfo prop in props) 
			{
				if(prop.CanWrite && propertyValues.Contains(prop.Name))
					prop.SetValue(obj,propertyValues[prop.Name],null);
			}
			return obj;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) 
		{
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value.GetType(), attributes);
			pdc = SortProperties(pdc, null);
			return pdc;
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}
	}
}
