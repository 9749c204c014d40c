using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export
{
	/// <summary>
	/// Base of every export filter. A filter writes a rendered document to a file or a stream;
	/// its factory names the format and the file extension.
	/// </summary>
	public abstract class ExportFilter : Component
	{
		private static ArrayList exportFilters = new ArrayList();

		/// <summary>
		/// The registered factories, in registration order. Filters add their factory from their
		/// static constructors; the viewer lists them in its export dialog.
		/// </summary>
		public static IList ExportFilters
		{
			get
			{
				return exportFilters;
			}
		}

		private string pagesRange = string.Empty;

		/// <summary>
		/// Pages to export, such as "1-3,5" (page numbers count from 1). Empty means all pages.
		/// Setting a malformed range throws FormatException.
		/// </summary>
		[DefaultValue("")]
		public string PagesRange
		{
			get
			{
				return pagesRange;
			}
			set
			{
				if (value == null)
					value = string.Empty;
				ParseRange(value);
				pagesRange = value;
			}
		}

		public abstract ExportFilterFactory GetFactory();

		public string GetFilterFileExtension()
		{
			return GetFactory().GetFilterFileExtension();
		}

		/// <summary>
		/// Shows the filter's options. A filter without options returns OK at once.
		/// </summary>
		public virtual DialogResult ShowDialog()
		{
			return DialogResult.OK;
		}

		/// <summary>
		/// Writes the document to the stream. A filter that can only write files does not
		/// override this.
		/// </summary>
		protected virtual void ExportDocument(Document document, Stream stream)
		{
			throw new NotSupportedException(GetType().Name + " does not export to a stream");
		}

		/// <summary>
		/// Creates (or overwrites) the file and writes the document into it.
		/// </summary>
		protected virtual void ExportDocument(Document document, string fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Create))
			{
				ExportDocument(document, stream);
			}
		}

		/// <summary>
		/// Shows the options dialog, then exports.
		/// </summary>
		public void Export(Document document, string fileName)
		{
			Export(document, fileName, true);
		}

		/// <summary>
		/// Shows the options dialog when asked; Cancel there leaves the file unwritten.
		/// </summary>
		public virtual void Export(Document document, string fileName, bool showDialog)
		{
			if (showDialog && ShowDialog() == DialogResult.Cancel)
				return;
			ExportDocument(document, fileName);
		}

		/// <summary>
		/// Returns the pages that PagesRange names, in document order; numbers past the last page
		/// are ignored.
		/// </summary>
		protected PageCollection SelectPages(PageCollection pages)
		{
			ArrayList ranges = ParseRange(pagesRange);
			PageCollection result = new PageCollection();
			for (int i = 0; i < pages.Count; i++)
			{
				bool selected = ranges.Count == 0;
				foreach (int[] range in ranges)
				{
					if (i + 1 >= range[0] && i + 1 <= range[1])
						selected = true;
				}
				if (selected)
					result.Add(pages[i]);
			}
			return result;
		}

		/// <summary>
		/// Splits "1-3,5" into the pairs {1,3} and {5,5}; an empty range gives no pairs.
		/// </summary>
		private static ArrayList ParseRange(string range)
		{
			ArrayList ranges = new ArrayList();
			if (range.Trim() == string.Empty)
				return ranges;

			foreach (string part in range.Split(','))
			{
				string[] bounds = part.Split('-');
				if (bounds.Length > 2)
					throw new FormatException("Invalid page range: " + range);
				int from = Int32.Parse(bounds[0].Trim());
				int to = bounds.Length == 2 ? Int32.Parse(bounds[1].Trim()) : from;
				ranges.Add(new int[] {from, to});
			}
			return ranges;
		}
	}
}
