using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Класс описывает формат для ячеек по умолчанию.
  /// </summary>
  internal class ExtendetFormatDefaultCellRecord : ExtendetFormatRecord
  {

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="fontIndex">Индекс фонта.</param>
    /// <param name="formatIndex">Формат.</param>
    public ExtendetFormatDefaultCellRecord(int fontIndex, int formatIndex)
      : base(fontIndex, formatIndex)
    {

    }

    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      // The payload is the same 20 bytes long as in ExtendetFormatCellRecord, but with fixed
      // values.
      base.WriteRecord(writer);
      writer.Write((ushort)(0));
      writer.Write((ushort)(0x21));
      writer.Write((ushort)(62464));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0));
      writer.Write((ushort)(0x20C0));
    }
  }
}
