/*
 * Renders two pages of mixed-font texts, a box, an ellipse and a picture, exports them to PDF, and
 * reads each page's text back with the pdftotext tool. Each page must hold its own texts and none
 * of the other page's. With PagesRange 2 only that page is written, so the file's second page
 * comes back empty.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Export.PDF;
using Xunit;

namespace JalveVex.Tests
{
	public class PDFExportTests
	{
		/// <summary>
		/// Every text is named t; names play no part in the checks.
		/// </summary>
		static TextBox Text(string text, Font font, ContentAlignment align, float y)
		{
			TextBox box = ExportDocuments.Text("t", text, 100, y, 1500, 150);
			box.Font = font;
			box.TextAlign = align;
			return box;
		}

		/// <summary>
		/// The graphic controls share one row at y 900, each 400 by 300, and differ only in x.
		/// </summary>
		static T Place<T>(T control, float x) where T : ReportControl
		{
			control.Location = new Vector(x, 900);
			control.Size = new Vector(400, 300);
			return control;
		}

		static ReportControl[] PageControls(int p)
		{
			Box box = Place(new Box(), 100);
			box.Border = new Border(new BorderLine(LineStyle.Solid, Color.Blue, 6));
			box.Fill = new SolidFill(Color.LightYellow);
			Shape shape = Place(new Shape(), 600);
			shape.ShapeStyle = new EllipseShape();
			Picture picture = Place(new Picture(), 1100);
			Bitmap image = new Bitmap(40, 30);
			using (Graphics g = Graphics.FromImage(image))
				g.Clear(Color.Red);
			picture.Image = image;
			return new ReportControl[]
			{
				Text("Title of page " + p, new Font("Times New Roman", 16, FontStyle.Bold), ContentAlignment.MiddleLeft, 200),
				Text("Centred italic " + p, new Font("Arial", 10, FontStyle.Italic), ContentAlignment.MiddleCenter, 400),
				Text("Right mono " + p, new Font("Courier New", 10), ContentAlignment.BottomRight, 600),
				box, shape, picture
			};
		}

		[Fact]
		public void RenderedPagesExportWithTheirTexts()
		{
			Document document = ExportDocuments.Render(PageControls(1), PageControls(2));
			Assert.Equal(2, document.Pages.Count);

			string file = Path.Combine(Path.GetTempPath(), "pdf-export-" + Guid.NewGuid().ToString("N") + ".pdf");
			using (FileStream stream = new FileStream(file, FileMode.Create))
				new PDFExportFilter().Export(document, stream);
			for (int p = 1; p <= 2; p++)
			{
				string text = PdfToText(file, p);
				Assert.Contains("Title of page " + p, text);
				Assert.Contains("Centred italic " + p, text);
				Assert.Contains("Right mono " + p, text);
				// 3 - p names the other page: 2 while checking page 1, and 1 while checking page
				// 2.
				Assert.DoesNotContain("page " + (3 - p), text);
			}

			// Only the pages in PagesRange are written.
			PDFExportFilter filter = new PDFExportFilter();
			filter.PagesRange = "2";
			using (FileStream stream = new FileStream(file, FileMode.Create))
				filter.Export(document, stream);
			Assert.Contains("Title of page 2", PdfToText(file, 1));
			// The range export holds a single page, so asking for page 2 yields no text.
			Assert.Equal("", PdfToText(file, 2));
			File.Delete(file);
		}

		static string PdfToText(string file, int page)
		{
			// -f and -l bound the first and last page, and - sends the text to standard output.
			ProcessStartInfo info = new ProcessStartInfo("pdftotext", "-f " + page + " -l " + page + " " + file + " -");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using (Process process = Process.Start(info))
			{
				// Output is read to the end before WaitForExit, so a full pipe cannot stall the
				// child process.
				string text = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return text;
			}
		}
	}
}
