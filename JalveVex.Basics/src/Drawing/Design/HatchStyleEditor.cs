/*
 * Paints a property-grid swatch for a HatchStyle value by filling the whole preview rectangle with
 * that hatch pattern in fixed colours: a black foreground on a white background.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace JalveVex.Basics.Drawing.Design
{
	internal class HatchStyleEditor : UITypeEditor
	{
		public override bool GetPaintValueSupported(ITypeDescriptorContext context) 
		{ 
			return true; 
		}

		public override void PaintValue(PaintValueEventArgs e) 
		{
			Rectangle rect = e.Bounds;
			HatchStyle value = (HatchStyle)e.Value;
			e.Graphics.FillRectangle(new HatchBrush(value,Color.Black,Color.White),rect);
		}
	}
}
