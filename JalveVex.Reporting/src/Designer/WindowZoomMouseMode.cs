/*
 * Lets the user drag a rectangle on the view and zooms the view to fit it. MouseDown with the left
 * button starts the drag, MouseMove tracks the opposite corner and repaints so OnPaint can draw
 * the dotted outline, and MouseUp ends the drag and zooms only when the rectangle has width and
 * height.
 */
using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.Designer {
using System;
using System.Drawing;
using System.Windows.Forms;
using JalveVex.Reporting.View;
using JalveVex.Reporting.DOM;

/// <summary>
/// Summary description for WindowZoomMouseMode.
/// </summary>
internal class WindowZoomMouseMode: DesignerMouseMode {
	private int dragStartX;
	private int dragStartY;
	private int dragZoomX;
	private int dragZoomY;
	/// <summary>
	/// Set only by a left press; while false, MouseMove, MouseUp and OnPaint do nothing.
	/// </summary>
	private bool dragView=false;

	public WindowZoomMouseMode() {
		this.cursor=ReportCursors.WindowZoom;
	}

	public override void MouseDown(MouseModeArgs e) {
		if(e.Button==MouseButtons.Left) {
			dragView=true;
			dragStartX=e.X;
			dragStartY=e.Y;
			dragZoomX=e.X;
			dragZoomY=e.Y;
		}
	}

	public override void MouseMove(MouseModeArgs e) {
		if(dragView) {
			dragZoomX=e.X;
			dragZoomY=e.Y;
			this.Designer.InvalidateView();
		}
	}

	/// <summary>
	/// Составляет прямоугольник-зону масштабирования в экранных координатах
	/// </summary>
	private Rectangle ZoomRectangle() {
		// The raw width and height can be negative, e.g. dragging from (100;80) to (40;50) gives
		// -60 by -30; PositiveRectangle is applied before the cast to an integer Rectangle.
		VectorRect view=new VectorRect(dragStartX, dragStartY, dragZoomX-dragStartX, dragZoomY-dragStartY);
		return (Rectangle)view.PositiveRectangle();
	}

	public override void MouseUp(MouseModeArgs e) {
		if(dragView) {
			dragView=false;
			Rectangle r=ZoomRectangle();
			// A click without movement gives zero size, so no zoom happens.
			if(r.Width>0 && r.Height>0) {
				this.Designer.ViewController.ZoomWindow(r);
			}
		}
	}
	public override void OnPaint(PaintEventArgs e) {
		if(dragView) {
			Rectangle r=ZoomRectangle();
			using(Pen pen=new Pen(Color.Black)) {
				pen.DashStyle=System.Drawing.Drawing2D.DashStyle.Dot;
				e.Graphics.DrawRectangle(pen, r);
			}
		}
	}

	public override DesignerMouseMode Clone() {
		WindowZoomMouseMode windowZoomMouseMode=new WindowZoomMouseMode();
		windowZoomMouseMode.Designer=Designer;
		return windowZoomMouseMode;
	}
}
}
