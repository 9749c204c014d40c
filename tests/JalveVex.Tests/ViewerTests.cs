/*
 * Tests a ReportViewer over a three-page document. ThreePages renders that document, saves it to a
 * temporary file and loads it through a second generator. Each test builds its own viewer and
 * reads its state back from the status bar: panel 0 holds the page text and panel 1 the zoom. Find
 * and ZoomMenu reach the viewer through its search handler and the status bar's context menu,
 * which is the same path user actions take.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JalveVex.Reporting.Components;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.View;
using Xunit;

namespace JalveVex.Tests
{
	public class ViewerTests
	{
		/// <summary>
		/// A three-page document rendered and saved by a generator, loaded into another one and shown
		/// in the viewer, as the viewer program does.
		/// </summary>
		static ReportViewer ThreePages()
		{
			Document template = new Document();
			template.ScriptLanguage = ScriptLanguage.CSharp;
			// "common" is on the first and third pages and "beta" is only on the second, so a
			// search from the current hit has to skip the middle page.
			foreach (ReportControl[] controls in new ReportControl[][] {
				new ReportControl[] { ExportDocuments.Text("a", "alpha", 100, 100, 600, 100), ExportDocuments.Text("c1", "common", 100, 300, 600, 100) },
				new ReportControl[] { ExportDocuments.Text("b", "beta", 100, 100, 600, 100) },
				new ReportControl[] { ExportDocuments.Text("c3", "common", 100, 100, 600, 100) } })
			{
				Page page = new Page();
				template.Pages.Add(page);
				foreach (ReportControl control in controls)
					page.Controls.Add(control);
			}
			ReportGenerator generator = new ReportGenerator();
			generator.Template = template;
			generator.RenderDocument(new RecordingSite());
			// The temporary file is deleted straight after LoadDocument, so the viewer depends
			// only on what source read in, not on the file.
			string file = Path.GetTempFileName();
			generator.SaveDocument(file);
			ReportGenerator source = new ReportGenerator();
			source.LoadDocument(file);
			File.Delete(file);
			ReportViewer viewer = new ReportViewer();
			viewer.Source = source;
			return viewer;
		}

		static StatusBar Status(ReportViewer viewer)
		{
			// Single throws unless the viewer holds exactly one StatusBar, so a missing or
			// duplicated bar fails every test that reads status text.
			return viewer.Controls.OfType<StatusBar>().Single();
		}

		static void Find(ReportViewer viewer, string text, FindScope scope)
		{
			FindTextArgument argument = new FindTextArgument();
			argument.FindText = text;
			argument.FindScope = scope;
			// The sender is null; the viewer only gets the argument wrapped in FindEventArgs.
			viewer.StartFindText(null, new FindEventArgs(argument));
		}

		static void ZoomMenu(ReportViewer viewer, string item)
		{
			// The item is matched by its exact caption, such as "200%" or "Whole Page", and Single
			// throws if no item or several items have that text.
			Status(viewer).ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == item).PerformClick();
		}

		[Fact]
		public void OpensOnTheFirstPage()
		{
			ReportViewer viewer = ThreePages();
			Assert.Equal(0, viewer.PageIndex);
			Assert.Equal("Page 1 of 3", Status(viewer).Panels[0].Text);
		}

		[Fact]
		public void NextLastAndFirstMoveBetweenPagesAndStopAtTheEnds()
		{
			ReportViewer viewer = ThreePages();
			viewer.NextPage();
			Assert.Equal(1, viewer.PageIndex);
			viewer.LastPage();
			// NextPage on the last page leaves the zero-based index at 2 instead of moving past
			// the end.
			viewer.NextPage();
			Assert.Equal(2, viewer.PageIndex);
			Assert.Equal("Page 3 of 3", Status(viewer).Panels[0].Text);
			viewer.FirstPage();
			// PreviousPage on the first page likewise keeps the index at 0.
			viewer.PreviousPage();
			Assert.Equal(0, viewer.PageIndex);
		}

		[Fact]
		public void FindGoesToThePageHoldingTheText()
		{
			ReportViewer viewer = ThreePages();
			// The upper-case "BETA" still finds the lower-case "beta" on page index 1.
			Find(viewer, "BETA", FindScope.FromBegin);
			Assert.Equal(1, viewer.PageIndex);
		}

		[Fact]
		public void FindFromCurrentGoesToTheNextHit()
		{
			ReportViewer viewer = ThreePages();
			Find(viewer, "common", FindScope.FromBegin);
			Assert.Equal(0, viewer.PageIndex);
			// FromCurrent passes over the hit already shown on page 0 and the page without the
			// text, and lands on index 2.
			Find(viewer, "common", FindScope.FromCurrent);
			Assert.Equal(2, viewer.PageIndex);
		}

		[Fact]
		public void ZoomMenuSetsThePercentage()
		{
			ReportViewer viewer = ThreePages();
			ZoomMenu(viewer, "200%");
			Assert.Equal("Zoom: 200%", Status(viewer).Panels[1].Text);
		}

		[Fact]
		public void WholePageZoomsOutFurtherThanPageWidthForAPortraitPage()
		{
			ReportViewer viewer = ThreePages();
			// An 800 by 400 viewer is wider than it is tall, so fitting a whole portrait page has
			// to zoom further out than fitting its width.
			viewer.Size = new System.Drawing.Size(800, 400);
			ZoomMenu(viewer, "Page Width");
			// Strips the label and sign from a panel text such as "Zoom: 137%" to leave 137.
			int width = int.Parse(Status(viewer).Panels[1].Text.Replace("Zoom: ", "").Replace("%", ""));
			ZoomMenu(viewer, "Whole Page");
			int whole = int.Parse(Status(viewer).Panels[1].Text.Replace("Zoom: ", "").Replace("%", ""));
			Assert.True(whole < width, width + " " + whole);
		}

		[Fact]
		public void PageWidthIsAppliedToTheFirstDocumentAndSaveWaitsForOne()
		{
			ReportViewer viewer = ThreePages();
			string first = Status(viewer).Panels[1].Text;
			ZoomMenu(viewer, "Page Width");
			// Choosing Page Width does not change the zoom text, which shows the first document
			// opened already at page width.
			Assert.Equal(Status(viewer).Panels[1].Text, first);

			// An empty generator has no rendered document; SaveReport has to return without
			// throwing for the test to pass.
			viewer.Source = new ReportGenerator();
			viewer.SaveReport();
		}
	}
}
