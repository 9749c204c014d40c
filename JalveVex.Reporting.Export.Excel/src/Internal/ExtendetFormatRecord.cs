/*
 * Base class for style records: it holds the font and format indexes, writes them as the first two
 * words of the body, and compares records by those two indexes.
 */
using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Базовый класс для стилевых записей.
  /// </summary>
  internal abstract class ExtendetFormatRecord : BiffRecord
  {

    protected int fontIndex = 32;
    protected int formatIndex = 0;

    protected ExtendetFormatRecord(int fontIndex, int formatIndex)
    {
      this.fontIndex = fontIndex;
      this.formatIndex = formatIndex;
    }

    public override int IdRecord
    {
      get { return 0xE0; }
    }

    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      writer.Write((ushort)fontIndex);
      writer.Write((ushort)formatIndex);
    }

    public override int Length
    {
      get
      {
        // Header 4 bytes plus the 20-byte body that ExtendetFormatCellRecord writes.
        return 24;
      }
    }

    /// <summary>
    /// Two records are equal when both indexes match; derived classes add their own fields to this
    /// test.
    /// </summary>
    public override bool Equals(object obj)
    {
      bool retVal = false;
      if (obj is ExtendetFormatRecord)
      {
        ExtendetFormatRecord format = obj as ExtendetFormatRecord;
        retVal =
          format.fontIndex == this.fontIndex &&
          format.formatIndex == this.formatIndex;
      }
      return retVal;
    }

    /// <summary>
    /// Every record returns 0, so hashed collections tell records apart only through Equals.
    /// </summary>
    public override int GetHashCode()
    {
      return 0;
    }
  }
}
