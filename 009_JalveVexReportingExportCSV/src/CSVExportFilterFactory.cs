/*
 * Lazily created single factory that describes the CSV format and builds CSVExportFilter objects,
 * which keep their default comma separator.
 */
namespace JalveVex.Reporting.Export.CSV
{
	/// <summary>
	/// Фабрика CVS-фильтра.
	/// </summary>
	public class CSVExportFilterFactory : ExportFilterFactory
	{
		private static CSVExportFilterFactory factory;
		
		private CSVExportFilterFactory()
		{
		}
		
		/// <summary>
		/// Получает фабрику CVS-фильтра.
		/// </summary>
		public static CSVExportFilterFactory Factory
		{
			get
			{
				// Created on first access; the constructor is private, so this getter is the only
				// way to get an instance.
				if(factory == null)
					factory = new CSVExportFilterFactory();
				return factory;
			}
		}
		
		public override ExportFilter CreateFilter()
		{
			return new CSVExportFilter();
		}
		
		public override string GetFilterName()
		{
			return "CSV export filter";
		}
		
		public override string GetFilterFormat()
		{
			return "CSV";
		}
		
		public override string GetFilterFileExtension()
		{
			return "csv";
		}
	}
}
