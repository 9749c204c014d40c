namespace JalveVex.Reporting.Export.Html.Adapters {

	/// <summary>
	/// Base of the HTML adapters. RenderHtml writes the adapter's own control in the Span mode;
	/// the table mode calls RenderStyle, RenderStyleCell and RenderBody with the control of each
	/// cell, so these keep no state.
	/// </summary>
	public abstract class HtmlAdapter {

		/// <summary>
		/// Writes the control the adapter was made for.
		/// </summary>
		public abstract void RenderHtml();

		/// <summary>
		/// Table mode: writes attributes onto the open td tag; none by default.
		/// </summary>
		public virtual void RenderStyle(JalveVex.Reporting.DOM.ReportControl control, IHtmlContext context) {
		}

		/// <summary>
		/// Table mode: the CSS of the cell; none by default.
		/// </summary>
		public virtual string RenderStyleCell(JalveVex.Reporting.DOM.ReportControl control, IHtmlContext context) {
			return string.Empty;
		}

		/// <summary>
		/// Table mode: the content of the cell. By default the control is painted on white at the
		/// filter's ImagesResolution and written as an img of the control's size; nothing is
		/// written when the context takes no images or the image would be empty.
		/// </summary>
		public virtual void RenderBody(JalveVex.Reporting.DOM.ReportControl control, IHtmlContext context) {
			int dpi = context.Filter.ImagesResolution;
			int imageWidth = (int)(control.Size.Width/300f*dpi);
			int imageHeight = (int)(control.Size.Height/300f*dpi);
			if (!context.SupportImages || imageWidth <= 0 || imageHeight <= 0) {
				return;
			}

			using (System.Drawing.Bitmap imageBitmap = new System.Drawing.Bitmap(imageWidth, imageHeight)) {
				imageBitmap.SetResolution(dpi, dpi);
				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(imageBitmap)) {
					g.Clear(System.Drawing.Color.White);
					g.PageUnit = System.Drawing.GraphicsUnit.Document;
					control.Paint(new JalveVex.Reporting.DOM.PaintArguments(g, 
						new JalveVex.Basics.Drawing.VectorRect()));
				}
				context.Writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Src, context.AddImage(imageBitmap));
			}
			context.Writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Width, 
				context.FormatUnits(control.Size.Width));
			context.Writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Height, 
				context.FormatUnits(control.Size.Height));
			context.Writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Img);
			context.Writer.RenderEndTag();
		}

		/// <summary>
		/// A colour as "#RRGGBB"; the alpha is dropped.
		/// </summary>
		protected string ConvertColor(System.Drawing.Color color) {
			return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
		}

		/// <summary>
		/// A border line as a CSS border value, e.g. "0.48pt solid #000000" for a solid black line
		/// 2 document units (1/300 inch) wide; LineStyle.None gives "none".
		/// </summary>
		protected string ConvertBorderLine(JalveVex.Basics.Drawing.BorderLine line) {
			string style;
			switch (line.Style) {
				case JalveVex.Basics.Drawing.LineStyle.None:
					return "none";
				case JalveVex.Basics.Drawing.LineStyle.Solid:
					style = "solid";
					break;
				case JalveVex.Basics.Drawing.LineStyle.Dot:
				case JalveVex.Basics.Drawing.LineStyle.DashDotDot:
					style = "dotted";
					break;
				default:
					style = "dashed";
					break;
			}
			return (line.Width*0.24f).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + 
				"pt " + style + " " + ConvertColor(line.Color);
		}
	}
}
