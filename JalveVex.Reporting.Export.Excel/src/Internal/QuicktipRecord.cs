/*
 * Writes a tooltip for a cell range, converting the 1-based position and size the same way
 * HlinkRecord does.
 */
using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// A Hlinktooltip record specifies the tooltip to show in conjunction with a
  /// hyperlink (Hlink) record.
  /// </summary>
  internal class QuicktipRecord : BiffRecord
  {

    private int row;
    private int width;
    private int col;
    private int height;
    private string tooltip;

    public QuicktipRecord(int row, int col, int width, int height, string tooltip)
    {
      this.row = row-1;
      this.col = col-1;
      this.width = width-1;
      this.height = height-1;
      this.tooltip = tooltip;
    }

    public override int IdRecord
    {
      get { return 0x800; }
    }

    public override int Length
    {
      // Header 4 bytes, then the repeated id and range (10 bytes), the closing zero char, and 2
      // bytes per char.
      get { return 16 + tooltip.Length * 2; }
    }

    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      // The body begins with the record id again, followed by the first and last row and column.
      writer.Write((ushort)(IdRecord));
      writer.Write((ushort)(row));
      writer.Write((ushort)(row + height));
      writer.Write((ushort)(col));
      writer.Write((ushort)(col + width));
      // The text has no length prefix; only the zero char written after it marks its end.
      foreach (char ch in tooltip.ToCharArray())
      {
        writer.Write((ushort)ch);
      }
      writer.Write((ushort)(0));
    }
  }

}
