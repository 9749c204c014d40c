/*
 * Enumerates five alignment actions: None, Near, Center, Far and Justify.
 */
namespace JalveVex.Reporting.Designer
{
	public enum AlignAction
	{
		None,
		Near,
		Center,
		Far,
		Justify,
	}
}
