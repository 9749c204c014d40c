using System.Collections;
using System.IO;
using System.Collections.Specialized;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Базовый класс для SST и ExtSST.
  /// </summary>
  internal abstract class StringTableRecord : BiffRecord
  {
    /// <summary>
    /// Индекс первой строки в сктрочной таблице.
    /// </summary>
    private int startIndex = 0;
    private StringCollection strings = null;
    /// <summary>
    /// Character budget per record. Each string also adds 3 for its count and flag.
    /// </summary>
    private const int maxCharCount = 4110;

    /// <summary>
    /// Коструктор.
    /// </summary>
    /// <param name="strings">Строковая таблица.</param>
    /// <param name="startIndex">Первый индекс для записи.</param>
    protected StringTableRecord(StringCollection strings, int startIndex)
    {
      this.strings = strings;
      this.startIndex = startIndex;
    }

    /// <summary>
    /// Возвращает количество строк для записи.
    /// </summary>
    /// <returns>Количество строк, которые можно записать в 
    /// таблицу начиная со стартового индекса.</returns>
    private int GetStringCount()
    {
      const int maxCount = 400;
      int count = 0;
      int charCount = 0;
      for (int i = startIndex; i < strings.Count; i++)
      {
        // Counting stops at the first string that would overflow the budget, so a string is never
        // split across records.
        charCount += strings[i].Length + 3;
        if (charCount > maxCharCount)
          break;
        count++;
      }
      // Cap per record. Seven-character strings cost 10 each, so 411 would fit in 4110, but only
      // 400 are taken.
      if (count > maxCount)
        count = maxCount;


      return count;
    }

    protected override void WriteRecord(BinaryWriter writer)
    {
      int count = GetStringCount();
      for (int i = startIndex; i < startIndex + count; i++)
      {

        // This must write exactly the strings that Length sums; both use GetStringCount.
        WriteExtendedString(strings[i], writer);
      }
    }

    /// <summary>
    /// Возвращает размер записи.
    /// </summary>
    public override int Length
    {
      get
      {
        int stringByte = 0;
        int count = GetStringCount();
        for (int i = startIndex; i < startIndex + count; i++)
        {
          stringByte += ByteInExtendedString(strings[i]);
        }
        // The 4 is the record header.
        return 4 + stringByte;
      }
    }


    /// <summary>
    /// Возвравщает все записи ExtSST и SST.
    /// </summary>
    /// <param name="strings">Строковая таблица.</param>
    /// <returns>Таблица записей, представляющие таблицу строк.</returns>
    public static ArrayList GetStringTables(StringCollection strings)
    {

      ArrayList records = new ArrayList();
      int index = 0;
      // The first record is the SST and the rest are ExpansionStringTableRecords. An empty
      // collection returns an empty list.
      SharedStringTableRecord sharedTable = new SharedStringTableRecord(strings, index);
      StringTableRecord record = sharedTable;
      int count = record.GetStringCount();
      while (count > 0)
      {
        records.Add(record);
        index += count;
        record = new ExpansionStringTableRecord(strings, index);
        count = record.GetStringCount();
      }
      // This is set after the loop, on the record that is already in the list.
      sharedTable.TotalCount = strings.Count;
      return records;
    }

  }
}
