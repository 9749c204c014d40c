using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Базовый класс для всех записей, описывающих ячейки.
  /// </summary>
  internal abstract class CellRecord : BiffRecord
  {

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="row">Строка.</param>
    /// <param name="col">Столбец.</param>
    /// <param name="formatIndex">Индекс формата. 0 - дефолт.</param>
    public CellRecord(int row, int col, int formatIndex)
    {
      rowIndex = row;
      colIndex = col;
      this.formatIndex = formatIndex;
    }

    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      // Row, column and format index are each truncated to 16 bits.
      writer.Write((short)rowIndex);
      writer.Write((short)colIndex);
      writer.Write((short)formatIndex);
    }

    /// <summary>
    /// Длина записи. 
    /// </summary>
    public override int Length
    {
      get
      {
        // A 4-byte header plus three 2-byte fields.
        return 10;
      }
    }

    /// <summary>
    /// Индекс столбца.
    /// </summary>
    private int colIndex = 0;
    /// <summary>
    /// Индекс строки.
    /// </summary>
    private int rowIndex = 0;

    /// <summary>
    /// Индекс формата.
    /// </summary>
    private int formatIndex = 0;

  }
}
