using System.IO;
using System.Collections.Specialized;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Класс, представляющий запись ShardStringTable в Excel BIF.
  /// FAQ: Для уменьшения размера файла используется таблица строк. 
  /// Все строки хранятся в ней один раз, а во всех остальных записях
  /// используется индекс для ссылки на строку.
  /// Таблица строк это одна запись в Excel BIF.
  /// </summary>
  internal class SharedStringTableRecord : StringTableRecord
  {

    
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="strings">Все строки.</param>
    /// <param name="startIndex">Стартовый индекс.</param>
    internal SharedStringTableRecord(StringCollection strings, int startIndex)
      : base(strings, startIndex)
    {

    }

    
    public override int IdRecord
    {
      get { return 0xFC; }
    }

    /// <summary>
    /// Возвращает и задает общее количество строк.
    /// </summary>
    internal int TotalCount
    {
      get { return this.totalCount; }
      set { this.totalCount = value; }
    }

    protected override void WriteRecord(BinaryWriter writer)
    {
      // TotalCount fills both counts and covers the whole collection, not just this record's
      // strings.
      writer.Write(this.TotalCount);
      writer.Write(this.TotalCount);
      base.WriteRecord(writer);
    }

    public override int Length
    {
      get
      {
        // Two 4-byte counts on top of the string bytes and the header.
        return 4+4+base.Length;
      }
    }

    private int totalCount = 0;

  }

}
