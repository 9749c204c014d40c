/*
 * Delegate signature for events that pass a ReportViewEventArgs.
 */
#region Using directives


#endregion

namespace JalveVex.Reporting.View
{
	#region ReportViewEventHandler
	public delegate void ReportViewEventHandler( object Sender, ReportViewEventArgs e );
	#endregion
}
