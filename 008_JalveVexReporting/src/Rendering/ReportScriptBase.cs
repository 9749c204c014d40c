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
    /// Reads a field of the current item of the innermost open data band over the named data
    /// source: "Orders.Amount" reads Amount of the band over "Orders". Gives an empty string
    /// when no open band reads that data source.
    /// </summary>
    public object GetData(string path) {
      for (int i = engine.BandsStack.Count - 1; i >= 0; i--) {
        DataBand band = (DataBand)engine.BandsStack[i];
        if (band.DataSource != string.Empty && path.StartsWith(band.DataSource + "."))
          return engine.GetDataItem(band.DataItem, path.Substring(band.DataSource.Length + 1));
      }
      return string.Empty;
    }
	}
}
