/*
 * JPEG export filter built on BitmapImageExportFilter. It supplies ImageFormat.Jpeg as the
 * encoding and the shared JpgExportFilterFactory as its factory. The IContainer constructor adds
 * the instance to a component container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

using JalveVex.Basics;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Graph {
[ToolboxBitmap(typeof(JpgExportFilter))]
public class JpgExportFilter : BitmapImageExportFilter {

	public JpgExportFilter() {
	}

	public JpgExportFilter(IContainer container) {
		container.Add(this);
	}

	protected override ImageFormat GetImageFormat() {
		return ImageFormat.Jpeg;
	}

	public override ExportFilterFactory GetFactory() {
		return JpgExportFilterFactory.Factory;
	}
}
}
