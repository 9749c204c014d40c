/*
 * Supplies the JPEG export filter through one shared factory, created the first time Factory is
 * read; the private constructor allows no other instance. It creates JpgExportFilter objects and
 * reports the name, format and extension. ImageExportFilter's static constructor registers it in
 * ExportFilters.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Graph {
public class JpgExportFilterFactory : ExportFilterFactory {
	static JpgExportFilterFactory factory;

	private JpgExportFilterFactory() {
	}

	static public JpgExportFilterFactory Factory {
		get	{
			if(factory == null)	{
				factory = new JpgExportFilterFactory();
			}

			return factory;
		}
	}

	public override ExportFilter CreateFilter() {
		return new JpgExportFilter();
	}

	public override string GetFilterName() {
		return "Jpeg export filter";
	}

	public override string GetFilterFormat() {
		return "JPG";
	}

	public override string GetFilterFileExtension() {
		return "jpg";
	}
}
}
