using System.Drawing;

namespace JalveVex.Reporting.DOM
{
	/// <summary>
	/// Paint context of a control: the graphics, already translated to the control's location,
	/// and the area to paint.
	/// </summary>
	public class PaintArguments
	{
		Graphics graphics;
		RectangleF clip;

		bool showObjectBounds;

		public PaintArguments(Graphics graphics, RectangleF clip)
		{
			this.graphics = graphics;
			this.clip = clip;
		}

		/// <summary>
		/// With showObjectBounds a container outlines each of its controls, as the designer shows
		/// them.
		/// </summary>
		public PaintArguments(Graphics graphics, RectangleF clip, bool showObjectBounds) : this(graphics, clip)
		{
			this.showObjectBounds = showObjectBounds;
		}

		public bool ShowObjectBounds
		{
			get
			{
				return showObjectBounds;
			}
		}

		public Graphics Graphics
		{
			get
			{
				return graphics;
			}
		}

		public RectangleF Clip
		{
			get
			{
				return clip;
			}
		}
	}
}
