/*
 * Lazily created single factory for tab-separated text export; it reuses CSVExportFilter rather
 * than a separate filter class, changing only the separator.
 */
namespace JalveVex.Reporting.Export.CSV
{
	/// <summary>
	/// Фабрика TXT-фильтра.
	/// </summary>
	public class TXTExportFilterFactory : ExportFilterFactory
	{
		private static TXTExportFilterFactory factory;
		
		private TXTExportFilterFactory()
		{
		}
		
		/// <summary>
		/// Получает фабрику TXT-фильтра.
		/// </summary>
		public static TXTExportFilterFactory Factory
		{
			get
			{
				if(factory == null)
					factory = new TXTExportFilterFactory();
				return factory;
			}
		}
		
		public override ExportFilter CreateFilter()
		{
			CSVExportFilter filter = new CSVExportFilter();
			// A tab replaces the filter's default comma, and the filter copies it into the
			// CSVFile, so rows are written with tab-separated columns.
			filter.Separator = "\t";
			return filter;
		}
		
		public override string GetFilterName()
		{
			return "TXT export filter";
		}
		
		public override string GetFilterFormat()
		{
			return "TXT";
		}
		
		public override string GetFilterFileExtension()
		{
			return "txt";
		}
	}
}
