using JalveVex.Reporting.Export.Excel.Internal;
using JalveVex.Basics.Drawing;
using System.Drawing;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Excel.Adapters
{
  /// <summary>
  /// Адаптер для рендеринга обычных текстовых контролов.
  /// </summary>
  public abstract class TextControlExcelAdapter : ExcelAdapter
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
    public override void Render(ExcelSheet sheet, int row, int col, int height, int width, JalveVex.Reporting.DOM.ReportControl control)
    {
      // control must be a TextControl; otherwise textControl is null and the first member access
      // below throws.
      TextControl textControl = control as TextControl;
      // These defaults apply when the control has no text fill or no background fill.
      System.Drawing.Color backColor = System.Drawing.Color.White;
      System.Drawing.Color foreColor = System.Drawing.Color.Black;
      if (textControl.TextFill != null)
        foreColor = textControl.TextFill.GetReplaceColor();
      if (textControl.Fill != null)
        backColor = textControl.Fill.GetReplaceColor();
      // A missing border is replaced by a new Border, so CellStyle never receives null.
      Border border = null;
      if (textControl.Border != null)
      {
        border = textControl.Border;
      }
      else
      {
        border = new Border();
      }

      CellStyle cellStyle = new CellStyle(textControl.Font,
                                          textControl.TextAlign,
                                          border,
                                          textControl.Angle,
                                          backColor,
                                          foreColor,
                                          textControl.Margins);

      // The cell text comes from the subclass through GetText.
      sheet.WriteCell(row, col, height, width, GetText(textControl), cellStyle);


      // Hyperlink and tooltip are written only for non-empty strings. Here width comes before
      // height, unlike in WriteCell.
      if (control.Hyperlink != null && control.Hyperlink != string.Empty)
        sheet.WriteHyperlink(row, col, width, height, control.Hyperlink);

      if (control.ToolTip != null && control.ToolTip != string.Empty)
        sheet.WriteTooltip(row, col, width, height, control.ToolTip);

    }

    /// <summary>
    /// Возвращает текст заключенный в контроле.
    /// </summary>
    /// <param name="control">Контрол.</param>
    /// <returns>Формат текста.</returns>
    protected abstract string GetText(JalveVex.Reporting.DOM.TextControl control);
  }
}
