/*
 * Renders a report page as a bordered block that forces a page break after it. It then renders
 * each of the page's controls inside it, using the adapter that HtmlExportFilter.CreateAdapter
 * picks for that control.
 */
namespace JalveVex.Reporting.Export.Html.Adapters {
	/// <summary>
	/// Summary description for PageHtmlAdapter.
	/// </summary>
	public class PageHtmlAdapter : ReportControlHtmlAdapter {
		public PageHtmlAdapter(
			JalveVex.Reporting.DOM.ReportControl control, IHtmlContext context
		) : base(control, context) {
		}

		protected override void RenderStyle() {
			base.RenderStyle();

			Context.Writer.AddStyleAttribute(
				System.Web.UI.HtmlTextWriterStyle.BorderColor, "Black");
			Context.Writer.AddStyleAttribute(
				System.Web.UI.HtmlTextWriterStyle.BorderStyle, "solid");
			Context.Writer.AddStyleAttribute(
				System.Web.UI.HtmlTextWriterStyle.BorderWidth, "1");
			Context.Writer.AddStyleAttribute("page-break-after", "always");
			// Block and relative, so the absolutely placed controls go inside their own page.
			Context.Writer.AddStyleAttribute("display", "block");
			Context.Writer.AddStyleAttribute("position", "relative");
		}

		protected override void RenderContent() {
			foreach (JalveVex.Reporting.DOM.ReportControl control in (Control as  
				JalveVex.Reporting.DOM.Page).Controls) {
				// Each child writes its own styles and tags, nested between the page's begin and
				// end tags.
				HtmlAdapter adapter = HtmlExportFilter.CreateAdapter(control, Context);
				adapter.RenderHtml();
			}
		}
	}
}
