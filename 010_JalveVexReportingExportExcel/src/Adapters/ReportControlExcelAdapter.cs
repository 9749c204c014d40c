namespace JalveVex.Reporting.Export.Excel.Adapters
{
	/// <summary>
	/// Plain report controls produce no cell content; registered so the type lookup finds an
	/// adapter for them.
	/// </summary>
	public class ReportControlExcelAdapter:ExcelAdapter
	{
		public ReportControlExcelAdapter(DOM.ReportControl control) : base(control)
		{
		}

		public override void Render(ExcelFile file)
		{
		}
	}
}
