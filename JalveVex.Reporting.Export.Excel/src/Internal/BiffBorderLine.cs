/*
 * Border line for the Excel export. It holds a line style, a width and a colour index, which are
 * set only by the constructor and exposed read-only. The parameterless constructor gives
 * LineStyle.None, a width of zero and colour index 0.
 */
using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  internal class BiffBorderLine
  {
    private JalveVex.Basics.Drawing.LineStyle style=LineStyle.None;
    private float width=0f;
    private int colorIndex=0;

    public JalveVex.Basics.Drawing.LineStyle Style
    {
      get { return style; }
    }

    public float Width
    {
      get { return width; }
    }

    public int ColorIndex
    {
      get { return colorIndex; }
    }
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="style">Тип линии.</param>
    /// <param name="colorIndex">Цвет линии.</param>
    /// <param name="width">Ширина линиии.</param>
    public BiffBorderLine(LineStyle style, int colorIndex, float width)
    {
      this.style = style;
      this.colorIndex = colorIndex;
      this.width = width;
    }


    public BiffBorderLine()
    {
    }

  }
}
