/*
 * Provides the aligned plain-text variant of CSVExportFilter through one shared factory instance,
 * using the txt file extension.
 */
namespace JalveVex.Reporting.Export.CSV
{
	public class TXTExportFilterFactory : ExportFilterFactory
	{
		private static TXTExportFilterFactory factory;

		public static TXTExportFilterFactory Factory
		{
			get
			{
				if (factory == null)
				{
					factory = new TXTExportFilterFactory();
				}
				return factory;
			}
		}
		//
		// Create 
		//
		public override ExportFilter CreateFilter()
		{
			// The created filter writes padded columns separated by one space, and the dialog
			// offers it a choice of export mode.
			CSVExportFilter filter = new CSVExportFilter();
			filter.IsAlign = true;
			filter.Separator = " ";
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
