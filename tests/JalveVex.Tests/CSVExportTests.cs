/*
 * Exports a two-page rendered document through the CSV filter and its TXT form and checks the
 * written lines. Each export goes to a temporary file that is read back with the expected encoding
 * and then deleted. The CSV test also checks quoting, the page range, the separator and the byte
 * order mark, and that both formats are registered. The TXT test checks column padding for the
 * whole document and page by page.
 */
using System.IO;
using System.Linq;
using System.Text;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Export;
using JalveVex.Reporting.Export.CSV;
using Xunit;
using static JalveVex.Tests.ExportDocuments;

namespace JalveVex.Tests
{
	public class CSVExportTests
	{
		/// <summary>
		/// Two pages, each a table of TextBoxes; page 1 also has an AdvancedText across both columns.
		/// </summary>
		static Document TwoTables()
		{
			// Page 1 is a 2 by 2 grid with a markup text spanning both columns below it; page 2 is
			// one row of two cells.
			return Render(
				new ReportControl[] { Text("a1", "A1", 0, 0, 300, 100), Text("b1", "B1;x", 300, 0, 300, 100),
					Text("a2", "A2", 0, 100, 300, 100), Text("b2", "B2 \"q\"", 300, 100, 300, 100),
					Place(new AdvancedText(), "adv", "<b>Bold text here</b>", 0, 200, 600, 100) },
				new ReportControl[] { Text("c1", "C1", 0, 0, 300, 100), Text("c2", "Longer C2", 300, 0, 300, 100) });
		}

		/// <summary>
		/// Exports to a temporary file and returns its lines decoded with the given encoding,
		/// deleting the file afterwards.
		/// </summary>
		static string[] Lines(CSVExportFilter filter, Document doc, Encoding encoding)
		{
			string file = Path.GetTempFileName();
			filter.Export(doc, file, false);
			string[] lines = File.ReadAllLines(file, encoding);
			File.Delete(file);
			return lines;
		}

		[Fact]
		public void CsvGivesOneRowPerGridRowAndHonoursRangeAndEncoding()
		{
			Document doc = TwoTables();
			CSVExportFilter filter = new CSVExportFilter();
			// Cells holding the separator or quotes are quoted, and quotes are doubled: B2 "q"
			// becomes "B2 ""q""". The markup text becomes one plain cell.
			Assert.Equal(new[] { "A1;\"B1;x\"", "A2;\"B2 \"\"q\"\"\"", "Bold text here", "C1;Longer C2" }, Lines(filter, doc, Encoding.Default));

			// The range "2" keeps only the second page, so a single row is expected.
			filter.PagesRange = "2";
			filter.Separator = ",";
			filter.Encoding = Encoding.Unicode;
			string file = Path.GetTempFileName();
			filter.Export(doc, file, false);
			byte[] bytes = File.ReadAllBytes(file);
			// FF FE is the little-endian UTF-16 byte order mark that Encoding.Unicode writes.
			Assert.Equal(new byte[] { 0xFF, 0xFE }, bytes.Take(2).ToArray());
			Assert.Equal(new[] { "C1,Longer C2" }, File.ReadAllLines(file, Encoding.Unicode));
			File.Delete(file);

			Assert.Contains(ExportFilter.ExportFilters.Cast<ExportFilterFactory>(), f => f.GetFilterFormat() == "CSV");
			Assert.Contains(ExportFilter.ExportFilters.Cast<ExportFilterFactory>(), f => f.GetFilterFormat() == "TXT");
		}

		[Fact]
		public void TxtPadsColumnsWholeDocumentOrPageByPage()
		{
			Document doc = TwoTables();
			CSVExportFilter filter = (CSVExportFilter)TXTExportFilterFactory.Factory.CreateFilter();
			// Whole document: one table whose first column is as wide as "Bold text here"'s share of it.
			Assert.Equal(new[] { "A1      B1;x", "A2      B2 \"q\"", "Bold text here", "", "C1      Longer C2", "" },
				Lines(filter, doc, Encoding.Default).Select(l => l.TrimEnd()));

			// Page by page: each page its own table, each followed by a form feed.
			filter.ExportMode = ExportMode.PageByPage;
			// The lines are joined and split at form feeds; two pages each ending in one give
			// three parts, the last of them empty.
			string[] pages = string.Join("\n", Lines(filter, doc, Encoding.Default)).Split('\f');
			Assert.Equal(3, pages.Length);
			Assert.Equal(new[] { "A1      B1;x", "A2      B2 \"q\"", "Bold text here", "", "" }, pages[0].Split('\n').Select(l => l.TrimEnd()));
			// Page 2 alone is its own table, so its first column is only as wide as "C1" and one
			// space separates the columns.
			Assert.Equal(new[] { "C1 Longer C2", "", "" }, pages[1].Split('\n').Select(l => l.TrimEnd()));
		}
	}
}
