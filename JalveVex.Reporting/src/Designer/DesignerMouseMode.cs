/*
 * Abstract base for the report designer's mouse modes: subclasses handle press, move, release,
 * cloning and their own painting, while the base forwards wheel turns to the view controller and
 * draws selection handles. The static properties build a fresh mode object on every read. Designer
 * must be assigned before Selection, ViewController, Paint or MouseWheel are used, because they
 * all read through it.
 */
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
	/// <summary>
	/// Owning designer, through which selection and view controller are reached.
	/// </summary>
	private ReportDesigner designer;

	public abstract void	 MouseDown(MouseModeArgs e);
	public abstract void	MouseMove(MouseModeArgs e);
	public abstract void	MouseUp(MouseModeArgs e);
	public abstract DesignerMouseMode Clone();
	public abstract void OnPaint(PaintEventArgs e);
	/// <summary>
	/// Starts as the pan cursor; the Cursor property only reads this field.
	/// </summary>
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
	/// Each read returns a new, unattached instance, so the caller must set Designer on it.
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

	/// <summary>
	/// A positive delta passes true; zero or a negative delta passes false.
	/// </summary>
	public virtual void MouseWheel(MouseModeArgs e){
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
		// The mode's own drawing runs first, so the handles are painted over it.
		OnPaint(e);
		Rectangle screenCanvas;
		Color boundColor, centerColor;
		foreach(ReportControl rr in Selection.Selection) {
			// Pages get no handles.
			if(!(rr is JalveVex.Reporting.DOM.Page)) {
				screenCanvas=(Rectangle)ViewController.ObjectBounds2Screen(rr);

				boundColor=Color.LightSteelBlue;
				centerColor=Color.Azure;
				// The main selected control gets a darker border color than the rest.
				if(rr==Selection.Main) {
					boundColor=Color.SteelBlue;
				}

				DrawController(e.Graphics, screenCanvas.Left, screenCanvas.Top, boundColor);
				DrawController(e.Graphics, screenCanvas.Right, screenCanvas.Bottom, boundColor);
				DrawController(e.Graphics, screenCanvas.Right, screenCanvas.Top, boundColor);
				DrawController(e.Graphics, screenCanvas.Left, screenCanvas.Bottom, boundColor);
				// Integer division: Left 10 and Width 25 give a center of 22.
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
		// A 7×7 box centered on the point, e.g. x 22 covers 19 to 25.
		Rectangle rect=new Rectangle(x-3,y-3,7,7);
		if(rect.Width!=0 && rect.Height!=0) {
			using(Brush brush=new SolidBrush(color)) {
				g.FillEllipse(brush,rect);
			}
			// The outline is drawn after the fill so it stays visible.
			g.DrawEllipse(Pens.Black,rect);
		}
	}
}

}
