/*
 * Zooms the view out around the point where the left button is released; press and move do nothing
 * and nothing is drawn.
 */
namespace JalveVex.Reporting.Designer {
using System;
using System.Drawing;
using System.Windows.Forms;
using JalveVex.Reporting.View;
using JalveVex.Reporting.DOM;

/// <summary>
/// Summary description for ZoomOutMouseMode.
/// </summary>
internal class ZoomOutMouseMode: DesignerMouseMode {
	public ZoomOutMouseMode() {
		this.cursor=ReportCursors.ZoomOut;
	}
	public override void MouseDown(MouseModeArgs e) {
	}

	public override void MouseMove(MouseModeArgs e) {
	}

	public override void MouseUp(MouseModeArgs e) {
		// Acts on release, not press; other buttons are ignored.
		if(e.Button==MouseButtons.Left) {
			Designer.ViewController.ZoomOut(new Point(e.X, e.Y));
		}
	}

	public override void OnPaint(PaintEventArgs e) {
	}

	public override DesignerMouseMode Clone() {
		// The copy shares this mode's Designer.
		ZoomOutMouseMode z=new ZoomOutMouseMode();
		z.Designer=Designer;
		return z;
	}
}

}
