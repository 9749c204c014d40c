using System;

namespace JalveVex.Reporting.Components
{
	/// <summary>
	/// Handles a click on a hyperlink of a shown report.
	/// </summary>
	public delegate void HyperlinkEventHandler(object sender, HyperlinkEventArgs e);
}
