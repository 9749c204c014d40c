using JalveVex.Reporting.Export.Excel.Internal;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Excel.Adapters
{
  /// <summary>
  /// Адаптер для контрола AdvancedText.
  /// </summary>
  public class AdvancedTextExcelAdapter : TextControlExcelAdapter
  {

    /// <summary>
    /// Возвращает текст заключенныйы в контроле.
    /// </summary>
    /// <param name="control">Контрол.</param>
    /// <returns>Текст.</returns>
    protected override string GetText(TextControl control)
    {
      // The control must be an AdvancedText; any other TextControl throws InvalidCastException
      // here.
      return ((AdvancedText)control).GetFormattedText().ToString();
    }      

  }
}
