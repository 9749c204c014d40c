using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Export.PDF;
using JalveVex.Reporting.Rendering;
using Xunit;

namespace JalveVex.Tests
{
	public class PDFExportTests
	{
		class Site : IRenderSite
		{
			public void ProgressStart() { }
			public void ProgressEnd() { }
			public void ShowProgress(string state, string subState) { }
			public void ShowError(Exception e) { }
			public void DocumentCreated(Document document) { }
			public void DocumentComplited(Document document) { }
			public event EventHandler CancelRender { add { } remove { } }
		}

		static T Add<T>(Page page, T control, float x, float y, float width, float height) where T : ReportControl
		{
			control.Location = new Vector(x, y);
			control.Size = new Vector(width, height);
			page.Controls.Add(control);
			return control;
		}

		static JalveVex.Reporting.DOM.TextBox Text(Page page, string text, Font font, ContentAlignment align, float y)
		{
			JalveVex.Reporting.DOM.TextBox box = Add(page, new JalveVex.Reporting.DOM.TextBox(), 100, y, 1500, 150);
			box.Text = text;
			box.Font = font;
			box.TextAlign = align;
			return box;
		}

		[Fact]
		public void RenderedPagesExportWithTheirTexts()
		{
			Document template = new Document();
			template.ScriptLanguage = ScriptLanguage.CSharp;
			for (int p = 1; p <= 2; p++)
			{
				Page page = new Page();
				template.Pages.Add(page);
				Text(page, "Title of page " + p, new Font("Times New Roman", 16, FontStyle.Bold), ContentAlignment.MiddleLeft, 200);
				Text(page, "Centred italic " + p, new Font("Arial", 10, FontStyle.Italic), ContentAlignment.MiddleCenter, 400);
				Text(page, "Right mono " + p, new Font("Courier New", 10), ContentAlignment.BottomRight, 600);
				Box box = Add(page, new Box(), 100, 900, 600, 300);
				box.Border = new Border(new BorderLine(LineStyle.Solid, Color.Blue, 6));
				box.Fill = new SolidFill(Color.LightYellow);
				Add(page, new Shape(), 800, 900, 400, 300).ShapeStyle = new EllipseShape();
				Bitmap image = new Bitmap(40, 30);
				using (Graphics g = Graphics.FromImage(image))
					g.Clear(Color.Red);
				Add(page, new Picture(), 1300, 900, 400, 300).Image = image;
			}
			Document document = new RenderEngine(new Site()).RenderDocument(template);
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
				Assert.DoesNotContain("page " + (3 - p), text);
			}
			File.Delete(file);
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
