namespace JalveVex.Reporting.Generator
{
	/// <summary>
	/// Bar code symbology.
	/// </summary>
	public enum BarCodeType
	{
		Code128,
	}
}
