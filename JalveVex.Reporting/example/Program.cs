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
}
