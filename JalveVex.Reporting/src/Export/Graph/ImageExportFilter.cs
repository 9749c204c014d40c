using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;

using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Graph {
public abstract class ImageExportFilter : ExportFilter {

  protected abstract void ExportPage(Page page,string fileName);

  /// <summary>
  /// The first use of any image filter offers all four image formats for export.
  /// </summary>
  static ImageExportFilter() {
		ExportFilters.Add(BitmapExportFilterFactory.Factory);
		ExportFilters.Add(GifExportFilterFactory.Factory);
		ExportFilters.Add(JpgExportFilterFactory.Factory);
		ExportFilters.Add(EmfExportFilterFactory.Factory);
  }

  public ImageExportFilter() {
  }

  private void DoExport(Document document,string fileName) {
		int pageCounter = 1;
		// Each page goes to its own file named base_N.ext, counting from 1; a document with no
		// pages writes no files.
		foreach (Page page in document.Pages)  {
			// The page files go into the folder of the name passed in; its extension is dropped.
			string fname = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileName)), Path.GetFileNameWithoutExtension(fileName)+
				"_"+(pageCounter++).ToString()+"."+GetFilterFileExtension());
			ExportPage(page,fname);
		}
	}

	/// <summary>
	/// The showDialog flag is ignored; export always runs without a dialog.
	/// </summary>
	public override void Export(Document document, string fileName, bool showDialog) {
		DoExport(document,fileName);
	}

	public override DialogResult ShowDialog() {
		return DialogResult.OK;
	}
}
}
