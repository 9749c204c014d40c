/*
 * Adapter registered for the base ReportControl type; its Render writes nothing, so controls that
 * resolve only to it are left out of the sheet.
 */
namespace JalveVex.Reporting.Export.ExcelXML.Adapters
{
	using JalveVex.Reporting.DOM;

	/// <summary>
	/// Summary description for ReportControlExcelXMLAdapter.
	/// </summary>
	public class ReportControlExcelXMLAdapter : ExcelXMLAdapter
	{
		public override void Render(ExcelXMLFile file, JalveVex.Reporting.DOM.ReportControl control)
		{
		}

	}
}
