namespace JalveVex.Reporting.View
{
	/// <summary>
	/// Zoom state of a view: a mode and the scale used when the mode is Scale.
	/// </summary>
	public struct Zoom
	{
		private ZoomMode mode;
		private float scale;

		public Zoom(ZoomMode mode, float scale)
		{
			this.mode = mode;
			this.scale = scale;
		}

		public ZoomMode Mode
		{
			get { return mode; }
		}

		public float Scale
		{
			get { return scale; }
		}
	}
}
