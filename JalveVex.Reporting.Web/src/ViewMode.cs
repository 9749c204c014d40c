/*
 * Two values: a single HTML page, or the whole report as HTML.
 */
namespace JalveVex.Reporting.Web
{
	public enum ViewMode
	{
		HtmlSinglePage,
		HtmlWholeReport
	}
}
