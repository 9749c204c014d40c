namespace JalveVex.Reporting.Generator
{
	/// <summary>
	/// Where the bar code's text goes: above or below the bars, and its alignment.
	/// </summary>
	public enum BarCodeLabelPosition
	{
		TopLeft,
		TopCenter,
		TopRight,
		BottomLeft,
		BottomCenter,
		BottomRight,
	}
}
