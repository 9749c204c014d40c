using System.Collections;
using JalveVex.Basics;
using JalveVex.Reporting.Type;

/// <summary>
/// Two shared static tables. Both are null until assigned.
/// </summary>
internal class SharedTables
{
	internal static Hashtable Primary;
	internal static Hashtable Secondary;
}
