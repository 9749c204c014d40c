/*
 * Offers the blank-report choice: ShowDialog shows nothing and returns OK at once, and the
 * template is a Document named doc1 holding one empty Page named page1.
 */
using System.Windows.Forms;

using JalveVex.Reporting.Designer;
using JalveVex.Reporting.DOM;
using JalveVex.Basics.Localization;

namespace JalveVex.Reporting.Wizards
{
	/// <summary>
	/// Пустой шаблон, не заполняя которого сразу открывает для дизайна
	/// </summary>
	[WizardName("Blank Report")]
	public class BlankReportWizard : WizardBase
	{
		public override string ToString()
		{
			return LocalizationManager.GetString("Wizards", "BlankReport", "Blank Report");
		}

		public override DialogResult ShowDialog(Form owner, IReportDesignerService rds)
		{
			return DialogResult.OK;
		}

		protected override Document InternalBuildTemplate()
		{
			// The names doc1 and page1 are fixed, so every blank template starts with the same
			// names.
			Document doc = new Document();
			doc.Name = "doc1";
			Page page = new Page();
			page.Name = "page1";
			doc.Pages.Add(page);
			return doc;
		}

	}
}
