using System;

namespace JalveVex.Basics
{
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
}
