/*
 * Writes a sheet window record made only of constant words, so every instance produces identical
 * bytes.
 */
using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Запись окна n-ной страницы.
  /// </summary>
  internal class WindowSheetRecord : BiffRecord
  {
    public override int IdRecord
    {
      get { return 0x23E; }
    }


    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      writer.Write((ushort)(1716));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));
      writer.Write((ushort)(64));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));
    }

    /// <summary>
    /// Возвращает размер записи.
    /// </summary>
    public override int Length
    {
      // Header 4 bytes plus nine 2-byte words; the size written into the header comes from the
      // bytes actually emitted.
      get { return 22; }
    }

  }
}
