/*
 * Supplies a text box control's Text property as the cell text, and the shared text-control
 * rendering places it in the grid.
 */
namespace JalveVex.Reporting.Export.ExcelXML.Adapters
{
	using JalveVex.Reporting.DOM;

	/// <summary>
	/// Summary description for TextBoxExcelXMLAdapter.
	/// </summary>
	public class TextBoxExcelXMLAdapter : TextControlExcelXMLAdapter
	{
		protected override string GetText (JalveVex.Reporting.DOM.TextControl textControl)
		{
			return (textControl as TextBox).Text;
		}
	}
}
