using System;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Excel.Adapters
{
	public class TextBoxExcelAdapter:TextControlExcelAdapter
	{
		/// <summary>
		/// The cell shows the TextBox's text as it is.
		/// </summary>
		protected override string GetText(TextControl control)
		{
			return ((TextBox)control).Text;
		}
	}
}
