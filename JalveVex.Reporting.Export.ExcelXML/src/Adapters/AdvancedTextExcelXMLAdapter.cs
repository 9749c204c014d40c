/*
 * Supplies the cell text for an advanced text control by converting its formatted text to a
 * string, then lets the shared text-control rendering place it.
 */
namespace JalveVex.Reporting.Export.ExcelXML.Adapters
{
	using JalveVex.Reporting.DOM;

	/// <summary>
	/// Summary description for AdvancedTextExcelXMLAdapter.
	/// </summary>
	public class AdvancedTextExcelXMLAdapter : TextControlExcelXMLAdapter
	{
		protected override string GetText(TextControl control)
		{
			return ((AdvancedText)control).GetFormattedText().ToString();
		}
	}
}
