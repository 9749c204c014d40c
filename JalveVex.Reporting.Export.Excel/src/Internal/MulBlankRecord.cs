using System.Collections;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Класс описывающий запись MultBlank.
  /// </summary>
  internal class MulBlankRecord : BiffRecord
  {

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="row">Строка.</param>
    /// <param name="firstCol">Первыый столбец.</param>
    /// <param name="xfIndexes">Индексы формата.</param>
    public MulBlankRecord(int row, int firstCol, ArrayList xfIndexes)
    {
      this.xfIndexes = xfIndexes;
      this.row = row;
      this.firstCol = firstCol;
    }

    public override int IdRecord
    {
      get { return 0xBE; }
    }

    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      writer.Write((ushort)(row));
      writer.Write((ushort)(firstCol));
      for (int i = 0; i < CountCells; i++)
        writer.Write((ushort)((int)(xfIndexes[i])));
      // The trailing value is the last column, so three cells from column 5 write 7.
      writer.Write((ushort)(firstCol + CountCells - 1));
    }

    public override int Length
    {
      get {
        // A 4-byte header, 4 bytes of row and column, 2 bytes per cell, and 2 trailing bytes.
        return 8 + 2 * CountCells + 2;
      }
    }

    /// <summary>
    /// Возвращает количество записываемых ячеек.
    /// </summary>
    public int CountCells
    {
      get
      {
        // At most 256 cells are written; further entries are ignored.
        if (xfIndexes.Count >= 256)
          return 256;
        return xfIndexes.Count;
      }
    }


    /// <summary>
    /// Строка.
    /// </summary>
    private int row = 0;

    /// <summary>
    /// Первый столбец.
    /// </summary>
    private int firstCol = 0;

    private ArrayList xfIndexes = null;

    /// <summary>
    /// Возвращает строку.
    /// </summary>
    public int Row
    {
      get { return this.row; }
    }
  }
}
