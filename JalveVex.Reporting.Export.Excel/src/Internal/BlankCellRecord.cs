/*
 * Cell record type with a fixed id of 0x201 that holds only its row, column and format index.
 */
namespace JalveVex.Reporting.Export.Excel.Internal {
	internal class BlankCellRecord : CellRecord {
		public override int IdRecord {
			get {
				return 0x201;
			}//get
		}//IdRecord
		public BlankCellRecord(int row, int col, int formatIndex)
			: base(row, col, formatIndex) {
		}//c-tor
	}//BlankCellRecord
}//ns
