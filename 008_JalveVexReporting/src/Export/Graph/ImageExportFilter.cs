using System.IO;
using System.Drawing.Imaging;

using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Graph {
public abstract class ImageExportFilter : ExportFilter {

  protected abstract void ExportPage(Page page,string fileName);

  public ImageExportFilter() {
  }

  private void DoExport(Document document,string fileName) {
		int pageCounter = 1;
		// Each page goes to its own file named base_N.ext, counting from 1; a document with no
		// pages writes no files.
		foreach (Page page in document.Pages)  {
			// Only the bare file name is kept, so the directory and extension passed in are
			// dropped.
			string fname = Path.GetFileNameWithoutExtension(fileName)+
				"_"+(pageCounter++).ToString()+"."+GetFilterFileExtension();
			ExportPage(page,fname);
		}
	}

	/// <summary>
	/// The showDialog flag is ignored; export always runs without a dialog.
	/// </summary>
	public override void Export(Document document, string fileName, bool showDialog) {
		DoExport(document,fileName);
	}

	public override void ShowDialog() {
	}
}
}
