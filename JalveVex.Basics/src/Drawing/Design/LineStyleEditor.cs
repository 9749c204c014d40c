/*
 * Previews a LineStyle by building a black BorderLine of width 0.5 in that style and drawing its
 * pen across the middle of the swatch.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace JalveVex.Basics.Drawing.Design
{
	internal class LineStyleEditor : UITypeEditor
	{
		public override bool GetPaintValueSupported(ITypeDescriptorContext context) 
		{ 
			return true; 
		}

		public override void PaintValue(PaintValueEventArgs e) 
		{
			Rectangle rect = e.Bounds;
			LineStyle value = (LineStyle)e.Value;
			BorderLine bl = new BorderLine(value,Color.Black,0.5f);
			Pen pen = bl.CreatePen();
			// A style for which CreatePen returns null leaves the swatch blank.
			if(pen != null) 
			{
				int y = rect.Top + rect.Height / 2;
				e.Graphics.DrawLine(pen,rect.Left,y,rect.Right,y);
				pen.Dispose();
			}
		}
	}
}
