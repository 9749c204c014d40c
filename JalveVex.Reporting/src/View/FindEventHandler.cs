namespace JalveVex.Reporting.View
{
	/// <summary>
	/// Called by find/replace dialogs
	/// </summary>
	public delegate void FindEventHandler( object sender, FindEventArgs e );
}
