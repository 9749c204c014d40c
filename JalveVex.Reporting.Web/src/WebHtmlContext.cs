/*
 * Supplies the HTML export with a web output target by wrapping the given TextWriter in an
 * HtmlTextWriter. It converts report lengths to points with a fixed scale of 0.24. Each bitmap is
 * stored as GIF bytes in the page cache under a new GUID, and the method returns a link back to
 * the current request that carries that GUID. Line breaks are written only when the Filter's
 * formatting is Readable, so Filter must be set before WriteLine is called.
 */
using System;
using JalveVex.Reporting.Export.Html;

namespace JalveVex.Reporting.Web
{
	class WebHtmlContext : IHtmlContext
	{		
		private	SharpShooterWebViewer viewer;
		private HtmlExportFilter filter;
		private bool supportImages;
		private System.Web.UI.HtmlTextWriter writer;
		/// <summary>
		/// Fixing the decimal separator to "." keeps CSS numbers the same under any server culture.
		/// </summary>
		private System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();

		public WebHtmlContext(System.IO.TextWriter writer, SharpShooterWebViewer viewer)
		{
			this.writer = new System.Web.UI.HtmlTextWriter(writer);
			this.viewer = viewer;
			this.nfi.NumberDecimalSeparator = ".";
			this.supportImages = true;
		}

		#region IHtmlContext Members

		public System.Web.UI.HtmlTextWriter Writer
		{
			get
			{
				return this.writer;
			}
		}

		public string AddImage(System.Drawing.Bitmap bitmap)
		{
			string guid = Guid.NewGuid().ToString() ;
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
			// The cache entry has no absolute expiry and a sliding expiration of
			// viewer.CacheTimeOut.
			viewer.Page.Cache.Insert(guid, ms.ToArray(), null,
				System.Web.Caching.Cache.NoAbsoluteExpiration, viewer.CacheTimeOut);
			// A URL without a query gets "?guid=…&format=gif"; one that already has a query gets
			// "&guid=…&format=gif".
			return viewer.Page.Request.Url.AbsoluteUri + (viewer.Page.Request.Url.Query == "" ? "?" : "&") + "guid=" + guid + "&format=gif";
		}

		public float Scale
		{
			get
			{
				return 0.24f; //to provide compatibility with JalveVex.Report.Export.Html          
			}
		}

		public string Units
		{
			get
			{
				return "pt";
			}
		}

		public bool SupportImages
		{
			get
			{
				return this.supportImages;
			}
		}

		public string FormatUnits(float value)
		{
			// For example, 100 becomes Math.Round(100 × 0.24, 8) = 24, written as "24pt".
			return Math.Round(value * this.Scale, 8).ToString(nfi) + this.Units;
		}

		public HtmlExportFilter Filter
		{
			get
			{
				return this.filter;
			}
			set
			{
				this.filter = value;
			}
		}

		public void WriteLine()
		{
			// Compact formatting writes no newlines at all.
			if(this.filter.Formatting == Formatting.Readable)
				this.writer.WriteLine();
		}

		public void IncIndent()
		{
			this.writer.Indent++;
		}

		public void DecIndent()
		{
			this.writer.Indent--;
		}

		#endregion
	}
}
