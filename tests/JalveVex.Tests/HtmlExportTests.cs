/*
 * Exports a sample two-page document to HTML in each layout mode and parses the result as XML, so
 * the output must be well-formed. The tests check the texts in page order, the hyperlink's href,
 * that the three graphic controls become image files next to the page, and the number of tables in
 * each mode. Other tests cover a flat line shape and a fragment limited to a page range.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Export;
using JalveVex.Reporting.Export.Html;
using Xunit;
using static JalveVex.Tests.ExportDocuments;

namespace JalveVex.Tests
{
	public class HtmlExportTests
	{
		/// <summary>
		/// Texts in the order they appear across both pages of Sample.
		/// </summary>
		static readonly string[] AllTexts = { "Title", "Name", "Value", "Link", "Second page" };

		/// <summary>
		/// Page 1: a bold centred title, two bordered and filled texts, a hyperlink, then a Box,
		/// an ellipse Shape and a Picture; page 2: one text. All inside the page margins.
		/// </summary>
		public static Document Sample()
		{
			TextBox title = Text("title", "Title", 200, 150, 1200, 100);
			title.Font = new Font("DejaVu Sans", 14, FontStyle.Bold);
			title.TextAlign = ContentAlignment.MiddleCenter;
			TextBox name = Text("name", "Name", 200, 300, 600, 100);
			TextBox value = Text("value", "Value", 800, 300, 600, 100);
			foreach (TextBox t in new[] { name, value })
			{
				t.Border = new Border(new BorderLine(LineStyle.Solid, Color.Black, 2));
				t.Fill = new SolidFill(Color.LightYellow);
			}
			TextBox link = Text("link", "Link", 200, 450, 600, 100);
			// The ampersands must be escaped in the output, or the XML load fails; the parsed href
			// gives them back unescaped.
			link.Hyperlink = "http://example.com/?a=1&b=2";
			Box box = new Box { Name = "box", Location = new Vector(200, 600), Size = new Vector(300, 150), Fill = new SolidFill(Color.LightBlue) };
			Shape shape = new Shape { Name = "shape", ShapeStyle = new EllipseShape(), Location = new Vector(600, 600), Size = new Vector(300, 150) };
			// A solid red 40 by 20 bitmap, so the Picture has content to write out as an image.
			Bitmap image = new Bitmap(40, 20);
			using (Graphics g = Graphics.FromImage(image))
				g.Clear(Color.Red);
			Picture picture = new Picture { Name = "picture", Image = image, Location = new Vector(1000, 600), Size = new Vector(300, 150) };
			return Render(new ReportControl[] { title, name, value, link, box, shape, picture },
				new ReportControl[] { Text("second", "Second page", 200, 150, 600, 100) });
		}

		/// <summary>Exports to a new folder; gives the html file's path.</summary>
		public static string Export(HtmlExportFilter filter, Document doc)
		{
			// A random folder for each export keeps the image files of different exports apart.
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "report.html");
			filter.Export(doc, file, false);
			return file;
		}

		static string[] Texts(XmlNode node)
		{
			// Takes every non-blank text node in document order, trimmed. The // path searches
			// from the document root, whatever node is passed in.
			return node.SelectNodes("//text()").Cast<XmlNode>().Select(t => t.Value.Trim()).Where(t => t != "").ToArray();
		}

		[Theory]
		[InlineData(ExportMode.Span)]
		[InlineData(ExportMode.Table)]
		[InlineData(ExportMode.TablePerPage)]
		public void EachModeWritesWellFormedFileWithTextsInOrderAndImagesBeside(ExportMode mode)
		{
			HtmlExportFilter filter = new HtmlExportFilter { ExportMode = mode, InsertHyperLinks = true };
			string file = Export(filter, Sample());
			XmlDocument html = new XmlDocument();
			html.Load(file);

			Assert.Equal(AllTexts, Texts(html.SelectSingleNode("/html/body")));
			Assert.Equal("http://example.com/?a=1&b=2", ((XmlElement)html.SelectSingleNode("//a")).GetAttribute("href"));
			string[] images = html.SelectNodes("//img/@src").Cast<XmlNode>().Select(a => a.Value).ToArray();
			// Box, ellipse Shape and Picture each become one image, and every image file must
			// load.
			Assert.Equal(3, images.Length);
			foreach (string src in images)
				using (Image image = Image.FromFile(Path.Combine(Path.GetDirectoryName(file), src)))
					Assert.True(image.Width > 0);
			// Span uses no tables, Table uses one for the whole document, and TablePerPage uses
			// one per page, which is two here.
			Assert.Equal(mode == ExportMode.Span ? 0 : mode == ExportMode.Table ? 1 : 2, html.SelectNodes("//table").Count);
		}

		[Fact]
		public void SpanModePaintsAFlatLineShape()
		{
			// A height of 0 makes the line flat, yet it must still be drawn as one image.
			Shape line = new Shape { Name = "line", ShapeStyle = new LineShape(), Location = new Vector(200, 150), Size = new Vector(600, 0) };
			XmlDocument html = new XmlDocument();
			html.Load(Export(new HtmlExportFilter { ExportMode = ExportMode.Span }, Render(new ReportControl[] { line })));
			Assert.Single(html.SelectNodes("//img").Cast<XmlNode>());
		}

		[Fact]
		public void FragmentHoldsOnlyTheRangesPagesAndFilterIsListed()
		{
			HtmlExportFilter filter = new HtmlExportFilter { ResultType = ResultType.HtmlFragment, PagesRange = "2" };
			string text = File.ReadAllText(Export(filter, Sample()));
			Assert.DoesNotContain("<html", text);
			XmlDocument fragment = new XmlDocument();
			// A fragment has no single root element, so it is wrapped in a div before parsing.
			fragment.LoadXml("<div>" + text + "</div>");
			Assert.Equal(new[] { "Second page" }, Texts(fragment));

			// The HTML factory must be in the shared export list.
			Assert.Contains(ExportFilter.ExportFilters.Cast<ExportFilterFactory>(), f => f.GetFilterFormat() == "HTML");
		}
	}
}
