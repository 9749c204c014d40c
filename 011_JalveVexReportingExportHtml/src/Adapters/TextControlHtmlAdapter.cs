namespace JalveVex.Reporting.Export.Html.Adapters {
	/// <summary>
	/// Summary description for TextControlHtmlAdapter.
	/// </summary>
	public class TextControlHtmlAdapter : BoxHtmlAdapter {
		
		public TextControlHtmlAdapter(
			JalveVex.Reporting.DOM.ReportControl control, IHtmlContext context
		) : base(control, context) {
		}

		/// <summary>
		/// Builds the CSS font shorthand, e.g. bold 10.5pt Arial becomes "bold 10pt Arial"; point
		/// size is truncated, not rounded.
		/// </summary>
		protected override void RenderStyle() {
			base.RenderStyle();

            JalveVex.Reporting.DOM.TextControl c = Control as 
                JalveVex.Reporting.DOM.TextControl;
            string	font = "";
            if (c.Font.Bold) font += "bold ";
            if (c.Font.Italic) font += "italic ";
            font += ((int)c.Font.SizeInPoints).ToString() + "pt ";
            // Only the family name is emitted, so no fallback family is listed.
            font += c.Font.FontFamily.GetName(0);
            Context.Writer.AddStyleAttribute("font", font);
		}

		protected override void RenderContent() {
			JalveVex.Reporting.DOM.TextControl c = Control as 
				JalveVex.Reporting.DOM.TextControl;
			// Text is HTML-encoded so markup characters in report data appear as text.
			Context.Writer.WriteLine(System.Web.HttpUtility.HtmlEncode(c.Text));
		}
	}
}
