/*
 * Describes one font for the workbook. The body carries size, style flags, palette color index,
 * weight and name. Equals and GetHashCode compare fonts by name, size, style and color rather than
 * by object identity.
 */
using System.Drawing;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Запись описывающая параметры фонта.
  /// </summary>
  internal class FontRecord : BiffRecord
  {

    private Font font = null;
    private int colorIndex = 0;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="font">Шрифт.</param>
    /// <param name="colorIndex">Индекс цвета в палитре.</param>
    public FontRecord(Font font, int colorIndex)
    {
      this.font = font;
      this.colorIndex = colorIndex;
    }

    public override int IdRecord
    {
      get { return 0x31; }
    }

    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      // Size is written in twentieths of a point and truncated, so 10 pt gives 200 and 10.5 pt
      // gives 210.
      writer.Write((ushort)(font.Size * 20));
      // Style flags are italic 0x2, strikeout 0x8 and underline 0x10; underline is also written
      // again as a separate byte further on.
      ushort attr = 0;
      attr |= (ushort)(font.Italic ? 0x2 : 0);
      attr |= (ushort)(font.Strikeout ? 0x8 : 0);
      attr |= (ushort)(font.Underline ? 0x10 : 0);
      writer.Write(attr);
      writer.Write((ushort)(this.colorIndex));
      // Weight is 0x2BC (700) for bold and 0x190 (400) otherwise.
      writer.Write((ushort)(font.Bold ? 0x2BC : 0x190));
      writer.Write((ushort)(0));
      writer.Write((byte)(font.Underline?1:0));
      writer.Write((byte)(9));
      writer.Write((byte)(0xCC));
      writer.Write((byte)(0));
      WriteString(font.Name,writer);
    }

    public override int Length
    {
      get {        
        // Header 4 bytes plus 14 fixed body bytes, plus the name in the layout WriteString uses.
        return  2 + 8 + 2   
          + 2 + 1 + 1 + 1  + 1
          + BiffRecord.ByteInString(font.Name)  ;
      }
    }

    private bool FontEqvals(Font f1, Font f2)
    {
      return f1.Name == f2.Name &&
      f1.Size == f2.Size &&
      f1.Italic == f2.Italic &&
      f1.Bold == f2.Bold &&
      f1.Underline == f2.Underline &&
      f1.Strikeout == f2.Strikeout;
    }

    //! Сравнение. 
    public override bool Equals(object obj)
    {
      bool  retVal = false;
      if (obj is FontRecord)
      {
        FontRecord record = obj as FontRecord;
        retVal = record.FontEqvals(record.font, this.font) &&
        record.colorIndex == this.colorIndex;
      }
      return retVal;
    }

    /// <summary>
    /// Records that are Equal get the same value, since the color index, the truncated size and the
    /// name all feed into it.
    /// </summary>
    public override int GetHashCode()
    {
      return (colorIndex << 26) |
        (((int)font.Size) << 20) |
        (font.Name.GetHashCode());
    }

  }

}
