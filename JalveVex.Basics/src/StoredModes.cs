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
}
