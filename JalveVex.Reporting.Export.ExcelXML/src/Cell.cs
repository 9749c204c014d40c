/*
 * Holds one written cell: its text, its shared style, and how many extra columns and rows it
 * merges over. A merge count of zero means a single cell, and empty text writes no data.
 */
namespace JalveVex.Reporting.Export.ExcelXML
{
	/// <summary>
	/// Summary description for Cell.
	/// </summary>
	public class Cell
	{
		private int mergeAcross = 0;
		private int mergeDown = 0;
		private CellStyle cellStyle = null;
		private string text = string.Empty;

		public int MergeAcross
		{
			get { return mergeAcross; }
			set { mergeAcross = value; }
		}

		public int MergeDown
		{
			get { return mergeDown; }
			set { mergeDown = value; }
		}

		public CellStyle CellStyle
		{
			get { return cellStyle; }
			set { cellStyle = value; }
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}
	}
}
