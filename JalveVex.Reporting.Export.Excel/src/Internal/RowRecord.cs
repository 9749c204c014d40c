/*
 * Describes one sheet row: its index, first and last column and height, followed by fixed words.
 */
using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Запись описывающая строку.
  /// </summary>
  internal class RowRecord : BiffRecord
  {
    private int number = 0;
    private int height = 0;
    private int firstCol = 0;
    private int lastCol = 0;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="number">Номер.</param>
    /// <param name="firstCol">Первый столбец.</param>
    /// <param name="lastCol">Последный столбец.</param>
    /// <param name="height">Высота.</param>
    public RowRecord(int number, int firstCol, int lastCol, int height)
    {
      this.number = number;
      this.firstCol = firstCol;
      this.lastCol = lastCol;
      this.height = height;
    }

    public override int IdRecord
    {
      get { return 0x208; }
    }

    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      writer.Write((ushort)(number));
      writer.Write((ushort)(firstCol));
      writer.Write((ushort)(lastCol));
      // Height is scaled by 15.5 and truncated, so 20 gives 310; the ushort cast keeps only the
      // low 16 bits of large results.
      writer.Write((ushort)(height * 15.5));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0x140));
      writer.Write((ushort)(0));
    }

    public override int Length
    {
      get
      {
        // Header 4 bytes plus eight 2-byte words.
        return 4 + 16;
      }
    }
  }
}
