/*
 * Supplies the GIF export filter through one shared factory, created the first time Factory is
 * read; the private constructor allows no other instance. It creates GifExportFilter objects and
 * reports the name, format and extension. ImageExportFilter's static constructor registers it in
 * ExportFilters.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Graph {
public class GifExportFilterFactory : ExportFilterFactory {
	static GifExportFilterFactory factory;

	private GifExportFilterFactory() {
	}

	static public GifExportFilterFactory Factory {
		get	{
			if(factory == null)	{
				factory = new GifExportFilterFactory();
			}

			return factory;
		}
	}

	public override ExportFilter CreateFilter() {
		return new GifExportFilter();
	}

	public override string GetFilterName() {
		return "Gif export filter";
	}

	public override string GetFilterFormat() {
		return "GIF";
	}

	public override string GetFilterFileExtension() {
		return "gif";
	}
}
}
