/*
 * Collects one worksheet's content (cells, row heights, column widths, merged ranges, hyperlinks
 * and tooltips) using one-based row and column numbers. As cells are written, it asks its
 * ExcelDocument for format and string indexes. Cell writes, row heights and column widths beyond
 * column 256 or row 65535 are ignored without error. When the document saves, it sets bof and
 * boundSheetRecord and calls AddRecordsToArray, which appends the stored records between that BOF
 * and an EOF.
 */
using System;
using System.Collections;
using System.Drawing;
using JalveVex.Basics;


namespace JalveVex.Reporting.Export.Excel.Internal
{
	[ExcludeDocumentationAttribute()]
	public class ExcelSheet
	{
		internal BofRecord bof = null;
		internal BoundSheetRecord boundSheetRecord = null;
        private string name = "";
        public string Name
        {
            get
            {
                return name;
            }
        }
        private ExcelDocument document = null;
        private ArrayList cols = new ArrayList();
        private ArrayList rows = new ArrayList();
        /// <summary>
        /// Rows are kept in the order they are first touched, and that is the order their records
        /// are written in; hashRows finds an existing row by its number.
        /// </summary>
        private Hashtable hashRows = new Hashtable();
        private ArrayList merges = new ArrayList();

        private ArrayList hyperlinks = new ArrayList();
        private ArrayList tooltips = new ArrayList();

        internal ExcelSheet(ExcelDocument document, string name)

        {
            this.name = CorrectName(name);
            this.document = document;
            // Starts with one empty record; AddRecordsToArray writes merges only when this first
            // record holds a range.
            merges.Add(new MergeCellRecord());
        }

        private ExcelRow GetRow(int number)
        {
            ExcelRow row;
            object tmp = hashRows[number];

            if (tmp == null)
            {
                row = new ExcelRow(number);
                rows.Add(row);
                hashRows.Add(number, row);
            }
            else
            {
                row = (ExcelRow)tmp;
            }

            return row;
        }


        /// <summary>
        /// Null text, or text that is empty after carriage returns are removed, becomes a blank
        /// cell that still carries the format, so borders and fills still show. Any other text goes
        /// to the shared string table.
        /// </summary>
        private void AddCellRecord(int rowNumber, int colNumber, string text, int formatIndex)
        {
            if ((colNumber <= 256) && (rowNumber <= 65535))
            {
                if (text == null)
                {
                    GetRow(rowNumber).AddBlankCell(colNumber, formatIndex);

                }
                else
                {
                    text = text.Replace("\r", "");
                    if (text.Length != 0)
                    {
                        GetRow(rowNumber).AddCell(colNumber, formatIndex, document.GetStringIndex(text));
                    }
                    else
                    {
                        GetRow(rowNumber).AddBlankCell(colNumber, formatIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the column widths first, then each row record followed directly by that row's
        /// cell records, then merges, the window record, hyperlinks and tooltips.
        /// </summary>
        internal void AddRecordsToArray(ArrayList list)
        {
            list.AddRange(cols);

            foreach (ExcelRow row in rows)
            {
                row.AddRowRecordToArray(list);
                row.AddCellsRecordToArray(list);
            }

            if (!((MergeCellRecord)merges[0]).IsEmpty)
            {
                list.AddRange(merges);
            }

            list.Add(new WindowSheetRecord());
            list.AddRange(hyperlinks);
            list.AddRange(tooltips);
        }

        /// <summary>
        /// Single-cell ranges are skipped. The rectangle holds the zero-based first column and row,
        /// with width and height one less than the span, so its right and bottom edges are the last
        /// zero-based column and row. For example, row 4, col 2, height 2 and width 3 give (1, 3,
        /// 2, 1). If the last record refuses the range, a new record is started for it.
        /// </summary>
        private void Merge(int row, int col, int height, int width)
        {
            if (((width) > 1) || ((height) > 1))
            {
                if (!(merges[merges.Count - 1] as MergeCellRecord).AddRange(new Rectangle(col - 1, row - 1, width-1, height-1)))
                {
                    merges.Add(new MergeCellRecord());
                    (merges[merges.Count - 1] as MergeCellRecord).AddRange(new Rectangle(col - 1, row - 1, width-1, height-1));
                }
            }
        }     

        public void WriteCell(int row, int col, string text, CellStyle style)
        {
            AddCellRecord(row, col, text, document.GetFormatIndex(style));
        }

        /// <summary>
        /// Writes the text into the top-left cell and blank cells with the same format over the
        /// rest of the area, then merges the area. For example, row 3, col 2, height 2 and width 3
        /// fill row 3 columns 3 and 4, and row 4 columns 2 to 4. Nothing is written if the
        /// bottom-right cell falls outside the sheet.
        /// </summary>
        public void WriteCell(int rowNumber, int colNumber, int height, int width, string text, CellStyle style)
        {
            if (((colNumber + width - 1) <= 256) && ((rowNumber + height - 1) <= 65535))
            {
                int formatindex = document.GetFormatIndex(style);
                AddCellRecord(rowNumber, colNumber, text, formatindex);

                GetRow(rowNumber).AddBlankCells(colNumber + 1, width - 1, formatindex);

                for (int i = 1; i < height; i++)
                {
                    GetRow(rowNumber + i).AddBlankCells(colNumber, width, formatindex);
                }

                Merge(rowNumber, colNumber, height, width);
            }
        }

        public void SetRowHeight(int number, int height)
        {
            if (number <= 65535)
            {
                GetRow(number).Height = height;
            }
        }

        public void SetColWidth(int number, int width)
        {
            if (number <= 256)
            {
                cols.Add(new ColInfoRecord(width, number - 1, number - 1));

            }
        }

        /// <summary>
        /// Writes blank cells with format 0 over the whole area, top-left included, replacing any
        /// cell already written there. Cells written into the area later replace these blanks.
        /// </summary>
        public void SetMerge(int row, int col, int height, int width)
        {
            if ((width > 1) || (height > 1))
            {
                for (int i = 0; i < height; i++)
                {
                    GetRow(row + i).AddBlankCells(col, width, 0);
                }
                Merge(row, col, height, width);
            }
        }

        /// <summary>
        /// The arguments come in the order row, col, width, height, unlike WriteCell and SetMerge,
        /// which take height before width.
        /// </summary>
        public void WriteHyperlink(int row, int col, int width, int height, string url)
        {
            hyperlinks.Add(new HlinkRecord(row, col, width, height, url));
        }

        public void WriteTooltip(int row, int col, int width, int height, string tooltip)
        {
            tooltips.Add(new QuicktipRecord(row, col, width, height, tooltip));
        }

        /// <summary>
        /// Trim removes the listed characters only at the ends of the name, so "[Report]" becomes
        /// "Report" while "a/b" is kept. A name that ends up empty becomes "Sheet".
        /// </summary>
        private string CorrectName(string name)
        {
            name = name.Trim(new char[] {':', '\\', '/', '?', '*', '[', ']', '\n', '\r'});
            if (name.Length == 0)
            {
                return "Sheet";
            }
            else
            {
                return name;
            }
        }
	}
}
