/*
 * Builds a template in code, with a data band over "Orders" and one detail row whose two text
 * boxes are bound by C# expressions to each Order's number and sale date. It then renders three
 * orders and checks that each gives one row of texts. ImportsString brings the business object
 * namespace into the compiled expressions, so they can cast to Order.
 */
using System;
using System.Collections;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.Components;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Rendering;
using SharpShooterDemo.BusinessObjects;
using Xunit;

namespace JalveVex.Tests
{
	public class DemoTests
	{
		[Fact]
		public void OrderCollectionRendersOneRowPerOrder()
		{
			Document template = new Document();
			template.Name = "Report";
			template.ScriptLanguage = ScriptLanguage.CSharp;
			Page page = new Page();
			page.Name = "Page1";
			template.Pages.Add(page);
			DataBand band = new DataBand();
			band.Name = "Orders";
			band.DataSource = "Orders";
			page.Controls.Add(band);
			Detail detail = new Detail();
			detail.Name = "OrderRow";
			detail.Size = new Vector(2000, 60);
			band.Controls.Add(detail);
			// Orders.DataItem is the current item of the band named Orders, cast so the expression
			// can read its fields.
			ReportTemplates.Text(detail, "OrderNo", 0, 400, "").DataBindings.Add(new ReportDataBinding("Text", "((Order)Orders.DataItem).OrderNo"));
			ReportTemplates.Text(detail, "SaleDate", 400, 800, "").DataBindings.Add(new ReportDataBinding("Text", "((Order)Orders.DataItem).SaleDate.ToString(\"yyyy-MM-dd\")"));
			// Without this import the short name Order in the binding expressions would not
			// compile.
			template.ImportsString = "SharpShooterDemo.BusinessObjects";

			OrderCollection orders = new OrderCollection();
			for (int i = 1; i <= 3; i++)
			{
				Order o = new Order();
				o.OrderNo = 100 + i;
				o.SaleDate = new DateTime(2024, 1, i);
				orders.Add(o);
			}
			ReportGenerator generator = new ReportGenerator();
			generator.Template = template;
			generator.DataSources = new ObjectPointerCollection(new string[] { "Orders" }, new object[] { orders });
			Document doc = generator.RenderDocument(new RecordingSite());
			// Each order gives its number, then its date formatted as yyyy-MM-dd, in collection
			// order.
			Assert.Equal(new object[] { "101", "2024-01-01", "102", "2024-01-02", "103", "2024-01-03" }, ReportTemplates.Texts(doc.Pages[0]).ToArray());
		}
	}
}
