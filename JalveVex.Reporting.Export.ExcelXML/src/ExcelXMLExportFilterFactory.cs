/*
 * Creates Excel XML export filters and reports their format name and the xls extension. The single
 * instance is created on first access to Factory, and the private constructor makes Factory the
 * only way to obtain one.
 */
namespace JalveVex.Reporting.Export.ExcelXML
{
	using JalveVex.Basics;

	/// <summary>
	/// Summary description for ExcelXMLExportFilterFactory.
	/// </summary>
	public class ExcelXMLExportFilterFactory : ExportFilterFactory
	{
		private static ExcelXMLExportFilterFactory factory;

		private ExcelXMLExportFilterFactory()
		{
		}

		public static ExcelXMLExportFilterFactory Factory
		{
			get 
			{ 
				if (factory == null)
					factory = new ExcelXMLExportFilterFactory();

				return factory;	
			}
		}

		public override ExportFilter CreateFilter()
		{
			return new ExcelXMLExportFilter();
		}

		public override string GetFilterFormat()
		{
			return "Excel(XML)";
		}

		public override string GetFilterFileExtension()
		{
			return "xls";
		}
	}
}
