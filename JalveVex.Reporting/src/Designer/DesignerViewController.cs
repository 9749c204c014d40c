namespace JalveVex.Reporting.Designer {
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using JalveVex.Basics.Drawing;
	using JalveVex.Reporting.DOM;
	using JalveVex.Reporting.View;

	/// <summary>
	/// Summary description for DesignerViewController.
	/// </summary>
	public class DesignerViewController : StandardViewController {
		/// <summary>
		/// Flag whether to show object bounds or not.
		/// </summary>
		private bool showObjectBounds = false;

		/// <summary>
		/// Current page number.
		/// </summary>
		private int pageNumber;
		
		/// <summary>
		/// Constructor.
		/// 
		/// </summary>
		/// <param name="document">Report document to be viewed and edited.</param>
		public DesignerViewController(Document document) : base(document) {
			// Page 0 must exist for CurrentPage to work.
			this.pageNumber = 0;
		}

		/// <summary>
		/// Draws template margins.
		/// </summary>
		/// <param name="g">Graphics to draw</param>
		private void DrawMargins(Graphics g) {
			// A pen width of 1/DpiX in Document units, set by Paint, gives lines about one device
			// pixel wide.
			using (Pen pen = new Pen(Color.Pink, 1f/g.DpiX)) {
				g.DrawLine(pen, this.CurrentPage.Margins.Left, 0, this.CurrentPage.Margins.Left, this.CurrentPage.TemplateSize.Height);
				// The right and bottom lines are measured from Size, while the line lengths use
				// TemplateSize.
				g.DrawLine(pen, this.CurrentPage.Size.Width - this.CurrentPage.Margins.Right, 0, this.CurrentPage.Size.Width - this.CurrentPage.Margins.Right, this.CurrentPage.TemplateSize.Height);
				g.DrawLine(pen, 0, this.CurrentPage.Margins.Top, this.CurrentPage.TemplateSize.Width, this.CurrentPage.Margins.Top);
				g.DrawLine(pen, 0, this.CurrentPage.Size.Height - this.CurrentPage.Margins.Bottom, this.CurrentPage.TemplateSize.Width, this.CurrentPage.Size.Height - this.CurrentPage.Margins.Bottom);
			}
		}

		/// <summary>
		/// Draws a grid on the template.
		/// </summary>
		/// <param name="g">Graphics to draw on.</param>
		private void DrawGrid(Graphics g) {
			float gridStep = this.Document.GridStep;

			// looks like 10 while I compute by pt = 96/72
			using (Pen pen = new Pen(Color.Lavender, 1f/g.DpiX)) {
				// Starts at one step so no line is drawn over the page border. A GridStep of zero
				// or less would never advance this loop.
				for(float x = gridStep; x < this.CurrentPage.TemplateSize.Width; x += gridStep) {
					g.DrawLine(pen, x, 0, x, this.CurrentPage.TemplateSize.Height);
				}
				for(float y = gridStep; y < this.CurrentPage.TemplateSize.Height; y += gridStep) {
					g.DrawLine(pen, 0, y, this.CurrentPage.TemplateSize.Width, y);
				}
			}
		}

		/// <summary>
		/// Draws page on Graphics.
		/// </summary>
		/// <param name="g"></param>
		override public void Paint(Graphics g) {
			// take current page
			Page page = this.CurrentPage;
			if(page != null) {
				// The container limits the unit and transform changes to this paint.
				GraphicsContainer container = g.BeginContainer();
				g.PageUnit = GraphicsUnit.Document;
				// Origin is in pixels, so it is divided by ScaleFactor to convert it into the
				// Document units set above.
				g.TranslateTransform(this.Origin.X / ScaleFactor, this.Origin.Y / ScaleFactor);
				g.ScaleTransform(this.Zoom.Scale, this.Zoom.Scale);
				Brush background = Brushes.White;
				Pen pen = new Pen(Color.Black, 1f/g.DpiX);

				try {
					// fill background
					RectangleF bounds = new VectorRect(page.Location, page.TemplateSize);
					g.FillRectangle(background, 0, 0, bounds.Width, bounds.Height);

					// draw grid
					if(this.Document.ShowGrid) {
						this.DrawGrid(g);
					}

					// draw margins
					this.DrawMargins(g);

					// draw page's border
					g.DrawRectangle(pen, 0, 0, this.CurrentPage.Bounds.Width, this.CurrentPage.Bounds.Height);
					g.DrawRectangle(pen, 0, 0, bounds.Width, bounds.Height);

					// paint page
					page.Paint(new PaintArguments(g, new VectorRect(Rectangle.Empty), this.ShowObjectBounds));

					// This is inside try, so the container is not closed if painting throws; the
					// finally block only disposes the pen.
					g.EndContainer(container);
				} finally {
					pen.Dispose();
				}
			}
		}

		/// <summary>
		/// Flag to draw object bounds over others or not.
		/// </summary>
		public bool ShowObjectBounds {
			get {
				return this.showObjectBounds;
			}
			set {
				if(this.showObjectBounds != value) {
					this.showObjectBounds = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Current page number.
		/// </summary>
		override public int PageNumber {
			get {
				return this.pageNumber;
			}
			set {
				if(this.pageNumber != value) {
					this.pageNumber = value;
					// Sets the index without range checking; CurrentPage throws later if it is
					// invalid.
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Visible area size in page units.
		/// </summary>
		override protected JalveVex.Basics.Drawing.Vector VisibleAreaSize {
			get {
				return CurrentPage.TemplateSize;
			}
		}

		/// <summary>
		/// Visible area size in screen units.
		/// </summary>
		override protected JalveVex.Basics.Drawing.Vector VisibleAreaSizeToScreen {
			get {
				return this.Size2Screen(this.VisibleAreaSize);
			}
		}
		
		/// <summary>
		/// Makes a copy of this controller in its current state.
		/// </summary>
		/// <returns>New view controller.</returns>
		override public ViewController Clone() {
			DesignerViewController dvc = new DesignerViewController(this.Document);
			// The order matters: ClientSize must be set before Zoom so fitted modes are computed
			// against the correct size, and Origin is set last so the zoom recalculation does not
			// overwrite it.
			dvc.ClientSize = this.ClientSize;
			dvc.PageNumber = this.PageNumber;
			dvc.Zoom = this.Zoom;
			dvc.Origin = this.Origin;
			return dvc;
		}
		
		/// <summary>
		/// Returns hash code for this controller. Required due to overriding Equals method.
		/// </summary>
		/// <returns>Hash code.</returns>
		override public int GetHashCode() {
			// A constant hash keeps equal controllers hashing equally, because the compared fields
			// are mutable.
			return 0;
		}

		/// <summary>
		/// Compares objects to be equal. Required due to full magniture. 
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		override public bool Equals(object o) {
			if(o is DesignerViewController) {
				DesignerViewController p = o as DesignerViewController;
				// ClientSize and ShowObjectBounds are not part of equality.
				if(p.Zoom.Scale == this.Zoom.Scale && p.Zoom.Mode == this.Zoom.Mode && p.Origin == this.Origin && p.PageNumber == this.PageNumber
					&& p.Document == this.Document) {
					return true;
				}
				return false;
			}
			return false;
		}


		/// <summary>
		/// Converts point to page coordinates.
		/// </summary>
		/// <param name="point">Point to convert</param>
		/// <returns>Point in page coordinates</returns>
		override public JalveVex.Basics.Drawing.Vector ScreenToPage(Vector point) {
			Vector result = point;
			result -= this.Origin;
			result /= (ViewController.ScaleFactor * this.Zoom.Scale);
			return result;
		}

		/// <summary>
		/// Converts point from page to screen coordinates system.
		/// </summary>
		/// <param name="point">Point to convert.</param>
		/// <returns>Point in screen coordinates.</returns>
		override public Vector PointToScreen(Vector point) {
			Vector result = point;
			result *= (ViewController.ScaleFactor * this.Zoom.Scale);
			result += this.Origin;
			return result;
		}

		/// <summary>
		/// Converts control bounds from page to screen coordinates system.
		/// </summary>
		/// <param name="control">Control.</param>
		/// <returns>Control bounds in screen coordinates.</returns>
		override public VectorRect ObjectBounds2Screen(ReportControl control) {
			if(control == null) throw new ArgumentException("Control can't be null", "control");
			// This exception object is created but never thrown, so no error is raised here.
			if(control is Page && control != this.CurrentPage) new ArgumentException("Can't find bounds of invisible control", "control");
			if(! (control is Page) && control.Page != this.CurrentPage) new ArgumentException("Can't find bounds of invisible control", "control");

			
			VectorRect rect = control.PageBounds;
			rect.Location = rect.Location * (ViewController.ScaleFactor * this.Zoom.Scale);
			rect.Size = rect.Size * (ViewController.ScaleFactor * this.Zoom.Scale);
			rect.Location += this.Origin;

			return rect;
		}

		/// <summary>
		/// Converts point in screen coordinates to page 
		/// coordinates.
		/// </summary>
		/// <param name="point">Point in screen coordinates</param>
		/// <returns>Point in page coordinates.</returns>
		public Vector Point2Page(Vector point) {
			// Same mapping as ScreenToPage.
			return (point - this.Origin) / ViewController.ScaleFactor / this.Zoom.Scale;
		}

		/// <summary>
		/// Returns top level control in current page in specified 
		/// point in screen coordinates.
		/// </summary>
		/// <param name="point">Point in screen coordinates</param>
		/// <returns>Report control at point if any, null otherwise.</returns>
		override public ReportControl GetObjectAt(Point point) {
			// The implicit conversion from Point to Vector is used here.
			return this.CurrentPage.ControlAt(Point2Page(point));
		}

		/// <summary>
		/// Checks whether control is visible in current view; control
		/// must belong to current page.
		/// </summary>
		/// <param name="control">Control to check.</param>
		/// <returns>True if control visible, false otherwise.</returns>
		override public bool IsVisible(ReportControl control) {
			// control must be on same page
			if(control.Page == this.CurrentPage) {
				VectorRect rect = this.ObjectBounds2Screen(control);
				VectorRect clientRect = new VectorRect(new Vector(0, 0), this.ClientSize);
				// it must be visible
				return ! (clientRect & rect).IsEmpty;
			}
			return false;
		}

		/// <summary>
		/// Make control visible. Atempts to locate control 
		/// aligned to top left corner of client area, if possible.
		/// </summary>
		/// <param name="control">Control to locate.</param>
		/// <param name="alignTop">Align this control by the top of the screen 
		/// if it is possible.
		/// </param>
		override public void EnsureVisible(ReportControl control, bool alignTop) {
			// identify page
			if(control.Page != this.CurrentPage) {
				// Writes the field directly to skip the extra Invalidate; MakeVisible triggers one
				// anyway. IndexOf returns -1 if the page is not in the document.
				this.pageNumber = this.Document.Pages.IndexOf(control.Page);
			}

			// let parent do it...
			MakeVisible(control, alignTop);
		}

		// vertical scroll management

		/// <summary>
		/// Check if we need
		/// a vertical scrollbar on a client area.
		/// </summary>
		override public bool VScrollBarActive {
			get {
				// The page fits, so a scrollbar is shown only when Height is 0 or less. Otherwise
				// a scrollbar is always shown.
				return this.ClientSize.Height - MinMargin >= this.VisibleAreaSizeToScreen.Height? this.ClientSize.Height <= 0: true;
			}
		}

		/// <summary>
		/// Returns coefficient of page size / client size.
		/// </summary>
		/// <returns></returns>
		private float GetVScrollK() {
			return Math.Max(this.ClientSize.Height / (this.VisibleAreaSizeToScreen.Height - this.ClientSize.Height + 8), 0);
		}

		override public float VScrollBarMaximum {
			get {
				return this.VScrollBarActive? this.ClientSize.Height: 0;
			}
		}

		override public float VScrollBarLarge { 
			get { 
				// When inactive the value is 1, not 0, so the scrollbar never gets a zero step.
				return this.VScrollBarActive? this.ClientSize.Height * GetVScrollK(): 1;
			}
		}
				
		override public float VScrollBarSmall { 
			get { 
				return this.VScrollBarActive? GetVScrollK(): 1;
			}
		}

		override public float VScrollBarPosition {
			get {
				// Clamped at zero because the origin can sit above 4 after centering.
				return this.VScrollBarActive? Math.Max((MinMargin - this.Origin.Y) * GetVScrollK(), 0): 0;
			}
			set {
				if(this.VScrollBarActive) {
					if(value < 0) {
						value = 0;
					}
					if(value > this.VScrollBarMaximum) {
						value = this.VScrollBarMaximum;
					}
					this.Origin = new JalveVex.Basics.Drawing.Vector(this.Origin.X, MinMargin - value / GetVScrollK());
				}
			}
		}

		/// <summary>
		/// Scrolls page in specified direction.
		/// 
		/// </summary>
		/// <param name="flag">Direction: true -- up, false -- down</param>
		/// <param name="step">Dividing coefficient how fast it should scoll.</param>
		private void PageScroll(bool flag, int step) {
			// prevent queue of calls
			this.BeginUpdate();
			try {
				// up
				if(flag) {
					// if we are at the top, go to the beginning
					if(this.Origin.Y < MinMargin) {
						// Moves the view by one screen height divided by step. For example, a
						// 600-pixel client with step 8 moves 75 pixels, but no further than PageHome.
						this.Origin = new Vector(this.Origin.X, Math.Min(this.Origin.Y + this.ClientSize.Height / step, MinMargin));
					} else {
						this.PageHome();
					}
				} else {
					// if we are at the bottom, go to the end
					if(this.Origin.Y + MinMargin > this.ClientSize.Height - this.VisibleAreaSizeToScreen.Height) {
						this.Origin = new Vector(this.Origin.X, Math.Max(this.Origin.Y - this.ClientSize.Height / step, this.ClientSize.Height - MinMargin - this.VisibleAreaSizeToScreen.Height));
					} else {
						this.PageEnd();
					}
				}
			} finally {
				this.EndUpdate();
			}
		}

		override public void PageUp() {
			PageScroll(true, 1);
		}

		override public void PageDown() {
			PageScroll(false, 1);
		}

		override public void PageHome() {
			// A y of 4 keeps the 4-pixel top gap that CalculateOrigin also uses.
			this.Origin = new Vector(this.Origin.X, MinMargin);
		}

		override public void PageEnd() {
			this.Origin = new Vector(this.Origin.X, this.ClientSize.Height - MinMargin - this.VisibleAreaSizeToScreen.Height);
		}

		/// <summary>
		/// Mouse wheel processing.
		/// </summary>
		/// <param name="upDownFlag">Direction up -- true, down -- false.</param>
		override public void MouseWheel(bool upDownFlag) {
			// The mouse wheel moves an eighth of the client height per notch.
			PageScroll(upDownFlag, WheelStep);
		}



		

	}
}
