/*
 * Places a text control into the cell grid. The control's page bounds become a range of grid
 * lines, and the top-left cell of that range receives the text, a shared style and merge counts
 * covering the rest of the range. Subclasses supply only the text, through GetText.
 */
namespace JalveVex.Reporting.Export.ExcelXML.Adapters
{
	using System.Drawing;

	using JalveVex.Reporting.DOM;

	/// <summary>
	/// Summary description for TextControlExcelXMLAdapter.
	/// </summary>
	public abstract class TextControlExcelXMLAdapter : ExcelXMLAdapter
	{
		protected abstract string GetText(TextControl textControl);

		/// <summary>
		/// Falls back to a white fill and black text when the control has none; CreateCellStyle
		/// returns an existing equal style, so identical controls share one style ID.
		/// </summary>
		private CellStyle GetCellStyle(ExcelXMLFile file, TextControl t)
		{
			Color fill = Color.White;
			if (t.Fill != null)
				fill = t.Fill.GetReplaceColor();

			Color text = Color.Black;
			if (t.TextFill != null)
				text = t.TextFill.GetReplaceColor();

			return file.CreateCellStyle(t.Font, t.TextAlign, t.Border, t.Angle, fill, text);
		}

		/// <summary>
		/// Returns true for every rectangle, so placement depends only on whether the top-left cell
		/// is free.
		/// </summary>
		private bool CheckAround (ExcelXMLFile file, Rectangle r)
		{
			return true;
		}

		public override void Render(ExcelXMLFile file, JalveVex.Reporting.DOM.ReportControl control)
		{
			Rectangle rect = file.GetRange(control.PageBounds);
			if (!rect.IsEmpty)
			{
				TextControl t = (TextControl)control;

				Cell cell = file[rect.Top, rect.Left];
				// A control is placed only if its top-left cell is still empty; ExportDocument
				// renders controls from last to first, so the later control in the collection wins
				// a shared cell.
				if (cell == null)
				{
					if (CheckAround(file, rect))
					{
						cell = new Cell();
						file[rect.Top, rect.Left] = cell;

						cell.CellStyle = GetCellStyle(file, t);
						cell.Text = GetText(t);
						// Merge counts are extra cells beyond the first: a range from column 2 to
						// column 5 spans 3 columns, giving MergeAcross 2.
						cell.MergeAcross = rect.Right - rect.Left - 1;
						cell.MergeDown = rect.Bottom - rect.Top - 1;
					}
				}
			}
		}
	}
}
