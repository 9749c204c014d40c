/*
 * Converts an ObjectPointerCollection into an InstanceDescriptor so that design-time code
 * serialization can recreate it. Keys and items are copied into two parallel arrays in index order
 * and paired with the collection's (string[], object[]) constructor. Any other value or target
 * type is handed to the base TypeConverter.
 */
#region

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

#endregion

namespace JalveVex.Reporting.Components.Design
{
	/// <summary>
	/// Lets design-time code recreate an ObjectPointerCollection through its
	/// (string[] names, object[] objects) constructor.
	/// </summary>
	public class ObjectPointerCollectionConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			ObjectPointerCollection collection = value as ObjectPointerCollection;
			// A null value or a value of any other type falls through to the base conversion.
			if (destinationType == typeof(InstanceDescriptor) && collection != null)
			{
				string[] names = new string[collection.Count];
				object[] objects = new object[collection.Count];
				// For keys "a" and "b", this gives names {"a","b"} and objects {collection[0],
				// collection[1]}; the same index in both arrays forms one pair.
				for (int i = 0; i < names.Length; i++)
				{
					names[i] = collection.Keys[i];
					objects[i] = collection[i];
				}
				ConstructorInfo ctor = typeof(ObjectPointerCollection).GetConstructor(
					new Type[] { typeof(string[]), typeof(object[]) });
				return new InstanceDescriptor(ctor, new object[] { names, objects });
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
