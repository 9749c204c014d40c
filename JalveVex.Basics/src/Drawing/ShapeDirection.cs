namespace JalveVex.Basics.Drawing
{
	/// <summary>Direction a shape points to</summary>
	public enum ShapeDirection
	{
		Up,
		Down,
		Left,
		Right
	}
}
