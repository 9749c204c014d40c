/*
 * One cell of a row: column number, XF index and text index, all fixed when it is made.
 */
namespace JalveVex.Reporting.Export.Excel.Internal
{
    internal struct CellInRowData
    {
        public readonly int ColNumber;
        public readonly int XFIndex;
        public readonly int TextIndex;

        public CellInRowData(int colNumber, int xfIndex, int textIndex)
        {
            ColNumber = colNumber;
            XFIndex = xfIndex;
            TextIndex = textIndex;
        }
    }
}
