using System;
using System.Collections.Specialized;

namespace JalveVex.Reporting.Export.Excel.Internal
{
  /// <summary>
  /// Expansion String Table.
  /// </summary>
  internal class ExpansionStringTableRecord : StringTableRecord
  {
    public ExpansionStringTableRecord(StringCollection strings, int startIndex)
      : base(strings, startIndex)
    {

    }
    // отличие от SSTRecord только в иде записи.
    public override int IdRecord
    {
      // All the string splitting is shared with the SST record; only the id differs.
      get { return 0x3C; }
    }

  }

}
