using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace JalveVex.Basics.Utils
{
	/// <summary>
	/// Type look-ups by name and value casts used by the serializer and by report scripts.
	/// </summary>
	public class TypeUtils
	{
		private static Hashtable metaTypes = new Hashtable () ;

		private TypeUtils ()
		{}

		/// <summary>
		/// Finds a type by its full name in every assembly loaded into the domain.
		/// </summary>
		public static Type FindType ( string fullName )
		{
			if ( fullName == null )
				return null ;
			Type t = Type.GetType ( fullName ) ;
			if ( t != null )
				return t ;
			foreach ( Assembly a in AppDomain.CurrentDomain.GetAssemblies () )
			{
				t = a.GetType ( fullName ) ;
				if ( t != null )
					return t ;
			}
			return null ;
		}

		internal static MetaType FindMetaType ( Type t )
		{
			lock ( metaTypes )
			{
				MetaType mt = ( MetaType ) metaTypes [ t ] ;
				if ( mt == null )
				{
					mt = new MetaType ( t ) ;
					metaTypes [ t ] = mt ;
				}
				return mt ;
			}
		}

		/// <summary>
		/// Converts a binding expression's value to the type of the property it is bound to:
		/// null gives the type's default, then IConvertible, then the type's converter.
		/// </summary>
		public static object CastType ( object value, Type type )
		{
			if ( value == null || value is DBNull )
				return type.IsValueType ? Activator.CreateInstance ( type ) : null ;
			if ( type.IsInstanceOfType ( value ) )
				return value ;
			if ( type == typeof ( string ) )
				return value.ToString () ;
			if ( value is IConvertible && typeof ( IConvertible ).IsAssignableFrom ( type ) && !type.IsEnum )
				return Convert.ChangeType ( value, type ) ;
			TypeConverter tc = TypeDescriptor.GetConverter ( type ) ;
			if ( tc.CanConvertFrom ( value.GetType () ) )
				return tc.ConvertFrom ( value ) ;
			return TypeDescriptor.GetConverter ( value ).ConvertTo ( value, type ) ;
		}
	}
}
