namespace JalveVex.Basics.Drawing
{
	/// <summary>Diagonal a line shape runs along: Slash from bottom-left to top-right, BackSlash from top-left to bottom-right</summary>
	public enum LineDirection
	{
		Slash,
		BackSlash
	}
}
