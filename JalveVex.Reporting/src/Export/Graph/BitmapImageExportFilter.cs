using System.Drawing;
using System.Drawing.Imaging;

using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Graph {
public abstract class BitmapImageExportFilter : ImageExportFilter {

	/// <summary>
	/// Resolution of the page images in dots per inch.
	/// </summary>
	private int dpi = 96;

	public BitmapImageExportFilter() {
	}

	protected abstract ImageFormat GetImageFormat();

	/// <summary>
	/// Draws the page on a white bitmap at the filter's resolution and saves it in the filter's
	/// format. Page units are 1/300 inch, so a 2480-unit wide page gives 794 pixels at 96 dpi.
	/// </summary>
	protected override void ExportPage(Page page,string fileName) {
		RectangleF r = page.Bounds;
		using(Bitmap bmp = new Bitmap((int)(r.Width/300*dpi)+1, (int)(r.Height/300*dpi)+1)) {
			bmp.SetResolution(dpi, dpi);
			using(Graphics graphics = Graphics.FromImage(bmp)) {
				graphics.Clear(Color.White);
				graphics.PageUnit = GraphicsUnit.Document;
				page.Paint(new PaintArguments(graphics, page.Bounds));
			}
			bmp.Save(fileName, GetImageFormat());
		}
	}
}
}
