/*
 * Supplies the BMP export filter through one shared factory, created the first time Factory is
 * read; the private constructor leaves no other way to get one. The factory creates
 * BitmapExportFilter instances and reports the filter's name, format and extension.
 * ImageExportFilter's static constructor registers this instance in ExportFilters.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Graph {
public class BitmapExportFilterFactory : ExportFilterFactory {
	static private BitmapExportFilterFactory factory;

	private BitmapExportFilterFactory() {
	}

	static public BitmapExportFilterFactory Factory {
		get	{
			if(factory == null)	{
				factory = new BitmapExportFilterFactory();
			}

			return factory;
		}
	}

	public override ExportFilter CreateFilter() {
		return new BitmapExportFilter();
	}

	public override string GetFilterName() {
		return "Bmp export filter";
	}

	public override string GetFilterFormat() {
		return "BMP";
	}

	public override string GetFilterFileExtension() {
		return "bmp";
	}
}
}
