using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Класс для записи, описывающей столбец.
  /// </summary>
  internal class ColInfoRecord : BiffRecord
  {

    /// <summary>
    /// Ширина символа "0" в пунктах для дефолтового фонта.
    /// </summary>
    private double WidthZeroCharacter
    {
      get { return 5.92; }
    }


    /// <summary>
    /// Конструктор. Описывает один столбец.
    /// </summary>
    /// <param name="width">Ширина.</param>
    /// <param name="firstCol">Первый столбец.</param>
    /// <param name="lastCol">Последний.</param>
    public ColInfoRecord(int width, int firstCol, int lastCol)
    {
      this.firstCol = firstCol;
      this.lastCol = lastCol;
      this.width = width;
    }

    /// <summary>
    /// Конструктор. Описывает один столбец.
    /// </summary>
    /// <param name="width">Ширина.</param>
    /// <param name="firstCol">Первый столбец.</param>
    public ColInfoRecord(int width, int firstCol) : this(width,firstCol,firstCol)
    {
    }



    public override int IdRecord
    {
      get { return 0x7D; }
    }

    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      writer.Write((ushort)(firstCol));
      writer.Write((ushort)(lastCol));
      // Width is in units of 1/256 of the zero-character width: 60 becomes 60 * 256 / 5.92, which
      // truncates to 2594.
      writer.Write((ushort)(width * 256.0 / WidthZeroCharacter));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));      
    }

    public override int Length
    {
      get
      {
        // A 4-byte header plus six 16-bit fields.
        return 12 + 4;
      }
    }

    private int firstCol = 0;
    private int lastCol = 0;
    private int width = 0;
  }
}
