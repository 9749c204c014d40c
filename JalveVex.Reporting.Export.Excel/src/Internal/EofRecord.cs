using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Класс для записи признака конца файла.
  /// </summary>
  internal class EofRecord : BiffRecord
  {
    public override int IdRecord
    {
      get { return 0x0A; }
    }


    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {

    }

    /// <summary>
    /// Возвращает размер записи.
    /// </summary>
    public override int Length
    {
      get
      {
        // Header only; this record has no payload.
        return 4 + 0;
      }
    }

  }
}
