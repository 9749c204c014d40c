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
			// Text is HTML-encoded so markup characters in report data appear as text.
			RenderBody(Control, Context);
		}

		/// <summary>
		/// Table mode: fill, borders, font and text colour as the cell's CSS; fill, borders and
		/// font are left out when the filter ignores them.
		/// </summary>
		public override string RenderStyleCell(JalveVex.Reporting.DOM.ReportControl control, IHtmlContext context) {
			JalveVex.Reporting.DOM.TextControl c = control as JalveVex.Reporting.DOM.TextControl;
			HtmlExportFilter filter = context.Filter;
			string style = base.RenderStyleCell(control, context);
			if (c.Fill != null && !filter.IgnoreFills) {
				style += "background-color:" + ConvertColor(c.Fill.GetReplaceColor()) + ";";
			}
			if (c.Border != null && !filter.IgnoreBorders) {
				style += "border-top:" + ConvertBorderLine(c.Border.TopLine) + 
					";border-bottom:" + ConvertBorderLine(c.Border.BottomLine) + 
					";border-left:" + ConvertBorderLine(c.Border.LeftLine) + 
					";border-right:" + ConvertBorderLine(c.Border.RightLine) + ";";
			}
			if (!filter.IgnoreFonts) {
				style += "font:" + (c.Font.Bold ? "bold " : "") + (c.Font.Italic ? "italic " : "") + 
					(int)c.Font.SizeInPoints + "pt " + c.Font.FontFamily.GetName(0) + ";";
			}
			if (c.TextFill != null) {
				style += "color:" + ConvertColor(c.TextFill.GetReplaceColor()) + ";";
			}
			return style;
		}

		/// <summary>
		/// Table mode: TextAlign as the cell's align and valign, unless the filter ignores text
		/// alignment.
		/// </summary>
		public override void RenderStyle(JalveVex.Reporting.DOM.ReportControl control, IHtmlContext context) {
			if (!context.Filter.IgnoreTextAlignment) {
				string name = (control as JalveVex.Reporting.DOM.TextControl).TextAlign.ToString();
				context.Writer.WriteAttribute("align", 
					name.EndsWith("Left") ? "left" : name.EndsWith("Right") ? "right" : "center");
				context.Writer.WriteAttribute("valign", 
					name.StartsWith("Top") ? "top" : name.StartsWith("Bottom") ? "bottom" : "middle");
			}
		}

		/// <summary>
		/// The text, HTML-encoded. As the filter says, spaces become non-breaking spaces, line
		/// breaks become br tags and the text links to the control's Hyperlink.
		/// </summary>
		public override void RenderBody(JalveVex.Reporting.DOM.ReportControl control, IHtmlContext context) {
			HtmlExportFilter filter = context.Filter;
			string text = System.Web.HttpUtility.HtmlEncode((control as JalveVex.Reporting.DOM.TextControl).Text);
			if (filter.ReplaceWhiteSpaceWithNBSP) {
				text = text.Replace(" ", "&#160;");
			}
			if (filter.PreserveLineBreaks) {
				text = text.Replace("\r\n", "\n").Replace("\n", "<br />");
			}
			bool link = filter.InsertHyperLinks && control.Hyperlink != null && control.Hyperlink != string.Empty;
			if (link) {
				context.Writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Href, control.Hyperlink);
				context.Writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
			}
			context.Writer.Write(text);
			if (link) {
				context.Writer.RenderEndTag();
			}
		}
	}
}
