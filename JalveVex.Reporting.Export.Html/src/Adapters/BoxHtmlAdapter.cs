/*
 * Renders a box control as an element whose CSS adds a background from the fill and borders from
 * the box's lines to the size and position set by the base classes. When the context takes images,
 * the box is also painted to a bitmap and written as an img inside the element.
 */
namespace JalveVex.Reporting.Export.Html.Adapters {
	
	/// <summary>
	/// Summary description for BoxHtmlAdapter.
	/// </summary>
	public class BoxHtmlAdapter : VisualControlHtmlAdapter {
		
		public BoxHtmlAdapter(
			JalveVex.Reporting.DOM.ReportControl control, IHtmlContext context
		) : base(control, context) {
		}

		protected override void RenderStyle() {
			base.RenderStyle();

			JalveVex.Reporting.DOM.Box box = Control as JalveVex.Reporting.DOM.Box;
			
			if (box.Fill != null) {
				Context.Writer.AddStyleAttribute(
					System.Web.UI.HtmlTextWriterStyle.BackgroundColor, 
					ConvertColor(box.Fill.GetReplaceColor()));
			}
				
			if (box.Border != null) {
				// One shorthand border built from the top line stands for all four sides.
				if (box.Border.AllLinesSameStyle) {
                    Context.Writer.AddStyleAttribute("border", 
                        ConvertBorderLine(box.Border.TopLine));
				} else { 
					// A side whose style is None gets no declaration at all.
					if (box.Border.TopLine.Style != JalveVex.Basics.Drawing.LineStyle.None) {
						Context.Writer.AddStyleAttribute("border-top", 
							ConvertBorderLine(box.Border.TopLine));
					}
					if (box.Border.BottomLine.Style != JalveVex.Basics.Drawing.LineStyle.None) {
						Context.Writer.AddStyleAttribute("border-bottom", 
							ConvertBorderLine(box.Border.BottomLine));
					}
					if (box.Border.LeftLine.Style != JalveVex.Basics.Drawing.LineStyle.None) {
						Context.Writer.AddStyleAttribute("border-left", 
							ConvertBorderLine(box.Border.LeftLine));
					}
					if (box.Border.RightLine.Style != JalveVex.Basics.Drawing.LineStyle.None) {
						Context.Writer.AddStyleAttribute("border-right", 
							ConvertBorderLine(box.Border.RightLine));
					}
				}
			}
		}

		protected override void RenderContent() {
			JalveVex.Reporting.DOM.Box box = Control as JalveVex.Reporting.DOM.Box;

			int	dpi = 96;

			// Sizes are in 1/300 inch, so dividing by 300 and multiplying by 96 gives pixels,
			// truncated by the cast; for example, width 900 gives 288 and width 100 gives 32.
			int  imageWidth = (int)(box.Size.Width/300f*dpi);
			int imageHeight = (int)(box.Size.Height/300f*dpi);
			
			if (Context.SupportImages) {
				System.Drawing.Bitmap imageBitmap = new System.Drawing.Bitmap(imageWidth, imageHeight);
				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(imageBitmap)) {
					g.Clear(System.Drawing.Color.White);
					// The Document unit is 1/300 inch, which matches the unit of the box's size.
					g.PageUnit = System.Drawing.GraphicsUnit.Document;
					box.Paint(new JalveVex.Reporting.DOM.PaintArguments(g, 
						new JalveVex.Basics.Drawing.VectorRect()));
				}
				// The bitmap is disposed as soon as AddImage returns, and the returned string
				// becomes the img's src.
				string		source = Context.AddImage(imageBitmap);
				imageBitmap.Dispose();
				Context.Writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Src, source);
				Context.Writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Img);
				Context.Writer.RenderEndTag();
			}
		}
	}
}
