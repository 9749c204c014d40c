/*
 * Writes a workbook window record made only of constant words; nothing can be configured, so every
 * instance is identical.
 */
using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Запись для окна n-ной книги.
  /// </summary>
  internal class WindowBookRecord : BiffRecord
  {
    public override int IdRecord
    {
      get { return 0x3D; }
    }


    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      writer.Write((ushort)(120));
      writer.Write((ushort)(120));
      writer.Write((ushort)(12315));
      writer.Write((ushort)(8700));
      writer.Write((ushort)(56));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));
      writer.Write((ushort)(1));
      writer.Write((ushort)(0x258));
    }

    /// <summary>
    /// Возвращает размер записи.
    /// </summary>
    public override int Length
    {
      // Header 4 bytes plus nine 2-byte words.
      get { return 22; }
    }

  }
}
