/*
 * Defines the base for report views: it holds the Document, reads the screen DPI once for all
 * instances, and coalesces repaint requests. Subclasses supply painting, coordinate mapping, zoom,
 * paging and scroll-bar state. Invalidate raises NeedInvalidate at once unless a
 * BeginUpdate/EndUpdate bracket is open, in which case a single notification is sent when the
 * outermost EndUpdate closes. Sync uses such a bracket to copy size, page and zoom from a previous
 * view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.View {

	public abstract class ViewController {
		public event EventHandler NeedInvalidate;

		public const int MinMargin = 4;
		public const int WheelStep = 8;
		public const float MaxZoom = 100;
		public const float MinZoom = 0.1f;

		private static float screenDPI = 96;

		public static float ScreenDPI {
			get { return screenDPI; }
		}

		/// <summary>
		/// Screen DPI relative to 300; at 96 DPI this is 96 / 300 = 0.32.
		/// </summary>
		public static float ScaleFactor {
			get { return screenDPI / 300f; }
		}

		static ViewController() {
			screenDPI = 96;
			try {
				// A Graphics for window handle zero reads the desktop DPI; if that fails, the 96
				// default stands.
				using(Graphics g = Graphics.FromHwnd((IntPtr)0)) {
					screenDPI = g.DpiX;
				}
			} catch {
				screenDPI = 96;
			}
		}
		private Document document = null;

		public Document Document { 
			get {
				return document;
			}
		}

		public ViewController(Document document) {
			this.document = document;
		}

		/// <summary>
		/// Any setter here that calls Invalidate causes only one NeedInvalidate, sent at the
		/// closing EndUpdate.
		/// </summary>
		public void Sync(ViewController prevController) {
			BeginUpdate();
			try {
				ClientSize = prevController.ClientSize;
				PageNumber = prevController.PageNumber;
				Zoom = prevController.Zoom;
			} finally {
				EndUpdate();
			}
		}

		public abstract void Paint(Graphics g);

		public abstract Basics.Drawing.VectorRect ObjectBounds2Screen(ReportControl control);


		/// <summary>
		/// The default returns the origin (0, 0) for any point.
		/// </summary>
		public virtual Basics.Drawing.Vector ScreenToPage(Basics.Drawing.Vector point) {
			return new Basics.Drawing.Vector(0,0);
		}

		public abstract Basics.Drawing.Vector PointToScreen(Basics.Drawing.Vector point);


		private int updateCount = 0;
        private bool needInvalidate = false;

		public void BeginUpdate() {
			updateCount++;
		}
		/// <summary>
		/// Example: BeginUpdate twice, then Invalidate, then EndUpdate leaves the count at 1 and
		/// sends nothing; the second EndUpdate reaches 0, clears the flag and fires once.
		/// </summary>
		public void EndUpdate() {
			updateCount--;
			if(updateCount == 0 && needInvalidate) {
				needInvalidate = false;
				OnNeedInvalidate();
			}
		}

		public void Invalidate() {
			needInvalidate = true;
			if(updateCount == 0) {
				needInvalidate = false;
				OnNeedInvalidate();
			}
		}

		protected virtual void OnNeedInvalidate() {
			if(NeedInvalidate != null) NeedInvalidate(this, EventArgs.Empty);
		}

		public abstract Size ClientSize { get; set; }
		public abstract int PageNumber { get; set; }
		public abstract Zoom Zoom { get; set; }
		
		public void EnsureVisible(ReportControl control) {
			EnsureVisible(control, false);
		}
		public abstract void EnsureVisible(ReportControl control, bool alignTop);

		public abstract ReportControl GetObjectAt(Point point);
		public abstract void PanView(float dx, float dy);
		public abstract bool IsVisible(ReportControl control);

		public abstract ViewController Clone();
		
		public abstract bool HScrollBarActive { get; }
		public abstract float HScrollBarMaximum { get; }
		public abstract float HScrollBarLarge { get; }
		public abstract float HScrollBarSmall { get; }
		public abstract float HScrollBarPosition { get; set; }

		public abstract bool VScrollBarActive { get;}
		public abstract float VScrollBarMaximum { get; }
		public abstract float VScrollBarLarge { get; }
		public abstract float VScrollBarSmall { get; }
		public abstract float VScrollBarPosition { get; set; }


		public abstract void ChangeZoom(Point center, float scale);

		public abstract void ZoomWindow(Rectangle rect);


		/// <summary>
		/// Zooms about the client centre; with an 800 by 600 client the point is (400, 300), using
		/// integer division.
		/// </summary>
		public void ZoomIn() {
			ZoomIn(new Point(ClientSize.Width / 2, ClientSize.Height / 2));
		}
		public void ZoomOut() {
			ZoomOut(new Point(ClientSize.Width / 2, ClientSize.Height / 2));
		}

		public abstract void ZoomIn(Point center);
		public abstract void ZoomOut(Point center);

		public abstract void PageDown();
		public abstract void PageUp();
		public abstract void PageHome();
		public abstract void PageEnd();

		public abstract void MouseWheel(bool upDownFlag);

	}


}
