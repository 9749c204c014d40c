/*
 * Finds types marked with NeedRegisterAttribute in an assembly, or in every assembly loaded in the
 * current AppDomain, and calls each such type's public static Register method.
 */
using System;
using System.Reflection;

namespace JalveVex.Basics
{
	public class Initializator
	{
		private Initializator()
		{}

		private static void ForceInitialize ()
		{
			Assembly [] asms = AppDomain.CurrentDomain.GetAssemblies() ;
			foreach ( Assembly a in asms )
				InitializeAssembly ( a ) ;
		}

		public static void InitializeAssembly ( Assembly a )
		{
			Type [] types = a.GetTypes() ;
			foreach ( Type t in types )
			{
				// Passing false means only an attribute declared on the type itself counts; one
				// inherited from a base class is ignored.
				object [] attrs = t.GetCustomAttributes ( typeof ( NeedRegisterAttribute ), false ) ;
				if ( attrs.Length > 0 )
				{
					MethodInfo m = t.GetMethod ( "Register", BindingFlags.Static | BindingFlags.Public ) ;
					if ( m != null )
						m.Invoke ( null, null ) ;
				}
			}
		}
	}
}
