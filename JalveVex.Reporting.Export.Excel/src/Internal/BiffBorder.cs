using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.Export.Excel.Internal
{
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
