/*
 * Extended-format record for a style. It writes the base record fields, then a fixed tail of eight
 * 16-bit values, the first two of which differ from the default-cell record's tail.
 */
using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Класс для описания стиля.
  /// </summary>
  internal class ExtendetFormatStyleRecord : ExtendetFormatRecord
  {

    public ExtendetFormatStyleRecord(int fontIndex, int formatIndex)
      : base(fontIndex, formatIndex)
    {

    }


    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      base.WriteRecord(writer);
      writer.Write((ushort)(0xFFF5));
      writer.Write((ushort)(0));
      writer.Write((ushort)(62464));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0x20C0));
    }

  }
}
