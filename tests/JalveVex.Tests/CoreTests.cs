/*
 * Renders report templates through ReportGenerator with a list bound under the name "Items" and
 * checks the texts of the pages produced. The other tests cover Visual Basic scripts, a script
 * error reported to the site from a background render, saving and loading, rows flowing onto a
 * second page, binary serialization of a template, following a data relation from a dotted field
 * name, and painting. Generator and Items are shared with other test classes. Painted and
 * DarkPixels paint one control onto a bitmap and count its dark pixels.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using JalveVex.Reporting.Components;
using TextBox = JalveVex.Reporting.DOM.TextBox;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Rendering;
using Xunit;

namespace JalveVex.Tests
{
	public class CoreTests
	{
		/// <summary>
		/// Binds the list under the name "Items"; the template's data band refers to its data
		/// source by that name.
		/// </summary>
		internal static ReportGenerator Generator(Document template, IList items)
		{
			ReportGenerator generator = new ReportGenerator();
			generator.Template = template;
			generator.DataSources = new ObjectPointerCollection(new string[] { "Items" }, new object[] { items });
			return generator;
		}

		static Document Render(Document template, IList items, RecordingSite site)
		{
			return Generator(template, items).RenderDocument(site);
		}

		/// <summary>
		/// Item i is named "Item" + i with amount i, so n items total n(n+1)/2: 3 give 6 and 80
		/// give 3240.
		/// </summary>
		internal static ArrayList Items(int count)
		{
			ArrayList items = new ArrayList();
			for (int i = 1; i <= count; i++)
				items.Add(new Item("Item" + i, i));
			return items;
		}

		[Fact]
		public void TemplateRendersRowsHeaderAndTotal()
		{
			Document doc = Render(ReportTemplates.ItemsReport(), Items(3), new RecordingSite());
			Assert.Single(doc.Pages);
			ArrayList texts = ReportTemplates.Texts(doc.Pages[0]);
			// The expected order is title, then a name and an amount for each row, then the total.
			Assert.Equal(new object[] { "Items page 1", "Item1", "1", "Item2", "2", "Item3", "3", "Total 6" }, texts.ToArray());
		}

		[Fact]
		public void VisualBasicScriptsRender()
		{
			Document template = ReportTemplates.ItemsReport();
			template.ScriptLanguage = ScriptLanguage.VisualBasicNET;
			((TextBox)template.ControlByName("Title")).GenerateScript = "Title.Text = \"VB page \" & PageNumber";
			foreach (string name in new string[] { "NameText", "AmountText", "TotalText" })
				template.ControlByName(name).DataBindings.Clear();
			((Detail)template.ControlByName("Detail1")).Aggregates.Clear();
			Document doc = Render(template, Items(1), new RecordingSite());
			Assert.Equal("VB page 1", ReportTemplates.Texts(doc.Pages[0])[0]);
		}

		[Fact]
		public void ScriptErrorReachesTheSite()
		{
			Document template = ReportTemplates.ItemsReport();
			((TextBox)template.ControlByName("Title")).GenerateScript = "Title.Text = NoSuchName;";
			RecordingSite site = new RecordingSite();
			ReportGenerator generator = Generator(template, Items(1));
			// as on a window's thread: the worker's reports come back through this thread's messages
			SynchronizationContext previous = SynchronizationContext.Current;
			// Prepare reports from a worker thread; with a Windows Forms context installed, those
			// reports are posted back as messages to this thread.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			try
			{
				generator.Prepare(site);
				DateTime until = DateTime.Now.AddMinutes(1);
				// Waits on Done in 10 ms slices, pumping messages in between so the posted reports
				// run, and gives up after one minute.
				while (!site.Done.WaitOne(10) && DateTime.Now < until)
					Application.DoEvents();
			}
			finally
			{
				// Restores the earlier context so later tests on this thread are unaffected.
				SynchronizationContext.SetSynchronizationContext(previous);
			}
			Assert.True(site.Done.WaitOne(0));
			// A script that fails to compile leaves the generator without a document.
			Assert.Null(generator.Document);
			// Exactly one error reaches the site, and it is a ScriptException whose compiler
			// errors name the unknown identifier.
			ScriptException e = Assert.IsType<ScriptException>(Assert.Single(site.Errors.ToArray()));
			Assert.Contains(e.CompilerResults.Errors.Cast<System.CodeDom.Compiler.CompilerError>(), err => err.ErrorText.Contains("NoSuchName"));
		}

		[Fact]
		public void RenderedDocumentSavesAndLoads()
		{
			string templateFile = Path.GetTempFileName();
			string documentFile = Path.GetTempFileName();
			new JalveVex.Basics.Serialization.XmlSerializationManager().Serialize(ReportTemplates.ItemsReport(), templateFile);
			// Starts with no template so that the one read by LoadTemplate is used.
			ReportGenerator generator = Generator(null, Items(3));
			generator.LoadTemplate(templateFile);
			Document doc = generator.RenderDocument(new RecordingSite());
			// SaveDocument writes the document just rendered, and a new generator loads it for
			// comparison.
			generator.SaveDocument(documentFile);
			ReportGenerator viewer = new ReportGenerator();
			viewer.LoadDocument(documentFile);
			Document back = viewer.Document;
			File.Delete(templateFile);
			File.Delete(documentFile);
			Assert.Equal(doc.Pages.Count, back.Pages.Count);
			Assert.Equal(ReportTemplates.Texts(doc.Pages[0]).ToArray(), ReportTemplates.Texts(back.Pages[0]).ToArray());
		}

		[Fact]
		public void RowsOverflowOntoNextPage()
		{
			// 80 rows are more than one page holds, so the detail rows continue on a second page
			// with a new page header.
			Document doc = Render(ReportTemplates.ItemsReport(), Items(80), new RecordingSite());
			Assert.True(doc.Pages.Count >= 2);
			ArrayList second = ReportTemplates.Texts(doc.Pages[1]);
			Assert.Equal("Items page 2", second[0]);
			int rows = 0;
			foreach (Page p in doc.Pages)
				foreach (object t in ReportTemplates.Texts(p))
					if (((string)t).StartsWith("Item") && !((string)t).StartsWith("Items"))
						rows++;
			Assert.Equal(80, rows);
			// The total is 80 × 81 / 2 = 3240 and appears on the last page.
			Assert.Contains("Total 3240", ReportTemplates.Texts(doc.Pages[doc.Pages.Count - 1]).ToArray());
		}

		[Fact]
		public void SerializedDocumentKeepsItsScriptsImportsAndGrowToBottom()
		{
			Document doc = ReportTemplates.ItemsReport();
			doc.GenerateScript = "int pages = 0;";
			doc.ImportsString = "System.Text";
			((TextBox)doc.ControlByName("NameText")).GrowToBottom = true;
			MemoryStream stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, doc);
			stream.Position = 0;
			Document back = (Document)new BinaryFormatter().Deserialize(stream);
			Assert.Equal("int pages = 0;", back.GenerateScript);
			Assert.Equal("System.Text", back.ImportsString);
			Assert.True(((TextBox)back.ControlByName("NameText")).GrowToBottom);
		}

		[Fact]
		public void DottedFieldFollowsTheMatchingParentRelationPastOthers()
		{
			DataSet set = new DataSet();
			DataTable customers = set.Tables.Add("Customers");
			customers.Columns.Add("Id", typeof(int));
			customers.Columns.Add("Name");
			DataTable orders = set.Tables.Add("Orders");
			orders.Columns.Add("Id", typeof(int));
			orders.Columns.Add("CustomerId", typeof(int));
			DataTable lines = set.Tables.Add("Lines");
			lines.Columns.Add("OrderId", typeof(int));
			// OrderLines is added first and has Orders as its parent table. The lookup must pass
			// over it and take CustomerOrders, whose child column is CustomerId, to reach customer
			// 7 and read Name.
			set.Relations.Add("OrderLines", orders.Columns["Id"], lines.Columns["OrderId"]);
			set.Relations.Add("CustomerOrders", customers.Columns["Id"], orders.Columns["CustomerId"]);
			customers.Rows.Add(7, "Smith");
			orders.Rows.Add(1, 7);
			Assert.Equal("Smith", new RenderEngine(new RecordingSite()).GetDataItem(orders.Rows[0], "CustomerId.Name"));
		}

		/// <summary>The control painted on a white 200 by 100 pixel bitmap in Document units.</summary>
		static Bitmap Painted(ReportControl control)
		{
			// With PageUnit set to Document (1/300 inch), the 600 by 300 unit rectangle covers 192
			// by 96 pixels at 96 dpi, inside the 200 by 100 bitmap.
			Bitmap bitmap = new Bitmap(200, 100);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				g.PageUnit = GraphicsUnit.Document;
				control.Paint(new PaintArguments(g, new RectangleF(0, 0, 600, 300)));
			}
			return bitmap;
		}

		static int DarkPixels(ReportControl control)
		{
			using (Bitmap bitmap = Painted(control))
			{
				int dark = 0;
				for (int x = 0; x < bitmap.Width; x++)
					for (int y = 0; y < bitmap.Height; y++)
						if (bitmap.GetPixel(x, y).R < 100)
							dark++;
				return dark;
			}
		}

		[Fact]
		public void ZipCodeLightsOnlyTheSegmentsOfEachDigitAndPictureKeepsItsMargins()
		{
			ZipCode one = new ZipCode();
			one.Size = new JalveVex.Basics.Drawing.Vector(300, 120);
			one.Code = "1";
			ZipCode eight = new ZipCode();
			eight.Size = one.Size;
			eight.Code = "8";
			// A 1 lights fewer segments than an 8, so it leaves fewer dark pixels.
			Assert.True(DarkPixels(one) < DarkPixels(eight));

			Picture picture = new Picture();
			picture.Size = new JalveVex.Basics.Drawing.Vector(600, 300);
			// With these margins the image is expected 300 units right and 150 units down from the
			// top-left corner, while the corner itself stays white.
			picture.Margins = new Margins(150, 0, 300, 0);
			picture.SizeMode = PictureSizeMode.Normal;
			picture.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			Bitmap image = new Bitmap(20, 20);
			using (Graphics g = Graphics.FromImage(image))
				g.Clear(Color.Black);
			picture.Image = image;
			using (Bitmap bitmap = Painted(picture))
			{
				Assert.Equal(255, bitmap.GetPixel(5, 5).R);
				// 300 units is 300 × 96 / 300 = 96 pixels and 150 units is 48 pixels, so the
				// sampled pixel (101, 53) lies 5 pixels inside the black image.
				Assert.True(bitmap.GetPixel(300 * 96 / 300 + 5, 150 * 96 / 300 + 5).R < 100);
			}
		}
	}
}
