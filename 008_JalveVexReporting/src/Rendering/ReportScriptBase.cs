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
	}
}
