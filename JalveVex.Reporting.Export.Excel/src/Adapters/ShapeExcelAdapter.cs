using JalveVex.Reporting.Export.Excel.Internal;
using System.Drawing;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Excel.Adapters
{
  /// <summary>
  /// Kласс, отвечающий за рендеринг контрола Shape.
  /// </summary>
  public class ShapeExcelAdapter : ExcelAdapter
  {

    /// <summary>
    /// Генерация кода для контрола.
    /// </summary>
    /// <param name="sheet">Страница Excel.</param>
    /// <param name="row">Начальная строка.</param>
    /// <param name="col">Начальный столбик</param>
    /// <param name="height">Высота вконтроля, в строках.</param>
    /// <param name="width">Ширина контрола, в столбиках.</param>
    /// <param name="control">Сам контрол.</param>
    public override void Render(ExcelSheet sheet, int row, int col, int height, int width, ReportControl control)
    {
      // control must be a Shape; otherwise shape is null and the type check throws.
      JalveVex.Reporting.DOM.Shape shape = control as JalveVex.Reporting.DOM.Shape;
      

      // This is an exact type match, so subclasses of RectangleShape and all other shapes write
      // nothing.
      if (shape.ShapeStyle.GetType() == typeof(JalveVex.Basics.Drawing.RectangleShape))
      {
        System.Drawing.Color backColor = System.Drawing.Color.White;

        if (shape.Fill != null)
          backColor = shape.Fill.GetReplaceColor();

        JalveVex.Basics.Drawing.BorderLine lineBorder;
        // shape.Line must not be null. Its style, colour and width become the cell border.
        lineBorder = new JalveVex.Basics.Drawing.BorderLine(shape.Line.Style,shape.Line.Color, shape.Line.Width);

        CellStyle cellStyle = new CellStyle(new Font("Arial",10),
                                            ContentAlignment.MiddleCenter,
                                            new Border(lineBorder),
                                            0,
                                            backColor,
                                            System.Drawing.Color.Black,
                                            Margins.Empty);

        // The cell text is an empty string, so only the fill and the border are visible.
        sheet.WriteCell(row, col, height, width, "", cellStyle);
      }

    }

  }
}
