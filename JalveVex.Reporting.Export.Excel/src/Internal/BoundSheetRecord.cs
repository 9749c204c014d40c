using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Запись опереющая рабочую страницу.
  /// </summary>
  internal class BoundSheetRecord : BiffRecord
  {


    private int position = 0;
    private string name = "";

    /// <summary>
    /// Коструктор.
    /// </summary>
    /// <param name="name">Имя страницы</param>
    public BoundSheetRecord(string name)
    {
      this.name = name;
      // This must be set to the sheet's stream offset before the record is written; it stays 0
      // until then.
      this.position = 0;
    }

    /// <summary>
    /// Возвращает и задает индекс начала записи страницы.
    /// </summary>
    public int Position
    {
      get { return position; }
      set { position = value; }
    }

    public override int IdRecord
    {
      get { return 0x85; }
    }

    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      writer.Write(this.Position);
      writer.Write((ushort)(0));
      WriteString(this.name, writer);
    }

    /// <summary>
    /// Возвращает размер записи.
    /// </summary>
    public override int Length
    {
      get
      {
        // A 4-byte header, a 4-byte position and 2 option bytes. For "Sheet1" this gives 4 + 6 +
        // 14 = 24.
        return 4 + 6 + BiffRecord.ByteInString(name);
      }
    }

  }
}
