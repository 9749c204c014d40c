using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Tracing
{
	/// <summary>
	/// Lays the controls of pages on one grid made of their distinct X and Y edges (and the page
	/// edges). Each traced page goes below the ones traced before it. Every row is a list of
	/// cells: a control's cell spans the columns and rows its bounds cover, and a run of empty
	/// positions in a row forms one empty cell.
	/// </summary>
	public class TableTracer
	{
		/// <summary>
		/// Decides whether a control takes part in the table.
		/// </summary>
		public delegate bool SupportControlCallback(ReportControl control);

		/// <summary>
		/// Called for each control placed in the table.
		/// </summary>
		public delegate void RenderControlCallback(ReportControl control);

		private List<float> x = new List<float>();
		private List<float> y = new List<float>();
		/// <summary>
		/// The traced controls' cells and their bounds, in tracing order; where controls overlap,
		/// the one traced first keeps the grid position.
		/// </summary>
		private ArrayList cells = new ArrayList();
		private ArrayList bounds = new ArrayList();
		private float currentY = 0;
		/// <summary>
		/// Per row: the list of its cells (null for an empty one) and the list of their spans.
		/// </summary>
		private ArrayList rows = new ArrayList();
		private ArrayList spans = new ArrayList();

		/// <summary>
		/// Sorted column edges; there are X.Count - 1 columns.
		/// </summary>
		public List<float> X
		{
			get
			{
				return x;
			}
		}

		/// <summary>
		/// Sorted row edges; there are Y.Count - 1 rows.
		/// </summary>
		public List<float> Y
		{
			get
			{
				return y;
			}
		}

		public void Trace(PageCollection pages, SupportControlCallback supportControl)
		{
			Trace(pages, supportControl, null);
		}

		public void Trace(PageCollection pages, SupportControlCallback supportControl, RenderControlCallback renderControl)
		{
			foreach (Page page in pages)
			{
				AddPage(page, supportControl, renderControl);
			}
			BuildRows();
		}

		public void Trace(Page page, SupportControlCallback supportControl)
		{
			Trace(page, supportControl, null);
		}

		public void Trace(Page page, SupportControlCallback supportControl, RenderControlCallback renderControl)
		{
			AddPage(page, supportControl, renderControl);
			BuildRows();
		}

		/// <summary>
		/// Empties the table, so the next page traced starts at the top.
		/// </summary>
		public void ClearTable()
		{
			x.Clear();
			y.Clear();
			cells.Clear();
			bounds.Clear();
			rows.Clear();
			spans.Clear();
			currentY = 0;
		}

		public int CountXCells(int row)
		{
			return ((ArrayList) rows[row]).Count;
		}

		/// <summary>
		/// The cell at the given index within the row (not the column index). An empty cell is a
		/// new Cell on every call, so its Render flag never carries over.
		/// </summary>
		public Cell GetCell(int cell, int row)
		{
			Cell result = (Cell) ((ArrayList) rows[row])[cell];
			return result != null ? result : new Cell(null);
		}

		/// <summary>
		/// Columns (X, also Width) and rows (Y, also Height) the cell covers from this row on.
		/// </summary>
		public Vector GetCellSpan(int cell, int row)
		{
			return (Vector) ((ArrayList) spans[row])[cell];
		}

		/// <summary>
		/// Replaces the list's contents with the row's cells, as GetCell gives them.
		/// </summary>
		public void GetRowCells(int row, IList list)
		{
			list.Clear();
			for (int i = 0; i < CountXCells(row); i++)
			{
				list.Add(GetCell(i, row));
			}
		}

		private void AddPage(Page page, SupportControlCallback supportControl, RenderControlCallback renderControl)
		{
			RectangleF pageBounds = page.Bounds;
			AddEdges(new RectangleF(0, currentY, pageBounds.Width, pageBounds.Height));

			foreach (ReportControl control in page.Controls)
			{
				if (supportControl(control))
				{
					RectangleF rect = control.PageBounds;
					rect.Offset(0, currentY);
					AddEdges(rect);
					cells.Add(new Cell(control));
					bounds.Add(rect);
					if (renderControl != null)
						renderControl(control);
				}
			}
			currentY += Round(pageBounds.Height);
		}

		private void AddEdges(RectangleF rect)
		{
			AddEdge(x, rect.Left);
			AddEdge(x, rect.Right);
			AddEdge(y, rect.Top);
			AddEdge(y, rect.Bottom);
		}

		/// <summary>
		/// Edges are rounded to whole units, so nearly equal edges make one grid line.
		/// </summary>
		private void AddEdge(List<float> edges, float value)
		{
			value = Round(value);
			int index = edges.BinarySearch(value);
			if (index < 0)
				edges.Insert(~index, value);
		}

		private float Round(float value)
		{
			return (float) Math.Round(value, 0);
		}

		private void BuildRows()
		{
			rows.Clear();
			spans.Clear();
			int columnCount = x.Count - 1;
			int rowCount = y.Count - 1;
			if (columnCount < 1 || rowCount < 1)
				return;

			Cell[,] grid = new Cell[rowCount, columnCount];
			for (int n = 0; n < cells.Count; n++)
			{
				RectangleF rect = (RectangleF) bounds[n];
				int left = x.IndexOf(Round(rect.Left));
				int right = x.IndexOf(Round(rect.Right));
				int top = y.IndexOf(Round(rect.Top));
				int bottom = y.IndexOf(Round(rect.Bottom));
				for (int row = top; row < bottom; row++)
				{
					for (int col = left; col < right; col++)
					{
						if (grid[row, col] == null)
							grid[row, col] = (Cell) cells[n];
					}
				}
			}

			for (int row = 0; row < rowCount; row++)
			{
				ArrayList rowCells = new ArrayList();
				ArrayList rowSpans = new ArrayList();
				int col = 0;
				while (col < columnCount)
				{
					Cell cell = grid[row, col];
					int width = 1;
					while (col + width < columnCount && grid[row, col + width] == cell)
						width++;
					int height = 1;
					while (cell != null && row + height < rowCount && grid[row + height, col] == cell)
						height++;
					rowCells.Add(cell);
					rowSpans.Add(new Vector(width, height));
					col += width;
				}
				rows.Add(rowCells);
				spans.Add(rowSpans);
			}
		}
	}
}
