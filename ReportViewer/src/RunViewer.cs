namespace ReportViewer
{
  using System;
  using System.Windows.Forms;
  
  using JalveVex.Reporting.Components;
  using JalveVex.Reporting.Export.CSV;
  using JalveVex.Reporting.Export.Excel;
  using JalveVex.Reporting.Export.Graph;
  using JalveVex.Reporting.Export.Html;
  using JalveVex.Reporting.Export.PDF;
  using JalveVex.Reporting.View;

  /// <summary>
  /// Run Report Viewer - for debugging purpose.
  /// </summary>
  class RunViewer
  {
    /// <summary>
    /// The main entry point for the program
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      //initialize filters
      CSVExportFilter csvFilter = new CSVExportFilter();
      // The filters are never passed to the viewer, so creating them here is what makes them
      // available for export.
      PDFExportFilter pdfFilter = new PDFExportFilter();
      ExcelExportFilter excelFilter = new ExcelExportFilter();
      HtmlExportFilter htmlFilter = new HtmlExportFilter();
      // One image filter registers all the image formats.
      BitmapExportFilter imageFilter = new BitmapExportFilter();

      ReportGenerator viewer = new ReportGenerator();

      string fileName = string.Empty;

      //load the document to preview
      //by passing document name in a command line arguments
      if ( args.Length > 0 )
      {
        fileName = args[0];
      }

      // An unquoted path containing spaces arrives split into several arguments, so the pieces are
      // rejoined with single spaces. Runs of spaces or tabs in the path are not restored.
      for ( int i = 1; i < args.Length; i++ )
      {
        fileName += " " + args[i];
      }

      // Load document to view
      if ( fileName.Length != 0 ) viewer.LoadDocument( fileName );

      // Run preview
      using ( PreviewForm p = new PreviewForm( viewer ) )
      {
        // With no arguments nothing is loaded and the preview opens empty.
        p.ShowDialog();
      }
    }
  }
}
