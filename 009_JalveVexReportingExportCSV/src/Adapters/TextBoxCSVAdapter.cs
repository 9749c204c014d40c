using JalveVex.Reporting.DOM;


namespace JalveVex.Reporting.Export.CSV.Adapters
{
	/// <summary>
	/// Адаптер для редактора текста.
	/// </summary>
	public class TextBoxCSVAdapter : CSVAdapter
	{		
		/// <summary>
		/// Inherits no Render override, so this type stays abstract and cannot be instantiated.
		/// </summary>
		public TextBoxCSVAdapter(ReportControl control)
			: base(control)
		{
		}		
	}
}
