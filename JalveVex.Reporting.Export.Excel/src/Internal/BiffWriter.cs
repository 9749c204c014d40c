using System.IO;
using System.Collections;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Класс, отвечающий за вывод BIF-записей в OLE-файл.
  /// </summary>
  internal class BiffWriter
  {

    /// <summary>
    /// Flush threshold in bytes. Flushes happen only between records, never in the middle of one,
    /// because BiffRecord.Write seeks back in the buffer to patch its length. A chunk can exceed
    /// this threshold by up to one record.
    /// </summary>
    private const long byteInPortion = 32768;

    private OleStream stream = null;


    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="stream">Файл Excel.</param>
    public BiffWriter(OleStream stream)
    {
      this.stream = stream;
    }

    /// <summary>
    /// Сохраняет список записей в OLE-файл.
    /// </summary>
    /// <param name="records">Список записей.</param>
    public void Write(ArrayList records)
    {
      // создаем поток в памяти
      using (MemoryStream ns = new MemoryStream())
      {
        // создаем writer'а для удобства записи
        BinaryWriter nsWriter = new BinaryWriter(ns);

        // перебираем все данные
        foreach (BiffRecord record in records)
        {
          // записываем
          record.Write(nsWriter);
          // если записали сколько надо в память
          if (ns.Position > byteInPortion)
          {
            // сбрасываем
            stream.Write(ns.GetBuffer(), 0, (int)(ns.Position));
            // начинаем с начала
            ns.Position = 0;
          }
        }
        // осаток сбрасываем
        stream.Write(ns.GetBuffer(), 0, (int)(ns.Position));
      }
    }

  }
}
