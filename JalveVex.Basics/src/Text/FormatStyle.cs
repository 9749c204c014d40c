namespace JalveVex.Basics.Text
{
	/// <summary>
	/// How TextFormat formats a value. PlainText leaves the value's own text unchanged.
	/// </summary>
	public enum FormatStyle
	{
		PlainText,
		Number,
		Currency,
		DateTime,
		Percent
	}
}
