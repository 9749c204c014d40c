/*
 * Builds the custom color palette. IndexOfColor hands out indexes as colors are first seen, and
 * WriteRecord emits the collected colors in that same order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Таблица палитры. 
  /// </summary>
  internal class PaletteRecord : BiffRecord
  {

    private ArrayList colors = new ArrayList();

    /// <summary>
    /// Конструктор.
    /// </summary>
    public PaletteRecord()
    {

    }

    private Hashtable hashColors = new Hashtable();

    /// <summary>
    /// Возвращает индекс цвета.
    /// </summary>
    /// <param name="color">Цвет.</param>
    /// <returns>Индекс цвета в палитре.</returns>
    public int IndexOfColor(Color color)
    {
      int index = 0;
      object obj = hashColors[color];
      if (obj == null)
      {
        // Each new color is appended once, up to 56 entries; once the list is full, unseen colors
        // get the fixed index 10 and are not stored.
        if (colors.Count < 56)
        {
          index = colors.Add(color);
          hashColors.Add(color, index);
        }
        else
        {
          index = 10;
        }
      }
      else
      {
        index = (int)obj;
      }
      // Indexes start at 8, so the first color added gets 8 and list position i is written as
      // index i + 8.
      return index + 8;
    }

    public override int IdRecord
    {
      get { return 0x92; }
    }

    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      writer.Write((ushort)(colors.Count));
      for (int i = 0; i < colors.Count; i++)
      {
        Color c = (Color)colors[i];
        // Each entry takes four bytes: red, green, blue, then alpha.
        writer.Write(c.R);writer.Write(c.G);
        writer.Write(c.B);writer.Write(c.A);
      }
    }

    public override int Length
    {
      get {            
        // длина записи + длина данных
        return 6 + colors.Count * 4;
      }
    }


  }
}
