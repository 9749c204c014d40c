/*
 * Copies an object by reflection: Clone makes a fresh instance of the runtime type through its
 * parameterless constructor. It then copies each public instance property marked Stored whose
 * StoredType has the Copy flag.
 */
using System ;
using System.ComponentModel ;
using System.Reflection ;

namespace JalveVex.Basics
{
	public class Atom : ICloneable
	{
		public Atom ()
		{
		}

		public virtual object Clone ()
		{
			Type t = this.GetType () ;
			object ret = t.GetConstructor (new Type[0]).Invoke (null) ;

			PropertyInfo [] pis = t.GetProperties
				(BindingFlags.Public | BindingFlags.Instance) ;

			foreach (PropertyInfo pi in pis)
			{
				StoredAttribute sa = (StoredAttribute)Attribute.GetCustomAttribute
					(pi, typeof (StoredAttribute)) ;
				if (sa != null)
				{
					object val = pi.GetValue (this, null) ;
					if ((sa.StoredType & StoredTypes.Copy) != 0)
					{
						DefaultValueAttribute da = (DefaultValueAttribute)
							Attribute.GetCustomAttribute
							(pi, typeof (DefaultValueAttribute)) ;
						if (da != null)
						{
							// A value equal to its DefaultValue is skipped, so the copy keeps
							// whatever its constructor set.
							if (object.Equals (val, da.Value))
								continue ;
						}
						MethodInfo shouldSerialize = this.GetType ().GetMethod 
							("ShouldSerialize" + pi.Name) ;
						// Without a public ShouldSerialize<Name> method the value is copied;
						// otherwise it is copied only when that method returns true.
						if (shouldSerialize == null || 
							(bool)shouldSerialize.Invoke (this, null))
						{
							// ICloneable values are cloned, so the copy gets its own instance;
							// other values are assigned directly.
							if (val == null)
								pi.SetValue (ret, val, null) ;
							else if (val is ICloneable)
								pi.SetValue (ret, (val as ICloneable).Clone (), null) ;
							else
								pi.SetValue (ret, val, null) ;
						}
					}
				}
			}
			return ret ;
		}
	}
}
