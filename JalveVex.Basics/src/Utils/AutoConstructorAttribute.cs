/*
 * Marks a constructor with an AutoConstructorKind, which is Special unless another kind is passed
 * in.
 */
using System;

namespace JalveVex.Basics.Utils
{
	[AttributeUsage( AttributeTargets.Constructor )]
	public class AutoConstructorAttribute : Attribute
	{
		private AutoConstructorKind kind = AutoConstructorKind.Special ;

		public AutoConstructorAttribute () {}

		public AutoConstructorAttribute ( AutoConstructorKind kind )
		{
			this.kind = kind ;
		}

		public AutoConstructorKind Kind { get { return kind ;} }
	}
}
