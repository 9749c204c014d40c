/*
 * Callbacks a renderer reports to: progress start, updates and end, errors, document creation and
 * completion, plus an event that asks rendering to cancel.
 */
#region Using directives

using System;

using JalveVex.Reporting.DOM;

#endregion

namespace JalveVex.Reporting.Rendering
{
	#region IRenderSite
	/// <summary>
	/// Render site interface
	/// </summary>
	public interface IRenderSite
	{
		void ProgressStart();
		void ProgressEnd();
		void ShowProgress( string state, string subState );
		
		void ShowError( Exception e );
		
		void DocumentCreated( Document document );
		void DocumentComplited( Document document );

		event EventHandler CancelRender;
	}
	#endregion
}
