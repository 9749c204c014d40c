/*
 * Enumerates two page view modes: SinglePage and ContinuedPage.
 */
namespace JalveVex.Reporting.View
{
	public enum ViewMode
	{
		SinglePage,
		ContinuedPage,
	}
}
