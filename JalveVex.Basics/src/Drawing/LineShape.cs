/*
 * Draws one open diagonal across the given rectangle, with the LineKind property choosing which
 * diagonal.
 */
using System.Drawing.Drawing2D;

namespace JalveVex.Basics.Drawing
{
	/// <summary><para>LineShape - shape as line</para></summary>
	public class LineShape:ShapeBase
	{
		/// <summary><para>direction of line</para></summary>
		private LineDirection lineKind=LineDirection.Slash;
		
		/// <summary><para>direction of line</para></summary>
		[Stored(StoredModes.Value), System.ComponentModel.DefaultValueAttribute(LineDirection.Slash)]
		public LineDirection LineKind{get{return lineKind;}set{lineKind=value;}}
	
		public override GraphicsPath CreatePath(System.Drawing.RectangleF rect)
		{
			GraphicsPath path=new GraphicsPath();
			switch(lineKind)
			{
				// Slash runs from bottom-left up to top-right.
				case LineDirection.Slash: path.AddLine(rect.Left, rect.Bottom, rect.Right, rect.Top); break;
				// Any other LineDirection value gets the top-left to bottom-right diagonal.
				default: path.AddLine(rect.Left, rect.Top, rect.Right, rect.Bottom); break;
			}
			return path;
		}
	}
}
