using System;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Web;
using System.ComponentModel;
using System.ComponentModel.Design;
using JalveVex.Reporting.Export.Html;

namespace JalveVex.Reporting.Web
{
	/// <summary>
	/// Defines the settings for HTML export.
	/// </summary>
	public sealed class HtmlExportSettings
	{
		/// <summary>
		/// Each field initializer here must equal the DefaultValue attribute on its property. The
		/// designer writes out only values that differ from DefaultValue, so a mismatch would make
		/// a changed setting look unchanged, or an unchanged one be written out.
		/// </summary>
		private ExportMode exportMode = ExportMode.Table;
		private Formatting formatting = Formatting.Readable;
		/// <summary>
		/// 96 pixels per inch is the usual screen resolution, so by default exported images render
		/// at one image pixel per screen pixel.
		/// </summary>
		private int imagesResolution = 96;
		private bool textObjectOnly = false;
		private bool insertHyperLinks = false;
		private bool replaceWhiteSpaceWithNBSP = false;
		private bool preserveLineBreaks = false;
		/// <summary>
		/// Blank cells and original sizes are kept by default, while the Ignore flags below default
		/// to false, so unchanged settings keep the report's layout and styling.
		/// </summary>
		private bool preserveBlankCells = true;
		private bool preserveOriginalSizes = true;
		private bool ignoreFonts = false;
		private bool ignoreFills = false;
		private bool ignoreBorders = false;
		private bool ignoreTextAlignment = false;
		private int accuracy = 10;

		/// <summary>
		/// Gets or sets the export mode.
		/// </summary>
		[Category("Filter Options"), 
		DefaultValue(ExportMode.Table), 
		NotifyParentProperty(true)]
		public ExportMode ExportMode
		{
			get { return this.exportMode; }
			set { this.exportMode = value; }
		}

		/// <summary>
		/// Gets or sets formatting method.
		/// </summary>
		[Category("Filter Options"), 
		DefaultValue(Formatting.Readable), 
		NotifyParentProperty(true)]
		public Formatting Formatting
		{
			get { return this.formatting; }
			set { this.formatting = value; }
		}

		/// <summary>
		/// Specifies the resolution, in pixels per inch, of exported images.
		/// </summary>
		[Category("Filter Options"), 
		DefaultValue(96), 
		NotifyParentProperty(true)]
		public int ImagesResolution
		{
			get { return this.imagesResolution; }
			set { this.imagesResolution = value; }
		}

		/// <summary>
		/// Specifies whether output should consist of TextObject objects only.
		/// </summary>
		[Category("Filter Options"), 
		DefaultValue(false), 
		NotifyParentProperty(true)]
		public bool TextObjectOnly
		{
			get { return this.textObjectOnly; }
			set { this.textObjectOnly = value; }
		}

		/// <summary>
		/// Specifies whether to save hyperlink to file.
		/// </summary>
		[Category("Filter Options"), 
		DefaultValue(false), 
		NotifyParentProperty(true)]
		public bool InsertHyperLinks
		{
			get { return this.insertHyperLinks; }
			set { this.insertHyperLinks = value; }
		}

		/// <summary>
		/// Specifies whether to replace whitespace with NBSP, if exported text has more than one space in a row.
		/// </summary>
		[Category("Filter Options"), 
		DefaultValue(false), 
		NotifyParentProperty(true)]
		public bool ReplaceWhiteSpaceWithNBSP
		{
			get { return this.replaceWhiteSpaceWithNBSP; }
			set { this.replaceWhiteSpaceWithNBSP = value; }
		}

		/// <summary>
		/// Specifies whether to preserve line breaks.
		/// </summary>
		[Category("Filter Options"), 
		DefaultValue(false), 
		NotifyParentProperty(true)]
		public bool PreserveLineBreaks
		{
			get { return this.preserveLineBreaks; }
			set { this.preserveLineBreaks = value; }
		}

		/// <summary>
		/// Specifies whether to preserve blank cells.
		/// </summary>
		[Category("Filter Options"), 
		DefaultValue(true), 
		NotifyParentProperty(true)]
		public bool PreserveBlankCells
		{
			get { return this.preserveBlankCells; }
			set { this.preserveBlankCells = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether export filter must preserve width/height of all objects.
		/// </summary>
		[Category("Filter Options"), 
		DefaultValue(true), 
		NotifyParentProperty(true)]
		public bool PreserveOriginalSizes
		{
			get { return this.preserveOriginalSizes; }
			set { this.preserveOriginalSizes = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the text objects will preserve the fonts.
		/// </summary>
		[Category("Filter Options"), 
		DefaultValue(false), 
		NotifyParentProperty(true)]
		public bool IgnoreFonts
		{
			get { return this.ignoreFonts; }
			set { this.ignoreFonts = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether objects will preserve the fill color.
		/// </summary>
		[Category("Filter Options"), 
		DefaultValue(false), 
		NotifyParentProperty(true)]
		public bool IgnoreFills
		{
			get { return this.ignoreFills; }
			set { this.ignoreFills = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether objects will preserve the border color.
		/// </summary>
		[Category("Filter Options"), 
		DefaultValue(false), 
		NotifyParentProperty(true)]
		public bool IgnoreBorders
		{
			get { return this.ignoreBorders; }
			set { this.ignoreBorders = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether text objects will preserve the text alignment.
		/// </summary>
		[Category("Filter Options"), 
		DefaultValue(false), 
		NotifyParentProperty(true)]
		public bool IgnoreTextAlignment
		{
			get { return this.ignoreTextAlignment; }
			set { this.ignoreTextAlignment = value; }
		}

		/// <summary>
		/// Gets or sets precision when positioning the objects.
		/// </summary>
		[Category("Filter Options"), 
		DefaultValue(10), 
		NotifyParentProperty(true)]
		public int Accuracy
		{
			get { return this.accuracy; }
			set { this.accuracy = value; }
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
		public override string ToString()
		{
			// Returning an empty string leaves the collapsed value of this expandable property
			// blank in the property grid, so the type name does not appear there.
			return string.Empty;
		}
	}
}
