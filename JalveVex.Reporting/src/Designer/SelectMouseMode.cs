/*
 * Holds the select mode's shared state and its drawing. MouseDown records the drag start, the drag
 * mode and the lasso corners in these fields, MouseMove updates them, and MouseUp turns them into
 * a selection or an undo step. UpdateStatusBar shows the selection bounds in document units.
 * GetControlList gathers the controls inside the lasso, and OnPaint draws the lasso and the drag
 * feedback from the same fields.
 */
using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.Designer {
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using JalveVex.Reporting.View;
using JalveVex.Reporting.CommandModel;
using JalveVex.Reporting.DOM;


/// <summary>
/// Summary description for SelectMouseMode.
/// </summary>
internal partial class SelectMouseMode: DesignerMouseMode {
	/// <summary>
	/// Screen pixel where the left button went down; drag deltas are measured from here, and a move
	/// begins only once the pointer leaves a 3-pixel square around it.
	/// </summary>
	internal int dragStartX, dragStartY;
	/// <summary>
	/// Location of the pressed control at MouseDown; the new location is this plus the scaled
	/// delta, e.g. start (10;20), pointer 30 px right at 3 px per unit gives (20;20).
	/// </summary>
	Vector firstLocation;
	Vector movePoint;
	private Type controlType=null;
	internal bool drag=false;
	internal DragMode dragMode=DragMode.None;
	/// <summary>
	/// True from a press on empty page area until MouseUp; while set, MouseMove only moves
	/// toSelection.
	/// </summary>
	bool lassoMode=false;
	ArrayList controlList=new ArrayList();
	/// <summary>
	/// Screen rectangle of the lasso, set in MouseUp before GetControlList reads it.
	/// </summary>
	RectangleF boundRect = RectangleF.Empty;
	/// <summary>
	/// Bounds before the resize, compared with the final bounds in MouseUp to decide whether an
	/// undo step is added.
	/// </summary>
	internal VectorRect resizeRectOld ;
	internal VectorRect resizeRect;
	/// <summary>
	/// Lasso corners in screen pixels, in any order; OnPaint and MouseUp normalize them.
	/// </summary>
	PointF fromSelection;
	PointF toSelection;

	public SelectMouseMode() {
		this.cursor=Cursors.Arrow;
	}

	/// <summary>
	/// With a control type set, UpdateCursor returns at once, so the pen cursor stays.
	/// </summary>
	public SelectMouseMode(Type controlType) {
		this.cursor=ReportCursors.Pen;
		this.controlType=controlType;
	}
	/// <summary>
	/// Обновляет статусную строку
	/// </summary>
	private void UpdateStatusBar() {
		// Bounds are converted from internal units to the document's metric unit before
		// formatting.
		if(!Selection.IsEmpty) {
			VectorRect r=Selection.SelectionBounds;
			VectorRect rRealUnits=r.ConvertUnits(JalveVex.Basics.Drawing.Unit.InternalUnit, Designer.Document.MetricUnit);
			string numFormat=JalveVex.Basics.Localization.LocalizationManager.GetString("ReportDesigner","NumFormat","#####0.000");
			Designer.SetStatusText(string.Format(JalveVex.Basics.Localization.LocalizationManager.GetString("ReportDesigner", "LocationSizePattern", "Location ({0}; {1}) Size ({2}; {3})"), 
				rRealUnits.X.ToString(numFormat), rRealUnits.Y.ToString(numFormat), rRealUnits.Width.ToString(numFormat), rRealUnits.Height.ToString(numFormat)));
		} else {
			Designer.SetStatusText("");
		}
	}

	/// <summary>
	/// Возвращает список компонентов, попавших в указанный прямоугольник
	/// </summary>
	private void GetControlList(JalveVex.Reporting.DOM.ContainerControl rr) {
		foreach(ReportControl r in rr.Controls) {
			// A control is taken only when its whole screen rectangle lies inside the lasso;
			// containers are searched recursively, so a container and its children can both be
			// taken.
			if(this.boundRect.Contains(ViewController.ObjectBounds2Screen(r))) {
				controlList.Add(r);
			}
			if(r is JalveVex.Reporting.DOM.ContainerControl) {
				GetControlList(r as JalveVex.Reporting.DOM.ContainerControl);
			}
		}
	}

	public override void OnPaint(PaintEventArgs e) {
		if(lassoMode) {
			using(Pen pen=new Pen(Color.Black)) {
				pen.DashStyle=System.Drawing.Drawing2D.DashStyle.Dot;
				float x=Math.Min(this.fromSelection.X, toSelection.X);
				float y=Math.Min(this.fromSelection.Y, toSelection.Y);
				float width=Math.Abs(toSelection.X-this.fromSelection.X);
				float height=Math.Abs(toSelection.Y-this.fromSelection.Y);
				e.Graphics.DrawRectangle(pen, x, y, width, height);
			}
		}

		// While dragging, each selected control except the page gets a hatched fill and red guide
		// lines across the whole client area at its edges.
		if(drag) {
			foreach(ReportControl rr in Selection.Selection) {
				if(!(rr is JalveVex.Reporting.DOM.Page)) {
					VectorRect r=ViewController.ObjectBounds2Screen(rr);
					using(HatchBrush br=new HatchBrush(HatchStyle.Percent25,Color.FromArgb(128,Color.Black),Color.FromArgb(128,Color.White))) {
						e.Graphics.FillRectangle(br, r);
					}
					e.Graphics.DrawLine(Pens.Red, r.Left, 0, r.Left, ViewController.ClientSize.Height);
					e.Graphics.DrawLine(Pens.Red, r.Right, 0, r.Right, ViewController.ClientSize.Height);
					e.Graphics.DrawLine(Pens.Red, 0, r.Top, ViewController.ClientSize.Width, r.Top);
					e.Graphics.DrawLine(Pens.Red, 0, r.Bottom, ViewController.ClientSize.Width, r.Bottom);
				}
			}
		}
	}

	public override DesignerMouseMode Clone() {
		// Only Designer and the control type are carried over; drag state starts fresh.
		return new SelectMouseMode() {Designer=Designer, controlType=this.controlType};
	}
}
}
