/*
 * Tags a constructor parameter with the name of a source property, kept exactly as given without
 * checking.
 */
using System;

namespace JalveVex.Basics.Utils
{
	[AttributeUsage( AttributeTargets.Parameter )]
	public class ConstructorParamAttribute : Attribute
	{
		private string sourceProperty  ;

		public ConstructorParamAttribute ( string sourceProperty )
		{
			this.sourceProperty  = sourceProperty ;
		}

		public string SourceProperty { get { return sourceProperty ;} }
	}
}
