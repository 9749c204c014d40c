/*
 * Metafile export filter. VectorImageExportFilter does the page writing, and GetFactory ties this
 * filter to the shared EmfExportFilterFactory. The IContainer constructor adds the instance to a
 * component container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

using JalveVex.Basics;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Graph {
[ToolboxBitmap(typeof(EmfExportFilter))]
public class EmfExportFilter : VectorImageExportFilter {

	public EmfExportFilter() {
	}

	public EmfExportFilter(IContainer container) {
		container.Add(this);
	}

	public override ExportFilterFactory GetFactory() {
		return EmfExportFilterFactory.Factory;
	}
}
}
