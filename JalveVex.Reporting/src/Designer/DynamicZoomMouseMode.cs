/*
 * Zooms the view while the left button is held: dragging up enlarges and dragging down shrinks,
 * always around the point where the button went down. MouseDown opens the drag and fixes that zoom
 * center. Each MouseMove applies the change since the previous move and then asks the designer to
 * refresh. MouseUp only ends the drag.
 */
namespace JalveVex.Reporting.Designer {
using System;
using System.Drawing;
using System.Windows.Forms;
using JalveVex.Reporting.View;
using JalveVex.Reporting.DOM;

/// <summary>
/// Summary description for DynamicZoomMouseMode.
/// </summary>
internal class DynamicZoomMouseMode: DesignerMouseMode {
	/// <summary>
	/// Y of the previous mouse event in the drag. It is reset after every move, so each move scales
	/// by its own step only.
	/// </summary>
	private int dragStartX;
	private int dragStartY;
	/// <summary>
	/// Point where the button was pressed. It stays fixed as the zoom center for the whole drag.
	/// </summary>
	private int dragZoomX;
	private int dragZoomY;
	/// <summary>
	/// True between a left press and the next MouseUp. MouseMove checks this flag rather than the
	/// button.
	/// </summary>
	private bool dragView=false;
	public DynamicZoomMouseMode() {
		this.cursor=ReportCursors.DynamicZoom;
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
			// Each pixel moved up adds 2% to the current scale, e.g. 10 pixels up gives 1 + 10/50
			// = 1.2, so scale 1.0 becomes 1.2, and 5 pixels down gives 0.9.
			ViewController.ChangeZoom(new Point(dragZoomX, dragZoomY), ViewController.Zoom.Scale * (1+((dragStartY-e.Y)/50.0F)));
			dragStartX=e.X;
			dragStartY=e.Y;
			this.Designer.UpdateView();
		}
	}

	public override void MouseUp(MouseModeArgs e) {
		if(dragView) {
			dragView=false;
		}
	}

	public override void OnPaint(PaintEventArgs e) {
	}

	/// <summary>
	/// The copy gets only the designer; its drag state starts closed.
	/// </summary>
	public override DesignerMouseMode Clone() {
		DynamicZoomMouseMode dynamicZoomMouseMode=new DynamicZoomMouseMode();
		dynamicZoomMouseMode.Designer=Designer;
		return dynamicZoomMouseMode;
	}
}

}
