/*
 * Writes one page as an EMF metafile file. A temporary TextBox lends a screen device context,
 * which serves as the metafile's reference device. The page area is filled white, then the page
 * paints itself into the metafile's Graphics.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Graph {
public abstract class VectorImageExportFilter : ImageExportFilter {

  public VectorImageExportFilter() {
  }

  protected override void ExportPage(Page page,string fileName) {
	  
	  System.Windows.Forms.TextBox tb = new System.Windows.Forms.TextBox();
    Graphics tg = tb.CreateGraphics();
    IntPtr hdc = tg.GetHdc();
    Metafile mf = new Metafile(fileName,hdc,EmfType.EmfOnly);
    Graphics graphics = Graphics.FromImage(mf);
    // Document units (1/300 inch) are the same unit RenderEngine.GetGraphics uses for measuring.
    graphics.PageUnit = GraphicsUnit.Document;
    Brush paper = Brushes.White;
			RectangleF r = page.Bounds;
			// Without this fill the areas the page leaves unpainted would carry no background.
			graphics.FillRectangle(paper, 0, 0 , r.Width, r.Height);
			
		page.Paint(new PaintArguments(graphics, new VectorRect()));
		
    // The drawing Graphics is disposed before the metafile that holds its records. The borrowed
    // device context is released only after the metafile is gone.
    graphics.Dispose();
    mf.Dispose();
    tg.ReleaseHdc(hdc);
    tg.Dispose();
    tb.Dispose();
	}
}
}
