/*
 * Renders a shape control in one of two ways. A rectangle becomes an element whose background and
 * border come from the fill and line, while any other shape style is painted to a bitmap and
 * written as an img inside the element. Shapes without a style, and non-rectangles when the
 * context takes no images, produce no output.
 */
namespace JalveVex.Reporting.Export.Html.Adapters {
	/// <summary>
	/// Summary description for ShapeHtmlAdapter.
	/// </summary>
	public class ShapeHtmlAdapter : VisualControlHtmlAdapter {
		public ShapeHtmlAdapter(
			JalveVex.Reporting.DOM.ReportControl control, IHtmlContext context
		) : base(control, context) {
		}

		public override void RenderHtml() {
			JalveVex.Reporting.DOM.Shape shape = Control as JalveVex.Reporting.DOM.Shape;
			if (shape.ShapeStyle != null) {
				// A rectangle needs only CSS, so it is written even without image support.
				if (Context.SupportImages || (shape.ShapeStyle as JalveVex.Basics.Drawing.RectangleShape) != null) {
					base.RenderHtml();
				}
			}
		}

		protected override void RenderStyle() {
			base.RenderStyle();

			JalveVex.Reporting.DOM.Shape shape = Control as JalveVex.Reporting.DOM.Shape;
			if (shape.ShapeStyle as JalveVex.Basics.Drawing.RectangleShape != null) {
				if (shape.Fill != null) {
					Context.Writer.AddStyleAttribute(
						System.Web.UI.HtmlTextWriterStyle.BackgroundColor, 
						ConvertColor(shape.Fill.GetReplaceColor()));
				}
				// The border is always written for a rectangle, using the shape's single line for
				// all sides.
				Context.Writer.AddStyleAttribute("border", 
					ConvertBorderLine(shape.Line));
			}
		}

		/// <summary>
		/// Non-rectangular shapes are painted to a white bitmap at 96 dpi from 1/300 inch units,
		/// e.g. height 600 gives 192 pixels and height 0 gives 1, and embedded as an img.
		/// </summary>
		protected override void RenderContent() {
			JalveVex.Reporting.DOM.Shape shape = Control as JalveVex.Reporting.DOM.Shape;
			
			if (shape.ShapeStyle as JalveVex.Basics.Drawing.RectangleShape == null) {
				int	dpi = 96;

				// Bitmap needs a positive width and height, so sizes that truncate to zero are
				// raised to 1.
				int  imageWidth = System.Math.Max(1, (int)(shape.Size.Width/300f*dpi));
				int imageHeight = System.Math.Max(1, (int)(shape.Size.Height/300f*dpi));
			
				if (Context.SupportImages) {
					System.Drawing.Bitmap imageBitmap = new System.Drawing.Bitmap(imageWidth, imageHeight);
					using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(imageBitmap)) {
						g.Clear(System.Drawing.Color.White);
						g.PageUnit = System.Drawing.GraphicsUnit.Document;
						shape.Paint(new JalveVex.Reporting.DOM.PaintArguments(g, 
							new JalveVex.Basics.Drawing.VectorRect()));
					}
					string		source = Context.AddImage(imageBitmap);
					imageBitmap.Dispose();
					Context.Writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Src, source);
					Context.Writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Img);
					Context.Writer.RenderEndTag();
				}
			}
		}
	}
}
