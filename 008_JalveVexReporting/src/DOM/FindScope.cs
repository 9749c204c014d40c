namespace JalveVex.Reporting.DOM
{
	/// <summary>
	/// FromBegin is 0, so an unset scope holds FromBegin.
	/// </summary>
	public enum FindScope
	{
		FromBegin,
		FromCurrent,
	}
}
