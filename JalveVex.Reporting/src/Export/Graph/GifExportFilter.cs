/*
 * GIF export filter built on BitmapImageExportFilter. It supplies ImageFormat.Gif as the encoding
 * and the shared GifExportFilterFactory as its factory. The IContainer constructor adds the
 * instance to a component container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

using JalveVex.Basics;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Graph {
[ToolboxBitmap(typeof(GifExportFilter))]
public class GifExportFilter : BitmapImageExportFilter {

	public GifExportFilter() {
	}

	public GifExportFilter(IContainer container) {
		container.Add(this);
	}

	protected override ImageFormat GetImageFormat() {
		return ImageFormat.Gif;
	}

	public override ExportFilterFactory GetFactory() {
		return GifExportFilterFactory.Factory;
	}
}
}
