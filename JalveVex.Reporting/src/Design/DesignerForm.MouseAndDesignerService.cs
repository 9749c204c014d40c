using System;
using System.Drawing;
using System.Windows.Forms;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Data;
using JalveVex.Reporting.View;
using JalveVex.Basics.Drawing;
using IContainerControl = JalveVex.Reporting.DOM.IContainerControl;
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("JalveVex.Tests")]
namespace JalveVex.Reporting.Design
{
	partial class DesignerForm : JalveVex.Reporting.Designer.IReportDesignerService
	{
		/// <summary>
		/// A press within this many pixels of a selection handle grabs it (the handles are drawn 7
		/// pixels wide).
		/// </summary>
		private const float handleRadius = 4;
		private IDataSourceManager dataSourceManager;

		#region Mouse
		private void viewCanvas_MouseDown(object sender, MouseEventArgs e)
		{
			viewCanvas.Focus();
			if(e.Button==MouseButtons.Left)
			{
				CanvasMouseDown(new Point(e.X, e.Y), ModifierKeys);
			}
		}

		private void viewCanvas_MouseMove(object sender, MouseEventArgs e)
		{
			CanvasMouseMove(new Point(e.X, e.Y));
		}

		/// <summary>
		/// Select mode: a press on a handle of a selected control resizes it, a press on a control
		/// selects it (Ctrl adds it to the selection, a selected one becomes Main) and moves the
		/// selection, a press on the bare page starts a lasso. Add mode: the press places newObject
		/// in the container under the point and drags its bottom-right corner. Pan and Zoom modes
		/// remember the press for the drag. The canvas repaints, so the handles follow the selection.
		/// </summary>
		internal void CanvasMouseDown(Point point, Keys modifiers)
		{
			if(viewCanvas.Page==null)
			{
				return;
			}
			dragStartX = point.X;
			dragStartY = point.Y;
			Vector p = new Vector(viewCanvas.ToPage(point));
			switch(mode)
			{
				case Mode.Select:
				{
					ReportControl c;
					JalveVex.Reporting.Designer.DragMode handle;
					if(selectionGroup.IsControllerPoint(p, out c, out handle, handleRadius/viewCanvas.PixelScale))
					{
						selectionGroup.Main = c;
						StartResize(c, (DragMode)Enum.Parse(typeof(DragMode), handle.ToString()));
						break;
					}
					c = viewCanvas.ObjectAt(point);
					if(c==null || c is Page)
					{
						lassoMode = true;
						fromSelection = point;
						toSelection = point;
						break;
					}
					if((modifiers & Keys.Control)!=0 || selectionGroup.Selection.Contains(c))
					{
						selectionGroup.Main = c;
					}
					else
					{
						selectionGroup.Select(c);
					}
					drag = true;
					dragMode = DragMode.Move;
					movePoint = c.Location - p;
					break;
				}
				case Mode.Add:
				{
					newObject.PageLocation = p;
					IContainerControl container = viewCanvas.Page.FindParent(newObject);
					if(container!=null && container.IsValidChild(newObject) && newObject.IsValidParent(container as ReportControl))
					{
						container.Controls.Add(newObject);
						IncludeInContainer(newObject);
						if(GridEnabled)
						{
							newObject.PageLocation = p.Quant(GridStep, GridStep);
						}
						selectionGroup.Select(newObject);
						InitReportControlList();
						StartResize(newObject, DragMode.ReSizeBR);
					}
					else if(container!=null)
					{
						MessageBox.Show(container.GetType().Name+" is not valid container for "+newObject.GetType().Name, "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					break;
				}
				case Mode.Pan:
				{
					drag = true;
					viewCanvas.Cursor = ReportCursors.PanPressed;
					break;
				}
				case Mode.Zoom:
				{
					drag = true;
					dragZoom = viewCanvas.ZoomScale;
					break;
				}
			}
			viewCanvas.Invalidate();
		}

		/// <summary>
		/// resizeRect keeps the bounds at the press; every move derives the new bounds from it.
		/// </summary>
		private void StartResize(ReportControl c, DragMode resizeMode)
		{
			drag = true;
			dragMode = resizeMode;
			resizeRect = c.Bounds;
		}

		/// <summary>
		/// Drags what the press started: the lasso corner, the selection (Main lands on the grid when
		/// SnapToGrid is on, its siblings keep their offsets), the grabbed edges of Main, the view
		/// (pan) or the zoom (100 pixels up doubles the zoom at the press). The status bar shows
		/// Main's location and size in the document's unit.
		/// </summary>
		internal void CanvasMouseMove(Point point)
		{
			if(lassoMode)
			{
				toSelection = point;
				viewCanvas.Invalidate();
				return;
			}
			if(!drag)
			{
				return;
			}
			switch(mode)
			{
				case Mode.Select:
				case Mode.Add:
				{
					ReportControl main = selectionGroup.Main;
					Vector p = new Vector(viewCanvas.ToPage(point));
					if(dragMode==DragMode.Move)
					{
						Vector location = p + movePoint;
						if(GridEnabled)
						{
							location = location.Quant(GridStep, GridStep);
						}
						selectionGroup.Move(location);
					}
					else
					{
						VectorRect r = ResizedBounds(p - new Vector(viewCanvas.ToPage(new Point(dragStartX, dragStartY))));
						main.Location = r.Location;
						main.Size = r.Size;
					}
					statusBarPanel1.Text = VectorText(main.Location)+"  "+VectorText(main.Size);
					viewCanvas.Invalidate();
					break;
				}
				case Mode.Pan:
				{
					viewCanvas.Origin = new PointF(viewCanvas.Origin.X+(point.X-dragStartX)/viewCanvas.PixelScale, viewCanvas.Origin.Y+(point.Y-dragStartY)/viewCanvas.PixelScale);
					dragStartX = point.X;
					dragStartY = point.Y;
					break;
				}
				case Mode.Zoom:
				{
					ClearZoomChecked();
					customMenuItem.Checked = true;
					SetZoomScale(dragZoom*(1+(dragStartY-point.Y)/100f));
					break;
				}
			}
		}

		/// <summary>
		/// Moves the edges named by dragMode by the pointer's travel, each snapped to the grid when
		/// SnapToGrid is on. An edge dragged past the opposite one stops there, so the size never
		/// turns negative.
		/// </summary>
		private VectorRect ResizedBounds(Vector delta)
		{
			float left = resizeRect.Left;
			float top = resizeRect.Top;
			float right = resizeRect.Right;
			float bottom = resizeRect.Bottom;
			if(dragMode==DragMode.ReSizeL || dragMode==DragMode.ReSizeTL || dragMode==DragMode.ReSizeBL)
			{
				left = Math.Min(Snap(left+delta.X), right);
			}
			if(dragMode==DragMode.ReSizeR || dragMode==DragMode.ReSizeTR || dragMode==DragMode.ReSizeBR)
			{
				right = Math.Max(Snap(right+delta.X), left);
			}
			if(dragMode==DragMode.ReSizeT || dragMode==DragMode.ReSizeTL || dragMode==DragMode.ReSizeTR)
			{
				top = Math.Min(Snap(top+delta.Y), bottom);
			}
			if(dragMode==DragMode.ReSizeB || dragMode==DragMode.ReSizeBL || dragMode==DragMode.ReSizeBR)
			{
				bottom = Math.Max(Snap(bottom+delta.Y), top);
			}
			return new VectorRect(left, top, right-left, bottom-top);
		}

		private float Snap(float value)
		{
			if(GridEnabled)
			{
				return new Vector(value, 0).Quant(GridStep, GridStep).X;
			}
			return value;
		}

		/// <summary>
		/// "x; y" in the document's unit, to two decimals.
		/// </summary>
		private string VectorText(Vector v)
		{
			v = v.ConvertUnits(Unit.InternalUnit, MeasureUnit);
			return vectorConverter.ConvertToString(new Vector((float)Math.Round(v.X, 2), (float)Math.Round(v.Y, 2)));
		}

		/// <summary>
		/// Adds every control lying wholly inside the lasso to the selection, nested controls
		/// included. The lasso is held in view pixels and compared in page units. When nothing ends
		/// up selected, the grid shows the page.
		/// </summary>
		internal void SelectObjects()
		{
			PointF from = viewCanvas.ToPage(Point.Round(fromSelection));
			PointF to = viewCanvas.ToPage(Point.Round(toSelection));
			boundRect = RectangleF.FromLTRB(Math.Min(from.X, to.X), Math.Min(from.Y, to.Y), Math.Max(from.X, to.X), Math.Max(from.Y, to.Y));
			controlList.Clear();
			GetControlList(viewCanvas.Page);
			selectionGroup.AddRange((ReportControl[])controlList.ToArray(typeof(ReportControl)));
			if(selectionGroup.IsEmpty)
			{
				propertyGrid1.SelectedObject = viewCanvas.Page;
			}
		}
		#endregion

		#region Designer.IReportDesignerService Members
		/// <summary>
		/// Null unless a caller sets it; editors that list data sources then show none.
		/// </summary>
		public IDataSourceManager DataSourceManager
		{
			get { return dataSourceManager; }
			set { dataSourceManager = value; }
		}

		public Page CurrentPage
		{
			get { return viewCanvas.Page; }
		}

		public void ObjectBindingChanged(object component, string name, string oldValue, string newValue)
		{
			viewCanvas.Invalidate();
		}

		public void ObjectPropertyChanged(object component, string name, object oldValue, object newValue)
		{
			viewCanvas.Invalidate();
		}
		#endregion
	}
}
