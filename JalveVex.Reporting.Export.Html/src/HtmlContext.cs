using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Web.UI;

namespace JalveVex.Reporting.Export.Html
{
	/// <summary>
	/// Writes the html of an export into a text writer. Given the path of the html file, it saves
	/// each image beside it as "name_1.png", "name_2.png"... in the filter's ImagesFormat and
	/// refers to it by that relative name; without a path it takes no images.
	/// </summary>
	internal class HtmlContext : IHtmlContext
	{
		private HtmlTextWriter writer;
		private HtmlExportFilter filter;
		private string fileName;
		private int imageCount = 0;
		private NumberFormatInfo nfi = new NumberFormatInfo();

		public HtmlContext(TextWriter writer, string fileName, HtmlExportFilter filter)
		{
			this.writer = new HtmlTextWriter(writer);
			this.fileName = fileName;
			this.filter = filter;
			// A fixed "." separator keeps CSS numbers valid whatever the culture is.
			this.nfi.NumberDecimalSeparator = ".";
		}

		public HtmlTextWriter Writer
		{
			get { return writer; }
		}

		public HtmlExportFilter Filter
		{
			get { return filter; }
			set { filter = value; }
		}

		public string AddImage(Bitmap bitmap)
		{
			ImageFormat format = ImageFormat.Png;
			string extension = "png";
			if (filter.ImagesFormat == ImagesFormat.Jpeg)
			{
				format = ImageFormat.Jpeg;
				extension = "jpg";
			}
			else if (filter.ImagesFormat == ImagesFormat.Gif)
			{
				format = ImageFormat.Gif;
				extension = "gif";
			}
			imageCount++;
			string name = Path.GetFileNameWithoutExtension(fileName) + "_" + imageCount + "." + extension;
			bitmap.Save(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileName)), name), format);
			return name;
		}

		/// <summary>
		/// Document units (1/300 inch) to CSS pixels (1/96 inch): 300 units make 96px. Pixels,
		/// since browsers read the table's width and height attributes as pixels whatever
		/// unit follows the number.
		/// </summary>
		public float Scale
		{
			get { return 0.32f; }
		}

		public string Units
		{
			get { return "px"; }
		}

		public bool SupportImages
		{
			get { return fileName != null; }
		}

		/// <summary>
		/// Scales to pixels and rounds to 8 decimals: 100 becomes "32px".
		/// </summary>
		public string FormatUnits(float value)
		{
			return Math.Round(value * Scale, 8).ToString(nfi) + Units;
		}

		public void WriteLine()
		{
			if (filter.Formatting == Formatting.Readable)
				writer.WriteLine();
		}

		public void IncIndent()
		{
			writer.Indent++;
		}

		public void DecIndent()
		{
			writer.Indent--;
		}
	}
}
