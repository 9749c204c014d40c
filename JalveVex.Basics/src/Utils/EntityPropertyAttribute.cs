/*
 * Marker attribute with no data, for constructors and properties.
 */
using System;

namespace JalveVex.Basics.Utils
{
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Property )] 
	public class EntityPropertyAttribute : Attribute
	{
		public EntityPropertyAttribute() {}
	}
}
