/*
 * Starts the example web host in-process on a free loopback port and requests Default.aspx. The
 * test checks that the page shows only page 1 of the fruit report. It then follows the page's PDF
 * link and reads the text with the external pdftotext tool, where page 3 has to appear. Finally it
 * requests the page again with its own query string and follows the image and PDF links once more.
 * The host is stopped in the finally block even when an assertion fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using JalveVex.Reporting.Web.Example;
using Xunit;

namespace JalveVex.Tests
{
	public class WebViewerTests
	{
		/// <summary>
		/// The example's Default.aspx, served by the example's in-process host: page 1 of the
		/// three-page report with its pager, then the PDF its link names.
		/// </summary>
		[Fact]
		public void ViewerServesFirstPageAndPdf()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the test's output folder until a folder holds JalveVex.sln, so the
			// example site can be found by its place in the source tree.
			while (!File.Exists(Path.Combine(root, "JalveVex.sln")))
				root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
			// Binding to port 0 lets the system choose an unused port; the probe is stopped to
			// free that port for the host.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			ListenerHost host = Program.Start(Path.Combine(root, "JalveVex.Reporting.Web", "example"), port);
			try
			{
				WebClient client = new WebClient();
				string html = client.DownloadString("http://127.0.0.1:" + port + "/Default.aspx");
				Assert.Contains("Web Viewer - Unregistered", html);
				Assert.Contains("Page 1 of 3", html);
				Assert.Contains("Fruit report, page 1", html);
				Assert.Contains("Apples", html);
				Assert.DoesNotContain("Pears", html);

				// Captures the href that ends in format=pdf and turns the "&amp;" that HTML
				// attributes use back into "&" so the query string is intact.
				string pdfLink = Regex.Match(html, "href=\"([^\"]*format=pdf)\"").Groups[1].Value.Replace("&amp;", "&");
				byte[] pdf = client.DownloadData(pdfLink);
				// ResponseHeaders describe the most recent request, so this checks the PDF
				// response itself.
				Assert.Equal("application/pdf", client.ResponseHeaders["Content-Type"]);
				string file = Path.Combine(Path.GetTempPath(), "web-" + Guid.NewGuid().ToString("N") + ".pdf");
				File.WriteAllBytes(file, pdf);
				string text = PdfToText(file);
				File.Delete(file);
				// Unlike the HTML page, the PDF holds the whole report, so text from page 3 is
				// present.
				Assert.Contains("Fruit report, page 3", text);
				Assert.Contains("Plums", text);

				// Asked for with a query string of its own, the page's image and PDF links still reach the control.
				html = client.DownloadString("http://127.0.0.1:" + port + "/Default.aspx?from=menu");
				client.DownloadData(Regex.Match(html, "src=\"([^\"]*format=gif)\"").Groups[1].Value.Replace("&amp;", "&"));
				Assert.Equal("image/gif", client.ResponseHeaders["Content-Type"]);
				client.DownloadData(Regex.Match(html, "href=\"([^\"]*format=pdf)\"").Groups[1].Value.Replace("&amp;", "&"));
				Assert.Equal("application/pdf", client.ResponseHeaders["Content-Type"]);
			}
			finally
			{
				host.Stop();
			}
		}

		static string PdfToText(string file)
		{
			// Passing "-" as the output file makes pdftotext write the text to standard output.
			ProcessStartInfo info = new ProcessStartInfo("pdftotext", file + " -");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using (Process process = Process.Start(info))
			{
				// Standard output is read to the end before WaitForExit, so a full pipe cannot
				// stall the child process while the test waits for it.
				string text = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return text;
			}
		}
	}
}
