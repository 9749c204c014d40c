using System;

namespace JalveVex.Basics
{
	/// <summary>
	/// Keeps the marked type out of the API documentation.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
	public class ExcludeDocumentationAttribute : Attribute
	{
		public ExcludeDocumentationAttribute()
		{}
	}
}
