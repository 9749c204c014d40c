/*
 * Writes one fixed format record of three constant words; it holds no state, so every instance
 * produces the same bytes.
 */
using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  internal class FormatRecord : BiffRecord
  {
    public override int IdRecord
    {
      get { return 0x41E; }
    }

    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      writer.Write((ushort)(0x31)); 
      writer.Write((ushort)(0x02)); // длина
      writer.Write((ushort)(0x40)); // формат сокращенный
    }

    /// <summary>
    /// Возвращает размер записи.+4 bif record
    /// </summary>
    public override int Length
    {
      get
      {
        // Header 4 bytes plus the three 2-byte words.
        return 4 + 6;
      }
    }

  }
}
