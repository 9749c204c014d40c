namespace JalveVex.Basics.Drawing.Design
{
	/// <summary>
	/// Gives the unit in which lengths are shown to the user while editing.
	/// </summary>
	public interface IMeasureUnitService
	{
		Unit MeasureUnit { get; }
	}
}
