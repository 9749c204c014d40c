/*
 * Packs a cell style into the fixed fields of an extended format record. The constructor turns
 * alignment, margins, rotation angle, border line styles and border color indexes into bit fields.
 * WriteRecord emits those fields after the base font and format indexes, and Equals and
 * GetHashCode let equal styles be matched. All packing happens once in the constructor, so later
 * changes to the passed border or margins do not affect the record.
 */
using System;
using System.IO;
using JalveVex.Reporting.DOM;
using LineStyle = JalveVex.Basics.Drawing.LineStyle;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Класс описывающий формат для ячеек.
  /// </summary>
  internal class ExtendetFormatCellRecord : ExtendetFormatRecord
  {

    /// <summary>
    /// Converts a margin into an indent level by dividing by 30 and truncating, so 95 gives 3; the
    /// constructor then caps the result at 15.
    /// </summary>
    private ushort CalculateIndent(float indent)
    {
      return (ushort)(indent / 30);
    }

    /// <summary>
    /// Maps a line style to a 4-bit border code. A solid line is graded by width: width 1 gives 1,
    /// width 2 or 3 gives 2, and width 4 gives 5. Styles not listed give 0.
    /// </summary>
    private ushort LineStyleToBit(BiffBorderLine border)
    {
      ushort style = 0;
      switch(border.Style)
      {
        case LineStyle.Dash: 
          style = 3;
          break;
        case LineStyle.DashDot: 
          style = 9;
          break;
        case LineStyle.DashDotDot: 
          style = 11;
          break;
        case LineStyle.Dot: 
          style = 4;
          break;
        case LineStyle.None: 
          style = 0;
          break;
        case LineStyle.Solid: 
          if (border.Width <= 1) style = 1;
          else
            if (border.Width <= 3) style = 2; 
            else style = 5;
          break;
      }
      
      return style;
    }
    
    /// <summary>
    /// Each field is written at the body byte offset in its name, after the two base indexes and a
    /// zero word; color holds the background palette index and is written last.
    /// </summary>
    protected ushort offset6 = 0;
    protected ushort offset8 = 0;
    protected ushort offset10 = 0;
    protected ushort offset12 = 0;
    protected uint	offset14 = 0;
    protected ushort color = 0;
    
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="fontIndex">Индекс фонта.</param>
    /// <param name="formatIndex">Индекс формата.</param>
    /// <param name="textColorIndex">Индекс цвета текста.</param>
    /// <param name="backgroundColorIndex">Индекс цвета заливки.</param>
    /// <param name="border">Границы.</param>
    /// <param name="alligment">Выравнивание.</param>
    /// <param name="angle">Угол наклона.</param>
    /// <param name="margins">Отступы.</param>
    public ExtendetFormatCellRecord(int fontIndex, int formatIndex, int textColorIndex, int backgroundColorIndex, BiffBorder border, System.Drawing.ContentAlignment alligment, int angle, Margins margins):
      base(fontIndex, formatIndex)
    {
      this.color = (ushort)backgroundColorIndex;
      
      // Horizontal alignment goes in the low bits (left 1, center 2, right 3) and vertical
      // alignment in bits 4 and 5 (middle 0x10, bottom 0x20, top 0). Left and right alignment also
      // take their indent from the matching margin.
      offset6 = 0x08;
      switch (alligment)
      {
        case System.Drawing.ContentAlignment.MiddleCenter:
        case System.Drawing.ContentAlignment.BottomCenter:
        case System.Drawing.ContentAlignment.TopCenter:
          offset6 |= 0x02;
          break;
        case System.Drawing.ContentAlignment.MiddleLeft:
        case System.Drawing.ContentAlignment.BottomLeft:
        case System.Drawing.ContentAlignment.TopLeft:
          offset8 |= CalculateIndent(margins.Left);
          offset6 |= 0x01;
          break;
        case System.Drawing.ContentAlignment.MiddleRight:
        case System.Drawing.ContentAlignment.BottomRight:
        case System.Drawing.ContentAlignment.TopRight:
          offset8 |= CalculateIndent(margins.Right);
          offset6 |= 0x03;
          break;
      }

      switch (alligment)
      { 
        case System.Drawing.ContentAlignment.MiddleCenter:
        case System.Drawing.ContentAlignment.MiddleLeft:
        case System.Drawing.ContentAlignment.MiddleRight:
          offset6 |= 0x10;
          break;
        case System.Drawing.ContentAlignment.BottomCenter:
        case System.Drawing.ContentAlignment.BottomLeft:
        case System.Drawing.ContentAlignment.BottomRight:
          offset6 |= 0x20;
          break;
      }

      ushort rotation = 0;
      // The angle is snapped to the nearest multiple of 90, so 80 becomes 90 and gives 0xB4, and
      // 290 becomes 270 and gives 90. Every other result, including 0, 180 and negative angles,
      // leaves rotation at 0. The value is then shifted into the high byte.
      angle = angle % 360;
      angle = (int)Math.Round(angle / 90d, 0) * 90;
      if (angle == 90)
      {
        rotation = 0xB4;
      }
      else if (angle == 270)
      {
          rotation = 90;
      }
      rotation <<= 8;
      offset6 |= rotation;

      // The indent keeps only four bits, so values above 15 are capped before 0x10 is added.
      if (offset8 > 15) offset8 = 15;
      offset8 |= 0x10;


      // Four 4-bit style codes are packed from left (lowest nibble) to bottom (highest nibble);
      // the largest code, 11, fits.
      offset10 = 0;
      offset10 |= (ushort)(LineStyleToBit(border.BottomLine) << 12);
      offset10 |= (ushort)(LineStyleToBit(border.TopLine) << 8);
      offset10 |= (ushort)(LineStyleToBit(border.RightLine) << 4);
      offset10 |= LineStyleToBit(border.LeftLine);


      // Border color indexes are masked to 7 bits, with right and left sharing offset12 and bottom
      // and top sharing offset14.
      offset12 = 0;
      offset12 |= (ushort)((border.RightLine.ColorIndex & 0x7F) << 7);
      offset12 |= (ushort)((border.LeftLine.ColorIndex & 0x7F));

      offset14 = 0;
      offset14 |= (ushort)((border.BottomLine.ColorIndex & 0x7F) << 7);
      offset14 |= (ushort)((border.TopLine.ColorIndex & 0x7F));

    }

    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      base.WriteRecord(writer);
      writer.Write((ushort)(0));
      writer.Write(offset6);
      writer.Write(offset8);
      writer.Write(offset10);
      writer.Write(offset12);
      // The constant is OR'd in only at write time, so Equals and GetHashCode see offset14 without
      // it.
      writer.Write(offset14 | 0x4000000);
      writer.Write(color);
    }

    /// <summary>
    /// Equality covers the base font and format indexes, every packed field and the background
    /// color.
    /// </summary>
    public override bool Equals(object obj)
    {
      bool retVal = false;
      if (obj is ExtendetFormatCellRecord)
      {
        ExtendetFormatCellRecord format = obj as ExtendetFormatCellRecord ;
        retVal = base.Equals(obj) &&
          format.offset6 == this.offset6 &&
          format.offset8 == this.offset8 &&
          format.offset10 == this.offset10 &&
          format.offset12 == this.offset12 &&
          format.offset14 == this.offset14 &&
          format.color == this.color;
      }
      return retVal;
    }

    /// <summary>
    /// Combines the font index, offset6, offset12 and color, so records that are Equal always
    /// produce the same value.
    /// </summary>
    public override int GetHashCode()
    {
      return (fontIndex << 22) |
        (offset6 << 10) |
        (offset12 << 12) |
        (color);
    }

  }
}
