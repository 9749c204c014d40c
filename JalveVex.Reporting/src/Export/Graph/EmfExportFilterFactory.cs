/*
 * Supplies the EMF export filter through one shared factory, created the first time Factory is
 * read; the private constructor allows no other instance. It creates EmfExportFilter objects and
 * reports the name, format and extension. ImageExportFilter's static constructor registers it in
 * ExportFilters.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Graph {
public class EmfExportFilterFactory : ExportFilterFactory {
	static EmfExportFilterFactory factory;

	private EmfExportFilterFactory() {
	}

	static public EmfExportFilterFactory Factory {
		get	{
			if(factory == null)	{
				factory = new EmfExportFilterFactory();
			}

			return factory;
		}
	}

	public override ExportFilter CreateFilter() {
		return new EmfExportFilter();
	}

	public override string GetFilterName() {
		return "Emf export filter";
	}

	public override string GetFilterFormat() {
		return "Emf";
	}

	public override string GetFilterFileExtension() {
		return "emf";
	}
}
}
