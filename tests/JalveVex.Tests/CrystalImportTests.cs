using System;
using System.Drawing;
using System.IO;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Serialization;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Import.CrystalReports;
using Xunit;

namespace JalveVex.Tests
{
	public class CrystalImportTests
	{
		const string description = @"<Report name='Orders'>
	<Table name='Customers' /><Table name='Orders' />
	<Link source='Customers' destination='Orders' />
	<Section kind='ReportHeader' name='Title' height='720'>
		<Object kind='TextObject' name='Caption' width='2880' height='360' text='Orders' />
		<Object kind='BoxObject' name='Frame' width='2880' height='720' fillColor='Yellow' />
	</Section>
	<Section kind='PageHeader' name='Top' height='300' />
	<Section kind='Detail' name='Row' height='300'>
		<Object kind='FieldObject' name='No' field='OrderNo' formula='{Orders.OrderNo}' format='0000' left='1440' width='1440' height='300' />
	</Section>
</Report>";

		[Fact]
		public void ImportBuildsBandsControlsBindingsAndTables()
		{
			string dir = Path.Combine(Path.GetTempPath(), "crystal-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string source = Path.Combine(dir, "Orders.xml");
			string template = Path.Combine(dir, "Orders.rst");
			File.WriteAllText(source, description);
			CrystalReportImporter importer = new CrystalReportImporter(source, template);
			importer.Import();

			Assert.Equal(new object[] { "Customers", "Orders" }, importer.TableNames.ToArray());
			Assert.Equal("Customers->Orders", importer.Relations[0].ToString());
			Document document = (Document)new XmlSerializationManager().DeSerialize(template);
			Page page = document.Pages[0];
			DataBand band = (DataBand)page.ControlByName("DataBand1");
			Assert.Equal("Customers", band.DataSource);
			Assert.IsType<Header>(band.ControlByName("Title1"));
			Assert.IsType<Detail>(band.ControlByName("Row1"));
			Assert.Same(page, page.ControlByName("Top1").Parent);
			TextBox caption = (TextBox)band.ControlByName("Caption1");
			Assert.Equal("Orders", caption.Text);
			Assert.Equal(new SizeF(600, 75), caption.Size);
			Shape frame = (Shape)band.ControlByName("Frame1");
			Assert.Equal(Color.Yellow.ToArgb(), ((SolidFill)frame.Fill).Color.ToArgb());
			TextBox no = (TextBox)band.ControlByName("No1");
			Assert.Equal(300f, no.Location.X);
			Assert.Equal("GetData(\"Orders.OrderNo\")", no.DataBindings[0].Expression);
			Assert.Equal("0000", no.TextFormat.FormatMask);
			Directory.Delete(dir, true);
		}
	}
}
