/*
 * Paints a preview of a BorderLine in the property grid as a horizontal stroke drawn with the
 * line's own pen.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace JalveVex.Basics.Drawing.Design
{
	internal class BorderLineEditor : UITypeEditor
	{
		public override bool GetPaintValueSupported(ITypeDescriptorContext context) 
		{ 
			return true; 
		}

		public override void PaintValue(PaintValueEventArgs e) 
		{
			Rectangle rect = e.Bounds;
			BorderLine value = (BorderLine)e.Value;
			Pen pen = value.CreatePen();
			if(pen != null) 
			{
				// This is the vertical midpoint of the swatch; for example, Top 2 and Height 13
				// give y = 2 + 6 = 8.
				int y = rect.Top + rect.Height / 2;
				e.Graphics.DrawLine(pen,rect.Left,y,rect.Right,y);
				pen.Dispose();
			}
		}
	}
}
