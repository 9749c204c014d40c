using System;
using System.Collections;
using System.Windows.Forms;
using JalveVex.Basics.Serialization;
using JalveVex.Reporting.Data;
using JalveVex.Reporting.Designer;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Wizards;

namespace DesignerExample
{
	/// <summary>
	/// Opens the designer of JalveVex.Reporting.Designer on the template file named on the command
	/// line (a blank template without one), with two example data sources.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			DesignerForm form = new DesignerForm();
			form.Designer.DataSourceManager = new ExampleDataSources();
			if (args.Length > 0)
			{
				form.Designer.Document = (Document)new XmlSerializationManager().DeSerialize(args[0]);
				form.Designer.FileName = args[0];
			}
			else
			{
				form.Designer.Document = WizardBase.CreateWizard(typeof(BlankReportWizard)).BuildTemplate();
			}
			Application.Run(form);
		}
	}

	public class Item
	{
		private string name;
		private int amount;

		public Item(string name, int amount)
		{
			this.name = name;
			this.amount = amount;
		}

		public string Name
		{
			get { return name; }
		}

		public int Amount
		{
			get { return amount; }
		}
	}

	/// <summary>
	/// The data sources the example's reports read: "Items" and "Colors".
	/// </summary>
	public class ExampleDataSources : IDataSourceManager
	{
		private Hashtable sources = new Hashtable();

		public ExampleDataSources()
		{
			sources["Items"] = new Item[] {new Item("Apples", 3), new Item("Pears", 5), new Item("Plums", 7)};
			sources["Colors"] = new string[] {"Red", "Green", "Blue"};
		}

		public object GetDataSource(string name)
		{
			return sources[name];
		}

		public string[] GetKnownDataSourceNames()
		{
			return new string[] {"Items", "Colors"};
		}

		public object[] GetDataSources()
		{
			return new object[] {sources["Items"], sources["Colors"]};
		}
	}
}
