using System.Drawing;
using System.Web.UI;

namespace JalveVex.Reporting.Export.Html
{
	/// <summary>
	/// Where an HtmlExportFilter writes: the writer, the images a page needs and the units that
	/// sizes are given in.
	/// </summary>
	public interface IHtmlContext
	{
		HtmlTextWriter Writer { get; }

		/// <summary>
		/// Keeps the image and returns the URL that the html refers to it by. The caller disposes
		/// the bitmap as soon as this returns.
		/// </summary>
		string AddImage(Bitmap bitmap);

		/// <summary>
		/// Factor from document units (1/300 inch) to Units.
		/// </summary>
		float Scale { get; }

		/// <summary>
		/// CSS unit of the formatted sizes, such as "pt".
		/// </summary>
		string Units { get; }

		/// <summary>
		/// False when AddImage can keep no images; controls drawn as images are then left out.
		/// </summary>
		bool SupportImages { get; }

		/// <summary>
		/// A size in document units as a CSS length in Units.
		/// </summary>
		string FormatUnits(float value);

		/// <summary>
		/// The filter exporting into this context, whose options the table layout reads; the
		/// filter sets itself here when it starts an export.
		/// </summary>
		HtmlExportFilter Filter { get; set; }

		/// <summary>
		/// Ends the line when the filter's Formatting is Readable.
		/// </summary>
		void WriteLine();

		void IncIndent();

		void DecIndent();
	}
}
