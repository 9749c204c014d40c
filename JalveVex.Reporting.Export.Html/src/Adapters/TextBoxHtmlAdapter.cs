/*
 * Adds text colour and horizontal alignment to the styles a text control already gets from its
 * base classes: size, position, fill, border and font. It leaves the body to the base text
 * rendering.
 */
namespace JalveVex.Reporting.Export.Html.Adapters {
	/// <summary>
	/// Summary description for TextBoxHtmlAdapter.
	/// </summary>
	public class TextBoxHtmlAdapter : TextControlHtmlAdapter {
		public TextBoxHtmlAdapter(
			JalveVex.Reporting.DOM.ReportControl control, IHtmlContext context
		) : base(control, context) {
		}

		private void RenderTextAlign() {
			JalveVex.Reporting.DOM.TextBox c = Control as
				JalveVex.Reporting.DOM.TextBox;

			// Only the horizontal part of the alignment reaches CSS, since Top, Middle and Bottom
			// map alike; for example, MiddleRight and BottomRight both give right. A value outside
			// the nine cases writes no text-align.
			switch (c.TextAlign) {
				case System.Drawing.ContentAlignment.TopLeft:
					Context.Writer.AddStyleAttribute("text-align", "left");
					break;
				case System.Drawing.ContentAlignment.TopCenter:
					Context.Writer.AddStyleAttribute("text-align", "center");
					break;
				case System.Drawing.ContentAlignment.TopRight:
					Context.Writer.AddStyleAttribute("text-align", "right");
					break;
				case System.Drawing.ContentAlignment.MiddleLeft:
					Context.Writer.AddStyleAttribute("text-align", "left");
					break;
				case System.Drawing.ContentAlignment.MiddleCenter:
					Context.Writer.AddStyleAttribute("text-align", "center");
					break;
				case System.Drawing.ContentAlignment.MiddleRight:
					Context.Writer.AddStyleAttribute("text-align", "right");
					break;
				case System.Drawing.ContentAlignment.BottomLeft:
					Context.Writer.AddStyleAttribute("text-align", "left");
					break;
				case System.Drawing.ContentAlignment.BottomCenter:
					Context.Writer.AddStyleAttribute("text-align", "center");
					break;
				case System.Drawing.ContentAlignment.BottomRight:
					Context.Writer.AddStyleAttribute("text-align", "right");
					break;
			}
		}

		protected override void RenderStyle() {
			base.RenderStyle();

			JalveVex.Reporting.DOM.TextBox c = Control as 
				JalveVex.Reporting.DOM.TextBox;
			// The colour comes from the text fill's replace colour, and no TextFill means no color
			// style.
			if (c.TextFill != null) {
				Context.Writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Color, 
					ConvertColor(c.TextFill.GetReplaceColor()));
			}
			RenderTextAlign();
		}

		/// <summary>
		/// Calls the text control's RenderContent, which writes the text body in place of the box's
		/// painted bitmap.
		/// </summary>
		protected override void RenderContent() {
			base.RenderContent();
		}
	}
}
