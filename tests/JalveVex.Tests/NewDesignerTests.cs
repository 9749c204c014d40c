/*
 * Exercises the command-based report designer on the items report template. Add, property change
 * and delete, each recorded as a command, must undo and redo in order. Actions bound to menu items
 * must run and follow their enabled and checked state. The delete action must remove a selection
 * as one undoable step, and clearing the selection must drop a selected non-control object.
 */
using System.Windows.Forms;
using JalveVex.Reporting.CommandModel;
using JalveVex.Reporting.Designer;
using JalveVex.Reporting.DOM;
using Xunit;
using TextBox = JalveVex.Reporting.DOM.TextBox;
using ContainerControl = JalveVex.Reporting.DOM.ContainerControl;

namespace JalveVex.Tests
{
	public class NewDesignerTests
	{
		/// <summary>
		/// Each call builds a new designer over a fresh items report, so the tests share no state.
		/// </summary>
		static ReportDesigner Designer(out Document doc)
		{
			ReportDesigner designer = new ReportDesigner();
			doc = ReportTemplates.ItemsReport();
			designer.Document = doc;
			return designer;
		}

		[Fact]
		public void AddDeleteAndPropertyChangeUndoAndRedo()
		{
			Document doc;
			ReportDesigner designer = Designer(out doc);
			ContainerControl header = (ContainerControl)doc.ControlByName("PageHeader1");

			TextBox added = new TextBox();
			// GetNewName yields textBox1 here, the name looked up later after undo and redo.
			added.Name = designer.GetNewName("textBox");
			header.Controls.Add(added);
			// The change is made first and recorded afterwards: AddCommand gets the already-added
			// control and its index, the last one in header.
			designer.AddCommand(new AddCommand(added, header.Controls, header.Controls.Count - 1));
			added.Text = "new";
			// Old and new values are passed, so Undo can restore the empty text.
			designer.ObjectPropertyChanged(added, "Text", "", "new");
			ReportControl title = doc.ControlByName("Title");
			header.Controls.Remove(title);
			// Title is recorded at index 0, where it stood before removal, and undo puts it back
			// there.
			designer.AddCommand(new DeleteCommand(title, header.Controls, 0));

			// Undo runs in reverse order: first the delete, then the text change, then the add;
			// after the third, the Undo action is disabled.
			designer.Undo();
			Assert.Same(title, header.Controls[0]);
			Assert.Same(header, title.Parent);
			designer.Undo();
			Assert.Equal("", added.Text);
			designer.Undo();
			Assert.Null(doc.ControlByName("textBox1"));
			Assert.False(designer.Actions["Undo"].Enabled);

			// Three redos replay all three commands and leave nothing to redo.
			designer.Redo();
			designer.Redo();
			designer.Redo();
			Assert.Same(added, doc.ControlByName("textBox1"));
			Assert.Equal("new", added.Text);
			Assert.Null(doc.ControlByName("Title"));
			Assert.False(designer.Actions["Redo"].Enabled);
		}

		[Fact]
		public void ActionBoundToMenuItemRunsItsExecute()
		{
			Document doc;
			ReportDesigner designer = Designer(out doc);
			int runs = 0;
			designer.Actions["ShowGrid"].Execute += delegate { runs++; };
			MenuItem item = new MenuItem();
			designer.Actions["ShowGrid"].BindControl(item);
			// ShowGrid toggles the document flag, and the bound item's Checked follows it.
			bool grid = doc.ShowGrid;

			item.PerformClick();
			Assert.Equal(1, runs);
			Assert.Equal(!grid, doc.ShowGrid);
			Assert.Equal(doc.ShowGrid, item.Checked);

			// After unbinding, clicks no longer reach the action, so runs stays at 1.
			designer.Actions["ShowGrid"].UnbindControl(item);
			item.PerformClick();
			Assert.Equal(1, runs);
		}

		[Fact]
		public void DeleteActionRemovesTheSelectionAndUndoPutsItBack()
		{
			Document doc;
			ReportDesigner designer = Designer(out doc);
			ReportControl name = doc.ControlByName("NameText");
			ReportControl amount = doc.ControlByName("AmountText");
			ContainerControl detail = (ContainerControl)doc.ControlByName("Detail1");
			MenuItem delete = new MenuItem();
			MenuItem undo = new MenuItem();
			designer.Actions["DeleteObjects"].BindControl(delete);
			designer.Actions["Undo"].BindControl(undo);
			// Delete starts disabled because nothing is selected.
			Assert.False(delete.Enabled);

			designer.Selection.Select(new ReportControl[] {name, amount});
			Assert.True(delete.Enabled);
			delete.PerformClick();
			Assert.Empty(detail.Controls);
			Assert.True(designer.Selection.IsEmpty);

			// One undo restores both controls in their original order, which empties the history
			// and disables Undo.
			undo.PerformClick();
			Assert.Equal(2, detail.Controls.Count);
			Assert.Same(name, detail.Controls[0]);
			Assert.Same(amount, detail.Controls[1]);
			Assert.False(undo.Enabled);
		}

		[Fact]
		public void ClearDropsASelectedNonControlObject()
		{
			Document doc;
			ReportDesigner designer = Designer(out doc);
			designer.Selection.SelectedObject = doc;
			designer.Selection.Clear();
			Assert.Null(designer.Selection.SelectedObject);
		}
	}
}
