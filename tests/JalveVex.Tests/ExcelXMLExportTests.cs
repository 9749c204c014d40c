/*
 * Checks the XML spreadsheet export. A two-page document must load as well-formed XML, its texts
 * must sit in the expected rows and columns with the right merges, and a bordered text must yield
 * a continuous top border style. Writing to a file and to a stream must give identical bytes. A
 * second test runs exporters on two threads at once and compares every result with one
 * single-threaded export.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Xml;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Export.ExcelXML;
using Xunit;
using static JalveVex.Tests.ExportDocuments;

namespace JalveVex.Tests
{
	public class ExcelXMLExportTests
	{
		/// <summary>
		/// The spreadsheet namespace, in which the Index and MergeAcross attributes are looked up.
		/// </summary>
		const string ss = "urn:schemas-microsoft-com:office:spreadsheet";

		[Fact]
		public void TwoPageDocumentGivesWellFormedSpreadsheetWithTextsInPlace()
		{
			TextBox value = Text("value", "Value", 600, 0, 600, 100);
			value.Border = new Border(new BorderLine(LineStyle.Solid, Color.Black, 2));
			Document doc = Render(
				new ReportControl[] { Text("name", "Name", 0, 0, 600, 100), value,
					Text("lines", "Line one\r\nLine two", 0, 100, 1200, 200) },
				new ReportControl[] { Text("second", "Second page", 0, 0, 600, 100) });
			Assert.Equal(2, doc.Pages.Count);

			string file = Path.GetTempFileName();
			new ExcelXMLExportFilter().Export(doc, file);
			XmlDocument xml = new XmlDocument();
			xml.Load(file);
			XmlNamespaceManager ns = new XmlNamespaceManager(xml.NameTable);
			ns.AddNamespace("ss", ss);

			// Text -> (row, column, merge across), columns counted as Excel does.
			Dictionary<string, int[]> cells = new Dictionary<string, int[]>();
			// Rows are numbered across all worksheets together, so the second page's rows continue
			// after the first page's.
			int row = 0;
			foreach (XmlElement r in xml.SelectNodes("//ss:Worksheet/ss:Table/ss:Row", ns))
			{
				row++;
				int col = 0;
				foreach (XmlElement c in r.SelectNodes("ss:Cell", ns))
				{
					// A cell with Index jumps to that 1-based column; any other cell takes the
					// next one.
					col = c.HasAttribute("Index", ss) ? int.Parse(c.GetAttribute("Index", ss)) : col + 1;
					XmlNode data = c.SelectSingleNode("ss:Data", ns);
					int across = c.HasAttribute("MergeAcross", ss) ? int.Parse(c.GetAttribute("MergeAcross", ss)) : 0;
					if (data != null)
						cells[data.InnerText] = new int[] { row, col, across };
					// A merged cell covers across extra columns, so the next cell skips past them:
					// a cell at column 1 with MergeAcross 1 puts the following cell at column 3.
					col += across;
				}
			}
			int[] name = cells["Name"];
			Assert.Equal(new int[] { name[0], name[1] + 1, 0 }, cells["Value"]);
			// lines spans both 600-unit columns, hence MergeAcross 1.
			Assert.Equal(new int[] { name[0] + 1, name[1], 1 }, cells["Line one\nLine two"]);
			Assert.Equal(name[1], cells["Second page"][1]);
			Assert.True(cells["Second page"][0] > name[0] + 1);
			Assert.NotNull(xml.SelectSingleNode("//ss:Styles/ss:Style/ss:Borders/ss:Border[@ss:Position='Top' and @ss:LineStyle='Continuous']", ns));

			MemoryStream stream = new MemoryStream();
			new ExcelXMLExportFilter().Export(doc, stream);
			// The file overload and the stream overload must produce the same bytes.
			Assert.Equal(File.ReadAllBytes(file), stream.ToArray());
			File.Delete(file);
		}

		[Fact]
		public void FiltersExportingOnTwoThreadsAtOnceGiveTheSameFile()
		{
			Document doc = Render(new ReportControl[] { Text("name", "Name", 0, 0, 600, 100) });
			MemoryStream expected = new MemoryStream();
			new ExcelXMLExportFilter().Export(doc, expected);
			Exception error = null;
			ThreadStart export = delegate
			{
				try
				{
					// Each thread stops early once either one has recorded an error.
					for (int i = 0; i < 200 && error == null; i++)
					{
						MemoryStream stream = new MemoryStream();
						new ExcelXMLExportFilter().Export(doc, stream);
						Assert.Equal(expected.ToArray(), stream.ToArray());
					}
				}
				catch (Exception e) { error = e; }
			};
			Thread other = new Thread(export);
			other.Start();
			export();
			other.Join();
			Assert.Null(error);
		}
	}
}
