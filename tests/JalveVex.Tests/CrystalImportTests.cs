/*
 * Writes an XML report description to a temporary folder, imports it into a template file, loads
 * that template and checks its bands, controls, bindings, formats and table list, then renders it
 * with two rows. The importer wraps the sections in a data band named after the first table. Sizes
 * are given in twips and scaled to 1/300 inch, so 2880 becomes 600.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.Components;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Import.CrystalReports;
using Xunit;

namespace JalveVex.Tests
{
	public class CrystalImportTests
	{
		/// <summary>
		/// Sizes are in twips (1440 per inch): width 2880 and height 360 become 600 by 75 units,
		/// and left 1440 becomes 300.
		/// </summary>
		const string description = @"<Report name='Orders'>
	<Table name='Orders' /><Table name='Customers' />
	<Link source='Orders' destination='Customers' />
	<Section kind='ReportHeader' name='Title' height='720'>
		<Object kind='TextObject' name='Caption' width='2880' height='360' text='Orders' />
		<Object kind='BoxObject' name='Frame' width='2880' height='720' fillColor='Yellow' />
	</Section>
	<Section kind='PageHeader' name='Top' height='300' />
	<Section kind='Detail' name='Row' height='300'>
		<Object kind='FieldObject' name='Name' field='Name' formula='{Orders.Name}' width='1440' height='300' />
		<Object kind='FieldObject' name='Amount' field='Amount' formula='{Orders.Amount}' format='0000' left='1440' width='1440' height='300' />
	</Section>
</Report>";

		[Fact]
		public void ImportedTemplateHasBandsControlsBindingsAndTablesAndRenders()
		{
			// A unique folder so that parallel or repeated runs do not share files; it is deleted
			// once the template is loaded.
			string dir = Path.Combine(Path.GetTempPath(), "crystal-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string source = Path.Combine(dir, "Orders.xml");
			string template = Path.Combine(dir, "Orders.rst");
			File.WriteAllText(source, description);
			CrystalReportImporter importer = new CrystalReportImporter(source, template);
			importer.Import();

			Assert.Equal(new object[] { "Orders", "Customers" }, importer.TableNames.ToArray());
			Assert.Equal("Orders->Customers", importer.Relations[0].ToString());
			ReportGenerator generator = new ReportGenerator();
			generator.LoadTemplate(template);
			Directory.Delete(dir, true);
			Document document = generator.Template;
			Page page = document.Pages[0];
			// Imported names get the suffix 1, and the sections sit inside DataBand1, bound to the
			// first table.
			DataBand band = (DataBand)page.ControlByName("DataBand1");
			Assert.Equal("Orders", band.DataSource);
			Assert.IsType<Header>(band.ControlByName("Title1"));
			Assert.IsType<Detail>(band.ControlByName("Row1"));
			// The page header stays directly on the page, outside the data band.
			Assert.Same(page, page.ControlByName("Top1").Parent);
			TextBox caption = (TextBox)band.ControlByName("Caption1");
			Assert.Equal("Orders", caption.Text);
			Assert.Equal(new SizeF(600, 75), (SizeF)caption.Size);
			Shape frame = (Shape)band.ControlByName("Frame1");
			Assert.Equal(Color.Yellow.ToArgb(), ((SolidFill)frame.Fill).Color.ToArgb());
			TextBox amount = (TextBox)band.ControlByName("Amount1");
			Assert.Equal(300f, amount.Location.X);
			// The field formula {Orders.Amount} becomes a GetData call on the dotted name.
			Assert.Equal("GetData(\"Orders.Amount\")", amount.DataBindings[0].Expression);
			Assert.Equal("0000", amount.TextFormat.FormatMask);

			generator.DataSources = new ObjectPointerCollection(new string[] { "Orders" }, new object[] { new ArrayList { new Item("Ann", 5), new Item("Bob", 7) } });
			Document rendered = generator.RenderDocument(new RecordingSite());
			// The page header and the box add no text, so only the caption and one name and amount
			// per row appear.
			Assert.Equal(new object[] { "Orders", "Ann", "5", "Bob", "7" }, ReportTemplates.Texts(rendered.Pages[0]).ToArray());
		}
	}
}
