/*
 * An attribute without properties that can be placed only on classes.
 */
using System;

namespace JalveVex.Basics
{
	[AttributeUsage(AttributeTargets.Class)]
	public class NeedRegisterAttribute : Attribute
	{
		public NeedRegisterAttribute()
		{}
	}
}
