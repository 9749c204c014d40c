/*
 * Builds an Excel XML spreadsheet whose grid comes from report geometry. AddRect gathers rounded
 * rectangle edges into sorted sets of x and y lines, while EndPage stacks pages vertically.
 * EndMatrix then splits tall rows and allocates the cell array. Adapters map bounds to grid
 * indices with GetRange, store cells through the indexer and get deduplicated styles from
 * CreateCellStyle. Save writes the styles, column widths, row heights and cells, and marks merged
 * areas so covered cells are not written twice.
 */
namespace JalveVex.Reporting.Export.ExcelXML
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.IO;

	using System.Globalization;
	using System.Xml;
	using System.Text;

	using JalveVex.Basics.Drawing;

	/// <summary>
	/// Summary description for ExcelXMLFile.
	/// </summary>
	public class ExcelXMLFile
	{
		/// <summary>
		/// Cells are indexed [row, column] by the gap between grid lines; EndMatrix allocates the
		/// array as yy.Count by xx.Count, so the indexer works only after EndMatrix.
		/// </summary>
		private Cell[,] sheet;
		private string title = string.Empty; 

		public ExcelXMLFile(string title)
		{
			this.title = title;
			// A missing or blank title falls back to a default sheet name.
			if (title == null || title.Trim() == string.Empty)
				this.title = "sheet1";
		}

		/// <summary>
		/// Distinct cell styles in creation order; the style at position n gets the ID "sn".
		/// </summary>
		private ArrayList styles = new ArrayList();

		/// <summary>
		/// Distinct rounded x and y edges, stored as both key and value so IndexOfValue gives the
		/// sorted position; each pair of neighboring edges bounds one column or row.
		/// </summary>
		private SortedList xx = new SortedList();
		private SortedList yy = new SortedList();

		/// <summary>
		/// Vertical offset of the current page, added to every y so that pages stack into one
		/// sheet.
		/// </summary>
		private float currentY = 0;

		/// <summary>
		/// Maps page bounds to grid line indices and returns the column and row span as width and
		/// height. For example, with xx holding 0, 100, 400 and 700, a control from x 100 to 700
		/// gives left 1, right 3 and width 2. An edge missing from the lists yields index -1, so
		/// the same currentY and rounding that AddRect used must apply.
		/// </summary>
		public Rectangle GetRange(RectangleF rect)
		{
			int left = xx.IndexOfValue(Round(rect.Left));
			int top = yy.IndexOfValue(Round(rect.Top + currentY));
			int right = xx.IndexOfValue(Round(rect.Right));
			int bottom = yy.IndexOfValue(Round(rect.Bottom + currentY));

			return new Rectangle(left, top, right - left, bottom - top);
		}

		#region Save

		/// <summary>
		/// Maps line styles to the spreadsheet's border LineStyle names; any other value gives an
		/// empty string.
		/// </summary>
		private string GetLineStyle(LineStyle lineStyle)
		{
			switch (lineStyle)
			{
				case LineStyle.None:		return "None";
				case LineStyle.Solid:		return "Continuous";
				case LineStyle.Dash:		return "Dash";
				case LineStyle.DashDot:		return "DashDot";
				case LineStyle.DashDotDot:	return "DashDotDot";
				case LineStyle.Dot:			return "Dot";
				default:					return "";
			}
		}

		/// <summary>
		/// Formats the color as #RRGGBB and drops alpha; PadLeft keeps two digits per channel, so R
		/// 10 becomes "0A".
		/// </summary>
		private string GetColor(Color color)
		{
			return "#"+
				color.R.ToString("X").PadLeft(2, '0')+
				color.G.ToString("X").PadLeft(2, '0')+
				color.B.ToString("X").PadLeft(2, '0');
		}

		/// <summary>
		/// Only the nine ContentAlignment values are mapped; any other value writes an empty
		/// attribute.
		/// </summary>
		private string GetVAlign(ContentAlignment textAlign)
		{
			switch (textAlign)
			{
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomRight:				return "Bottom";

				case ContentAlignment.MiddleCenter:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.MiddleRight:				return "Center";
					
				case ContentAlignment.TopCenter:
				case ContentAlignment.TopLeft:
				case ContentAlignment.TopRight:					return "Top";
					
				default:										return "";
			}
		}

		/// <summary>
		/// Horizontal counterpart of GetVAlign, with the same empty fallback.
		/// </summary>
		private string GetHAlign(ContentAlignment textAlign)
		{
			switch (textAlign)
			{
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:			return "Center";
					
				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:			return "Left";
					
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:			return "Right";
					
				default:									return "";
			}
		}

		/// <summary>
		/// Opens the Workbook root and declares its namespaces; the element stays open until Save
		/// closes it with WriteFullEndElement.
		/// </summary>
		private void WriteHeader(XmlTextWriter writer)
		{
			writer.WriteStartElement("Workbook");
			writer.WriteAttributeString("xmlns", "urn:schemas-microsoft-com:office:spreadsheet");
			writer.WriteAttributeString("xmlns", "o", null, "urn:schemas-microsoft-com:office:office");
			writer.WriteAttributeString("xmlns", "x", null, "urn:schemas-microsoft-com:office:excel");
			writer.WriteAttributeString("xmlns", "ss", null, "urn:schemas-microsoft-com:office:spreadsheet");
			writer.WriteAttributeString("xmlns", "html", null, "http://www.w3.org/TR/REC-html40");
		}

		/// <summary>
		/// Writes a fixed author property.
		/// </summary>
		private void WriteDocumentProperties(XmlTextWriter writer)
		{
			writer.WriteStartElement("DocumentProperties"); 
			writer.WriteAttributeString("xmlns", "urn:schemas-microsoft-com:office:office");
			writer.WriteElementString("Author", "Report Sharp-Shooter");
			writer.WriteEndElement();
		}

		/// <summary>
		/// Places the window at the origin and turns off structure and window protection.
		/// </summary>
		private void WriteExcelWorkbook(XmlTextWriter writer)
		{
			writer.WriteStartElement("ExcelWorkbook"); 
			writer.WriteAttributeString("xmlns", "urn:schemas-microsoft-com:office:excel");

			writer.WriteElementString("WindowTopX", "0");
			writer.WriteElementString("WindowTopY", "0");

			writer.WriteElementString("ProtectStructure", "False");
			writer.WriteElementString("ProtectWindows", "False");
			writer.WriteEndElement();
		}


		/// <summary>
		/// WrapText is always on, so line breaks in cell text show. Only angles 90 and 270 rotate,
		/// written as 90 and -90, and any other angle writes no rotation.
		/// </summary>
		private void WriteAlignment(XmlTextWriter writer, ContentAlignment textAlign, int angle)
		{
			writer.WriteStartElement("Alignment");
			writer.WriteAttributeString("ss", "Horizontal", null, GetHAlign(textAlign));
			writer.WriteAttributeString("ss", "Vertical", null, GetVAlign(textAlign));
			writer.WriteAttributeString("ss", "WrapText", null, "1");
			if (angle == 90)
				writer.WriteAttributeString("ss", "Rotate", null, "90");
			if (angle == 270)
				writer.WriteAttributeString("ss", "Rotate", null, "-90");
			writer.WriteEndElement();
		}

		/// <summary>
		/// Size is written in points with the invariant culture, so the decimal separator is a
		/// period; a fully transparent color writes no color attribute.
		/// </summary>
		private void WriteFont(XmlTextWriter writer, Font font, Color color)
		{
			writer.WriteStartElement("Font");
				writer.WriteAttributeString("ss", "FontName", null, font.Name);
				writer.WriteAttributeString("x", "CharSet", null, font.GdiCharSet.ToString());
				writer.WriteAttributeString("ss", "Size", null, font.SizeInPoints.ToString(CultureInfo.InvariantCulture));
				if (font.Bold)
					writer.WriteAttributeString("ss", "Bold", null, "1");
				if (font.Italic)
					writer.WriteAttributeString("ss", "Italic", null, "1");
				if (font.Strikeout)
					writer.WriteAttributeString("ss", "StrikeThrough", null, "1");
				if (font.Underline)
					writer.WriteAttributeString("ss", "Underline", null, "Single");
				if (color.A != 0)
					writer.WriteAttributeString("ss", "Color", null, GetColor(color));
			writer.WriteEndElement();
		}

		/// <summary>
		/// A line with style None writes nothing; the weight is at least 1, so a line of width 0
		/// still shows.
		/// </summary>
		private void WriteBorder(XmlTextWriter writer, BorderLine borderLine, string position)
		{
			if (borderLine.Style != LineStyle.None)
			{
				writer.WriteStartElement("Border");
					writer.WriteAttributeString("ss", "Position", null, position);
					writer.WriteAttributeString("ss", "LineStyle", null, GetLineStyle(borderLine.Style));
					writer.WriteAttributeString("ss", "Weight", null, Math.Max(borderLine.Width, 1).ToString());
					writer.WriteAttributeString("ss", "Color", null, GetColor(borderLine.Color));
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// A null border writes no Borders element; otherwise the sides are written in the order
		/// top, left, bottom, right.
		/// </summary>
		private void WriteBorders(XmlTextWriter writer, Border border)
		{
			if (border != null)
			{
				writer.WriteStartElement("Borders");
					WriteBorder(writer, border.TopLine, "Top");
					WriteBorder(writer, border.LeftLine, "Left");
					WriteBorder(writer, border.BottomLine, "Bottom");
					WriteBorder(writer, border.RightLine, "Right");
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// A transparent or white fill leaves Interior empty, so the cell keeps its default
		/// background. Because Color equality also compares known-color identity, only a color
		/// equal to Color.White is skipped, which is the default GetCellStyle uses.
		/// </summary>
		private void WriteInterior(XmlTextWriter writer, Color color)
		{
			writer.WriteStartElement("Interior");
			if (color.A != 0 && color != Color.White)
			{
				writer.WriteAttributeString("ss", "Color", null, GetColor(color));
				writer.WriteAttributeString("ss", "Pattern", null, "Solid");
			}
			writer.WriteEndElement();
		}

		private void WriteStyle(XmlTextWriter writer, CellStyle style, int index)
		{
			writer.WriteStartElement("Style"); 
				writer.WriteAttributeString("ss", "ID", null, "s"+index);

				WriteAlignment(writer, style.TextAlign, style.Angle);
				WriteFont(writer, style.Font, style.TextColor);
				WriteBorders(writer, style.Border);
				WriteInterior(writer, style.FillColor);
			
			writer.WriteEndElement();
		}

		private void WriteStyles(XmlTextWriter writer)
		{
			writer.WriteStartElement("Styles"); 
			for (int i = 0; i < styles.Count; i++)
			{
				WriteStyle(writer, styles[i] as CellStyle, i);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Scales by 72/300 for the width and height attributes: 300 becomes 72 and 600 becomes
		/// 144.
		/// </summary>
		private string ConvertUnit(float x)
		{
			return (x/300f*72).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Writes one Column per x gap, one Row per y gap, and a Cell for each stored cell not
		/// already covered by a merge. The taken array is indexed one-based like row and col, so
		/// its zero row and zero column stay unused.
		/// </summary>
		private void WriteCells(XmlTextWriter writer)
		{
			bool[,] taken = new bool[yy.Count, xx.Count];

			writer.WriteStartElement("Worksheet"); 
				writer.WriteAttributeString("ss", "Name", null, title);
				writer.WriteStartElement("Table"); 
					// Counts are gaps between grid lines, one fewer than the number of lines.
					writer.WriteAttributeString("ss", "ExpandedColumnCount", null, (xx.Count-1).ToString());
					writer.WriteAttributeString("ss", "ExpandedRowCount", null, (yy.Count-1).ToString());
					writer.WriteAttributeString("x", "FullColumns", null, "1");
					writer.WriteAttributeString("x", "FullRows", null, "1");

					// columns
					for (int i = 1; i < xx.Count; i++)
					{
						writer.WriteStartElement("Column");
						writer.WriteAttributeString("ss", "AutoFitWidth", null, "0");
						float w = (float)xx.GetByIndex(i) - (float)xx.GetByIndex(i-1);
						writer.WriteAttributeString("ss", "Width", null, ConvertUnit(w));
						writer.WriteEndElement();
					}

					// rows & cells
					for (int row = 1; row < yy.Count; row++)
					{
						writer.WriteStartElement("Row");
							writer.WriteAttributeString("ss", "AutoFitHeight", null, "0");
							float h = (float)yy.GetByIndex(row) - (float)yy.GetByIndex(row-1);
							writer.WriteAttributeString("ss", "Height", null, ConvertUnit(h));

							// The one-based ss:Index is written only when a cell is not at
							// lastTakenColumn, which is one past the previous written cell's
							// column; a first cell at column 1 needs no index.
							int lastTakenColumn = 1;
							for (int col = 1; col < xx.Count; col++)
							{
								// Sheet row r spans yy lines r-1 to r, which is row r-1 of the
								// array as filled by adapters.
								Cell cell = this[row-1, col-1];

								if (cell != null && !taken[row, col])
								{
									taken[row, col] = true;

									writer.WriteStartElement("Cell");
									if (col != lastTakenColumn)
										writer.WriteAttributeString("ss", "Index", null, col.ToString()); 
									lastTakenColumn = col+1;

									// IndexOf uses CellStyle.Equals, and CreateCellStyle keeps one
									// entry per equal style, so this finds the ID that WriteStyles
									// wrote.
									writer.WriteAttributeString("ss", "StyleID", null, "s"+styles.IndexOf(cell.CellStyle));

									// merges
									if (cell.MergeAcross > 0)
										writer.WriteAttributeString("ss", "MergeAcross", null, cell.MergeAcross.ToString());
									if (cell.MergeDown > 0)
										writer.WriteAttributeString("ss", "MergeDown", null, cell.MergeDown.ToString());
									// taken
									for (int i = 0; i <= cell.MergeAcross; i++)
									{
										// Marks every grid cell under the merge, this one
										// included, so later rows skip cells that the merge
										// covers; MergeAcross 1 and MergeDown 2 mark a block two
										// columns wide and three rows high.
										for (int j = 0; j <= cell.MergeDown; j++)
										{
											taken[row+j, col+i] = true;
										}
									}
									// text
									if (cell.Text != string.Empty)
									{
										writer.WriteStartElement("Data");
											writer.WriteAttributeString("ss", "Type", null, "String");
											// Line feeds are dropped and carriage returns split
											// the text, with a raw &#10; written between parts so
											// each break survives as a character reference; "a",
											// CR, LF, "b" becomes a, &#10;, b.
											string[] s = cell.Text.Replace("\n", "").Split(new Char [] {(char)13});
											for (int i = 0; i < s.Length; i++)
											{
												writer.WriteString(s[i]);
												if (i < s.Length-1)
													writer.WriteRaw("&#10;");
											}
										writer.WriteEndElement();
									}
									
									writer.WriteEndElement();
								}
							}
						
						writer.WriteEndElement();
					}
				
				writer.WriteEndElement();

				// Worksheet options follow the Table inside the same Worksheet element.
				WriteWorksheetOptions(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Sets all page margins to zero, hides gridlines and leaves objects and scenarios
		/// unprotected.
		/// </summary>
		private void WriteWorksheetOptions(XmlTextWriter writer)
		{
			writer.WriteStartElement("WorksheetOptions");
			writer.WriteAttributeString("xmlns", "urn:schemas-microsoft-com:office:excel");
			writer.WriteStartElement("PageSetup"); 
				writer.WriteStartElement("PageMargins"); 
					writer.WriteAttributeString("x", "Bottom", null, "0");
					writer.WriteAttributeString("x", "Left", null, "0");
					writer.WriteAttributeString("x", "Right", null, "0");
					writer.WriteAttributeString("x", "Top", null, "0");
				writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteStartElement("DoNotDisplayGridlines");
			writer.WriteEndElement();
			writer.WriteStartElement("ProtectObjects");
			writer.WriteString("False");
			writer.WriteEndElement();
			writer.WriteStartElement("ProtectScenarios");
			writer.WriteString("False");
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// Sections are written in the order header, properties, workbook settings, styles,
		/// worksheet, and then the root is closed. The writer is flushed rather than closed, so the
		/// caller's stream stays open.
		/// </summary>
		public void Save(Stream stream)
		{
			XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);

			writer.Indentation = 2;
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();

			WriteHeader(writer);
			WriteDocumentProperties(writer);
			WriteExcelWorkbook(writer);
			WriteStyles(writer);
			WriteCells(writer);

			writer.WriteFullEndElement();
			writer.WriteEndDocument();
			writer.Flush();
		}

		/// <summary>
		/// FileMode.Create replaces an existing file, and the using block closes the stream even
		/// when writing fails.
		/// </summary>
		public void Save(string fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			{
				Save(stream);
			}
		}

		/// <summary>
		/// A linear search keeps one entry per equal style and returns the stored instance, so
		/// equal formats share one style ID.
		/// </summary>
		public CellStyle CreateCellStyle(Font font, ContentAlignment textAlign, Border border, int angle, Color fillColor, Color textColor)
		{
			CellStyle newS = new CellStyle(font, textAlign, border, angle, fillColor, textColor);

			foreach (CellStyle s in styles)
			{
				if (s.Equals(newS))
					return s;
			}
			
			styles.Add(newS);
			return newS;
		}

		/// <summary>
		/// Row and column are gap indices as returned by GetRange; an index out of range, including
		/// -1, throws.
		/// </summary>
		public Cell this[int y, int x]
		{
			get
			{
				return sheet[y, x];
			}
			set
			{
				sheet[y, x] = value;
			}
		}
		#endregion

		/// <summary>
		/// Skips coordinates already present, because SortedList.Add throws on a duplicate key.
		/// </summary>
		private void AddXY (float x, float y)
		{
			if (!xx.ContainsKey(x))
				xx.Add(x, x);

			if (!yy.ContainsKey(y))
				yy.Add(y, y);
		}

		/// <summary>
		/// Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4; rounding lets edges a
		/// fraction apart share one grid line.
		/// </summary>
		private float Round (float x)
		{
			return (float)System.Math.Round(x, 0);
		}

		/// <summary>
		/// Adds the top-left and bottom-right corners, each offset by currentY; on the page after
		/// one of height 1000, a control top at 50 adds y 1050.
		/// </summary>
		public void AddRect (RectangleF rect)
		{
			// add top-left corner to matrix 
			float x1 = Round(rect.Location.X);
			float y1 = Round(rect.Location.Y + currentY);
			AddXY(x1, y1);

			// add bottom-right corner to matrix 
			x1 = Round(rect.Location.X + rect.Width);
			y1 = Round(rect.Location.Y + currentY + rect.Height);
			AddXY(x1, y1);
		}

		/// <summary>
		/// Called once per page in both export passes, so the offsets match between collecting
		/// edges and rendering.
		/// </summary>
		public void EndPage(float pageHeight)
		{
			currentY += Round(pageHeight);
		}

		readonly float scale3 = 0.24f;
		public void EndMatrix()
		{
			currentY = 0;

			for (int i = 1; i < yy.Count; i++)
			{
				float h = (float)yy.GetByIndex(i) - (float)yy.GetByIndex(i-1);
				if (h > 300)
				{
					float y = (float)yy.GetByIndex(i-1) + 300;
					AddXY(0, y);
				}
				sheet = new Cell[yy.Count, xx.Count];
			}
		}
	}
}
