/*
 * Drives the designer form through its mouse, clipboard, z-order and menu methods, and drives the
 * property-grid text editors and bindings tab through a hand-built editor host. Each test builds a
 * fresh form over the fields doc, page, text and box by calling Open. The private viewCanvas is
 * read by reflection so that page coordinates can become the view points the mouse methods take.
 * Positions and sizes are checked against the document's 50-unit grid with OnGrid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.Design;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.DOM.Design;
using JalveVex.Reporting.View;
using Xunit;
using TextBox = JalveVex.Reporting.DOM.TextBox;

namespace JalveVex.Tests
{
	/// <summary>
	/// What the property grid hands an editor: the edited instance, a dialog service that fills the
	/// dialog in, and the designer form's services for everything else.
	/// </summary>
	class EditorHost : ITypeDescriptorContext, IWindowsFormsEditorService
	{
		/// <summary>
		/// Services the host does not answer itself are asked of this provider. It must be set
		/// before GetService is called, or that call throws on null.
		/// </summary>
		public IServiceProvider Designer;
		/// <summary>
		/// Plays the user's part: it receives the editor's dialog form, may fill it in, and its
		/// result is what ShowDialog returns to the editor.
		/// </summary>
		public Func<Form, DialogResult> Dialog;
		public object Instance { get; set; }
		public PropertyDescriptor PropertyDescriptor { get; set; }
		public IContainer Container { get { return null; } }
		/// <summary>
		/// Returns the host itself for the editor service, so an editor's ShowDialog reaches
		/// Dialog; every other service type goes to Designer.
		/// </summary>
		public object GetService(Type t) { return t == typeof(IWindowsFormsEditorService) ? this : Designer.GetService(t); }
		public DialogResult ShowDialog(Form f) { return Dialog(f); }
		public void DropDownControl(Control c) { }
		public void CloseDropDown() { }
		/// <summary>
		/// Always answers true, so no editor is refused a write.
		/// </summary>
		public bool OnComponentChanging() { return true; }
		public void OnComponentChanged() { }
	}

	/// <summary>The old designer form driven by its mouse and edit methods.</summary>
	public class DesignerTests
	{
		/// <summary>
		/// xUnit makes a new class instance for each test, so these fields start fresh every time
		/// and the tests can reach them directly after Open.
		/// </summary>
		Document doc = new Document();
		Page page = new Page();
		TextBox text = new TextBox();
		Box box = new Box();

		/// <summary>A template page holding a TextBox and a Box, on a 50-unit grid.</summary>
		DesignerForm Open()
		{
			// A step of 50 is the unit OnGrid checks positions and sizes against.
			doc.GridStep = 50;
			doc.Pages.Add(page);
			page.InitNew();
			text.Location = new Vector(300, 300);
			text.Size = new Vector(600, 200);
			page.Controls.Add(text);
			box.Location = new Vector(1200, 300);
			box.Size = new Vector(600, 200);
			page.Controls.Add(box);
			DesignerForm form = new DesignerForm();
			// The form is returned undisposed, so every caller wraps it in a using block.
			form.AttachDocument(doc, string.Empty, 0);
			return form;
		}

		static Point View(DesignerForm form, Vector pagePoint)
		{
			// viewCanvas is private, so it is read by reflection; if that field is renamed,
			// GetField returns null and this line throws.
			ViewCanvas canvas = (ViewCanvas)typeof(DesignerForm).GetField("viewCanvas", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			return canvas.ToView((PointF)pagePoint);
		}

		static Point Center(DesignerForm form, ReportControl c)
		{
			// Pressing at the centre lands inside the control, away from the corner handles used
			// for resizing.
			return View(form, c.PageBounds.Center);
		}

		static bool OnGrid(float value)
		{
			// IEEERemainder gives the signed distance to the nearest multiple of 50, so 350 gives
			// 0 and 337 gives -13; the 0.01 tolerance absorbs float error.
			return Math.Abs(Math.IEEERemainder(value, 50)) < 0.01;
		}

		[Fact]
		public void ClickSelectsCtrlClickAddsAndDragMovesTheSelectionOnTheGrid()
		{
			using (DesignerForm form = Open())
			{
				// A plain click selects text alone.
				form.CanvasMouseDown(Center(form, text), Keys.None);
				Assert.Same(text, form.ReportControl);
				Point press = Center(form, box);
				// Control adds box to the selection, and ReportControl then reports box, the
				// control last clicked.
				form.CanvasMouseDown(press, Keys.Control);
				Assert.Same(box, form.ReportControl);

				// The 37 by 23 pixel drag is not a grid multiple, so the asserts only demand a
				// positive move that lands on the grid. text must shift by the same vector, which
				// shows that the whole selection moves.
				form.CanvasMouseMove(new Point(press.X + 37, press.Y + 23));
				Vector moved = box.Location - new Vector(1200, 300);
				Assert.True(moved.X > 0 && moved.Y > 0);
				Assert.True(OnGrid(box.Location.X) && OnGrid(box.Location.Y));
				Assert.Equal(new Vector(300, 300) + moved, text.Location);
			}
		}

		[Fact]
		public void WithoutSnapToGridTheMoveFollowsThePointer()
		{
			using (DesignerForm form = Open())
			{
				// Set after Open but before the press, so the drag sees snapping switched off.
				doc.SnapToGrid = false;
				Point press = Center(form, box);
				form.CanvasMouseDown(press, Keys.None);
				form.CanvasMouseMove(new Point(press.X + 37, press.Y));
				Assert.False(OnGrid(box.Location.X));
				// The pointer moved only sideways, so Y must stay at 300 to two decimals.
				Assert.Equal(300, box.Location.Y, 2);
				Assert.Equal(new Vector(300, 300), text.Location);
			}
		}

		[Fact]
		public void DraggingTheBottomRightHandleResizesOnTheGrid()
		{
			using (DesignerForm form = Open())
			{
				// The first click selects text so that its handles exist. The second press on the
				// bottom-right corner grabs a handle instead of starting a move, which is why
				// Location stays fixed.
				form.CanvasMouseDown(Center(form, text), Keys.None);
				Point handle = View(form, text.PageBounds.BottomRight);
				form.CanvasMouseDown(handle, Keys.None);
				form.CanvasMouseMove(new Point(handle.X + 40, handle.Y + 25));
				Assert.Equal(new Vector(300, 300), text.Location);
				Assert.True(text.Size.Width > 600 && text.Size.Height > 200);
				Assert.True(OnGrid(text.Size.Width) && OnGrid(text.Size.Height));
			}
		}

		[Fact]
		public void CopyAndPasteAddsAnEqualControlUnderANewName()
		{
			using (DesignerForm form = Open())
			{
				text.Text = "copied";
				form.CanvasMouseDown(Center(form, text), Keys.None);
				form.CopyToClipboard();
				form.PasteFromClipboard();
				// Paste appends, so the copy is the third control, at index 2; its Name must
				// differ from the original's.
				Assert.Equal(3, page.Controls.Count);
				TextBox pasted = Assert.IsType<TextBox>(page.Controls[2]);
				Assert.Equal("copied", pasted.Text);
				Assert.Equal(text.Location, pasted.Location);
				Assert.Equal(text.Size, pasted.Size);
				Assert.NotEqual(text.Name, pasted.Name);
			}
		}

		[Fact]
		public void ZOrderCommandsMoveTheSelectedControlInItsContainer()
		{
			using (DesignerForm form = Open())
			{
				// text starts at index 0 and box at 1, so front means index 1 and back means 0;
				// each single step then swaps the two.
				form.CanvasMouseDown(Center(form, text), Keys.None);
				form.SelectionBringToFront();
				Assert.Equal(1, page.Controls.IndexOf(text));
				form.SelectionPutToBack();
				Assert.Equal(0, page.Controls.IndexOf(text));
				form.SelectionMoveForward();
				Assert.Equal(1, page.Controls.IndexOf(text));
				form.SelectionMoveBackward();
				Assert.Equal(0, page.Controls.IndexOf(text));
			}
		}

		[Fact]
		public void TextEditorsAndTheBindingsTabWriteBackThroughTheFormsService()
		{
			using (DesignerForm form = Open())
			{
				form.CanvasMouseDown(Center(form, text), Keys.None);
				EditorHost host = new EditorHost();
				host.Designer = form;
				host.Instance = text;
				host.PropertyDescriptor = TypeDescriptor.GetProperties(text)["Text"];
				// The spaces set here are absent from the asserted result, so the editor must trim
				// the dialog's text.
				host.Dialog = f => { ((FormattedTextEditorForm)f).FormattedText = " <b>bold</b> "; return DialogResult.OK; };
				Assert.Equal("<b>bold</b>", new FormattedTextEditor().EditValue(host, host, "old"));
				host.Dialog = f => { ((RichTextEditorForm)f).textBox.Text = "rich"; return DialogResult.OK; };
				// Contains rather than Equal, because the returned string carries more than the
				// typed word.
				Assert.Contains("rich", (string)new RichTextEditor().EditValue(host, host, @"{\rtf1 old}"));

				// The bindings tab exposes bindable properties as descriptors. Setting an
				// expression creates a binding, and setting an empty string removes it.
				PropertyDescriptor value = new BindingsPropertyTab().GetProperties(host, text, null)["Value"];
				value.SetValue(text, "Items.Name");
				Assert.Equal("Items.Name", text.DataBindings.FindBinding("Value").Expression);
				value.SetValue(text, "");
				Assert.Null(text.DataBindings.FindBinding("Value"));
			}
		}

		static T Field<T>(DesignerForm form, string name)
		{
			// The same reflection read as View, for any private field of the form.
			return (T)typeof(DesignerForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		[Fact]
		public void CutRenameToATakenNameAndPageChoiceWorkFromTheForm()
		{
			using (DesignerForm form = Open())
			{
				// Renaming to a name that is already taken must not produce a duplicate, so text
				// ends up with a different name.
				text.Name = box.Name;
				Assert.NotEqual(box.Name, text.Name);

				form.CanvasMouseDown(Center(form, text), Keys.None);
				// The cut menu item is private, so it is fetched by reflection and clicked.
				Field<MenuItem>(form, "cutItem").PerformClick();
				Assert.DoesNotContain(text, page.Controls.Cast<ReportControl>());

				Page second = new Page();
				doc.Pages.Add(second);
				form.SelectPage(second);
				// PageIndex counts from 0, so the newly added second page is index 1.
				Assert.Equal(1, form.PageIndex);
			}
			// A form with no document attached must take an arrow key on its canvas without
			// throwing. OnKeyDown is protected, so it is invoked by reflection.
			using (DesignerForm empty = new DesignerForm())
			{
				typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(Field<ViewCanvas>(empty, "viewCanvas"), new object[] { new KeyEventArgs(Keys.Left) });
			}
		}
	}
}
