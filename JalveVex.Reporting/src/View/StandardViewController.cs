namespace JalveVex.Reporting.View {
	using System;
	using System.Drawing;
	using JalveVex.Reporting.DOM;
	using JalveVex.Basics;
	using JalveVex.Basics.Drawing;

	/// <summary>
	/// This is base class for all ViewControllers in the standard Controller-View text.
	/// This class provides a logic for dealing with scrolling, origins, zoom etc.
	/// </summary>
	public abstract class StandardViewController : ViewController {
		/// <summary>
		/// Preffered size of client area in screen units.
		/// </summary>
		private Size clientSize;

		/// <summary>
		/// Current zoom mode
		/// </summary>
		private ZoomMode zoomMode = ZoomMode.Scale;

		/// <summary>
		/// Current scale whin ZoomMode = ZoomMode.Scale;
		/// </summary>
		private float zoomScale = 1.0f;

		/// <summary>
		/// Current position of the left top corner of a page on the client area.
		/// </summary>
		private JalveVex.Basics.Drawing.Vector origin = new Vector();

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="document">Report document to be viewed.</param>
		protected StandardViewController(Document document) : base(document) {
		}

		/// <summary>
		/// Size of visible area in page units.
		/// </summary>
		abstract protected JalveVex.Basics.Drawing.Vector VisibleAreaSize {
			get;
		}

		/// <summary>
		/// Size of visible area in screen pixels.
		/// </summary>
		abstract protected JalveVex.Basics.Drawing.Vector VisibleAreaSizeToScreen { 
			get;
		}

		/// <summary>
		/// Returns current page.
		/// </summary>
		protected Page CurrentPage {
			get {
				// Throws if PageNumber is outside the document's page list; the designer keeps it
				// at zero until a page is chosen.
				return this.Document.Pages[this.PageNumber];
			}
		}

		/// <summary>
		/// Maximum page size which can be shown in a view.
		/// For standard page this is page size. For Preview
		/// this should be maximum of two page sizes.
		/// </summary>
		protected virtual JalveVex.Basics.Drawing.Vector MaxPageSize {
			get {
				// Callers with more than one page on screen override this, so WholePage zoom fits
				// the largest page and not just the current one.
				return this.CurrentPage.Size;
			}
		}



		/// <summary>
		/// Preffered size of client area in screen units.
		/// </summary>
		override public Size ClientSize {
			get {
				return this.clientSize;
			}
			set {
				// Only a real change triggers Invalidate, which reruns zoom fitting and origin
				// clamping.
				if(this.clientSize != value) {
					this.clientSize = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Current zoom.
		/// </summary>
		override public Zoom Zoom {
			get {
				return new Zoom(this.zoomMode, this.zoomScale);
			}
			set {
				// In PageWidth or WholePage mode the incoming Scale is ignored, because
				// CalculateZoom derives it from ClientSize on the next invalidation.
				if(this.zoomMode != value.Mode || value.Mode == ZoomMode.Scale && this.zoomScale != value.Scale) {
					this.zoomMode = value.Mode;
					if(value.Mode == ZoomMode.Scale) {
						ChangeZoomScale(value.Scale);
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Current position of the left top corner of a page on the client area.
		/// </summary>
		public JalveVex.Basics.Drawing.Vector Origin {
			get {
				return this.origin;
			}
			set {
				if(this.origin != value) {
					this.origin = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Standard way of panning view.
		/// </summary>
		/// <param name="dx"></param>
		/// <param name="dy"></param>
		override public void PanView(float dx, float dy) {
			// Writes the field directly, so the pan lands even when it is unchanged;
			// CalculateOrigin then clamps it during Invalidate.
			this.origin = this.origin + new JalveVex.Basics.Drawing.Vector(dx, dy);
			Invalidate();
		}

		/// <summary>
		/// Common method for making visible some report control/page.
		/// For instance, it is called in the designer when user
		/// selects new control, moves or resizes control etc.
		/// </summary>
		/// <param name="control">Control to make visible</param>
		/// <param name="alignTop">Align this control by the top of the screen 
		/// if it is possible.
		/// </param>
		protected void MakeVisible(ReportControl control, bool alignTop) {
			// Origin is a value type, so newOrigin is a copy and edits reach the view only through
			// the setter.
			Vector newOrigin = this.Origin;

			// Prevent infinite loop
			this.BeginUpdate();
			try {

				// move to the right
				VectorRect rect = ObjectBounds2Screen(control);
				VectorRect client = new VectorRect(new Vector(0, 0), this.ClientSize);
				if(rect.Bottom > client.Bottom) {
					newOrigin.Y -= (rect.Bottom - client.Bottom);
				}
				if(rect.Right > client.Right) {
					newOrigin.X -= (rect.Right - client.Right);
				}

				// move to the left
				rect = ObjectBounds2Screen(control);
				if(rect.Top < client.Top) {
					newOrigin.Y -= (rect.Top - client.Top);
				}
				if(rect.Left < client.Left) {
					newOrigin.X -= (rect.Left - client.Left);
				}
				// Applied here so the alignTop step measures bounds against the clamped origin.
				this.Origin = newOrigin;

				if(alignTop) {
					rect = ObjectBounds2Screen(control);

					// Puts the control's top 4 pixels below the client top and the page's left
					// edge at x = 4. For example, top = 250 and origin.Y = 10 gives origin.Y = 10
					// - 246 = -236.
					newOrigin.Y -= (rect.Top - ViewController.MinMargin);
					newOrigin.X = ViewController.MinMargin;

				}

				// make visible
				this.Origin = newOrigin;

			} finally {
				this.EndUpdate();
			}
		}
		/// <summary>
		/// Converts size to screen units using current zoom.
		/// </summary>
		/// <param name="size">Size to convert.</param>
		/// <returns>Size in screen units.</returns>
		public Vector Size2Screen(Vector size) {
			// Page units times ScaleFactor give pixels at 100%, and Zoom.Scale then applies the
			// user zoom.
			return size * ScaleFactor * this.Zoom.Scale;
		}

		/// <summary>
		/// Checks whether origin reflects current size of the report.
		/// </summary>
		private void CalculateOrigin() {
			//horiz
			if(this.ClientSize.Width - ViewController.MinMargin > this.VisibleAreaSizeToScreen.X) {
				this.origin.X = this.ClientSize.Width / 2 - this.VisibleAreaSizeToScreen.X / 2;
			} else {
				// Otherwise the origin is kept between ClientSize - 4 - pageSize and 4, so no gap
				// wider than 4 pixels opens at either page edge.
				this.origin.X = Math.Min(ViewController.MinMargin, this.Origin.X);
				this.origin.X = Math.Max(this.ClientSize.Width - ViewController.MinMargin - this.VisibleAreaSizeToScreen.X, this.Origin.X);
			}
			// vertical
			if(this.ClientSize.Height - ViewController.MinMargin > this.VisibleAreaSizeToScreen.Y) {
				this.origin.Y = this.ClientSize.Height / 2 - this.VisibleAreaSizeToScreen.Y / 2;
			} else {
				this.origin.Y = Math.Min(ViewController.MinMargin, this.Origin.Y);
				this.origin.Y = Math.Max(this.ClientSize.Height - ViewController.MinMargin - this.VisibleAreaSizeToScreen.Y, this.Origin.Y);
			}
		}

		/// <summary>
		/// Recalculate current scale is it is differ from one.
		/// </summary>
		private void CalculateZoom() {
			switch(this.zoomMode) {
				case ZoomMode.PageWidth:
					// convert to scale
					ChangeZoomScale((this.ClientSize.Width - 8) / this.VisibleAreaSize.Width / ViewController.ScaleFactor);
					break;
				case ZoomMode.WholePage:
						float scaleX = (this.ClientSize.Width - 8) / this.MaxPageSize.Width / ViewController.ScaleFactor;
						float scaleY = (this.ClientSize.Height - 8) /this.MaxPageSize.Height / ViewController.ScaleFactor;
						ChangeZoomScale(Math.Min(scaleX, scaleY));
					break;
			}
			// Clamping applies in every mode, including a scale set explicitly by ChangeZoom.
			if(this.zoomScale < ViewController.MinZoom) {
				this.zoomScale = ViewController.MinZoom;
			}
			if(this.zoomScale > ViewController.MaxZoom) {
				this.zoomScale = ViewController.MaxZoom;
			}
		}

		/// <summary>
		/// Recalculate current scale (if the mode is not ZoomMode.Scale)
		/// and origin (if necessary) in accordance with ClientSize, scale etc.
		/// </summary>
		protected override void OnNeedInvalidate() {
			// Zoom must be fixed before the origin, because the origin clamp depends on the zoomed
			// page size.
			CalculateZoom();
			CalculateOrigin();
			base.OnNeedInvalidate ();
		}

		/// <summary>
		/// Check if we need
		/// a horizontal scrollbar on a client area.
		/// </summary>
		override public bool HScrollBarActive { 
			get {
				// No scrollbar when the page fits or the client area is empty.
				return this.ClientSize.Width - ViewController.MinMargin >= this.VisibleAreaSizeToScreen.X? false: this.ClientSize.Width > 0;
			}
		}

		override public float HScrollBarMaximum {
			get {
				return this.HScrollBarActive? this.ClientSize.Width: 0;
			}
		}

		private float GetHScrollK() {
			// Maps pixels of origin travel to scrollbar units. For example, client 500 and page
			// 1492 gives 500 / 1000 = 0.5. This is clamped at zero when the page is narrower than
			// the client.
			return Math.Max(this.ClientSize.Width / (this.VisibleAreaSizeToScreen.Width - this.ClientSize.Width + 8), 0);
		}

		override public float HScrollBarLarge { 
			get { 
				return this.ClientSize.Width * GetHScrollK();
			}
		}

		override public float HScrollBarSmall { 
			get { 
				return GetHScrollK();
			}
		}

		override public float HScrollBarPosition {
			get {
				// An origin of 4, with the page flush left, is position 0.
				return this.HScrollBarActive? (ViewController.MinMargin - this.origin.X) * GetHScrollK(): 0;
			}
			set {
				if(this.HScrollBarActive) {
					if(value < 0) {
						value = 0;
					}
					if(value > this.HScrollBarMaximum) {
						value = this.HScrollBarMaximum;
					}
					// Inverse of the getter. It relies on GetHScrollK being non-zero, which holds
					// while the scrollbar is active.
					this.Origin = new JalveVex.Basics.Drawing.Vector(ViewController.MinMargin - value / GetHScrollK(), this.Origin.Y);
				}
			}
		}

		/// <summary>
		/// Additional gap which should be taken into account when zoom factor is changing.
		/// It is used in the preview construction, because we have two pages: left and
		/// right. 
		/// </summary>
		/// <param name="center"></param>
		/// <returns></returns>
		virtual protected int GapHeight(Point center) {
			return 0;
		}

		/// <summary>
		/// Changes zoom scale with the first parameter = (4,4).
		/// </summary>
		/// <param name="newZoomScale">New zoom scale.</param>
		private void ChangeZoomScale(float newZoomScale) {
			// (4,4) is the top-left margin, so fitted zooms keep the page corner anchored.
			ChangeZoomScale(new Point(ViewController.MinMargin, ViewController.MinMargin), newZoomScale);
		}

		/// <summary>
		/// Changes zoom scale in the place, specified by point, on a zoom factor.
		/// </summary>
		/// <param name="center"></param>
		/// <param name="newZoomScale"></param>
		virtual protected void ChangeZoomScale(Point center, float newZoomScale) {
			// The gap is added and then removed so the scaling pivot accounts for extra vertical
			// space between pages.
			int gap = GapHeight(center);
			
			// change mode to scale mode
			this.origin.Y += gap;
			// Keeps the point under center fixed. The ratio uses the old scale, so zoomScale must
			// be assigned after this line.
			this.origin = center - (new Vector(center) - this.Origin) * (newZoomScale / this.Zoom.Scale);
			this.zoomScale = newZoomScale;
			this.origin.Y -= gap;
		}

		/// <summary>
		/// Changes zoom scale in the place, specified by point, on a zoom factor.
		/// </summary>
		/// <param name="center">Center of a changing.</param>
		/// <param name="scale">New zoom factor.</param>
		override public void ChangeZoom(System.Drawing.Point center, float scale) {
			this.zoomMode = ZoomMode.Scale;
			ChangeZoomScale(center, scale);
			Invalidate();
		}

		/// <summary>
		/// Changes zoom scale and panning to fit specified window.
		/// </summary>
		/// <param name="rect">Window to zoom in.</param>
		override public void ZoomWindow(System.Drawing.Rectangle rect) {
			int gap = GapHeight(new VectorRect(rect).Center);

			// The larger ratio ensures the whole rectangle fits on both axes.
			float factor = Math.Max((float)rect.Width / ClientSize.Width, (float)rect.Height / ClientSize.Height);
			// Caps the result at the same 100x limit that CalculateZoom applies.
			if(this.Zoom.Scale / factor > ViewController.MaxZoom) factor = this.Zoom.Scale / ViewController.MaxZoom;

			// change mode to scale mode
			this.origin.Y += gap;
			// Moves the rectangle's top-left to the corner, scales it, then centers it in the
			// client area.
			this.origin = (this.origin - new Vector(rect.Location)) / factor + ((Vector)this.ClientSize) / 2 - ((Vector)rect.Size) / 2 / factor;
			this.origin.Y -= gap;
			this.zoomMode = ZoomMode.Scale;
			// The Zoom getter still returns the old scale here, because zoomScale is assigned on
			// this line.
			this.zoomScale = this.Zoom.Scale / factor;
			this.Invalidate();
		}

		/// <summary>
		/// Zooms in at the specified point.
		/// </summary>
		/// <param name="center"></param>
		override public void ZoomIn(Point center) {
			// Zooming in by 1.1 and then out by 0.9 does not return to the original scale (1.1 ×
			// 0.9 = 0.99).
			ChangeZoom(center, this.Zoom.Scale * 1.1f);
		}


		/// <summary>
		/// Zooms out at the specified point.
		/// </summary>
		/// <param name="center"></param>
		override public void ZoomOut(Point center) {
			ChangeZoom(center, this.Zoom.Scale * 0.9f);
		}


	}
}
