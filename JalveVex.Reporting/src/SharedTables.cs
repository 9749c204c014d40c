/*
 * Holds two static, process-wide hashtables that stay null until assigned.
 */
using System.Collections;
using JalveVex.Basics;

internal class SharedTables
{
	internal static Hashtable Primary;
	internal static Hashtable Secondary;
}
