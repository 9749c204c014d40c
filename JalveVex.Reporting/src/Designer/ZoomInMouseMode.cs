/*
 * Zooms the view in around the point where the left button is released; press and move do nothing
 * and nothing is drawn.
 */
namespace JalveVex.Reporting.Designer {
using System;
using System.Drawing;
using System.Windows.Forms;
using JalveVex.Reporting.View;
using JalveVex.Reporting.DOM;

/// <summary>
/// Summary description for ZoomInMouseMode.
/// </summary>
internal class ZoomInMouseMode: DesignerMouseMode {
	public ZoomInMouseMode() {
		this.cursor=ReportCursors.ZoomIn;
	}
	public override void MouseDown(MouseModeArgs e) {
	}

	public override void MouseMove(MouseModeArgs e) {
	}

	public override void MouseUp(MouseModeArgs e) {
		// Acts on release, not press; other buttons are ignored.
		if(e.Button==MouseButtons.Left) {
			ViewController.ZoomIn(new Point(e.X, e.Y));
		}
	}

	public override DesignerMouseMode Clone() {
		// The copy shares this mode's Designer.
		ZoomInMouseMode z=new ZoomInMouseMode();
		z.Designer=Designer;
		return z;
	}

	public override void OnPaint(PaintEventArgs e) {
	}
}

}
