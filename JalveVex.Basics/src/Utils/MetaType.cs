/*
 * Collects, when constructed, every public instance property of a type that carries
 * StoredAttribute. Each one goes into a table keyed by property name, as a MetaProperty holding
 * its stored mode and stored type. FindProperty looks entries up by name.
 */
using System;
using System.Collections;
using System.Reflection;

namespace JalveVex.Basics.Utils
{
	/// <summary>
	/// Класс метаинформации
	/// </summary>
	internal class MetaType
	{
		private Type descriptedType ;
		private Hashtable properties = new Hashtable();

		public MetaType(Type t)
		{
			descriptedType = t ;
			this.FindAllProperties () ; 
		}

		public Type DescriptedType { get { return descriptedType ; } }

		public Hashtable Properties { get { return properties ; } }

		public MetaProperty FindProperty ( string name )
		{
			// Returns null for a name with no stored property, because the Hashtable indexer
			// yields null for a missing key.
			return ( MetaProperty ) properties [ name ] ;
		}

		private void FindAllProperties () 
		{
			PropertyInfo [] pis = descriptedType.GetProperties ( BindingFlags.Public | BindingFlags.Instance ) ;
			foreach ( PropertyInfo pi in pis )
			{
				StoredAttribute sa = ( StoredAttribute ) Attribute.GetCustomAttribute ( pi, typeof ( StoredAttribute ) ) ;
				if ( sa != null )
				{
					properties.Add ( pi.Name, new MetaProperty ( pi, sa.StoredMode, sa.StoredType ) ) ;
				}
			}
		}
	}
}
