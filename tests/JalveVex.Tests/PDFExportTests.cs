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
		[Fact]
		public void ExportedPagesReadBackWithTheirTexts()
		{
			Document document = new Document();
			for (int p = 1; p <= 2; p++)
			{
				Page page = new Page();
				document.Pages.Add(page);
				JalveVex.Reporting.DOM.TextBox title = new JalveVex.Reporting.DOM.TextBox();
				title.Text = "Title of page " + p;
				title.Font = new Font("Times New Roman", 16, FontStyle.Bold);
				title.TextAlign = ContentAlignment.MiddleLeft;
				title.Location = new Vector(100, 200);
				title.Size = new Vector(1500, 150);
				page.Controls.Add(title);
				JalveVex.Reporting.DOM.TextBox right = new JalveVex.Reporting.DOM.TextBox();
				right.Text = "Right aligned italic words that wrap onto a second line " + p;
				right.Font = new Font("Courier New", 10, FontStyle.Italic);
				right.TextAlign = ContentAlignment.TopRight;
				right.Border = new Border(new BorderLine(LineStyle.Solid, Color.Blue, 3));
				right.Fill = new SolidFill(Color.LightYellow);
				right.Location = new Vector(100, 400);
				right.Size = new Vector(900, 300);
				page.Controls.Add(right);
				Shape shape = new Shape();
				shape.ShapeStyle = new EllipseShape();
				shape.Fill = new SolidFill(Color.Green);
				shape.Location = new Vector(1200, 400);
				shape.Size = new Vector(400, 300);
				page.Controls.Add(shape);
				Picture picture = new Picture();
				Bitmap image = new Bitmap(40, 30);
				using (Graphics g = Graphics.FromImage(image)) g.Clear(Color.Red);
				picture.Image = image;
				picture.Location = new Vector(100, 800);
				picture.Size = new Vector(400, 300);
				page.Controls.Add(picture);
				ZipCode zip = new ZipCode();
				zip.Code = "123456";
				zip.Location = new Vector(600, 800);
				zip.Size = new Vector(600, 200);
				page.Controls.Add(zip);
			}

			string file = Path.Combine(Path.GetTempPath(), "pdf-export-" + Guid.NewGuid().ToString("N") + ".pdf");
			using (FileStream stream = new FileStream(file, FileMode.Create))
			{
				new PDFExportFilter().Export(document, stream);
			}
			string page1 = PdfToText(file, 1), page2 = PdfToText(file, 2);
			Assert.Contains("Title of page 1", page1);
			Assert.Contains("Right aligned", page1);
			Assert.Contains("Title of page 2", page2);
			Assert.DoesNotContain("Title of page 1", page2);
		}

		static string PdfToText(string file, int page)
		{
			ProcessStartInfo info = new ProcessStartInfo("pdftotext", "-f " + page + " -l " + page + " " + file + " -");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using (Process process = Process.Start(info))
			{
				string text = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return text;
			}
		}
	}
}
