namespace JalveVex.Reporting.DOM
{
	/// <summary>
	/// Up is 0, so an unset direction holds Up.
	/// </summary>
	public enum FindDirection
	{
		Up,
		Down,
	}
}
