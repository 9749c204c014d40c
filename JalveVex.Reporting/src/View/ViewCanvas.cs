/*
 * Windows Forms control that paints pages of a report document as a grid and converts points
 * between screen pixels and page coordinates. Setting Page chooses the first page to draw and
 * takes its Document. OnPaint then walks the document's page list from that page, handing each
 * page to DrawPage with its grid offset. ZoomScale and Origin feed both the drawing transform and
 * TransformMatrix, which ToView and ToPage combine with the fixed UnitScale. ObjectAt relies on
 * ToPage to hit-test controls on the current page.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;

using JalveVex.Reporting.Components;
using JalveVex.Reporting.DOM;
using JalveVex.Basics.Drawing;

#endregion

namespace JalveVex.Reporting.View
{
	#region class ViewCanvas
	[ToolboxItem( false )]
	internal class ViewCanvas : Control
	{
		#region Private Data Members
		/// <summary>
		/// When true, DrawPage also draws the grid and margin lines; changing it does not repaint
		/// by itself.
		/// </summary>
		private bool designerMode;
		/// <summary>
		/// Offset in page units that is added to every point before zooming; see TransformMatrix.
		/// </summary>
		private PointF origin;
		private float scale;
		private Document document;
		protected int pageRowCount;
		protected int pageColumnCount;
		private Page page;
		#endregion
		#region Public Properties
		[ DefaultValue( false ),
		Browsable( false )]
		public bool DesignerMode
		{
			get
			{
				return designerMode;
			}
			set
			{
				designerMode = value;
			}
		}
		[ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public PointF Origin
		{
			get
			{
				return origin;
			}
			set
			{
				if( origin != value )
				{
					origin = value;
					Invalidate();
				}
			}
		}
		[ Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public float ZoomScale
		{
			get
			{
				return scale;
			}
			set
			{
				if( scale != value )
				{
					scale = value;
					Invalidate();
				}
			}
		}
		[ Browsable( false )]
		public float UnitScale
		{
			get
			{
				// Fixed factor between transformed page units and pixels; ToView multiplies by it
				// last, and ToPage divides by it first.
				return 0.32f;
			}
		}
		[ Browsable( false )]
		public float PixelScale
		{
			get
			{
				return ZoomScale * UnitScale;
			}
		}
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		public Matrix TransformMatrix
		{
			get
			{
				Matrix tm = new Matrix();
				// Scale and then Translate in the default prepend order shift a point by origin
				// first and zoom it afterwards: with zoom 2 and origin (10, 5), page point (100,
				// 0) becomes (220, 10). Each read builds a new Matrix.
				tm.Scale( ZoomScale, ZoomScale );
				tm.Translate( origin.X, origin.Y );
				return tm;
			}
		}
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		public Matrix InTransformMatrix
		{
			get
			{
				// Inverse of TransformMatrix, which ToPage uses to remove zoom and origin.
				Matrix tm = TransformMatrix;
				tm.Invert();
				return tm;
			}
		}
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		protected Document Document
		{
			get
			{
				return document;
			}
			// Setting Document alone does not repaint; the Page setter repaints after it sets the
			// document.
			set
			{
				if( document != value )
				{
					document = value;
				}
			}
		}
		public int PageRowCount
		{
			get
			{
				return pageRowCount;
			}
			set
			{
				// Changing the grid size repaints; these counts bound the rows and columns that
				// OnPaint lays out.
				if( pageRowCount != value )
				{
					pageRowCount = value;
					Invalidate();
				}
			}
		}
		public int PageColumnCount
		{
			get
			{
				return pageColumnCount;
			}
			set
			{
				if( pageColumnCount != value )
				{
					pageColumnCount = value;
					Invalidate();
				}
			}
		}
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		public Page Page
		{
			get
			{
				return page;
			}
			set
			{
				if( page != value )
				{
					page = value;
					// The document follows the page, so a null page also clears the document and
					// OnPaint then draws nothing.
					if( page != null )
						Document = page.Document;
					else
						Document = null;
					Invalidate();
				}
			}
		}
		#endregion
		#region ToPage Members
		public RectangleF ToPage( Rectangle viewRect )
		{
			return new RectangleF( 0, 0, 0, 0 );
		}
		public PointF ToPage( Point viewPoint )
		{
			Matrix it = InTransformMatrix;
			// Undoes ToView in reverse order: divide by UnitScale, then apply the inverse matrix.
			// At zoom 2 and origin (10, 5), pixel (70, 3) gives (218.75, 9.375), then page point
			// (99.375, -0.3125); this is not (100, 0) because ToView truncated to whole pixels.
			float x = viewPoint.X / UnitScale;
			float y = viewPoint.Y / UnitScale;
			// Elements holds m11, m12, m21, m22, dx, dy in that order, so these two lines write
			// out the affine transform.
			float outX = x * it.Elements[0] + y * it.Elements[2] + it.Elements[4];
			float outY = x * it.Elements[1] + y * it.Elements[3] + it.Elements[5];
			return new PointF( outX, outY ); 
		}
		public SizeF ToPage( Size viewSize )
		{
			return new SizeF( 0, 0 );
		}
		#endregion
		#region ToView Members
		public Rectangle ToView( RectangleF rect )
		{
			// Location goes through the full transform and size through the scale-only one, so
			// origin moves the rectangle without resizing it.
			return new Rectangle( ToView( rect.Location ), ToView( rect.Size ) );
		}
		public Point ToView( PointF point )
		{
			Matrix t = TransformMatrix;
			float x = point.X;
			float y = point.Y;
			// The int casts truncate toward zero: page point (100, 0) at zoom 2 and origin (10, 5)
			// maps to (220, 10), times 0.32 gives (70.4, 3.2), so pixel (70, 3).
			int outX = (int)( ( x * t.Elements[0] + y * t.Elements[2] + t.Elements[4] ) * UnitScale );
			int outY = (int)( ( x * t.Elements[1] + y * t.Elements[3] + t.Elements[5] ) * UnitScale );
			return new Point( outX, outY ); 
		}
		public Size ToView( SizeF size )
		{
			Matrix t = TransformMatrix;
			// A size is a difference, so only the diagonal zoom terms apply and origin drops out:
			// width 100 at zoom 2 is 100 × 2 × 0.32 = 64 pixels.
			int w = (int)( size.Width * t.Elements[0] * UnitScale );
			int h = (int)( size.Height * t.Elements[3] * UnitScale );
			return new Size( w, h );
		}
		#endregion
		#region Object At
		public ReportControl ObjectAt( Point p )
		{
			if( Page == null )
				return null;
			// Returns null when no page is set; otherwise it maps the pixel point to page
			// coordinates and lets the page's ControlAt do the hit test.
			return Page.ControlAt( ToPage( p ) );
		}
		public ReportComponent[] ObjectsIn( Rectangle rect )
		{
			return new ReportComponent[0];
		}
		#endregion
		#region Private Page Draw
		private void DrawPage(PaintEventArgs pe, Vector pointTo, Page page)
		{
			if( page != null )
			{
				Graphics g			=	pe.Graphics;
				// The paint clip is dropped first: libgdiplus scales a clip taken into a container
				// by the page unit set inside it, which would cut the page short.
				g.ResetClip();
				// The container keeps the page unit and transform changes below to this page, and
				// EndContainer restores the graphics state before the next page.
				GraphicsContainer	gc	=	g.BeginContainer();
				g.PageUnit = GraphicsUnit.Document;
				Matrix mx = new Matrix();
				mx.Scale( ZoomScale, ZoomScale );
				// Uses the same zoom-then-shift order as TransformMatrix, with the grid offset
				// pointTo added to Origin so each page lands in its own cell.
				mx.Translate( pointTo.X + Origin.X, pointTo.Y + Origin.Y );
				g.Transform = mx;
				mx.Dispose();
				Brush brush = Brushes.White;
				Pen pen	= new Pen( Color.Black, 1 / g.DpiX );
				RectangleF rect	=	page.Bounds;
				// The page is filled at 0,0 in its own coordinates, using only the size of its
				// bounds and not their location.
				g.FillRectangle( brush, 0, 0, rect.Width, rect.Height );

				if( DesignerMode && Document != null && Document.ShowGrid )
				{
					float step = Document.GridStep;
					
					Pen gridPen = new Pen( Color.Lavender, 1 / g.DpiX );
					// Grid lines start one step in and stop before the page edge, so none lies on
					// the border.
					for( float x = step; x < rect.Width; x += step )
						g.DrawLine( gridPen, x, 0, x, rect.Height );
					for( float y = step; y < rect.Height; y += step )
						g.DrawLine( gridPen, 0, y, rect.Width, y );
					gridPen.Dispose();
				}
				if( DesignerMode && Document != null)
				{
					Pen borderPen = new Pen( Color.Pink, 1 / g.DpiX );
					// Lines mark each margin inset from the page edges; they are drawn in designer
					// mode even when the grid is hidden.
					g.DrawLine( borderPen, page.Margins.Left, 0, page.Margins.Left, rect.Height );
					g.DrawLine( borderPen, rect.Width - page.Margins.Right, 0, rect.Width - page.Margins.Right, rect.Height );
					g.DrawLine( borderPen, 0, page.Margins.Top, rect.Width, page.Margins.Top );
					g.DrawLine( borderPen, 0, rect.Height - page.Margins.Bottom, rect.Width, rect.Height - page.Margins.Bottom );
					borderPen.Dispose();
				}
				// The border and then the page content are drawn after the background, grid and
				// margins, so they sit on top of them.
				g.DrawRectangle( pen, 0, 0, rect.Width, rect.Height );
				pen.Dispose();
				page.Paint( new PaintArguments( g, (VectorRect)pe.ClipRectangle ) );
				g.EndContainer( gc );
			}

		}
		#endregion
		#region Paint
		protected override void OnPaint( PaintEventArgs pe )
		{
			if( Document != null )
			{
				// Pages are laid out row by row from Page's position in the list, each offset by
				// its column and row times its own size. For example, with 2 rows and 2 columns
				// starting at index 3, pages 3 and 4 fill row 0 and pages 5 and 6 fill row 1. Zero
				// rows or columns draws nothing.
				int startIndex = Document.Pages.IndexOf( Page );
				int r = 0;
				int c = 0;
				// After the nested loops either r has reached PageRowCount or the pages have run
				// out, so this body runs at most once.
				while( startIndex < Document.Pages.Count && r < PageRowCount && c < PageColumnCount )
				{
					for( r=0;r<PageRowCount && startIndex<Document.Pages.Count;r++)
					{
						for( c=0;c<PageColumnCount && startIndex<Document.Pages.Count;c++, startIndex++)
						{
							DrawPage( pe, new Vector( c * Document.Pages[ startIndex ].Size.X, r * Document.Pages[ startIndex ].Size.Y ), Document.Pages[ startIndex ] );
						}
					}
				}
			}
			// base.OnPaint raises the Paint event after the pages are drawn.
			base.OnPaint(pe);
		}
		#endregion
		private void InitializeComponent()
		{
		}
		protected override bool IsInputKey( Keys key )
		{
			// Treating every key as an input key keeps arrows, Tab and Enter from being used for
			// dialog navigation, so they reach this control's key events.
			return true;
		}
	}
	#endregion
}
