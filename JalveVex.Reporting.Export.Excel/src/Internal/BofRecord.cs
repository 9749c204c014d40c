using System;
using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// BOF запись в Excel-файле (начало какой либо записи).
  /// </summary>
  internal class BofRecord : BiffRecord
  {
    private TypeBOF type = TypeBOF.Worksheet;

    public override int IdRecord
    {
      get { return 0x809; }
    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="type">Тип записи</param>
    public BofRecord(TypeBOF type)
    {
      this.type = type;
    }


    protected override void WriteRecord(System.IO.BinaryWriter writer)
    {
      // 0x0600 marks the BIFF8 format.
      writer.Write((ushort)0x0600); // версия Excel
      writer.Write((ushort)type); // тип документа
      writer.Write((ushort)0); // код выпуска
      writer.Write((ushort)0); // код версии
      writer.Write((uint)(0)); // история
      // This uses the Int32 overload, so it takes 4 bytes.
      writer.Write(518); // версия BIF
    }

    /// <summary>
    /// Возвращает тип записи.
    /// </summary>
    public TypeBOF Type
    {
      get { return type; }
    }

    /// <summary>
    /// Возвращает размер записи.
    /// </summary>
    public override int Length
    {
      get
      {
        // A 4-byte header plus a 16-byte payload.
        return 8 + 4 + 4 + 4;
      }
    }


  }

}
