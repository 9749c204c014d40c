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

		public PaintArguments(Graphics graphics, RectangleF clip)
		{
			this.graphics = graphics;
			this.clip = clip;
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
