using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Описывает запись LabelSst.
  /// </summary>
  internal class LabelCellRecord : CellRecord
  {
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="row">Строка.</param>
    /// <param name="col">Столбец.</param>
    /// <param name="stringIndex">Индекс строки в таблице строк.</param>
    /// <param name="formatIndex">Индекс формата.</param>
    public LabelCellRecord(int row, int col, int stringIndex, int formatIndex)
      : base(row, col, formatIndex)
    {
      this.stringIndex = stringIndex;
    }

    public override int IdRecord
    {
      get { return 0xFD; }
    }

    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      base.WriteRecord(writer);
      // An Int32 index into the shared string table, which takes 4 bytes; hence base.Length + 4 =
      // 14.
      writer.Write(stringIndex);
    }

    public override int Length
    {
      get { return base.Length + 4; }
    }

    private int stringIndex = 0;
  }
}
