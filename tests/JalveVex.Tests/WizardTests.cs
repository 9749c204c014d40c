/*
 * Builds a StandardWizard over an Items source with the Modern style sheet read from an embedded
 * resource. One test checks the template it generates: band types, control names, data bindings
 * and aggregate setup. The other renders that template over four items in two name groups and
 * compares the page texts in order, including group and grand totals.
 */
using System.Collections;
using JalveVex.Basics.Serialization;
using JalveVex.Reporting.Components;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Wizards;
using Xunit;
using TextBox = JalveVex.Reporting.DOM.TextBox;

namespace JalveVex.Tests
{
	public class WizardTests
	{
		/// <summary>The standard wizard over Items: name and amount, grouped by name, amounts summed.</summary>
		static StandardWizard ItemsWizard()
		{
			StandardWizard wizard = new StandardWizard();
			// The style sheet is stored as XML in the wizard assembly's resources and turned back
			// into a StyleSheet by the serialization manager.
			wizard.StyleSheet = (StyleSheet)new XmlSerializationManager().DeSerialize(
				typeof(StandardWizard).Assembly.GetManifestResourceStream("JalveVex.Reporting.Wizards.StyleSheets.Modern.rss"));
			DataWizardInfo section = wizard.DataSections.Add(new DataWizardInfo());
			section.DataSource = "Items";
			FieldWizardInfo name = new FieldWizardInfo();
			name.DataMember = "Items.Name";
			name.Title = "Name";
			section.Fields.Add(name);
			FieldWizardInfo amount = new FieldWizardInfo();
			amount.DataMember = "Items.Amount";
			amount.Title = "Amount";
			// Summing Amount makes the template hold an aggregate on the detail band and total
			// text boxes in the group and report footers.
			amount.AggregateType = WizardAggregateType.Sum;
			section.Fields.Add(amount);
			// Grouping by Name adds a group header and footer around the detail rows.
			GroupWizardInfo group = new GroupWizardInfo();
			group.DataMember = "Items.Name";
			section.Groups.Add(group);
			return wizard;
		}

		static string Value(Document doc, string control)
		{
			// Returns the expression of the control's first binding only.
			return doc.ControlByName(control).DataBindings[0].Expression;
		}

		[Fact]
		public void StandardWizardBuildsBandsBindingsAndAggregates()
		{
			Document doc = ItemsWizard().BuildTemplate();
			Assert.Equal("Modern", doc.StyleSheet.Title);
			Assert.NotNull(doc.StyleSheet.Styles["HeaderFooter1"]);
			DataBand band = (DataBand)doc.ControlByName("dataBand1");
			Assert.Equal("Items", band.DataSource);
			Assert.IsType<Header>(doc.ControlByName("header1"));
			Assert.Equal("GetData(\"Items.Name\")", ((GroupHeader)doc.ControlByName("groupHeader1_g1")).DataBindings[0].Expression);
			Assert.Equal("GetData(\"Items.Amount\")", Value(doc, "detail1_Items_Amount"));
			// Aggregate keys and control names use "Items_Amount", with an underscore where the
			// data member "Items.Amount" has a dot.
			Aggregate sum = ((Detail)doc.ControlByName("detail1")).Aggregates["Items_Amount"];
			Assert.Equal("GetData(\"Items.Amount\")", sum.Expression);
			Assert.Equal("GetData(\"Items.Name\")", ((AggregateGroup)sum.Groups[0]).Expression);
			// The group footer passes the group expression to Sum, so it totals one name; the
			// report footer leaves it out and totals every row.
			Assert.Contains("detail1.Sum(\"Items_Amount\", GetData(\"Items.Name\"))", Value(doc, "groupFooter1Items_Amount_Text"));
			Assert.Contains("detail1.Sum(\"Items_Amount\")", Value(doc, "footer1Items_Amount_Text"));
		}

		[Fact]
		public void StandardWizardTemplateRendersGroupedRowsWithTotals()
		{
			// The items come already ordered by name, so each group is contiguous: Apples give 1 +
			// 2 = 3, Pears give 3 + 4 = 7, and the report total is 10.
			ArrayList items = new ArrayList();
			items.Add(new Item("Apples", 1));
			items.Add(new Item("Apples", 2));
			items.Add(new Item("Pears", 3));
			items.Add(new Item("Pears", 4));
			ReportGenerator generator = CoreTests.Generator(ItemsWizard().BuildTemplate(), items);
			RecordingSite site = new RecordingSite();
			Document doc = generator.RenderDocument(site);
			Assert.Empty(site.Errors);
			// For each group the header shows the name, then every detail row shows name and
			// amount, then the footer shows the group total.
			Assert.Equal(new object[] { "1", "Report Title", "Name", "Amount",
				"Apples", "Apples", "1", "Apples", "2", "Total(Items.Amount)=3  {Items.Name=Apples}",
				"Pears", "Pears", "3", "Pears", "4", "Total(Items.Amount)=7  {Items.Name=Pears}",
				"Total(Items.Amount)=10" }, ReportTemplates.Texts(doc.Pages[0]).ToArray());
			TextBox title = (TextBox)doc.ControlByName("titleText");
			Assert.Equal(doc.StyleSheet.Styles["ReportTitle"].Font, title.Font);
			// The title shrinks to its text, and keeps a whole line of its font (300 document units an inch).
			Assert.True(title.Size.Height >= title.Font.GetHeight(300f));
		}
	}
}
