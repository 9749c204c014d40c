/*
 * Places visual controls absolutely, offset from the corner inside the page's top and left
 * margins, on top of the size styles from the base class.
 */
namespace JalveVex.Reporting.Export.Html.Adapters {

	/// <summary>
	/// Summary description for VisualControlHtmlAdapter.
	/// </summary>
	public class VisualControlHtmlAdapter : ReportControlHtmlAdapter {
		public VisualControlHtmlAdapter(
			JalveVex.Reporting.DOM.ReportControl control, IHtmlContext context
		) : base(control, context) {
		}

		protected override void RenderStyle() {
			base.RenderStyle();

			Context.Writer.AddStyleAttribute("position", "absolute");
			// For example, Location.X 450 with a left margin of 150 gives FormatUnits(300).
			Context.Writer.AddStyleAttribute("Left", 
				Context.FormatUnits(Control.Location.X-Control.Page.Margins.Left));
			Context.Writer.AddStyleAttribute("Top", 
				Context.FormatUnits(Control.Location.Y-Control.Page.Margins.Top));
		}
	}
}
