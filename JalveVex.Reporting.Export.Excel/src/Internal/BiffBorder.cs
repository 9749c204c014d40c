using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// One side of a cell border, not changed after construction. Style and Width choose the border
  /// style, and ColorIndex is a palette index.
  /// </summary>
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


    /// <summary>
    /// The default line has LineStyle.None, width 0 and colour index 0, which gives border style 0.
    /// </summary>
    public BiffBorderLine()
    {
    }

  }

  /// <summary>
  /// Класс, описывает границы в стиле.
  /// </summary>
  internal class BiffBorder
  {

    /// <summary>
    /// Each side starts with its own empty line, so a parameterless BiffBorder has no visible
    /// borders.
    /// </summary>
    private BiffBorderLine leftLine = new BiffBorderLine();
    private BiffBorderLine topLine = new BiffBorderLine();
    private BiffBorderLine rightLine = new BiffBorderLine();
    private BiffBorderLine bottomLine = new BiffBorderLine();

    /// <summary>
    /// Возвращает линию слева.
    /// </summary>
    public BiffBorderLine LeftLine
    {
      get { return leftLine; }
    }


    /// <summary>
    /// Возвращает линию сверху. 
    /// </summary>
    public BiffBorderLine TopLine
    {
      get { return topLine; }
    }

    /// <summary>
    /// Возвращает линию справа.
    /// </summary>
    public BiffBorderLine RightLine
    {
      get { return rightLine;}      
    }


    /// <summary>
    /// Возвращает линию снизу.
    /// </summary>
    public BiffBorderLine BottomLine
    {
      get { return bottomLine; }
    }


    /// <summary>
    /// Конструктор.
    /// </summary>
    public BiffBorder()
    {

    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="leftLine">Линия слева.</param>
    /// <param name="topLine">Линия сверху.</param>
    /// <param name="rightLine">Линия справа.</param>
    /// <param name="bottomLine">Линия снизу.</param>
    public BiffBorder(BiffBorderLine leftLine, BiffBorderLine topLine, BiffBorderLine rightLine, BiffBorderLine bottomLine)
    {
      // The lines are stored as given. A null line makes later border access in
      // ExtendetFormatCellRecord throw.
      this.leftLine = leftLine;
      this.topLine = topLine;
      this.rightLine = rightLine;
      this.bottomLine = bottomLine;
    }

  }
}
