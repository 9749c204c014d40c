using System;
using System.IO;
using System.Collections;
using System.Drawing;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Описывает запись объединения ячеек.
  /// </summary>
  internal class MergeCellRecord : BiffRecord
  {


    /// <summary>
    /// Конструктор.
    /// </summary>
    public MergeCellRecord()
    {

    }




    /// <summary>
    /// Добавляет новый диапазон для объединения.
    /// </summary>
    /// <param name="range">Диапазон для обединения.</param>
    /// <returns>False - если диапазон нельзя добавить в эту запись.</returns>
    public bool AddRange(Rectangle range)
    {
      bool retVal = true;
      // The check runs before adding, so the last accepted range can push Length past 8184. This
      // allows at most 1023 ranges, or 8190 bytes.
      if (this.Length > 8184)
        retVal = false;
      else
      {
        ranges.Add(range);
      }
      return retVal;
    }
    
    
    public override int IdRecord
    {
      get { return 0xE5; }
    }

    /// <summary>
    /// Вывод объединений.
    /// </summary>
    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      writer.Write((ushort)(ranges.Count));

      foreach (Rectangle range in ranges)
      {
        // Rectangle.Bottom is Y + Height and Right is X + Width, so the rectangle's size decides
        // the end row and column written.
        writer.Write((ushort)(range.Top));
        writer.Write((ushort)(range.Bottom));
        writer.Write((ushort)(range.Left));
        writer.Write((ushort)(range.Right));
      }
    }

    public override int Length
    {
      get {
        // A 4-byte header and a 2-byte count, plus 8 bytes per range.
        return 6 + ranges.Count * 8;
      }
    }

    private ArrayList ranges = new ArrayList();

    /// <summary>
    /// Возвращает признак того туда что запись никуда не добавленна.
    /// </summary>
    public bool IsEmpty
    {
      get { return this.ranges.Count == 0; }
    }

  }
}
