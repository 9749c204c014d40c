/*
 * Writes a URL hyperlink over a rectangular cell range. The constructor converts a 1-based
 * position and size into 0-based first offsets and spans. WriteRecord emits the range, fixed byte
 * blocks and the URL as UTF-16 text.
 */
using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// An Hlink record specifies a hyperlink to a URL for a range of cells.
  /// </summary>
  internal class HlinkRecord : BiffRecord
  {
    // it's a web url
    private int row;
    private int width;
    private int col;
    private int height;
    private string url;

    public HlinkRecord(int row, int col, int width, int height, string url)
    {
      // Stored values are 0-based and spans are reduced by one, so row + height is the last row;
      // row 3 with height 2 gives rows 2 to 3.
      this.row = row-1;
      this.col = col-1;
      this.width = width-1;
      this.height = height-1;
      this.url = url;
    }

    public override int IdRecord
    {
      get { return 0x1B8; }
    }

    public override int Length
    {
      // Header 4 bytes, range 8, two 16-byte blocks, two 4-byte words, a 4-byte length and the
      // closing zero char, plus 2 bytes per URL char.
      get { return 58 + url.Length * 2; }
    }

    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      writer.Write((ushort)(row));
      writer.Write((ushort)(row + height));
      writer.Write((ushort)(col));
      writer.Write((ushort)(col + width));
      // Two fixed 16-byte blocks separated by two 32-bit words, written as they stand.
      writer.Write((byte)(0xD0));
      writer.Write((byte)(0xC9));
      writer.Write((byte)(0xEA));
      writer.Write((byte)(0x79));
      writer.Write((byte)(0xF9));
      writer.Write((byte)(0xBA));
      writer.Write((byte)(0xCE));
      writer.Write((byte)(0x11));
      writer.Write((byte)(0x8C));
      writer.Write((byte)(0x82));
      writer.Write((byte)(0x00));
      writer.Write((byte)(0xAA));
      writer.Write((byte)(0x00));
      writer.Write((byte)(0x4B));
      writer.Write((byte)(0xA9));
      writer.Write((byte)(0x0B));
      writer.Write((uint)(0x2));
      writer.Write((uint)(0x3));
      writer.Write((byte)(0xE0));
      writer.Write((byte)(0xC9));
      writer.Write((byte)(0xEA));
      writer.Write((byte)(0x79));
      writer.Write((byte)(0xF9));
      writer.Write((byte)(0xBA));
      writer.Write((byte)(0xCE));
      writer.Write((byte)(0x11));
      writer.Write((byte)(0x8C));
      writer.Write((byte)(0x82));
      writer.Write((byte)(0x00));
      writer.Write((byte)(0xAA));
      writer.Write((byte)(0x00));
      writer.Write((byte)(0x4B));
      writer.Write((byte)(0xA9));
      writer.Write((byte)(0x0B));
      // Byte count of the URL including its terminating zero char, so "ab" gives 6.
      writer.Write((uint)((url.Length+1) * 2));
      foreach(char ch in url.ToCharArray())
      {
        writer.Write((ushort)ch);
      }
      writer.Write((ushort)(0));
    }
  }
}
