/*
 * Provides the single factory the Excel filter registers with ExportFilters; it names the format
 * and file extension and builds new filters with default settings.
 */
namespace JalveVex.Reporting.Export.Excel
{                                      
	public class ExcelExportFilterFactory:ExportFilterFactory
	{
		/// <summary>
		/// Private, so the Factory property holds the only instance.
		/// </summary>
		private ExcelExportFilterFactory()
		{
		}

		static ExcelExportFilterFactory factory;

		public static ExcelExportFilterFactory Factory
		{
			get
			{
				if(factory==null)
					factory=new ExcelExportFilterFactory();

				return factory;
			}
		}

		public override ExportFilter CreateFilter()
		{
			return new ExcelExportFilter();
		}

		public override string GetFilterName()
		{
			return "Excel export filter";
		}

		
		public override string GetFilterFormat()
		{
			return "Excel";
		}

		public override string GetFilterFileExtension()
		{
			return "xls";
		}
	}
}
