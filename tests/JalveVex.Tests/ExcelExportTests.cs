/*
 * Exports a rendered two-page document to a binary XLS file and reads it back with ExcelDataReader
 * to check where each text lands. Export maps every non-empty cell to its row and column on each
 * sheet. The tests compare positions relative to the Name cell, not absolute ones, across three
 * cases: the whole document on one sheet, one page per sheet, and a page range.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ExcelDataReader;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Export.Excel;
using Xunit;
using static JalveVex.Tests.ExportDocuments;

namespace JalveVex.Tests
{
	public class ExcelExportTests
	{
		/// <summary>Sheet name -> (text -> row, column), both counted from 1.</summary>
		static Dictionary<string, Dictionary<string, int[]>> Export(Document doc, ExportMode mode, string range)
		{
			string file = Path.GetTempFileName();
			ExcelExportFilter filter = new ExcelExportFilter();
			filter.ExportMode = mode;
			filter.PagesRange = range;
			filter.Export(doc, file, false);
			var sheets = new Dictionary<string, Dictionary<string, int[]>>();
			using (Stream stream = File.OpenRead(file))
			using (IExcelDataReader reader = ExcelReaderFactory.CreateBinaryReader(stream))
			{
				do
				{
					var cells = new Dictionary<string, int[]>();
					// Columns come back 0-based from the reader, hence col + 1.
					for (int row = 1; reader.Read(); row++)
						for (int col = 0; col < reader.FieldCount; col++)
							if (reader.GetValue(col) != null)
								cells[reader.GetValue(col).ToString()] = new int[] { row, col + 1 };
					sheets.Add(reader.Name, cells);
				} while (reader.NextResult());
			}
			File.Delete(file);
			return sheets;
		}

		[Fact]
		public void TwoPageDocumentGivesXlsWithTextsInPlaceBySheetModeAndRange()
		{
			TextBox name = Text("name", "Name", 0, 0, 600, 100);
			name.Font = new Font("Arial", 12, FontStyle.Bold);
			name.Fill = new SolidFill(Color.Yellow);
			TextBox value = Text("value", "Value", 600, 0, 600, 100);
			value.Border = new Border(new BorderLine(LineStyle.Solid, Color.Black, 2));
			value.TextAlign = ContentAlignment.MiddleRight;
			value.Hyperlink = "http://example.com/";
			Shape shape = new Shape();
			shape.Location = new Vector(0, 100);
			shape.Size = new Vector(1200, 100);
			Document doc = Render(
				new ReportControl[] { name, value, shape, Text("lines", "Line one\r\nLine two", 0, 200, 1200, 200) },
				new ReportControl[] { Text("second", "Second page", 0, 0, 600, 100) });
			Assert.Equal(2, doc.Pages.Count);

			var one = Export(doc, ExportMode.DocumentOnSheet, "");
			Assert.Single(one);
			var cells = Assert.Single(one.Values);
			int[] at = cells["Name"];
			// Value sits one column to the right in the same row. The shape's band gives a row
			// with no text, so lines is two rows below Name, and its CR LF reads back as a single
			// newline.
			Assert.Equal(new int[] { at[0], at[1] + 1 }, cells["Value"]);
			Assert.Equal(new int[] { at[0] + 2, at[1] }, cells["Line one\nLine two"]);
			Assert.Equal(at[1], cells["Second page"][1]);
			// On a single sheet, the second page continues below the first in the same column.
			Assert.True(cells["Second page"][0] > at[0] + 2);

			var perPage = Export(doc, ExportMode.PagePerSheet, "");
			// Sheets are named Page n, and each page's first text starts at the same cell as Name.
			Assert.Equal(new[] { "Page 1", "Page 2" }, perPage.Keys);
			Assert.Equal(at, perPage["Page 1"]["Name"]);
			Assert.Equal(at, perPage["Page 2"]["Second page"]);

			var second = Export(doc, ExportMode.PagePerSheet, "2");
			Assert.Equal(new[] { "Page 2" }, second.Keys);
			Assert.Equal(new[] { "Second page" }, second["Page 2"].Keys);
		}
	}
}
