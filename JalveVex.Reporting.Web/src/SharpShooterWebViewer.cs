/*
 * An ASP.NET control that shows a report's Document as HTML, with a pager, and serves the same
 * Document as a PDF download. On the first render, OnPreRender calls GetCachedDocument, which
 * stores the Document in Page.Cache under a new GUID kept in ViewState. Pager links post back
 * through RaisePostBackEvent, which changes PageIndex. The PDF link sends a GET with guid and
 * format in the query string. Page_Init handles that request before normal rendering and ends the
 * response with the exported bytes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using JalveVex.Reporting;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Export.Html;
using JalveVex.Reporting.Export.PDF;
using JalveVex.Reporting.Components;

namespace JalveVex.Reporting.Web
{
	[ToolboxData("<{0}:SharpShooterWebViewer runat=server></{0}:SharpShooterWebViewer>")]
	public class SharpShooterWebViewer : WebControl, IPostBackEventHandler
	{
		private ViewMode viewMode;
		private PagerPosition pagerPosition;
		private string nextText = "Next >>";
		private string previousText = "<< Previous";
		private string pageText = "Page {0} of {1}";
		private string pagesText = "Pages";
		private string pdfText = "View as PDF";
		private ReportBase source;
		/// <summary>
		/// Sliding expiration for the cache entry, one minute by default; each cache read renews
		/// it.
		/// </summary>
		private TimeSpan cacheTimeOut = new TimeSpan(0, 1, 0);
		/// <summary>
		/// Filled only in OnPreRender, so RenderContents and the pager work from whatever
		/// GetCachedDocument found during that request.
		/// </summary>
		private Document document;
		private string pagerCssClass = string.Empty;

		[
		Category("Appearance"),
		DefaultValue(ViewMode.HtmlSinglePage),
		Bindable(true)
		]
		public ViewMode ViewMode
		{
			get { return this.viewMode; }
			set { this.viewMode = value; }
		}
		[
		Category("Pager"),
		Bindable(true),
		DefaultValue(PagerPosition.Top)
		]
		public PagerPosition PagerPosition
		{
			get { return this.pagerPosition; }
			set { this.pagerPosition = value; }
		}

		[
		Category("Pager"),
		Bindable(true),
		DefaultValue("Next >>")
		]
		public string NextText
		{
			get{ return this.nextText;}
			set{this.nextText = value;}
		}

		[
		Category("Pager"),
		Bindable(true),
		DefaultValue("<< Previous")
		]
		public string PreviousText
		{
			get{ return this.previousText;}
			set{this.previousText = value;}
		}

		[
		Category("Pager"),
		Bindable(true),
		DefaultValue("Page {0} of {1}")
		]
		public string PageText
		{
			get{ return this.pageText;}
			set{this.pageText = value;}
		}

		[
		Category("Pager"),
		Bindable(true),
		DefaultValue("Pages")
		]
		public string PagesText
		{
			get{ return this.pagesText;}
			set{this.pagesText = value;}
		}

		[
		Category("Pager"),
		Bindable(true),
		DefaultValue("View as PDF")
		]
		public string PdfText
		{
			get{ return this.pdfText;}
			set{this.pdfText = value;}
		}

		[
		Category("Data"),
		DefaultValue(null),
		Bindable(true)
		]
		public ReportBase Source
		{
			get
			{
				return this.source;
			}
			set
			{
				this.source = value;
			}
		}

		/// <summary>
		/// Zero-based, and kept in ViewState so the current page survives postbacks; a missing
		/// entry reads as 0.
		/// </summary>
		public int PageIndex
		{
			get
			{
				object o = this.ViewState["PageIndex"];
				return (o != null) ? int.Parse(o.ToString()) : 0;
			}
			set
			{
				this.ViewState["PageIndex"] = value;
			}
		}
		/// <summary>
		/// The Page.Cache key for the current Document; empty means nothing has been cached yet for
		/// this control.
		/// </summary>
		[Browsable(false)]
		public string CachedReportName
		{
			get
			{				
				string s = (string)this.ViewState["CachedReportName"];
				return (s != null) ? s : string.Empty;
			}
			set
			{
				this.ViewState["CachedReportName"] = value;
			}
		}


		/// <summary>
		/// Passed as the sliding expiration to Cache.Insert; it has no effect on an entry that is
		/// already cached.
		/// </summary>
		[Category("Behavior")]
		[Bindable(true)]
		public TimeSpan CacheTimeOut
		{
			get { return this.cacheTimeOut; }
			set { this.cacheTimeOut = value; }
		}


		internal Document Document
		{
			get { return this.document; }
		}

		[Browsable(false)]
		public string PdfLink
		{
			// Adds "?" when the URL has no query and "&" when it does, so /r.aspx becomes
			// /r.aspx?guid=...&format=pdf, which Page_Init then recognises.
			get { return this.Page.Request.Url.AbsoluteUri + (this.Page.Request.Url.Query == "" ? "?" : "&") + "guid=" + this.CachedReportName + "&format=pdf"; }
		}

		[Category("Appearance")]
		[DefaultValue("")]
		public string PagerCssClass
		{
			get { return this.pagerCssClass; }
			set { this.pagerCssClass = value; }
		}

		/// <summary>
		/// Clearing the key makes the next OnPreRender build and cache a new Document under a fresh
		/// GUID; the old cache entry just expires.
		/// </summary>
		public void ResetCachedDocument()
		{
			CachedReportName = "";
			PageIndex = 0;
			this.document = null;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
			this.document = this.GetCachedDocument();  
		}


		/// <summary>
		/// Returns null when no key is stored and Source is null, or when the cached entry has
		/// expired, because Page.Cache then yields null.
		/// </summary>
		private Document GetCachedDocument()
		{
			if(this.CachedReportName == string.Empty)
			{
				if(this.Source != null)
				{
					// A Document the report already holds is reused; RenderDocument is called only
					// when it has none.
					Document doc = this.Source.Document;
					if(doc == null)
						doc = this.source.RenderDocument();
					// Only a non-null Document gets a key, so a failed render leaves
					// CachedReportName empty and the next request tries again.
					if(doc != null)
					{
						this.CachedReportName = Guid.NewGuid().ToString();
						this.Page.Cache.Insert(this.CachedReportName, doc, null, System.Web.Caching.Cache.NoAbsoluteExpiration, this.CacheTimeOut);
					}
					return doc;
				}
				else
					return null;

			}
			else
			{
				try
				{
					return (Document)this.Page.Cache[this.CachedReportName];
				}
				catch
				{
					return null;
				}
			}
		}


		/// <summary>
		/// Renders an outer table whose rows are: an optional notice, the top pager, the report
		/// body, then the bottom pager.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter output)
		{
			Document doc = this.Document;
			output.RenderBeginTag(HtmlTextWriterTag.Table);

			// For the Start, Developer and Trial values of Register.Version, a red banner row
			// comes first.
			if (Register.Version == ProductVersion.Start ||
				Register.Version == ProductVersion.Developer ||
				Register.Version == ProductVersion.Trial)
			{
				output.RenderBeginTag (HtmlTextWriterTag.Tr);
				output.RenderBeginTag (HtmlTextWriterTag.Td);
				output.Write("<font color=\"red\">Report Sharp Shooter Web Viewer - Unregistered </font>");
				output.RenderEndTag();
				output.RenderEndTag();
			}


			
			// Pagers appear only in single-page mode; the other mode exports every page at once,
			// so there is nothing to page through.
			if(this.ViewMode == ViewMode.HtmlSinglePage)
				if(this.PagerPosition == PagerPosition.Top || this.PagerPosition == PagerPosition.Both)
				{
					output.RenderBeginTag(HtmlTextWriterTag.Tr);
					output.RenderBeginTag(HtmlTextWriterTag.Td);
					// An exception from the top pager is written into its cell instead of ending
					// the render.
					try
					{
						RenderPager(output, doc);
					}
					catch(Exception ex)
					{
						output.Write(ex.Message);
					}
					output.RenderEndTag();
					output.RenderEndTag();
				}			


			// Checks that PageIndex lies within the page count. For example, with 3 pages
			// PageIndex must be at most 2; otherwise the "No report" row is shown.
			if(doc != null && doc.Pages.Count >= this.PageIndex + 1)
			{
				output.RenderBeginTag(HtmlTextWriterTag.Tr);
				output.RenderBeginTag(HtmlTextWriterTag.Td);				
				HtmlExportFilter filter = new HtmlExportFilter();
				// The filter writes into a StringWriter, and the text is copied to output
				// afterwards inside the open cell.
				StringWriter sw = new StringWriter();
				WebHtmlContext context = new WebHtmlContext(sw, this);
				if(this.ViewMode == ViewMode.HtmlSinglePage)
					filter.ExportPage(doc.Pages[this.PageIndex], context);
				else
					filter.Export(doc, context);
				sw.Flush();
				output.Write(sw.GetStringBuilder().ToString());
				output.RenderEndTag();
				output.RenderEndTag();
			}
			else
			{
				output.RenderBeginTag(HtmlTextWriterTag.Tr);
				output.RenderBeginTag(HtmlTextWriterTag.Td);
				output.Write("No report");				
				output.RenderEndTag();
				output.RenderEndTag();
			}


			if(this.ViewMode == ViewMode.HtmlSinglePage)
				if(this.PagerPosition == PagerPosition.Bottom || this.PagerPosition == PagerPosition.Both)
				{
					output.RenderBeginTag(HtmlTextWriterTag.Tr);
					output.RenderBeginTag(HtmlTextWriterTag.Td);
					this.RenderPager(output, doc);
					output.RenderEndTag();
					output.RenderEndTag();    
				}			

			output.RenderEndTag();    
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit (e);
			// Page_Init is hooked to the page's Init event so that PDF and GIF requests are
			// answered early in the page life cycle.
			this.Page.Init += new EventHandler(Page_Init);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// DataBind runs on every load so that data-binding expressions on the Bindable
			// properties are evaluated again.
			this.DataBind();
		}

		/// <summary>
		/// Acts only when both guid and format are in the query string. For "gif", the cache entry
		/// under guid is read as raw bytes. For "pdf", it is read as a Document and exported. If
		/// the entry is missing, or the format is html or svg, the request falls through to normal
		/// page rendering.
		/// </summary>
		private void Page_Init(object sender, EventArgs e)
		{
			string guid = this.Page.Request.QueryString["guid"];
			string format = this.Page.Request.QueryString["format"];
			if(guid != null && format != null && guid != string.Empty)
			{
				if(format == "gif")
				{
					byte[] bytes = (byte[] )this.Page.Cache[guid];
					if(bytes != null)
					{
						this.OutputAsGif(bytes);
						return;
					}
				}
				else
				{
					Document doc = (Document)this.Page.Cache[guid];
					if(doc == null)
						return;
					
					switch(format)
					{
						case "html":
							return;
						case "pdf":
							this.OutputAsPdf(doc);
							return;
						case "svg":
							return;
					}
				}
			}			
		}

		private void OutputAsPdf(Document doc)
		{   
			// Buffering plus clearing the content and headers ensures the response carries only
			// the PDF bytes; Response.End then stops the rest of the page.
			this.Page.Response.Buffer = true;
			this.Page.Response.ClearContent();
			this.Page.Response.ClearHeaders();
			MemoryStream stream = new MemoryStream();
			PDFExportFilter filter = new PDFExportFilter();        
			filter.Export(doc, stream);
			this.Page.Response.ContentType = "application/pdf";
			this.Page.Response.BinaryWrite(stream.ToArray());
			this.Page.Response.End();
		}

		private void OutputAsGif(byte[] bytes)
		{
			this.Page.Response.ContentType = "image/gif";
			this.Page.Response.BinaryWrite(bytes);
			this.Page.Response.End();
		}

		private void OutputAsHtml(Document doc, int pageIndex)
		{
									
		}

		private void OutputAsSvg(Document doc, int pageIndex)
		{									
		}

		private bool DesignMode
		{
			get{return this.Site != null && this.Site.DesignMode;}
		}

		/// <summary>
		/// In the designer there is no live Page to build a postback script, so "--" is used as the
		/// link target.
		/// </summary>
		private string GetPostBackEventReference(string eventArgument)
		{
			if(this.DesignMode)
				return "--";
			else
				return this.Page.GetPostBackEventReference(this, eventArgument);
		}

		/// <summary>
		/// Builds one table row with four cells: the "Page x of y" text, Previous/Next links, a
		/// list of page numbers, and the PDF link.
		/// </summary>
		private void RenderPager(HtmlTextWriter output, Document doc)
		{
			int pagesCount =  doc == null ? 0 : doc.Pages.Count;
			
			// An empty report shows "Page 0 of 0" and no page numbers.
			int currentPage = pagesCount == 0 ? 0 : this.PageIndex + 1;

			output.RenderBeginTag(HtmlTextWriterTag.Table);
			output.RenderBeginTag(HtmlTextWriterTag.Tr);			
			// AddAttribute applies to the next RenderBeginTag, so the class has to be set again
			// before each cell.
			if(pagerCssClass != string.Empty)
				output.AddAttribute(HtmlTextWriterAttribute.Class, pagerCssClass);
			output.RenderBeginTag(HtmlTextWriterTag.Td);
			output.Write(this.PageText, currentPage,pagesCount); 
			output.RenderEndTag();
			
			
			if(pagerCssClass != string.Empty)
				output.AddAttribute(HtmlTextWriterAttribute.Class, pagerCssClass);
			output.RenderBeginTag(HtmlTextWriterTag.Td);
			// Previous appears only after page 1, and Next only before the last page, so PageIndex
			// cannot step outside the page range through these links.
			if(currentPage > 1)
			{
				output.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:" + this.GetPostBackEventReference("-1"));
				output.RenderBeginTag(HtmlTextWriterTag.A);
				output.Write(this.PreviousText);
				output.RenderEndTag();                
				output.Write("&nbsp;&nbsp;");
			}

			if(currentPage < pagesCount)
			{
				output.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:" + this.GetPostBackEventReference("+1"));
				output.RenderBeginTag(HtmlTextWriterTag.A);
				output.Write(this.NextText);
				output.RenderEndTag();                
			}
			output.RenderEndTag();


			if(pagerCssClass != string.Empty)
				output.AddAttribute(HtmlTextWriterAttribute.Class, pagerCssClass);
			output.RenderBeginTag(HtmlTextWriterTag.Td);
			
			//need to cut out some pages for the pages list
			int[,] pagesRanges = 
				new int[3,2]{{1,2},{currentPage-2,currentPage+2},{pagesCount-1,pagesCount}};
			
			//now we need merge ranges
			if(pagesRanges[0, 1] + 1 >= pagesRanges[1, 0])
			{
				if(pagesRanges[0, 1] < pagesRanges[1, 1])
					pagesRanges[0, 1] = pagesRanges[1, 1];
				pagesRanges[1, 0] = -1000;
			}
			// Joins the middle range to the last range when they touch; the first test skips this
			// when the middle range has only one page.
			if(pagesRanges[1, 0] != pagesRanges[1, 1] && pagesRanges[1, 1]+ 1 >= pagesRanges[2, 0])
			{
				if(pagesRanges[2, 0] > pagesRanges[1, 0])
					pagesRanges[2, 0] = pagesRanges[1, 0];
				pagesRanges[1, 0] = -1000;
			}
			// Merges the first and last ranges. For 1 page, the ranges {1,2},{-1,3},{0,1} end as
			// the single range 1–1.
			if(pagesRanges[0, 1] + 1 >= pagesRanges[2, 0])
			{
				pagesRanges[0, 1] = pagesRanges[2, 1];
				pagesRanges[2, 0] = -1000;
			}
                        
			output.RenderBeginTag(HtmlTextWriterTag.B);
			output.Write(this.PagesText + ":");
			output.RenderEndTag();
			output.Write("&nbsp;");
			for(int i = 0; i <= 2; i++)
				if(pagesRanges[i, 0] != -1000)
				{
					// An ellipsis separates each range that survives after the first, marking
					// skipped page numbers.
					if(i != 0)
						output.Write(".&nbsp;.&nbsp;.&nbsp;");
					int pageNumber = pagesRanges[i, 0];
					while(pageNumber <= pagesRanges[i, 1])
					{
						// The current page is shown in bold without a link; every other number
						// posts back its own 1-based number.
						if(pageNumber == currentPage)
						{
							output.RenderBeginTag(HtmlTextWriterTag.B);
							output.Write(pageNumber.ToString());
							output.RenderEndTag();   
							output.Write("&nbsp;");
						}
						else
						{                            
							output.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:" + 
								this.GetPostBackEventReference(pageNumber.ToString()));
							output.RenderBeginTag(HtmlTextWriterTag.A);
							output.Write(pageNumber.ToString());
							output.RenderEndTag();
							output.Write("&nbsp;");
						}
						pageNumber++;
					}
				}
			output.RenderEndTag();
			

			if(pagerCssClass != string.Empty)
				output.AddAttribute(HtmlTextWriterAttribute.Class, pagerCssClass);
			output.RenderBeginTag(HtmlTextWriterTag.Td);
			// In the designer the anchor is given no href; otherwise the href matches PdfLink.
			if(!this.DesignMode)
				output.AddAttribute(HtmlTextWriterAttribute.Href, this.Page.Request.Url.AbsoluteUri + (this.Page.Request.Url.Query == "" ? "?" : "&") + "guid=" + this.CachedReportName + "&format=pdf");
			output.RenderBeginTag(HtmlTextWriterTag.A);
			output.Write(this.PdfText);
			output.RenderEndTag();   
			output.RenderEndTag(); 

			output.RenderEndTag();
			output.RenderEndTag();
			
		}


		#region IPostBackEventHandler Members

		/// <summary>
		/// "+1" and "-1" move relative to PageIndex. Any other argument is treated as a 1-based
		/// page number, so "4" sets PageIndex to 3.
		/// </summary>
		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			switch(eventArgument)
			{
				case "+1":
					this.PageIndex += 1;
					break;
				case "-1":
					this.PageIndex -= 1;
					break;
				default:
					this.PageIndex = int.Parse(eventArgument) - 1;
					break;
			}
			
		}

		#endregion
	}
}
