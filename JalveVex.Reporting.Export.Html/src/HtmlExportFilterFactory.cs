/*
 * Each CreateFilter call returns a new HtmlExportFilter with its default options, and this shared
 * instance is what HtmlExportFilter's static constructor adds to ExportFilter.ExportFilters.
 */
namespace JalveVex.Reporting.Export.Html
{
	/// <summary>
	/// Singleton factory of HtmlExportFilter: format "HTML", extension "html".
	/// </summary>
	public class HtmlExportFilterFactory : ExportFilterFactory
	{
		private static HtmlExportFilterFactory factory;

		private HtmlExportFilterFactory()
		{
		}

		public static HtmlExportFilterFactory Factory
		{
			get
			{
				// Built on the first read of Factory; the null check and the assignment take no
				// lock.
				if (factory == null)
					factory = new HtmlExportFilterFactory();

				return factory;
			}
		}

		public override ExportFilter CreateFilter()
		{
			return new HtmlExportFilter();
		}

		public override string GetFilterName()
		{
			return "Html export filter";
		}

		public override string GetFilterFormat()
		{
			return "HTML";
		}

		public override string GetFilterFileExtension()
		{
			return "html";
		}
	}
}
