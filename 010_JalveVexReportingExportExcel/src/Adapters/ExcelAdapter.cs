using Color=System.Drawing.Color;
using JalveVex.Basics;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Excel.Adapters
{
	/// <summary>
	/// Base for per-control exporters; each subclass writes one report control into the worksheet
	/// cells its page bounds cover.
	/// </summary>
	public abstract class ExcelAdapter
	{
		#region Property - Control

		ReportControl control;

		public ReportControl Control
		{
			get{return control;}
		}

		#endregion

		public ExcelAdapter(ReportControl control)
		{
			this.control = control;
		}

		public abstract void Render(ExcelFile file);
	}
}
