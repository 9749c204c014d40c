using System;
using System.Windows.Forms;

namespace WebReportViewer.Example
{
	/// <summary>
	/// Does a browser host's part: shows ReportViewerWrapper in a window and hands it the document's URL.
	/// </summary>
	public class Program
	{
		/// <summary>
		/// args[0]: the URL of a saved document (http://… or file://…).
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			using (Form form = new Form())
			{
				ReportViewerWrapper wrapper = new ReportViewerWrapper();
				wrapper.Dock = DockStyle.Fill;
				form.Text = "WebReportViewer";
				form.Size = new System.Drawing.Size(800, 600);
				form.Controls.Add(wrapper);
				if (args.Length > 0)
					wrapper.DocumentUrl = args[0];
				Application.Run(form);
			}
		}
	}
}
