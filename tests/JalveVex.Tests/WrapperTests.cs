/*
 * Renders an 80-item report and saves it to a temporary file, then gives ReportViewerWrapper that
 * file's URI as DocumentUrl. The test checks that the viewer inside the wrapper shows the same
 * page count and the same texts on the second page, opened at the first page.
 */
using System;
using System.IO;
using System.Linq;
using JalveVex.Reporting.Components;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.View;
using WebReportViewer;
using Xunit;

namespace JalveVex.Tests
{
	public class WrapperTests
	{
		[Fact]
		public void DocumentUrlShowsTheSavedDocument()
		{
			string documentFile = Path.GetTempFileName();
			ReportGenerator generator = CoreTests.Generator(ReportTemplates.ItemsReport(), CoreTests.Items(80));
			Document doc = generator.RenderDocument(new RecordingSite());
			generator.SaveDocument(documentFile);
			ReportViewerWrapper wrapper = new ReportViewerWrapper();
			wrapper.DocumentUrl = new Uri(documentFile).AbsoluteUri;
			// The file is deleted right after DocumentUrl is set, so the setter must already have
			// loaded the document.
			File.Delete(documentFile);
			ReportViewer viewer = wrapper.Controls.OfType<ReportViewer>().Single();
			Document shown = viewer.Source.Document;
			// At least two pages are required so that index 1 exists in both documents.
			Assert.True(doc.Pages.Count >= 2);
			Assert.Equal(doc.Pages.Count, shown.Pages.Count);
			Assert.Equal(ReportTemplates.Texts(doc.Pages[1]).ToArray(), ReportTemplates.Texts(shown.Pages[1]).ToArray());
			Assert.Equal(0, viewer.PageIndex);
		}
	}
}
