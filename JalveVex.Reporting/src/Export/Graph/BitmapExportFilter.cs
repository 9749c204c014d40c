/*
 * Saves each page as a BMP file: the base class draws the page onto a bitmap, and this class
 * supplies only the image format and its factory.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

using JalveVex.Basics;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Graph {
[ToolboxBitmap(typeof(BitmapExportFilter))]
public class BitmapExportFilter : BitmapImageExportFilter {

	public BitmapExportFilter() {
	}

	/// <summary>
	/// Adds the filter to the container, so it is disposed along with it.
	/// </summary>
	public BitmapExportFilter(IContainer container) {
		container.Add(this);
	}

	protected override ImageFormat GetImageFormat() {
		return ImageFormat.Bmp;
	}

	public override ExportFilterFactory GetFactory() {
		return BitmapExportFilterFactory.Factory;
	}
}
}
