/*
 * Scrolls the view by dragging with the left button. The view moves by the distance the mouse
 * travelled since the previous event. The cursor shows a pressed hand during the drag, and the
 * designer copies the mode's cursor to the canvas after each mouse event.
 */
namespace JalveVex.Reporting.Designer {
using System;
using System.Drawing;
using System.Windows.Forms;
using JalveVex.Reporting.View;
using JalveVex.Reporting.DOM;

/// <summary>
/// Summary description for Pan.
/// </summary>
internal class PanMouseMode: DesignerMouseMode {
	/// <summary>
	/// Position of the last handled event, reset after each pan step so deltas never add up twice.
	/// </summary>
	private int dragStartX;
	private int dragStartY;

	public PanMouseMode() {
		this.cursor=ReportCursors.Pan;
	}

	public override void MouseDown(MouseModeArgs e) {
		if(e.Button==MouseButtons.Left) {
			dragStartX=e.X;
			dragStartY=e.Y;
			this.cursor=ReportCursors.PanPressed;
		}
	}
	public override void MouseMove(MouseModeArgs e) {
		if(e.Button==MouseButtons.Left) {
			// E.g. a press at (100,100) then a move to (110,95) pans by (10,-5).
			ViewController.PanView(e.X-dragStartX, e.Y-dragStartY);
			dragStartX=e.X;
			dragStartY=e.Y;
		}
	}
	public override void MouseUp(MouseModeArgs e) {
		if(e.Button==MouseButtons.Left) {
			this.cursor=ReportCursors.Pan;
		}
	}

	public override void OnPaint(PaintEventArgs e) {
	}

	/// <summary>
	/// Only the designer is carried over; the new mode starts with the plain pan cursor.
	/// </summary>
	public override DesignerMouseMode Clone() {
		DesignerMouseMode m=new PanMouseMode();
		m.Designer=this.Designer;
		return m;
	}
}
}
