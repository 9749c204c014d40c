using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.Designer {
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using JalveVex.Reporting.CommandModel;
using JalveVex.Reporting.DOM;

/// <summary>
/// Mouse handling of the select mode: a click selects (Shift toggles), dragging a selected
/// control moves the selection (with Ctrl it copies it), dragging a handle resizes, and
/// dragging on the page draws a lasso.
/// </summary>
internal partial class SelectMouseMode {
	/// <summary>
	/// Locations of the moved controls when the drag started, for the undo step.
	/// </summary>
	private Hashtable oldLocations=new Hashtable();
	/// <summary>
	/// Set when this mode's own MouseDown began the resize, so MouseUp records it. A resize
	/// started by AddMouseMode is recorded there.
	/// </summary>
	private bool recordResize=false;

	/// <summary>
	/// Screen pixels per page unit at the current zoom.
	/// </summary>
	private float ScreenScale {
		get { return JalveVex.Reporting.View.ViewController.ScaleFactor*ViewController.Zoom.Scale; }
	}

	public override void MouseDown(MouseModeArgs e) {
		if(e.Button!=MouseButtons.Left || Designer.Document==null) {
			return;
		}
		Point screenPoint=new Point(e.X, e.Y);
		Vector point=ViewController.ScreenToPage(screenPoint);
		dragStartX=e.X;
		dragStartY=e.Y;
		movePoint=point;
		drag=false;
		ReportControl control;
		DragMode mode;
		// A handle of a selected control starts a resize of that control.
		if(Selection.IsControllerPoint(point, out control, out mode, 4/ScreenScale)) {
			Selection.Main=control;
			dragMode=mode;
			resizeRect=control.Bounds;
			resizeRectOld=resizeRect;
			recordResize=true;
			drag=true;
			return;
		}
		control=ViewController.GetObjectAt(screenPoint);
		if(control==null || control is Page) {
			lassoMode=true;
			fromSelection=new PointF(e.X, e.Y);
			toSelection=fromSelection;
			return;
		}
		if((e.Keys & Keys.Shift)==Keys.Shift && !(Selection.Main is Page)) {
			Selection.Select(control, true);
		} else if(!Selection.Selection.Contains(control) || Selection.Main is Page) {
			Selection.Select(control);
		} else {
			Selection.Main=control;
		}
		if(Selection.Selection.Contains(control)) {
			dragMode=(e.Keys & Keys.Control)==Keys.Control? DragMode.Copy: DragMode.Move;
			firstLocation=control.Location;
			oldLocations.Clear();
			foreach(ReportControl r in Selection.MainSelection) {
				oldLocations[r]=r.Location;
			}
		}
		UpdateStatusBar();
	}

	public override void MouseMove(MouseModeArgs e) {
		if(Designer.Document==null) {
			return;
		}
		if(lassoMode) {
			toSelection=new PointF(e.X, e.Y);
			Designer.InvalidateView();
			return;
		}
		if(e.Button!=MouseButtons.Left || dragMode==DragMode.None) {
			UpdateCursor(e);
			return;
		}
		// A move starts only once the pointer has left a small square around the press point,
		// so a plain click never shifts a control.
		if(!drag) {
			if(Math.Abs(e.X-dragStartX)<3 && Math.Abs(e.Y-dragStartY)<3) {
				return;
			}
			drag=true;
		}
		Vector delta=new Vector(e.X-dragStartX, e.Y-dragStartY)/ScreenScale;
		if(dragMode==DragMode.Move || dragMode==DragMode.Copy) {
			Vector location=firstLocation+delta;
			if(Designer.GridEnabled) {
				location=location.Quant(Designer.GridStep, Designer.GridStep);
			}
			Selection.Move(location);
		} else {
			Selection.Main.Bounds=ResizedRect(delta);
		}
		UpdateStatusBar();
		Designer.InvalidateView();
	}

	public override void MouseUp(MouseModeArgs e) {
		if(lassoMode) {
			lassoMode=false;
			boundRect=new VectorRect(fromSelection.X, fromSelection.Y, toSelection.X-fromSelection.X, toSelection.Y-fromSelection.Y).PositiveRectangle();
			controlList.Clear();
			GetControlList(Designer.CurrentPage);
			if(controlList.Count>0) {
				Selection.Select((ReportControl[])controlList.ToArray(typeof(ReportControl)));
			} else {
				Selection.SelectedObject=Designer.CurrentPage;
			}
		} else if(drag) {
			Designer.BeginCommand();
			if(dragMode==DragMode.Move) {
				foreach(DictionaryEntry entry in oldLocations) {
					ReportControl r=(ReportControl)entry.Key;
					if(r.Location!=(Vector)entry.Value) {
						Designer.AddCommand(new ChangePropertyCommand(r, "Location", r.Location, entry.Value));
					}
				}
			} else if(dragMode==DragMode.Copy) {
				CopyMovedControls();
			} else if(recordResize && Selection.Main.Bounds!=resizeRectOld) {
				Designer.AddCommand(new ChangePropertyCommand(Selection.Main, "Bounds", Selection.Main.Bounds, resizeRectOld));
			}
			Designer.LayoutBands();
			Designer.EndCommand();
		}
		drag=false;
		dragMode=DragMode.None;
		recordResize=false;
		UpdateStatusBar();
		Designer.UpdateView();
	}

	/// <summary>
	/// The rectangle of the resize drag moved by delta at the edges the drag mode names,
	/// snapped to the grid when it is on. Width and height never go below zero.
	/// </summary>
	private VectorRect ResizedRect(Vector delta) {
		VectorRect r=resizeRect;
		if(dragMode==DragMode.ReSizeL || dragMode==DragMode.ReSizeTL || dragMode==DragMode.ReSizeBL) {
			r.X+=delta.X;
			r.Width-=delta.X;
		}
		if(dragMode==DragMode.ReSizeR || dragMode==DragMode.ReSizeTR || dragMode==DragMode.ReSizeBR) {
			r.Width+=delta.X;
		}
		if(dragMode==DragMode.ReSizeT || dragMode==DragMode.ReSizeTL || dragMode==DragMode.ReSizeTR) {
			r.Y+=delta.Y;
			r.Height-=delta.Y;
		}
		if(dragMode==DragMode.ReSizeB || dragMode==DragMode.ReSizeBL || dragMode==DragMode.ReSizeBR) {
			r.Height+=delta.Y;
		}
		if(Designer.GridEnabled) {
			r=r.Quant(Designer.GridStep, Designer.GridStep);
		}
		r.Width=Math.Max(r.Width, 0);
		r.Height=Math.Max(r.Height, 0);
		return r;
	}

	/// <summary>
	/// The originals go back to where the drag started and copies of them are placed where
	/// they were dropped, under new names, then selected.
	/// </summary>
	private void CopyMovedControls() {
		ArrayList copies=new ArrayList();
		foreach(DictionaryEntry entry in oldLocations) {
			ReportControl r=(ReportControl)entry.Key;
			DOM.IContainerControl parent=r.Parent as DOM.IContainerControl;
			if(parent==null || r.Location==(Vector)entry.Value) {
				continue;
			}
			ReportControl copy=Designer.CopyControls(new ReportControl[] {r})[0];
			copy.Location=r.Location;
			r.Location=(Vector)entry.Value;
			parent.Controls.Add(copy);
			Designer.RenameControl(copy);
			Designer.AddCommand(new AddCommand(copy, parent.Controls, parent.Controls.Count-1));
			copies.Add(copy);
		}
		if(copies.Count>0) {
			Selection.Select((ReportControl[])copies.ToArray(typeof(ReportControl)));
		}
	}

	/// <summary>
	/// Over a handle the cursor shows the resize direction, over a selected control it shows
	/// a move.
	/// </summary>
	private void UpdateCursor(MouseModeArgs e) {
		if(controlType!=null) {
			return;
		}
		ReportControl control;
		DragMode mode;
		Vector point=ViewController.ScreenToPage(new Point(e.X, e.Y));
		cursor=Cursors.Arrow;
		if(Selection.IsControllerPoint(point, out control, out mode, 4/ScreenScale)) {
			if(mode==DragMode.ReSizeL || mode==DragMode.ReSizeR) {
				cursor=Cursors.SizeWE;
			} else if(mode==DragMode.ReSizeT || mode==DragMode.ReSizeB) {
				cursor=Cursors.SizeNS;
			} else if(mode==DragMode.ReSizeTL || mode==DragMode.ReSizeBR) {
				cursor=Cursors.SizeNWSE;
			} else {
				cursor=Cursors.SizeNESW;
			}
		} else {
			control=ViewController.GetObjectAt(new Point(e.X, e.Y));
			if(control!=null && Selection.Selection.Contains(control)) {
				cursor=Cursors.SizeAll;
			}
		}
	}
}
}
