/*
 * Enumerates the three alignment bound kinds: Page, Selection and Band.
 */
namespace JalveVex.Reporting.Designer
{
	public enum AlignBoundKind
	{
		Page,
		Selection,
		Band,
	}
}
