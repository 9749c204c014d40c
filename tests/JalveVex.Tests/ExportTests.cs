/*
 * Tests the export filter base and the image filters. Page ranges select pages by 1-based number,
 * the bitmap filter writes one numbered file per page beside the chosen name, and the image
 * factories appear in the shared filter list.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Export;
using JalveVex.Reporting.Export.Graph;
using Xunit;

namespace JalveVex.Tests
{
	public class ExportTests
	{
		/// <summary>Exposes the page selection of the filter base.</summary>
		class RangeFilter : ExportFilter
		{
			public override ExportFilterFactory GetFactory()
			{
				return null;
			}

			public PageCollection Select(PageCollection pages)
			{
				return SelectPages(pages);
			}
		}

		/// <summary>
		/// An empty range keeps all five pages, and a range ending past the last page stops at page
		/// 5.
		/// </summary>
		[Theory]
		[InlineData("", "1,2,3,4,5")]
		[InlineData("1-3,5", "1,2,3,5")]
		[InlineData("4", "4")]
		[InlineData("4-9", "4,5")]
		public void SelectPagesKeepsThePagesTheRangeNames(string range, string expected)
		{
			Document document = ExportDocuments.Render(Enumerable.Repeat(new ReportControl[0], 5).ToArray());
			RangeFilter filter = new RangeFilter();
			filter.PagesRange = range;
			PageCollection pages = filter.Select(document.Pages);
			// Pages are mapped back to their 1-based positions in the document and joined for
			// comparison.
			Assert.Equal(expected, string.Join(",", pages.Cast<Page>().Select(p => document.Pages.IndexOf(p) + 1)));
		}

		[Fact]
		public void ImageExportWritesOneReadableImagePerPageBesideTheChosenFile()
		{
			// A fresh folder, so that only the exported files are present in it.
			string dir = Path.Combine(Path.GetTempPath(), "imgexport-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Document document = ExportDocuments.Render(
				new ReportControl[] { ExportDocuments.Text("one", "one", 100, 100, 600, 100) },
				new ReportControl[] { ExportDocuments.Text("two", "two", 100, 100, 600, 100) });
			new BitmapExportFilter().Export(document, Path.Combine(dir, "report.bmp"));
			// The chosen name report.bmp becomes report_1.bmp and report_2.bmp, one per page.
			Assert.Equal(new[] { "report_1.bmp", "report_2.bmp" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n).ToArray());
			using (Bitmap page = new Bitmap(Path.Combine(dir, "report_2.bmp")))
			{
				// A page at 96 dpi: 1/300-inch units times 96/300.
				Assert.Equal((int)(document.Pages[1].Bounds.Width / 300 * 96) + 1, page.Width);
			}
		}

		[Fact]
		public void ImageFiltersAreListedForExport()
		{
			new JpgExportFilter();
			Assert.Contains(BitmapExportFilterFactory.Factory, ExportFilter.ExportFilters.Cast<ExportFilterFactory>());
			Assert.Contains(EmfExportFilterFactory.Factory, ExportFilter.ExportFilters.Cast<ExportFilterFactory>());
		}
	}
}
