namespace JalveVex.Basics.Drawing
{
	/// <summary>Axis of a vector: Horz is X, Vert is Y</summary>
	public enum Direction
	{
		Horz,
		Vert,
	}
}
