using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.Designer {
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using JalveVex.Reporting.View;
using JalveVex.Reporting.CommandModel;
using JalveVex.Reporting.DOM;

/// <summary>
/// Summary description for DesignerMouseMode.
/// </summary>
internal abstract class DesignerMouseMode {
	private ReportDesigner designer;

	public abstract void	 MouseDown(MouseModeArgs e);
	public abstract void	MouseMove(MouseModeArgs e);
	public abstract void	MouseUp(MouseModeArgs e);
	public abstract DesignerMouseMode Clone();
	public abstract void OnPaint(PaintEventArgs e);
	public Cursor cursor = ReportCursors.Pan;

	protected DesignerMouseMode() {
	}

	internal ReportDesigner Designer {
		get { return designer; }
		set { designer = value; }
	}

	public Cursor Cursor {
		get { return cursor; }
	}

	/// <summary>
	/// Each mode property returns a new instance with no Designer set, so the caller must assign
	/// one before use.
	/// </summary>
	public static DesignerMouseMode Pan {
		get { return new PanMouseMode(); }
	}

	public static DesignerMouseMode Select {
		get { return new SelectMouseMode(); }
	}

	public static DesignerMouseMode ZoomIn {
		get { return new ZoomInMouseMode(); }
	}

	public static DesignerMouseMode ZoomOut {
		get { return new ZoomOutMouseMode(); }
	}

	public static DesignerMouseMode WindowZoom {
		get { return new WindowZoomMouseMode(); }
	}

	public static DesignerMouseMode DynamicZoom {
		get { return new DynamicZoomMouseMode(); }
	}

	public virtual void MouseWheel(MouseModeArgs e){
		// A zero delta is treated as a backward wheel turn.
		if(e.Delta>0){
			ViewController.MouseWheel(true);
		} else {
			ViewController.MouseWheel(false);
		}
	}

	public SelectionGroup Selection {
		get {return Designer.Selection;}
	}

	internal JalveVex.Reporting.View.ViewController ViewController {
		get {return Designer.ViewController;}
	}

	/// <summary>
	/// Рисует служебные контроллеры для выбранных компонентов
	/// </summary>
	public virtual void Paint(PaintEventArgs e) {
		// The mode's own overlay is drawn first so the resize handles appear on top of it.
		OnPaint(e);
		Rectangle screenCanvas;
		Color boundColor, centerColor;
		foreach(ReportControl rr in Selection.Selection) {
			// The page itself never gets resize handles.
			if(!(rr is JalveVex.Reporting.DOM.Page)) {
				screenCanvas=(Rectangle)ViewController.ObjectBounds2Screen(rr);

				boundColor=Color.LightSteelBlue;
				centerColor=Color.Azure;
				// The main selected control gets a darker border than the other selected controls.
				if(rr==Selection.Main) {
					boundColor=Color.SteelBlue;
				}

				DrawController(e.Graphics, screenCanvas.Left, screenCanvas.Top, boundColor);
				DrawController(e.Graphics, screenCanvas.Right, screenCanvas.Bottom, boundColor);
				DrawController(e.Graphics, screenCanvas.Right, screenCanvas.Top, boundColor);
				DrawController(e.Graphics, screenCanvas.Left, screenCanvas.Bottom, boundColor);
				// Integer division rounds the centre down; e.g. Left 10 and Width 15 give centreX
				// 17.
				int centerX=screenCanvas.Left+screenCanvas.Width/2;
				int centerY=screenCanvas.Top+screenCanvas.Height/2;
				DrawController(e.Graphics, screenCanvas.Left, centerY, centerColor);
				DrawController(e.Graphics, screenCanvas.Right, centerY, centerColor);
				DrawController(e.Graphics, centerX, screenCanvas.Top, centerColor);
				DrawController(e.Graphics, centerX, screenCanvas.Bottom, centerColor);
			}
		}
	}

	private void DrawController(Graphics g, int x, int y, Color color) {
		// This is a 7×7 box centred on (x, y), spanning x-3 to x+3.
		Rectangle rect=new Rectangle(x-3,y-3,7,7);
		if(rect.Width!=0 && rect.Height!=0) {
			using(Brush brush=new SolidBrush(color)) {
				g.FillEllipse(brush,rect);
			}
			g.DrawEllipse(Pens.Black,rect);
		}
	}
}

}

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
	internal int dragStartX, dragStartY;
	Vector firstLocation;
	Vector movePoint;
	private Type controlType=null;
	internal bool drag=false;
	internal DragMode dragMode=DragMode.None;
	bool lassoMode=false;
	ArrayList controlList=new ArrayList();
	RectangleF boundRect = RectangleF.Empty;
	internal VectorRect resizeRectOld ;
	internal VectorRect resizeRect;
	PointF fromSelection;
	PointF toSelection;

	public SelectMouseMode() {
		this.cursor=Cursors.Arrow;
	}

	public SelectMouseMode(Type controlType) {
		this.cursor=ReportCursors.Pen;
		this.controlType=controlType;
	}
	/// <summary>
	/// Обновляет статусную строку
	/// </summary>
	private void UpdateStatusBar() {
		if(!Selection.IsEmpty) {
			VectorRect r=Selection.SelectionBounds;
			// Bounds are kept in internal units and shown in the document's metric unit. The
			// default format gives three decimals.
			VectorRect rRealUnits=r.ConvertUnits(JalveVex.Basics.Drawing.Unit.InternalUnit, Designer.Document.MetricUnit);
			string numFormat=JalveVex.Basics.Localization.LocalizationManager.GetString("ReportDesigner","NumFormat","#####0.000");
			Designer.SetStatusText(string.Format(JalveVex.Basics.Localization.LocalizationManager.GetString("ReportDesigner", "LocationSizePattern", "Location ({0}; {1}) Size ({2}; {3})"), 
				rRealUnits.X.ToString(numFormat), rRealUnits.Y.ToString(numFormat), rRealUnits.Width.ToString(numFormat), rRealUnits.Height.ToString(numFormat)));
		} else {
			// The status text is cleared when nothing is selected.
			Designer.SetStatusText("");
		}
	}

	/// <summary>
	/// Возвращает список компонентов, попавших в указанный прямоугольник
	/// </summary>
	private void GetControlList(JalveVex.Reporting.DOM.ContainerControl rr) {
		foreach(ReportControl r in rr.Controls) {
			// Only controls lying wholly inside the lasso, compared in screen coordinates, are
			// collected. Children of containers are visited even when the container itself is not
			// contained.
			if(this.boundRect.Contains((RectangleF)ViewController.ObjectBounds2Screen(r))) {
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
				// The rectangle is built from the two corners so the lasso can be dragged in any
				// direction.
				float x=Math.Min(this.fromSelection.X, toSelection.X);
				float y=Math.Min(this.fromSelection.Y, toSelection.Y);
				float width=Math.Abs(toSelection.X-this.fromSelection.X);
				float height=Math.Abs(toSelection.Y-this.fromSelection.Y);
				e.Graphics.DrawRectangle(pen, x, y, width, height);
			}
		}

		if(drag) {
			foreach(ReportControl rr in Selection.Selection) {
				if(!(rr is JalveVex.Reporting.DOM.Page)) {
					VectorRect r=ViewController.ObjectBounds2Screen(rr);
					using(HatchBrush br=new HatchBrush(HatchStyle.Percent25,Color.FromArgb(128,Color.Black),Color.FromArgb(128,Color.White))) {
						e.Graphics.FillRectangle(br, (RectangleF)r);
					}
					// Red guide lines run across the whole client area through each edge of every
					// dragged control.
					e.Graphics.DrawLine(Pens.Red, r.Left, 0, r.Left, ViewController.ClientSize.Height);
					e.Graphics.DrawLine(Pens.Red, r.Right, 0, r.Right, ViewController.ClientSize.Height);
					e.Graphics.DrawLine(Pens.Red, 0, r.Top, ViewController.ClientSize.Width, r.Top);
					e.Graphics.DrawLine(Pens.Red, 0, r.Bottom, ViewController.ClientSize.Width, r.Bottom);
				}
			}
		}
	}

	public override DesignerMouseMode Clone() {
		// The clone keeps the control type and the designer.
		return new SelectMouseMode() {Designer=Designer, controlType=this.controlType};
	}
}
}

namespace JalveVex.Reporting.Designer {
using System;
using System.Drawing;
using System.Windows.Forms;
using JalveVex.Reporting.View;
using JalveVex.Reporting.DOM;

/// <summary>
/// Summary description for AddMouseMode.
/// </summary>
internal class AddMouseMode: SelectMouseMode {
	private Type controlType;
	protected ReportControl newObject;
	private Vector oldSize;

	public AddMouseMode(Type controlType) {
		this.cursor=ReportCursors.Pen;
		this.controlType=controlType;
		newObject=(ReportControl)controlType.GetConstructor(new Type[0]).Invoke(null);
		newObject.InitNew();
	}

	public AddMouseMode(ReportControl newObject) {
		this.cursor=ReportCursors.Pen;
		this.newObject=newObject;
		this.controlType=newObject.GetType();
	}

	public override void MouseDown(MouseModeArgs e) {
        if (e.Button == MouseButtons.Left) {
            Vector location = ViewController.ScreenToPage(new Point(e.X, e.Y));
            // The location is set before FindParent so the container lookup uses the clicked
            // point.
            newObject.PageLocation = location;
            JalveVex.Reporting.DOM.IContainerControl container = Designer.Document.Pages[Designer.PageNumber].FindParent(newObject);
            if (container != null && container.IsValidChild(newObject) && newObject.IsValidParent(container as ReportControl)) {
                container.Controls.Add(newObject);
                // The name prefix is the type name with its first letter lowercased, e.g.
                // "TextBox" becomes "textBox".
                newObject.Name = this.Designer.GetNewName(this.controlType.Name.Substring(0, 1).ToLower() + this.controlType.Name.Substring(1));
                if (Designer.GridEnabled) {
                    newObject.PageLocation = location.Quant(Designer.GridStep, Designer.GridStep);
                }
                else {
                    newObject.PageLocation = location;
                }
                // The size before the resize drag is kept so the ChangePropertyCommand can restore
                // it on undo.
                oldSize = newObject.Size;
                // This opens one command group that MouseUp closes with EndCommand, so the add and
                // the follow-up resize undo as a single step.
                Designer.BeginCommand();
                // The control was just appended, so its index is Count - 1.
                Designer.AddCommand(new JalveVex.Reporting.CommandModel.AddCommand(newObject, container.Controls, container.Controls.Count - 1));
                this.drag = true;
                // A placed control enters a bottom-right resize drag at once, so dragging after
                // the click sizes it.
                this.dragMode = DragMode.ReSizeBR;
                this.Selection.Select(newObject);
                this.resizeRect = newObject.Bounds;
                this.dragStartX = e.X;
                this.dragStartY = e.Y;
            }
            else {
                // A click outside any container does nothing. The message appears only when a
                // container exists but rejects the control or is rejected by it.
                if (container != null) {
                    MessageBox.Show(
                        string.Format(JalveVex.Basics.Localization.LocalizationManager.GetString("CommonStrings",
                        "InvalidContainer", "{0} is not valid container for {1}"), container.GetType().Name, newObject.GetType().Name),
                        "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        } 
    }

	public override void MouseMove(MouseModeArgs e) {
		// With the left button held, the base select mode handles the resize. Otherwise the new
		// control follows the pointer so the cursor can preview whether placement is allowed.
		if(e.Button==MouseButtons.Left) {
			base.MouseMove(e);
		} else {
			newObject.Location=ViewController.ScreenToPage(new Point(e.X, e.Y));
			JalveVex.Reporting.DOM.IContainerControl container=Designer.Document.Pages[Designer.PageNumber].FindParent(newObject);
			// This is the same validity test as MouseDown, so the cursor predicts whether a click
			// will place the control.
			if(container!=null && container.IsValidChild(newObject) && newObject.IsValidParent(container as ReportControl)) {
				this.cursor= ReportCursors.Pen;
			} else {
				this.cursor=Cursors.No;
			}
		}
	}

	public override void MouseUp(MouseModeArgs e) {
		base.MouseUp(e);
		// The designer returns to select mode after one placement.
		this.Designer.MouseMode=Select;
		// A press that placed nothing opened no command group.
		if(newObject.Parent==null) {
			return;
		}
		// A control with zero width or height gets a default size of 2 × 1 cm, converted to
		// internal units.
		if(newObject.Size.Width==0 || newObject.Size.Height==0) {
			newObject.Size=new Vector(2, 1).ConvertUnits(JalveVex.Basics.Drawing.Unit.Centimeter, JalveVex.Basics.Drawing.Unit.InternalUnit);
		}

		if(Designer.GridEnabled) {
			newObject.Size=newObject.Size.Quant(Designer.GridStep, Designer.GridStep);
		}

        // A size command is recorded only when the size actually changed.
        if (oldSize != newObject.Size) {

            Designer.AddCommand(new JalveVex.Reporting.CommandModel.ChangePropertyCommand(newObject, "Size", newObject.Size, this.oldSize));
        }
            

		// This runs before EndCommand, while the command group is still open.
		this.Designer.LayoutBands();

		this.Designer.EndCommand();
		this.Designer.UpdateView();
	}

	public override DesignerMouseMode Clone() {
		AddMouseMode addMouseMode;
		if(newObject!=null) {
			addMouseMode=new AddMouseMode(newObject);
		} else {
			addMouseMode=new AddMouseMode(controlType);
		}
		addMouseMode.Designer=Designer;
		return addMouseMode;
	}
}
}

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
	private int dragStartX;
	private int dragStartY;
	private int dragZoomX;
	private int dragZoomY;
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
			// Each move multiplies the current scale by 1 + dy/50, where dy is the upward pixel
			// distance since the previous event. For example, 10 px up gives ×1.2 and 10 px down
			// gives ×0.8. The anchor stays at the press point for the whole drag.
			ViewController.ChangeZoom(new Point(dragZoomX, dragZoomY), ViewController.Zoom.Scale * (1+((dragStartY-e.Y)/50.0F)));
			dragStartX=e.X;
			// The reference point is reset on every event so each move applies only its own delta.
			// Without it, earlier movement would be compounded again on every event.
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

	public override DesignerMouseMode Clone() {
		DynamicZoomMouseMode dynamicZoomMouseMode=new DynamicZoomMouseMode();
		dynamicZoomMouseMode.Designer=Designer;
		return dynamicZoomMouseMode;
	}
}

}

namespace JalveVex.Reporting.Designer {
using System;
using System.Windows.Forms;

/// <summary>
/// Summary description for MouseModeArgs.
/// </summary>
internal class MouseModeArgs: MouseEventArgs {
	private Keys keys;
	/// <summary>
	/// The mode arguments carry the keyboard modifier state alongside the mouse data.
	/// </summary>
	public MouseModeArgs(MouseEventArgs e, Keys keys):base(e.Button, e.Clicks, e.X, e.Y, e.Delta) {
		this.keys=keys;
	}
	public Keys Keys {
		get {return keys;}
		set {keys=value;}
	}
}
}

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
	private int dragStartX;
	private int dragStartY;

	public PanMouseMode() {
		this.cursor=ReportCursors.Pan;
	}

	public override void MouseDown(MouseModeArgs e) {
		if(e.Button==MouseButtons.Left) {
			dragStartX=e.X;
			dragStartY=e.Y;
			// The pressed cursor is shown until the left button is released.
			this.cursor=ReportCursors.PanPressed;
		}
	}
	public override void MouseMove(MouseModeArgs e) {
		if(e.Button==MouseButtons.Left) {
			ViewController.PanView(e.X-dragStartX, e.Y-dragStartY);
			// Panning is incremental: the view shifts by the delta since the last event, then that
			// point becomes the new reference.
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

	public override DesignerMouseMode Clone() {
		DesignerMouseMode m=new PanMouseMode();
		m.Designer=this.Designer;
		return m;
	}
}
}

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
		VectorRect view=new VectorRect(dragStartX, dragStartY, dragZoomX-dragStartX, dragZoomY-dragStartY);
		// Normalising to positive width and height lets the zoom window be dragged in any
		// direction.
		return (Rectangle)view.PositiveRectangle();
	}

	public override void MouseUp(MouseModeArgs e) {
		if(dragView) {
			dragView=false;
			Rectangle r=ZoomRectangle();
			// A plain click gives a zero-area rectangle and is ignored, because a zoom window
			// needs a non-empty area.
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
		if(e.Button==MouseButtons.Left) {
			// Zooming happens on release, centred on the release point.
			ViewController.ZoomIn(new Point(e.X, e.Y));
		}
	}

	public override DesignerMouseMode Clone() {
		ZoomInMouseMode z=new ZoomInMouseMode();
		z.Designer=Designer;
		return z;
	}

	public override void OnPaint(PaintEventArgs e) {
	}
}

}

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
		if(e.Button==MouseButtons.Left) {
			Designer.ViewController.ZoomOut(new Point(e.X, e.Y));
		}
	}

	public override void OnPaint(PaintEventArgs e) {
	}

	public override DesignerMouseMode Clone() {
		ZoomOutMouseMode z=new ZoomOutMouseMode();
		z.Designer=Designer;
		return z;
	}
}

}
