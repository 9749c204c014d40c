/*
 * Turns a template document into a rendered production document, either on a worker thread
 * (StartRender) or on the caller's thread (RenderDocument). The template is first deep-copied, its
 * script is generated, compiled and instantiated, and then the copy renders itself. A double-pass
 * document renders twice, and the first result is kept so page counts are known during the second
 * pass. Bands and pages read and change the layout state here (caret, used and free space,
 * columns, page and cross-page position) through the public properties. bandsStack lists the open
 * data bands, innermost last, for data lookups and page or column notifications.
 */
using System;
using System.Collections;
using System.Threading;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Text;
using System.IO;
using System.CodeDom.Compiler;

using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Serialization;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Components;

namespace JalveVex.Reporting.Rendering {

public class RenderEngine {

	/// <summary>
	/// Receives all progress, error reports and the finished document on both render paths.
	/// </summary>
	IRenderSite site = null;
	DOM.Document templateDocument = null;
	internal DOM.Document productionDocument = null;
	/// <summary>
	/// Set only for double-pass documents; while isDoublePass is true, PageCount reads its page
	/// count so the second pass can print the final total.
	/// </summary>
	internal DOM.Document firstPassResult = null;
	DOM.Page templatePage = null;
	DOM.Page productionPage = null;
	/// <summary>
	/// FreeHeight and FreeWidth subtract the used amounts from this area. For example, a height of
	/// 1000 with 250 used leaves 750.
	/// </summary>
	JalveVex.Basics.Drawing.VectorRect pageRenderArea;
	float usedHeight = 0;
	float usedWidth = 0;
	JalveVex.Basics.Drawing.Vector caret;
	/// <summary>
	/// Both flags are true after InitState. NewColumn does nothing while isClearColumn is true, and
	/// NewPage renders no new page while isClearPage is true.
	/// </summary>
	bool isClearPage = false;
	bool isClearColumn = false;
	int columnNumber = 0;
	int columnsCount = 0;
	float columnsGap = 0;
	float columnStart = 0;
	float columnDX = 0;
	int pageNumber = 0;
	int lineNumber = 0;
	ObjectPointerCollection objects;
	object scriptInstance = null;
	DateTime renderTime;
  bool isDoublePass = false;

	public RenderEngine(IRenderSite renderSite) {
		site = renderSite;
	}

	public IRenderSite Site {
		get { return site; }
	}

  public JalveVex.Reporting.DOM.Document TemplateDocument {
    get { return templateDocument; }
  }

	public JalveVex.Reporting.DOM.Document ProductionDocument {
		get { return productionDocument; }
	}

	public JalveVex.Reporting.DOM.Document FirstPassResult {
		get { return firstPassResult; }
	}

	public JalveVex.Reporting.DOM.Page TemplatePage {
		get { return templatePage; }
		set { templatePage = value; }
	}

	public JalveVex.Reporting.DOM.Page ProductionPage {
		get { return productionPage; }
		set { productionPage = value; }
	}

	public JalveVex.Basics.Drawing.VectorRect PageRenderArea {
		get { return pageRenderArea; }
		set { pageRenderArea = value; }
	}

	public float UsedHeight {
		get { return usedHeight; }
		set { usedHeight = value; }
	}

	public float FreeHeight {
		get { return pageRenderArea.Height - usedHeight; }
	}

	public float UsedWidth {
		get { return usedWidth; }
		set { usedWidth = value; }
	}

	public float FreeWidth {
		get { return pageRenderArea.Width - usedWidth; }
	}

	public JalveVex.Basics.Drawing.Vector Caret {
		get { return caret; }
		set { caret = value; }
	}

	public bool IsClearPage {
		get { return isClearPage; }
		set { isClearPage = value; }
	}

	public bool IsClearColumn {
		get { return isClearColumn; }
		set { isClearColumn = value; }
	}

	public ObjectPointerCollection Objects {
		get { return objects; }
		set { objects = value; }
	}

	public object ScriptInstance {
		get { return scriptInstance; }
	}

	public int ColumnNumber {
		get { return columnNumber; }
		set { columnNumber = value; }
	}

	public int ColumnsCount {
		get { return columnsCount; }
		set { columnsCount = value; }
	}

	public float ColumnsGap {
		get { return columnsGap; }
		set { columnsGap = value; }
	}

	public float ColumnStart {
		get { return columnStart; }
		set { columnStart = value; }
	}

	public float ColumnDX {
		get { return columnDX; }
		set { columnDX = value; }
	}

	public int PageNumber {
		get { return pageNumber; }
		set { pageNumber = value; }
	}

	public int PageCount {
		get { 
      if (productionDocument == null)
        return 0;
      if (isDoublePass)
        return firstPassResult.Pages.Count;
      else
			  return productionDocument.Pages.Count; 
		}
	}

	public int LineNumber {
		get { return lineNumber; }
		set { lineNumber = value; }
	}


	public DateTime Now {
		get { return renderTime; }
	}

  public bool IsDoublePass {
    get { return isDoublePass; }
  }

  //------------------------------Thread

  Thread thread = null;
  /// <summary>
  /// Cleared by each StartRender or RenderDocument. Setting it has no effect until rendering code
  /// calls CheckCancel.
  /// </summary>
  bool cancelFlag = false;

  public void CancelRender() {
    cancelFlag = true;
  }

  /// <summary>
  /// Cancellation is polled: a request takes effect only when rendering code calls this, and it
  /// surfaces as a CancelRenderException.
  /// </summary>
  public void CheckCancel() {
    if (cancelFlag)
      throw new CancelRenderException("Render canceled by user");
  }

	/// <summary>
	/// Returns at once. The result arrives later through site.DocumentComplited, called on the
	/// worker thread.
	/// </summary>
	public void StartRender(DOM.Document template) {	
		templateDocument = CloneTemplate(template);
		templateDocument.Engine = this;
    cancelFlag = false;
		thread = new Thread(new ThreadStart(InternalRenderDocument));
    thread.Start();
    site.ProgressStart();
	}
	
	/// <summary>
	/// Runs on the caller's thread. Here thread is not the current thread, so a script generate or
	/// compile error is shown and rethrown. Any error bypasses the outer catch and reaches the
	/// caller, after the finally block has still reported completion.
	/// </summary>
	public DOM.Document RenderDocument(DOM.Document template) {
    site.ProgressStart();
		templateDocument = CloneTemplate(template);
		templateDocument.Engine = this;
    cancelFlag = false;
    InternalRenderDocument();
    return productionDocument;
	}
	
  //------------------------------Init
  
  void InitState() {
		pageNumber = 0;
		columnDX = 0;
		columnsCount = 0;
		columnsGap = 0;
		columnNumber = 0;
		columnStart = 0;

    usedHeight = 0;
    usedWidth = 0;

    templatePage = null;
    productionPage = null;
		productionDocument = null;
		isClearPage = true;
		isClearColumn = true;
    pageRenderArea = new JalveVex.Basics.Drawing.VectorRect();
    crossIndex = 0;
    crossPages.Clear();
  }
  
	void InternalRenderDocument() {
		// Taken once per render, so Now gives the same time on every page and in both passes.
		renderTime = DateTime.Now;
    site.ShowProgress("Init render engine","");
    productionDocument = null;		
    JalveVex.Reporting.DOM.Document doc = null;
    try {
    site.ShowProgress("Prepare scripts","");
    ScriptGenerator generator = new ScriptGenerator(templateDocument);
		try {
		generator.GenerateScript();
    site.ShowProgress("Compiling scripts","");	
		generator.CompileScript();
    }
    catch(Exception e) when (Thread.CurrentThread != thread) {
    site.ShowError(e);
    throw;
		}
    site.ShowProgress("Init scripts","");
    // Objects must be set before rendering starts, because the script instance receives it here.
    scriptInstance = generator.CreateScriptInstance(objects,this);
    site.ShowProgress("Rendering document","");
    isDoublePass = false;
			
    InitState();
    doc = templateDocument.RenderInstance();
		
		if (templateDocument.DoublePass)	{
 
			firstPassResult = doc;
			isDoublePass = true;
			site.ShowProgress("Perform second pass","");
			InitState();
			// If this second pass fails, doc still holds the first pass result, and that result is
			// what the finally block hands to the site.
			doc = templateDocument.RenderInstance();
			}
			
			
    }
    catch(Exception e) when (Thread.CurrentThread == thread) {
      // On the worker thread an error, a script error included, is reported here once and ends
      // the render; it never reaches the top of the thread, which would end the process.
      site.ShowError(e);
    }
    finally {
    site.ProgressEnd();
    // Always reached, including on error or cancel. doc is null when the first pass did not
    // finish.
    site.DocumentComplited(doc);
    }
  }

  /// <summary>
  /// Deep copy made by serializing to XML and reading it back, so rendering never changes the
  /// caller's template. Only state that the serializer writes survives into the copy.
  /// </summary>
  private JalveVex.Reporting.DOM.Document CloneTemplate(JalveVex.Reporting.DOM.Document source) {
		StringBuilder sbd = new StringBuilder();
		StringWriter sw = new StringWriter(sbd);

		XmlSerializationManager man = new XmlSerializationManager();
		man.Serialize(source,sw);
		
		StringReader sr = new StringReader(sbd.ToString());
		JalveVex.Reporting.DOM.Document clone = man.DeSerialize(sr) 
			as JalveVex.Reporting.DOM.Document;
		return clone;
	}

  private void OutPagesProgress() {
    site.ShowProgress("Rendering document",productionDocument.Pages.Count+" pages generated");
  }

  /// <summary>
  /// Pages that sit side by side for content wider than one page. crossIndex is the position among
  /// them, and NewPage and InitState clear both.
  /// </summary>
  internal ArrayList crossPages = new ArrayList();
  int crossIndex = 0;

	/// <summary>
	/// Renders a new template page instance only when the current page already has content. In
	/// every case it notifies each open band through OnNewPage.
	/// </summary>
	public void NewPage() {
    crossIndex = 0;
    crossPages.Clear();
    if (!isClearPage||crossIndex>0) {
	  templatePage.RenderInstance();
      foreach (DataBand db in bandsStack)
        db.OnNewPage();
    }
    OutPagesProgress();
  }

  public void NewCrossPage() {
    // Reuses a side page that already exists. With 3 cross pages and crossIndex 0, it moves to
    // crossPages[1]; at crossIndex 2 it renders a new page instead.
    if (crossIndex < crossPages.Count-1) {
      productionPage = crossPages[crossIndex+1] as Page;
      usedWidth = 0;
    }
    else {
  	templatePage.RenderInstance();
      foreach (DataBand db in bandsStack)
        db.OnNewPage();
    }
    crossIndex++;      
    OutPagesProgress();
  }

  public void ResetCross() {
    crossIndex = 0;
    // Requires at least one cross page, or the index access throws.
    productionPage = crossPages[0] as Page;
    UsedWidth = 0;
  }

	public void NewColumn() {
    // Only a column that already has content is left. When the last column is reached, the engine
    // starts a new page and goes back to column 1 at the top.
    if(!isClearColumn) {
		if(columnNumber<ColumnsCount) {
      columnNumber++;
		} else {
      NewPage();
      columnNumber = 1;
      ColumnStart = 0;
    }
    // Equal column widths after the gaps. With width 190, gap 10 and 3 columns, each column is
    // 56.67 wide, and column 2 is shifted by 66.67.
    float cw = (pageRenderArea.Width-ColumnsGap*(ColumnsCount-1))/ColumnsCount;
    columnDX = (columnNumber-1)*(cw+ColumnsGap);
    // Every column starts at the same vertical offset, ColumnStart, which a new page resets to 0.
    UsedHeight = ColumnStart;
    isClearColumn = true;
    foreach (DataBand db in bandsStack)
      db.OnNewColumn();
    }
	}

	//------------------------------Input interface

	public IEnumerable GetEnumerable(string sourceName) {
    // Resolves a named source. A DataRelation gives the child rows of the innermost band's current
    // row, an IListSource gives its list, and any other enumerable is returned as is; an unknown
    // name gives null.
    object o = objects[sourceName];
		if(o == null) 
      return null;
		
		// With no open band or a null band item, a DataRelation falls through. Since it is neither
		// a list source nor enumerable, the result is null.
		if(o is DataRelation && bandsStack.Count>0) {
			//Get parent data item
			DataBand b = (DataBand)bandsStack[bandsStack.Count-1];
			if(b.DataItem != null) {
        DataRow row = null;
        if (b.DataItem is DataRowView)
          row = (b.DataItem as DataRowView).Row;
        else
          if (b.DataItem is DataRow)
             row = b.DataItem as DataRow;
        
        if (row != null)
					return row.GetChildRows((o as DataRelation).RelationName);
        else
          return null;
			}
		}
		
		if(o is IListSource) {
      IListSource src = o as IListSource;
      return src.GetList();
    }
    if(o is IList || o is IEnumerable) {  
			return o as IEnumerable;
		}
		
		return null;
  }

  /// <summary>
  /// Null when GetEnumerable finds nothing, so callers must check before iterating.
  /// </summary>
  public IEnumerator GetEnumerator(string sourceName) {
    IEnumerable en = GetEnumerable(sourceName);
    if (en != null)
      return en.GetEnumerator();
    else
      return null;
  }

	/// <summary>
	/// Looks up a field in this order: a DataRow column (also reached through a DataRowView), a
	/// dotted path across relations, a public property named field, and then a string-keyed Item
	/// indexer. A null item or no match gives an empty string.
	/// </summary>
	public object GetDataItem(object dataItem,string field) {
		
    object it = dataItem;
    if(it == null) 
      return string.Empty;
    if (it is DataRowView)
      it = (it as DataRowView).Row;
    if (it is DataRow) {
      // For "CustomerId.Name", a relation whose single child column is CustomerId leads to the
      // parent row, and Name is read there. Failing that, the first relation where this row's
      // table is the parent supplies its first child row.
      string[] sa = field.Split('.');

      if (sa.Length == 1) {
        return (it as DataRow)[field];
      }
      else {
         DataRow row = it as DataRow;
         DataRelation found = null;
         for(int i=0;i<sa.Length-1;i++) {
            found = null;
            bool ip = false;
             foreach(DataRelation rel in row.Table.DataSet.Relations) {
               if(rel.ChildTable == row.Table && rel.ChildColumns.Length == 1 
               && rel.ChildColumns[0].ColumnName == sa[i]) {
                 ip = true;
                found = rel;
                break;
              }
              // The first relation where the row's table is the parent is kept for the child rows
              // in case no parent relation matches.
              if(rel.ParentTable == row.Table && found == null)
                found = rel;
            }
            if(ip)
              row = row.GetParentRow(found);
            else {
            DataRow[] rs = row.GetChildRows(found);
            if(rs.Length > 0)
             row = rs[0];
            else 
             row = null;
            }

            if(found != null)
              break;
          }
          
          if(row != null)
            return  row[sa[sa.Length-1]];
          else
            return string.Empty;

      }
    }
    
    // Reflection uses the item as passed, not the unwrapped DataRow.
    PropertyInfo pinfo = dataItem.GetType().GetProperty(field);
    if(pinfo != null)
      return pinfo.GetValue(dataItem,null);
    
		pinfo = dataItem.GetType().GetProperty("Item",new Type[]{typeof(string)});
    if(pinfo != null)
      return pinfo.GetValue(dataItem,new object[]{field});

		return string.Empty;
  }
    
  Bitmap tempBmp = null;
  Graphics tempGraphics = null;

  /// <summary>
  /// A measuring surface created on first use on an 8x8 bitmap and then reused. It uses Document
  /// units, the same unit the EMF export draws in.
  /// </summary>
  public Graphics GetGraphics() {
  	if (tempGraphics == null) {
  		tempBmp = new Bitmap(8,8);
  		tempGraphics = Graphics.FromImage(tempBmp);
  		tempGraphics.PageUnit = GraphicsUnit.Document;
  	}
  	return tempGraphics;
  }

  /// <summary>
  /// Open data bands, innermost last. BandEnter and BandLeave must pair up, because Remove drops
  /// the first matching entry.
  /// </summary>
  internal ArrayList bandsStack = new ArrayList();
  internal void BandEnter(DataBand band) {
    bandsStack.Add(band);
  }
  internal void BandLeave(DataBand band) {
    bandsStack.Remove(band);
  }
}
}
