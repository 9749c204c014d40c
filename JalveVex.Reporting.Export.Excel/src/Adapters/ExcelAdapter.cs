using Color=System.Drawing.Color;
using JalveVex.Basics;
using JalveVex.Reporting.Export.Excel.Internal;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Excel.Adapters
{
	/// <summary>
	/// Base for per-control exporters; each subclass writes one report control into the worksheet
	/// cells its page bounds cover.
	/// </summary>
	public abstract class ExcelAdapter
	{
		/// <summary>
		/// Writes the control into the area that starts at row and col (1-based) and spans height
		/// rows and width columns.
		/// </summary>
		public abstract void Render(ExcelSheet sheet, int row, int col, int height, int width, ReportControl control);
	}
}
