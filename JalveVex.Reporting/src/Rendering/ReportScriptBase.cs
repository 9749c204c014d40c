using System;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Components;

namespace JalveVex.Reporting.Rendering {
	/// <summary>
	/// Base class for compiled report scripts, giving them the document, data objects and render
	/// state.
	/// </summary>
	public class ReportScriptBase {
	
		DOM.Document document;
		RenderEngine engine;
		ObjectPointerCollection dataObjects;
	
    public ReportScriptBase(DOM.Document document,ObjectPointerCollection dataObjects
    ,RenderEngine engine) {
       this.document = document;
       this.dataObjects = dataObjects;
       this.engine = engine;
    }

		public Document Document { get { return document; } }
		public RenderEngine Engine { get { return engine; } }
    public ObjectPointerCollection DataObjects { get { return dataObjects; } }
   
    public int PageNumber { get { return engine.PageNumber; } }
    /// <summary>
    /// In a two-pass render this is the first pass's page count.
    /// </summary>
    public int PageCount { get { return engine.PageCount; } }
    public int ColumnNumber { get { return engine.ColumnNumber; } }
    public DateTime Now {get {return engine.Now;}}

    /// <summary>
    /// Reads a field of the current row. "Orders.Amount" reads Amount from the row of the innermost
    /// open band whose DataSource is "Orders"; without such a band the whole name is read from the
    /// innermost band's row, and outside any band it gives an empty string.
    /// </summary>
    public object GetData(string field) {
      for (int i = engine.bandsStack.Count - 1; i >= 0; i--) {
        DataBand band = (DataBand)engine.bandsStack[i];
        if (band.DataSource.Length > 0 && field.StartsWith(band.DataSource + "."))
          return engine.GetDataItem(band.DataItem, field.Substring(band.DataSource.Length + 1));
      }
      if (engine.bandsStack.Count == 0)
        return string.Empty;
      return ((DataBand)engine.bandsStack[engine.bandsStack.Count - 1])[field];
    }
	}
}
