using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Tracing
{
	/// <summary>
	/// One cell of a traced table. A control spanning several grid positions is one Cell met in
	/// each of them; an empty cell has no control.
	/// </summary>
	public class Cell
	{
		private ReportControl control;
		private bool render = false;

		public Cell(ReportControl control)
		{
			this.control = control;
		}

		/// <summary>
		/// The control in this cell, or null for an empty cell.
		/// </summary>
		public ReportControl Control
		{
			get
			{
				return control;
			}
		}

		/// <summary>
		/// Free for the exporters: they mark a cell once they have written it.
		/// </summary>
		public bool Render
		{
			get
			{
				return render;
			}
			set
			{
				render = value;
			}
		}
	}
}
