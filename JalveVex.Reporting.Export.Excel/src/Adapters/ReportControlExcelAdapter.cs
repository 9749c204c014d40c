/*
 * Render writes nothing, so controls mapped to this adapter leave their cells empty.
 */
using JalveVex.Reporting.Export.Excel.Internal;

namespace JalveVex.Reporting.Export.Excel.Adapters
{
	public class ReportControlExcelAdapter:ExcelAdapter
	{
		public override void Render(ExcelSheet sheet, int row, int col, int height, int width, DOM.ReportControl control)
		{
		}
	}
}
