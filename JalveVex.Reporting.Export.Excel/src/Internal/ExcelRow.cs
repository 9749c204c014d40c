/*
 * Holds the cells of one worksheet row, keyed and sorted by one-based column, and turns them into
 * BIFF records for ExcelSheet: a row record, then label and blank-cell records. Writing to a
 * column that already has a cell replaces that cell. Row and column numbers are one-based here and
 * become zero-based in the records.
 */
using System.Collections;


namespace JalveVex.Reporting.Export.Excel.Internal
{
	internal class ExcelRow
	{
        public int Number
        {
            get
            {
                return number;
            }
        }

        public int Height
        {
            get
            {
               return height;
            }
            set 
            {
                height = value;
            }
        }

        private int number = 0;
        private int height = 10;
        private SortedList cellsData = new SortedList();

        public ExcelRow(int number)
        {
            this.number = number;
        }

        /// <summary>
        /// Removing first means a second write to the same column replaces the first instead of
        /// failing on a duplicate key. The Add sits in finally, so it still runs if Remove throws.
        /// </summary>
        private void AddCellData(int colNumber, CellInRowData cellData) 
        {
            try
            {
                cellsData.Remove(colNumber);
            }
            finally
            {
                cellsData.Add(colNumber, cellData);
            }
        }

        public void AddCell(int colNumber, int xfIndex, int textIndex)
        {
            AddCellData(colNumber, new CellInRowData(colNumber, xfIndex, textIndex));
        }

        public void AddBlankCell(int colNumber, int xfIndex)
        {
            AddCellData(colNumber, new CellInRowData(colNumber, xfIndex, -1));
        }

        /// <summary>
        /// Covers columns firstColNumber to firstColNumber + countCol - 1; a count of zero or less
        /// adds nothing.
        /// </summary>
        public void AddBlankCells(int firstColNumber, int countCol, int xfIndex)
        {
            for (int i = firstColNumber; i < firstColNumber + countCol; i++)
            {
                AddCellData(i, new CellInRowData(i, xfIndex, -1));
            }
        }

        public void AddRowRecordToArray(ArrayList list)
        {
            int firstCol = 0;
            int lastCol = 0;

            if (cellsData.Count != 0)
            {
                // Cells in columns 2 to 5 give firstCol 1 and lastCol 5.
                firstCol = ((CellInRowData)cellsData.GetByIndex(0)).ColNumber - 1;
                lastCol = ((CellInRowData)cellsData.GetByIndex(cellsData.Count - 1)).ColNumber;                    
            }

            // The record takes the zero-based first column and the one after the last, as Excel
            // counts them. An empty row gives 0 and 0.
            list.Add(new RowRecord(number - 1, firstCol, lastCol, height));			

		}

        /// <summary>
        /// Writes out one pending run of blank cells: two or more cells become one multi-blank
        /// record, a single cell becomes a blank-cell record, and an empty run writes nothing.
        /// firstCol is one-based.
        /// </summary>
        private void AddBlankRecordToArray(int firstCol, ArrayList xfIndexes, ArrayList list)
        {
            if (xfIndexes.Count != 0)
            {
                if (xfIndexes.Count > 1)
                {
                    list.Add(new MulBlankRecord(Number - 1, firstCol - 1, xfIndexes));
                }
                else
                {
                    list.Add(new BlankCellRecord(Number - 1, firstCol - 1, (int)xfIndexes[0]));
                }
            }
        }

        /// <summary>
        /// Walks the cells in column order. Each text cell is written as a label, and adjacent
        /// blank cells are gathered into runs; a text cell or a gap in the columns ends the current
        /// run. For example, blanks in columns 1, 2 and 5 with text in column 3 give one
        /// multi-blank record for columns 1 and 2, a label for column 3, and a single blank record
        /// for column 5.
        /// </summary>
        public void AddCellsRecordToArray(ArrayList list)
        {
            if (cellsData.Count > 0)
            {
                int firstBlankCol = 0;
                int prevCol = - 1;
                ArrayList xfs = new ArrayList();
                
                foreach (CellInRowData cellData in cellsData.Values)
                {
                    if ((cellData.TextIndex >= 0) || ((cellData.ColNumber - 1) != prevCol))
                    {
                        AddBlankRecordToArray(firstBlankCol, xfs, list);
                        xfs = new ArrayList();
                    }

                    if (cellData.TextIndex >= 0)
                    {
                        list.Add(new LabelCellRecord(Number - 1, cellData.ColNumber - 1, cellData.TextIndex, cellData.XFIndex));
                    }
                    else 
                    {
                        if (xfs.Count == 0)
                        { 
                            firstBlankCol = cellData.ColNumber;
                        }
                        xfs.Add(cellData.XFIndex);
                    }                    
                    
                    prevCol = cellData.ColNumber;
                }
                AddBlankRecordToArray(firstBlankCol, xfs, list);
            }
        }
    }
}
