using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace JalveVex.Basics.Utils
{
	/// <summary>
	/// One Stored property of a type: how it is written and read by the serializer.
	/// </summary>
	internal class MetaProperty
	{
		private PropertyInfo propertyInfo ;
		private StoredModes storedMode ;
		private StoredTypes storedType ;
		private TypeConverter converter ;
		private DefaultValueAttribute defaultValue ;
		private MethodInfo shouldSerialize ;

		public MetaProperty ( PropertyInfo pi, StoredModes mode, StoredTypes type )
		{
			propertyInfo = pi ;
			storedType = type ;
			storedMode = EffectiveMode ( pi.PropertyType, mode ) ;
			PropertyDescriptor pd = TypeDescriptor.GetProperties ( pi.DeclaringType ) [ pi.Name ] ;
			converter = pd != null ? pd.Converter : TypeDescriptor.GetConverter ( pi.PropertyType ) ;
			defaultValue = ( DefaultValueAttribute ) Attribute.GetCustomAttribute ( pi, typeof ( DefaultValueAttribute ) ) ;
			shouldSerialize = pi.DeclaringType.GetMethod ( "ShouldSerialize" + pi.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null ) ;
		}

		/// <summary>
		/// Folds a declared mode into the two the serializer writes: Never stays Never, Atoms,
		/// collections and images are child elements, everything else is an attribute written
		/// through the property's converter.
		/// </summary>
		private static StoredModes EffectiveMode ( Type t, StoredModes declared )
		{
			if ( declared == StoredModes.Never )
				return StoredModes.Never ;
			if ( t == typeof ( string ) )
				return StoredModes.Attribute ;
			if ( typeof ( Atom ).IsAssignableFrom ( t ) || typeof ( IEnumerable ).IsAssignableFrom ( t ) || typeof ( Image ).IsAssignableFrom ( t ) )
				return StoredModes.Entity ;
			return StoredModes.Attribute ;
		}

		public string Name { get { return propertyInfo.Name ; } }

		public StoredModes StoredMode { get { return storedMode ; } }

		public StoredTypes StoredType { get { return storedType ; } }

		public TypeConverter Converter { get { return converter ; } }

		public object GetValue ( object obj )
		{
			return propertyInfo.GetValue ( obj, null ) ;
		}

		public void SetValue ( object obj, object value )
		{
			if ( propertyInfo.CanWrite )
				propertyInfo.SetValue ( obj, value, null ) ;
		}

		/// <summary>
		/// A value equal to the declared default, or one that ShouldSerializeX declines, is not
		/// written; so is a read-only scalar, which could not be read back.
		/// </summary>
		public bool NeedSerialize ( object obj, object value )
		{
			if ( storedMode == StoredModes.Never )
				return false ;
			if ( storedMode == StoredModes.Attribute && !propertyInfo.CanWrite )
				return false ;
			if ( defaultValue != null && object.Equals ( value, defaultValue.Value ) )
				return false ;
			if ( shouldSerialize != null && shouldSerialize.ReturnType == typeof ( bool ) )
				return ( bool ) shouldSerialize.Invoke ( obj, null ) ;
			return true ;
		}
	}
}
