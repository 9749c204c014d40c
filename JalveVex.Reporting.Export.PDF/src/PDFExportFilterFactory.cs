/*
 * Each CreateFilter call returns a new PDFExportFilter for the PDF format and pdf extension;
 * PDFExportFilter's static constructor adds this shared instance to ExportFilter.ExportFilters.
 */
namespace JalveVex.Reporting.Export.PDF
{
	/// <summary>
	/// Singleton factory of PDFExportFilter.
	/// </summary>
	public class PDFExportFilterFactory : ExportFilterFactory
	{
		private static PDFExportFilterFactory factory;

		/// <summary>
		/// Private, so Factory is the only way to get an instance.
		/// </summary>
		private PDFExportFilterFactory()
		{
		}

		public static PDFExportFilterFactory Factory
		{
			get
			{
				if (factory == null)
					factory = new PDFExportFilterFactory();

				return factory;
			}
		}

		public override ExportFilter CreateFilter()
		{
			return new PDFExportFilter();
		}

		public override string GetFilterFormat()
		{
			return "PDF";
		}

		public override string GetFilterFileExtension()
		{
			return "pdf";
		}
	}
}
