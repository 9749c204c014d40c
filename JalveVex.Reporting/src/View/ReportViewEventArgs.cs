/*
 * Event data that carries one report control, fixed at construction and exposed read-only through
 * Control; a null control is kept as given.
 */
#region Using directives

using System;

using JalveVex.Reporting.DOM;

#endregion

namespace JalveVex.Reporting.View
{
	public class ReportViewEventArgs : EventArgs
	{
		#region Private Data Members

		private ReportControl control;

		#endregion

		#region Constructors

		public ReportViewEventArgs( ReportControl control )
		{
			this.control = control;
		}

		#endregion

		#region Public Properties

		public ReportControl Control
		{
			get
			{
				return control;
			}
		}
		#endregion
	}
}
