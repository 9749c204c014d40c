/*
 * Enumeration with two values: Standart and Special.
 */
namespace JalveVex.Basics.Utils
{
	public enum AutoConstructorKind { Standart, Special }
}
