using System;

namespace JalveVex.Basics
{
	/// <summary>
	/// How a Stored property is persisted. The serializer writes only Attribute (an XML attribute
	/// through the property's TypeConverter) and Entity (a child element); MetaProperty folds the
	/// declared modes into those two, and Never keeps a property out of the file.
	/// </summary>
	public enum StoredModes
	{
		Value,
		Attribute,
		Entity,
		Regular,
		Always,
		AlwaysStored,
		Stored,
		Data,
		Default,
		Never,
		AllItems,
		Reference,
		ByReference
	}

	/// <summary>
	/// What a Stored property takes part in: Copy marks it for Atom.Clone.
	/// </summary>
	[Flags]
	public enum StoredTypes
	{
		None = 0,
		Copy = 1,
		Serialize = 2,
		All = Copy | Serialize
	}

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
