using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Базовый класс для всех записей Excel.
  /// </summary>
  internal abstract class BiffRecord
  {
    /// <summary>
    /// Возращает идетификатор записи.
    /// </summary>
    public abstract int IdRecord { get; }

    /// <summary>
    /// Возвращает длину записи, с учетом длины заголовка.
    /// </summary>
    public abstract int Length { get; }

    /// <summary>
    /// Сохраняет запись в bif-поток.
    /// </summary>
    /// <param name="writer">bif-поток.</param>
    protected abstract void WriteRecord(BinaryWriter writer);

    /// <summary>
    /// Сохраняет запись в bif-поток.
    /// </summary>
    /// <param name="bw">bif-поток.</param>
    public void Write(BinaryWriter bw)
    {
      // The header is a 2-byte id followed by a 2-byte length, which is patched after the payload
      // is written.
      bw.Write((ushort)this.IdRecord);
      long pos = bw.BaseStream.Position;
      // This is a placeholder, so the underlying stream must be seekable.
      bw.Write((ushort)(0));
      long startpos = bw.BaseStream.Position;
      WriteRecord(bw);
      long endpos = bw.BaseStream.Position;
      bw.BaseStream.Position = pos;
      // The payload length excludes the 4-byte header and must fit in 16 bits. The Length property
      // includes the header, so a 16-byte payload gives Length 20.
      bw.Write((ushort)(endpos - startpos));
      bw.BaseStream.Position = endpos;
    }

    /// <summary>
    /// Ссохраняет строку в bif-потоке.
    /// </summary>
    /// <param name="str">Строка.</param>
    /// <param name="writer">bif-поток.</param>
    protected static void WriteString(string str, BinaryWriter writer)
    {
      // The count is stored in one byte, so strings must stay within 255 characters. Flag 1 marks
      // uncompressed UTF-16.
      writer.Write((byte)str.Length);
      writer.Write((byte)1);
      foreach (char c in str.ToCharArray())
      {
        writer.Write((ushort)c);
      }

    }

    /// <summary>
    /// Возвращает размер строки.
    /// </summary>
    /// <param name="str">Строка.</param>
    /// <returns>Размер в байтах.</returns>
    protected static int ByteInString(string str)
    {
      // This matches WriteString: "Sheet1" takes 2 + 12 = 14 bytes.
      return 2 + 2 * str.Length;
    }

    protected static void WriteExtendedString(string str, BinaryWriter writer)
    {
      writer.Write((ushort)str.Length);
      writer.Write((byte)1);
      foreach (char c in str.ToCharArray())
      {
        writer.Write((short)c);
      }
    }

    protected static int ByteInExtendedString(string str)
    {
      // A 2-byte count plus a flag byte: "abc" takes 3 + 6 = 9 bytes.
      return 3 + 2 * str.Length;
    }
  }
}
