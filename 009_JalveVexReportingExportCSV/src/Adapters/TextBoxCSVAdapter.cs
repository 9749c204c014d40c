using JalveVex.Reporting.DOM;


namespace JalveVex.Reporting.Export.CSV.Adapters
{
	/// <summary>
	/// Адаптер для редактора текста.
	/// </summary>
	public class TextBoxCSVAdapter : CSVAdapter
	{		
		/// <summary>
		/// Wraps one TextBox; Render puts its text at the control's place on the page.
		/// </summary>
		public TextBoxCSVAdapter(ReportControl control)
			: base(control)
		{
		}		

		public override void Render(CSVFile file)
		{
			file.AddText(Control.Bounds, ((TextBox)Control).Text);
		}
	}
}
