/*
 * Windows Forms control that edits a report Document on a double-buffered canvas framed by two
 * rulers and two scroll bars, sending canvas mouse events to the current DesignerMouseMode and
 * drawing through a DesignerViewController made for each document. Edits are kept as Command
 * objects on an undo and a redo list; BeginCommand and EndCommand join nested edits into one step.
 * Each recorded step marks the document modified and calls UpdateView, which sends flags to every
 * registered tool and then refreshes the action states, scroll bars, rulers and canvas. The named
 * actions map menu and toolbar commands to private handlers, and UpdateActions enables only those
 * that can run, because most handlers dereference the document and view controller without checks.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Serialization;
using JalveVex.Reporting.CommandModel;
using JalveVex.Reporting.Components;
using JalveVex.Reporting.Components.Design;
using JalveVex.Reporting.Data;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Rendering;
using JalveVex.Reporting.View;
using JalveVex.Reporting.Wizards;
using JalveVex.Reporting.Windows.Forms;

namespace JalveVex.Reporting.Designer
{
	/// <summary>
	/// Page editor of the designer: shows the current page of Document, runs the current mouse
	/// mode on it, keeps the selection and the undo and redo steps, and tells the registered
	/// tools what changed. Its commands are the named Actions that menus and toolbars bind to.
	/// </summary>
	[ToolboxItem(true)]
	public class ReportDesigner : UserControl, IReportDesignerService
	{
		/// <summary>
		/// Null until set through Document; every view and edit action needs it.
		/// </summary>
		private Document document = null;
		private IDataSourceManager dataSourceManager = null;
		/// <summary>
		/// Created anew for each document and null when there is none; the canvas handlers do
		/// nothing while it is null.
		/// </summary>
		private DesignerViewController viewController = null;
		/// <summary>
		/// Its Changed event is hooked in the constructor, so each selection change refreshes the
		/// tools and actions.
		/// </summary>
		private SelectionGroup selection = new SelectionGroup();
		/// <summary>
		/// Gets the canvas mouse and paint events. It is set through MouseMode so it always has
		/// this designer attached.
		/// </summary>
		private DesignerMouseMode mouseMode;
		/// <summary>
		/// Notified through a cloned list, so a tool may add or remove tools while it is being
		/// notified.
		/// </summary>
		private ArrayList tools = new ArrayList();
		private DesignerActionCollection actions = new DesignerActionCollection();
		/// <summary>
		/// The last element is the step Undo reverses next; Undo moves it to redoStack.
		/// </summary>
		private ArrayList undoStack = new ArrayList();
		/// <summary>
		/// Cleared whenever a new step is recorded, because its steps no longer follow from the
		/// current state.
		/// </summary>
		private ArrayList redoStack = new ArrayList();
		/// <summary>
		/// Collects the commands while BeginCommand calls are open; commandLevel counts them.
		/// </summary>
		private CommandGroup commandGroup = null;
		/// <summary>
		/// Depth of open BeginCommand calls; while it is above zero, AddCommand only collects.
		/// </summary>
		private int commandLevel = 0;
		/// <summary>
		/// Set by every recorded step and by each undo or redo. Cleared by a successful save or a
		/// new Document; CheckSaveDocument reads it.
		/// </summary>
		private bool modified = false;
		/// <summary>
		/// An empty name makes SaveDocument ask for one first.
		/// </summary>
		private string fileName = string.Empty;
		private bool autoLayoutBands = false;
		/// <summary>
		/// Switched by the ShowRulers action; it hides both rulers.
		/// </summary>
		private bool showRulers = true;
		private CompilerResults compilerResults = null;
		private int changeReports = 0;

		private DesignerCanvas canvas;
		private HRuler hRuler;
		private VRuler vRuler;
		private HScrollBar hScrollBar;
		private VScrollBar vScrollBar;

		/// <summary>
		/// The order matters: the MouseMode setter uses the canvas and looks up actions by name, so
		/// the child controls and the actions must exist before a mode is set.
		/// </summary>
		public ReportDesigner()
		{
			InitializeComponent();
			selection.Changed += new EventHandler(selection_Changed);
			InitActions();
			// With no document yet, the UpdateActions call in this setter leaves every document
			// action disabled.
			MouseMode = DesignerMouseMode.Select;
		}

		/// <summary>
		/// Builds the child controls and wires the canvas paint, mouse, key and resize events to
		/// the handlers of this class.
		/// </summary>
		private void InitializeComponent()
		{
			this.canvas = new DesignerCanvas();
			this.hRuler = new HRuler();
			this.vRuler = new VRuler();
			this.hScrollBar = new HScrollBar();
			this.vScrollBar = new VScrollBar();
			this.SuspendLayout();
			this.canvas.Dock = DockStyle.Fill;
			this.canvas.BackColor = SystemColors.AppWorkspace;
			this.canvas.Paint += new PaintEventHandler(this.canvas_Paint);
			this.canvas.MouseDown += new MouseEventHandler(this.canvas_MouseDown);
			this.canvas.MouseMove += new MouseEventHandler(this.canvas_MouseMove);
			this.canvas.MouseUp += new MouseEventHandler(this.canvas_MouseUp);
			this.canvas.MouseWheel += new MouseEventHandler(this.canvas_MouseWheel);
			this.canvas.KeyDown += new KeyEventHandler(this.canvas_KeyDown);
			this.canvas.Resize += new EventHandler(this.canvas_Resize);
			this.hRuler.Dock = DockStyle.Top;
			this.hRuler.Height = 24;
			this.hRuler.FreeSpace = 24;
			this.vRuler.Dock = DockStyle.Left;
			this.vRuler.Width = 24;
			this.hScrollBar.Dock = DockStyle.Bottom;
			this.hScrollBar.Scroll += new ScrollEventHandler(this.hScrollBar_Scroll);
			this.vScrollBar.Dock = DockStyle.Right;
			this.vScrollBar.Scroll += new ScrollEventHandler(this.vScrollBar_Scroll);
			// Docking runs from the last control added to the first, so the canvas fills what the
			// rulers and scroll bars leave.
			this.Controls.Add(this.canvas);
			this.Controls.Add(this.hScrollBar);
			this.Controls.Add(this.vScrollBar);
			this.Controls.Add(this.vRuler);
			this.Controls.Add(this.hRuler);
			this.Name = "ReportDesigner";
			this.Size = new Size(400, 300);
			this.ResumeLayout(false);
		}

		#region Properties

		[Browsable(false), DefaultValue(null)]
		public Document Document
		{
			get
			{
				return document;
			}
			// Resets everything tied to the old document. A null value leaves the designer empty,
			// with the scroll bars disabled and no page drawn.
			set
			{
				// Cleared first, so no selected control of the old document stays selected.
				selection.Clear();
				// The old controller is unhooked, so it can no longer trigger redraws of this
				// designer.
				if (viewController != null)
					viewController.NeedInvalidate -= new EventHandler(viewController_NeedInvalidate);
				document = value;
				viewController = null;
				// Old steps refer to the old document's objects, so both lists are emptied.
				undoStack.Clear();
				redoStack.Clear();
				modified = false;
				compilerResults = null;
				if (document != null)
				{
					// A document without pages gets one, so there is always a page to show.
					if (document.Pages.Count == 0)
					{
						// The name "page1" is why a later AddPage gets "page2" from GetNewName.
						Page page = new Page();
						page.Name = "page1";
						document.Pages.Add(page);
					}
					viewController = new DesignerViewController(document);
					// The controller lays out the page for the current canvas size; canvas_Resize
					// keeps this value current.
					viewController.ClientSize = canvas.ClientSize;
					viewController.NeedInvalidate += new EventHandler(viewController_NeedInvalidate);
					viewController.Invalidate();
				}
				// Init and every other flag are set, so each tool reloads everything for the new
				// document.
				DesignerToolArgs args = new DesignerToolArgs();
				args.Init = true;
				args.DocumentChanged = true;
				args.SelectionChange = true;
				args.UpdateView = true;
				args.UpdateActions = true;
				args.UpdateErrorList = true;
				UpdateView(args);
			}
		}

		/// <summary>
		/// File the document is saved to; empty until it is opened or saved.
		/// </summary>
		[Browsable(false), DefaultValue("")]
		public string FileName
		{
			get { return fileName; }
			// A null value is stored as empty, so SaveDocument can test Length safely.
			set { fileName = value == null ? string.Empty : value; }
		}

		[Browsable(false), DefaultValue(null)]
		public IDataSourceManager DataSourceManager
		{
			get
			{
				return dataSourceManager;
			}
			// Only the DocumentChanged flag is sent; UpdateView still refreshes the actions,
			// rulers and canvas. Preview renders with this manager.
			set
			{
				dataSourceManager = value;
				DesignerToolArgs args = new DesignerToolArgs();
				args.DocumentChanged = true;
				UpdateView(args);
			}
		}

		[Browsable(false)]
		public Page CurrentPage
		{
			get
			{
				if (document == null)
					return null;
				// PageNumber stays within Pages through its setter, AfterUndoRedo and DeletePage,
				// and the Document setter gives every document at least one page.
				return document.Pages[PageNumber];
			}
		}

		/// <summary>
		/// Index of the page shown. Values outside the document's pages are ignored.
		/// </summary>
		[DefaultValue(0)]
		public int PageNumber
		{
			get
			{
				// 0 while no document is loaded.
				return viewController == null ? 0 : viewController.PageNumber;
			}
			set
			{
				// Out-of-range and unchanged values are dropped silently, e.g. 3 with three pages.
				// A non-null controller implies a document.
				if (viewController != null && value != viewController.PageNumber && value >= 0 && value < document.Pages.Count)
				{
					// A selection on the new page, or the page itself, stays selected.
					Page page = document.Pages[value];
					// The selection survives only when its main object is the new page or lies on
					// it.
					if (selection.Main != page && (selection.Main == null || selection.Main.Page != page))
						selection.Clear();
					viewController.PageNumber = value;
					UpdateView(Args(false));
				}
			}
		}

		/// <summary>
		/// When on, bands are stacked again after each edit (see LayoutBands).
		/// </summary>
		[DefaultValue(false)]
		public bool AutoLayoutBands
		{
			get { return autoLayoutBands; }
			set { autoLayoutBands = value; }
		}

		[Browsable(false)]
		public SelectionGroup Selection
		{
			get { return selection; }
		}

		[Browsable(false)]
		public DesignerViewController ViewController
		{
			get { return viewController; }
		}

		internal DesignerMouseMode MouseMode
		{
			get
			{
				return mouseMode;
			}
			set
			{
				mouseMode = value;
				// Attaching the designer lets the mode reach ViewController and UpdateView.
				mouseMode.Designer = this;
				// The canvas shows the mode's cursor at once; the mouse handlers copy it again
				// after each event.
				canvas.Cursor = mouseMode.Cursor;
				UpdateActions();
			}
		}

		/// <summary>
		/// The IDesignerTool objects that UpdateView and SetStatusText reach.
		/// </summary>
		[Browsable(false)]
		public ArrayList Tools
		{
			get { return tools; }
		}

		[Browsable(false)]
		public DesignerActionCollection Actions
		{
			get { return actions; }
		}

		/// <summary>
		/// Result of the last script check with errors; null when the check passed.
		/// </summary>
		[Browsable(false)]
		public CompilerResults CompilerResults
		{
			get { return compilerResults; }
		}

		[Browsable(false)]
		public bool GridEnabled
		{
			get { return document != null && document.SnapToGrid; }
		}

		[Browsable(false)]
		public float GridStep
		{
			// 0.2 is used when no document is loaded; LayoutBands spaces and rounds band tops by
			// this step.
			get { return document == null ? 0.2f : document.GridStep; }
		}

		#endregion

		#region IReportDesignerService

		[Browsable(false)]
		public ReportControl ReportControl
		{
			// The object that property editors act on: the main selected control, or the current
			// page when nothing is selected.
			get { return selection.Main != null ? selection.Main : CurrentPage; }
		}

		[Browsable(false)]
		public Unit MeasureUnit
		{
			get { return document == null ? Unit.Centimeter : document.MetricUnit; }
		}

		/// <summary>
		/// Counts the edits reported through ObjectPropertyChanged and ObjectBindingChanged, so
		/// the property grid can tell whether its edit was reported.
		/// </summary>
		internal int ChangeReports
		{
			get { return changeReports; }
		}

		public void ObjectBindingChanged(object component, string name, string oldValue, string newValue)
		{
			// Counted even when the value did not change.
			changeReports++;
			if (oldValue != newValue)
				AddCommand(new BindingCommand((ReportControl)component, name, newValue, oldValue));
		}

		public void ObjectPropertyChanged(object component, string name, object oldValue, object newValue)
		{
			changeReports++;
			// object.Equals also handles nulls, so null to null records nothing.
			if (!object.Equals(oldValue, newValue))
				AddCommand(new ChangePropertyCommand(component, name, newValue, oldValue));
		}

		object IServiceProvider.GetService(Type serviceType)
		{
			// This designer serves the two services itself. Every other request goes to the
			// control's own GetService, which asks its site.
			if (serviceType == typeof(IReportDesignerService) || serviceType == typeof(JalveVex.Basics.Drawing.Design.IMeasureUnitService))
				return this;
			return GetService(serviceType);
		}

		#endregion

		#region Commands

		/// <summary>
		/// Records a change that has been made. Inside BeginCommand and EndCommand it joins the
		/// open group; otherwise it is one undo step of its own.
		/// </summary>
		public void AddCommand(Command command)
		{
			// Inside a group the redo list and the modified flag stay untouched; the outermost
			// EndCommand records the whole group as one step.
			if (commandLevel > 0)
			{
				commandGroup.Add(command);
				return;
			}
			// A step on its own clears the redo list, marks the document and refreshes every view.
			undoStack.Add(command);
			redoStack.Clear();
			DocumentModified();
		}

		/// <summary>
		/// Opens a group: the commands added until the matching EndCommand undo as one step.
		/// Calls may nest; the outermost pair makes the step.
		/// </summary>
		public void BeginCommand()
		{
			// Only the outermost call starts a new group; inner calls just deepen the level.
			if (commandLevel == 0)
				commandGroup = new CommandGroup();
			commandLevel++;
		}

		public void EndCommand()
		{
			// An EndCommand without a matching BeginCommand is ignored.
			if (commandLevel == 0)
				return;
			commandLevel--;
			// An empty group leaves no undo step and does not mark the document. E.g. when
			// LayoutBands runs inside PasteObjects, its level only goes from 2 back to 1.
			if (commandLevel == 0 && commandGroup.Count > 0)
				AddCommand(commandGroup);
		}

		public void Undo()
		{
			if (undoStack.Count > 0)
			{
				// The top of the list is its last element.
				Command command = (Command)undoStack[undoStack.Count - 1];
				undoStack.RemoveAt(undoStack.Count - 1);
				command.Undo();
				// Redo does not clear this list, so several undone steps can be replayed in order.
				redoStack.Add(command);
				AfterUndoRedo();
			}
		}

		public void Redo()
		{
			if (redoStack.Count > 0)
			{
				Command command = (Command)redoStack[redoStack.Count - 1];
				redoStack.RemoveAt(redoStack.Count - 1);
				command.Do();
				undoStack.Add(command);
				AfterUndoRedo();
			}
		}

		/// <summary>
		/// Controls that left the document leave the selection, and a removed page is no longer
		/// shown.
		/// </summary>
		private void AfterUndoRedo()
		{
			// E.g. undoing AddPage while the new third page is shown leaves two pages, so the view
			// moves to index 1.
			if (PageNumber >= document.Pages.Count)
				viewController.PageNumber = document.Pages.Count - 1;
			// Loops over a copy, because Remove changes the selection.
			foreach (ReportControl control in new ArrayList(selection.Selection))
			{
				if (control.Page == null || !document.Pages.Contains(control.Page))
					selection.Remove(control);
			}
			// Undo marks the document as modified even when it returns to the saved state.
			DocumentModified();
		}

		private void DocumentModified()
		{
			modified = true;
			UpdateView(Args(true));
		}

		/// <summary>
		/// Asks whether to save a changed document. False means the user cancelled.
		/// </summary>
		public bool CheckSaveDocument()
		{
			if (document == null || !modified)
				return true;
			// Yes saves, No keeps the changes unsaved and goes on, and Cancel stops the caller.
			DialogResult result = MessageBox.Show(FindForm(), "Save changes to '" + document.Name + "'?", "Report Sharp-Shooter", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (result == DialogResult.Cancel)
				return false;
			if (result == DialogResult.Yes)
			{
				SaveDocument();
				// A cancelled Save As dialog or a failed write leaves modified set, so the caller
				// stops as if Cancel was chosen.
				return !modified;
			}
			return true;
		}

		#endregion

		#region Editing

		/// <summary>
		/// Removes the selected controls from their containers as one undo step. The page
		/// itself is never removed.
		/// </summary>
		public void DeleteSelectedObjects()
		{
			// The whole deletion, including any band layout that follows, becomes one undo step.
			BeginCommand();
			// Iterates over a copy, since removing controls can change the selection.
			foreach (ReportControl control in new ArrayList(selection.Selection))
			{
				// Controls whose parent is not a container are skipped.
				DOM.IContainerControl parent = control.Parent as DOM.IContainerControl;
				if (parent != null && !(control is Page))
				{
					// The index is taken before removal, so DeleteCommand gets the position the
					// control had.
					int index = parent.Controls.IndexOf(control);
					parent.Controls.Remove(control);
					AddCommand(new DeleteCommand(control, parent.Controls, index));
				}
			}
			// The selection is cleared before layout, so no deleted control remains selected.
			selection.Clear();
			LayoutBands();
			EndCommand();
		}

		/// <summary>
		/// The prefix followed by the first number no control of the document uses, e.g.
		/// "textBox3" when textBox1 and textBox2 exist.
		/// </summary>
		public string GetNewName(string prefix)
		{
			// Counting starts at 1. Without a document the result is always the prefix followed by
			// 1.
			int number = 1;
			while (document != null && document.ControlByName(prefix + number) != null)
				number++;
			return prefix + number;
		}

		/// <summary>
		/// Gives a control and its children new names after their types, e.g. "textBox2".
		/// </summary>
		internal void RenameControl(ReportControl control)
		{
			string name = control.GetType().Name;
			// The type name with a lower-case first letter is used as the prefix, e.g. TextBox
			// gives "textBox". A pasted copy of textBox1 is already in the document, so it gets
			// textBox2.
			control.Name = GetNewName(name.Substring(0, 1).ToLower() + name.Substring(1));
			if (control is DOM.IContainerControl)
			{
				foreach (ReportControl child in ((DOM.IContainerControl)control).Controls)
					RenameControl(child);
			}
		}

		/// <summary>
		/// Copies of the controls, made through the same XML text the clipboard holds.
		/// </summary>
		internal ReportControl[] CopyControls(ReportControl[] controls)
		{
			// A round trip through serialization gives new objects that are separate from the
			// originals.
			return ReadControls(WriteControls(controls));
		}

		private static string WriteControls(ReportControl[] controls)
		{
			ReportClipboard clipboard = new ReportClipboard();
			foreach (ReportControl control in controls)
				clipboard.Controls.Add(control);
			StringWriter writer = new StringWriter();
			new XmlSerializationManager().Serialize(clipboard, writer);
			// The XML text is what CopyObjects puts on the clipboard and what PasteObjects reads
			// back.
			return writer.ToString();
		}

		private static ReportControl[] ReadControls(string text)
		{
			ReportClipboard clipboard = (ReportClipboard)new XmlSerializationManager().DeSerialize(new StringReader(text));
			ReportControl[] controls = new ReportControl[clipboard.Controls.Count];
			for (int i = 0; i < controls.Length; i++)
				controls[i] = clipboard.Controls[i];
			// The temporary clipboard collection is emptied after its items are copied out, so the
			// returned controls are no longer listed in it.
			clipboard.Controls.Clear();
			return controls;
		}

		/// <summary>
		/// The next click on the page places a new control of the type.
		/// </summary>
		public void InsertControl(Type type)
		{
			// The new mode takes over the mouse until another mode is chosen.
			MouseMode = new AddMouseMode(type);
			UpdateView();
		}

		/// <summary>
		/// While AutoLayoutBands is on, stacks the bands of the current page from its top
		/// margin, one grid step apart, in print order; a band grows to hold its controls and
		/// a data band to hold its inner bands. The changes join the undo steps.
		/// </summary>
		public void LayoutBands()
		{
			// Does nothing while automatic layout is off or no document is loaded.
			if (autoLayoutBands && CurrentPage != null)
			{
				// The group joins the outer one when a caller has one open, so the layout undoes
				// with the edit that caused it.
				BeginCommand();
				LayoutBands(CurrentPage, CurrentPage.Margins.Top);
				EndCommand();
				InvalidateView();
			}
		}

		/// <summary>
		/// Returns the y just below the last band plus one grid step, which a data band uses as its
		/// own height.
		/// </summary>
		private float LayoutBands(DOM.IContainerControl container, float top)
		{
			// Only band children are laid out; other controls of the container keep their places.
			ArrayList bands = new ArrayList();
			foreach (ReportControl control in container.Controls)
			{
				if (control is BandBase)
					bands.Add(control);
			}
			// Exchange sort by SortPriority, then by current top. E.g. two bands of equal priority
			// at y 5 and y 2 end up with the one at y 2 first.
			for (int i = 0; i < bands.Count; i++)
			{
				for (int j = i + 1; j < bands.Count; j++)
				{
					BandBase a = (BandBase)bands[i];
					BandBase b = (BandBase)bands[j];
					if (a.SortPriority > b.SortPriority || a.SortPriority == b.SortPriority && a.Location.Y > b.Location.Y)
					{
						bands[i] = b;
						bands[j] = a;
					}
				}
			}
			float y = top;
			foreach (BandBase band in bands)
			{
				float height = band.Size.Height;
				// A data band's height becomes the end of its own inner bands, laid out from 50
				// inside it.
				if (band is DataBand)
				{
					height = LayoutBands(band, 50);
				}
				else
				{
					// A plain band grows to its lowest control bottom but never shrinks below its
					// current height.
					foreach (ReportControl control in band.Controls)
						height = Math.Max(height, control.Bounds.Bottom);
				}
				// x is always 0, and the top goes through Quant with the grid step. E.g. a top
				// margin of 1, step 0.2 and height 2 place a band at y 1, and the next band at
				// 3.2.
				ChangeBounds(band, new VectorRect(new Vector(0, y).Quant(GridStep, GridStep), new Vector(band.Size.Width, height)));
				// The bounds are read back after the change, so any adjustment made by the Bounds
				// setter is taken into account.
				y = band.Bounds.Bottom + GridStep;
			}
			return y;
		}

		private void ChangeBounds(ReportControl control, VectorRect bounds)
		{
			// The value is compared after it is set, so a setter that ignores or adjusts the value
			// records only what really changed.
			VectorRect old = control.Bounds;
			control.Bounds = bounds;
			if (control.Bounds != old)
				AddCommand(new ChangePropertyCommand(control, "Bounds", control.Bounds, old));
		}

		#endregion

		#region View

		public void InvalidateView()
		{
			canvas.Invalidate();
		}

		/// <summary>
		/// Shows the text in every tool that has a status line.
		/// </summary>
		public void SetStatusText(string text)
		{
			// A cloned list, so tools can change Tools while they are being notified.
			foreach (IDesignerTool tool in (ArrayList)tools.Clone())
				tool.SetStatusText(text);
		}

		public void UpdateView()
		{
			DesignerToolArgs args = new DesignerToolArgs();
			args.UpdateView = true;
			args.UpdateActions = true;
			UpdateView(args);
		}

		/// <summary>
		/// Passes the flags to every tool, then refreshes the actions, the scroll bars, the
		/// rulers and the page.
		/// </summary>
		public void UpdateView(DesignerToolArgs args)
		{
			// Tools get the flags first, so the refresh of actions, scroll bars, rulers and canvas
			// afterwards sees their updated state.
			foreach (IDesignerTool tool in (ArrayList)tools.Clone())
				tool.UpdateTool(args);
			UpdateActions();
			UpdateScrolls();
			UpdateRulers();
			canvas.Invalidate();
		}

		/// <summary>
		/// Flags for a change of the selection, and of the document too when documentChanged.
		/// </summary>
		private static DesignerToolArgs Args(bool documentChanged)
		{
			DesignerToolArgs args = new DesignerToolArgs();
			args.DocumentChanged = documentChanged;
			args.SelectionChange = true;
			args.UpdateView = true;
			args.UpdateActions = true;
			return args;
		}

		private void UpdateScrolls()
		{
			// Without a document both bars stay disabled.
			if (viewController == null)
			{
				hScrollBar.Enabled = false;
				vScrollBar.Enabled = false;
				return;
			}
			SetScrollBar(hScrollBar, viewController.HScrollBarActive, viewController.HScrollBarMaximum, viewController.HScrollBarLarge, viewController.HScrollBarSmall, viewController.HScrollBarPosition);
			SetScrollBar(vScrollBar, viewController.VScrollBarActive, viewController.VScrollBarMaximum, viewController.VScrollBarLarge, viewController.VScrollBarSmall, viewController.VScrollBarPosition);
		}

		/// <summary>
		/// The bar's value runs from 0 to maximum, as the view controller's position does.
		/// </summary>
		private static void SetScrollBar(ScrollBar bar, bool active, float maximum, float large, float small, float position)
		{
			bar.Enabled = active;
			if (active)
			{
				bar.Minimum = 0;
				// Both changes are kept at least 1, because the controller may report fractions
				// below one.
				bar.LargeChange = Math.Max((int)large, 1);
				bar.SmallChange = Math.Max((int)small, 1);
				// A scroll bar's value only reaches Maximum − LargeChange + 1, so LargeChange − 1
				// is added. E.g. maximum 500 with a large change of 100 sets Maximum 599, and the
				// top value is 500.
				bar.Maximum = (int)maximum + bar.LargeChange - 1;
				// Value must lie in the bar's range or the bar throws, so it is clamped: e.g. −3
				// becomes 0 and 620 becomes 500.
				bar.Value = Math.Min(Math.Max((int)position, 0), (int)maximum);
			}
		}

		/// <summary>
		/// The rulers count in the document's unit from the page corner, mark the margins and
		/// the selection, and follow zoom and scrolling. A label is kept at least 40 pixels
		/// from the next.
		/// </summary>
		private void UpdateRulers()
		{
			hRuler.Visible = showRulers;
			vRuler.Visible = showRulers;
			Page page = CurrentPage;
			if (!showRulers || page == null)
				return;
			// Pixels per internal unit at the current zoom.
			float scale = JalveVex.Reporting.View.ViewController.ScaleFactor * viewController.Zoom.Scale;
			float unitSize = Unit.Convert(1, MeasureUnit, Unit.InternalUnit) * scale;
			float step = 1;
			// Doubles the label step until labels are at least 40 pixels apart. E.g. 15 pixels per
			// unit gives 1, 2, then 4 units between labels.
			while (unitSize * step < 40)
				step *= 2;
			VectorRect bounds = selection.SelectionBounds;
			hRuler.BeginUpdate();
			vRuler.BeginUpdate();
			hRuler.UnitSize = unitSize;
			vRuler.UnitSize = unitSize;
			hRuler.Step = step;
			vRuler.Step = step;
			hRuler.Divisions = 10;
			vRuler.Divisions = 10;
			// Ruler positions start at the controller's Origin, so they follow scrolling.
			hRuler.StartPage = viewController.Origin.X;
			vRuler.StartPage = viewController.Origin.Y;
			hRuler.PageLenght = page.Size.Width * scale;
			vRuler.PageLenght = page.Size.Height * scale;
			hRuler.NearMargin = page.Margins.Left * scale;
			hRuler.FarMargin = page.Margins.Right * scale;
			vRuler.NearMargin = page.Margins.Top * scale;
			vRuler.FarMargin = page.Margins.Bottom * scale;
			// Page selections show no marks, since the page spans the whole ruler.
			hRuler.SelectionVisible = !selection.IsEmpty && !(selection.Main is Page);
			vRuler.SelectionVisible = hRuler.SelectionVisible;
			// Selection bounds are in page units, so they are scaled and then shifted by the
			// origin.
			hRuler.SelectionStart = viewController.Origin.X + bounds.Left * scale;
			hRuler.SelectionEnd = viewController.Origin.X + bounds.Right * scale;
			vRuler.SelectionStart = viewController.Origin.Y + bounds.Top * scale;
			vRuler.SelectionEnd = viewController.Origin.Y + bounds.Bottom * scale;
			hRuler.EndUpdate();
			vRuler.EndUpdate();
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Reports only a selection change; the document is not marked as modified.
		/// </summary>
		private void selection_Changed(object sender, EventArgs e)
		{
			UpdateView(Args(false));
		}

		/// <summary>
		/// Raised when the controller changes, e.g. its zoom or scroll position. Tools get a set of
		/// args with no flags, and the actions are not refreshed.
		/// </summary>
		private void viewController_NeedInvalidate(object sender, EventArgs e)
		{
			UpdateScrolls();
			UpdateRulers();
			foreach (IDesignerTool tool in (ArrayList)tools.Clone())
				tool.UpdateTool(new DesignerToolArgs());
			canvas.Invalidate();
		}

		/// <summary>
		/// Keeps the controller's layout size equal to the canvas after every resize.
		/// </summary>
		private void canvas_Resize(object sender, EventArgs e)
		{
			if (viewController != null)
				viewController.ClientSize = canvas.ClientSize;
		}

		private void canvas_Paint(object sender, PaintEventArgs e)
		{
			if (viewController != null)
			{
				// The page is drawn first, so whatever the mouse mode paints appears on top of it.
				viewController.Paint(e.Graphics);
				mouseMode.Paint(e);
			}
		}

		private void canvas_MouseDown(object sender, MouseEventArgs e)
		{
			// Focusing on press lets the Delete key reach canvas_KeyDown.
			canvas.Focus();
			if (viewController != null)
			{
				// The modifier keys are read when the event is handled, because MouseEventArgs
				// does not carry them.
				mouseMode.MouseDown(new MouseModeArgs(e, Control.ModifierKeys));
				// A mode may switch its cursor during a drag, as PanMouseMode does, so the cursor
				// is copied after each event.
				canvas.Cursor = mouseMode.Cursor;
			}
		}

		private void canvas_MouseMove(object sender, MouseEventArgs e)
		{
			if (viewController != null)
			{
				mouseMode.MouseMove(new MouseModeArgs(e, Control.ModifierKeys));
				canvas.Cursor = mouseMode.Cursor;
			}
		}

		private void canvas_MouseUp(object sender, MouseEventArgs e)
		{
			if (viewController != null)
			{
				mouseMode.MouseUp(new MouseModeArgs(e, Control.ModifierKeys));
				canvas.Cursor = mouseMode.Cursor;
			}
		}

		private void canvas_MouseWheel(object sender, MouseEventArgs e)
		{
			// The cursor is not copied after a wheel event.
			if (viewController != null)
				mouseMode.MouseWheel(new MouseModeArgs(e, Control.ModifierKeys));
		}

		private void canvas_KeyDown(object sender, KeyEventArgs e)
		{
			// Delete goes through the DeleteObjects action, the same entry point that menus use.
			if (e.KeyCode == Keys.Delete)
				actions["DeleteObjects"].DoExecute();
		}

		private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// The bar's value uses the same 0-to-maximum range that SetScrollBar set up from the
			// controller.
			viewController.HScrollBarPosition = e.NewValue;
		}

		private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			viewController.VScrollBarPosition = e.NewValue;
		}

		#endregion

		#region Actions

		private void InitActions()
		{
			// These names are the keys that UpdateActions and canvas_KeyDown look up, so a renamed
			// entry must be renamed there too.
			actions.Add("SelectMode", new EventHandler(SelectMode));
			actions.Add("PanMode", new EventHandler(PanMode));
			actions.Add("ZoomInMode", new EventHandler(ZoomInMode));
			actions.Add("ZoomOutMode", new EventHandler(ZoomOutMode));
			actions.Add("WindowZoomMode", new EventHandler(WindowZoomMode));
			actions.Add("DynamicZoomMode", new EventHandler(DynamicZoomMode));
			actions.Add("CustomZoom", new EventHandler(CustomZoom));
			actions.Add("PageWidth", new EventHandler(PageWidth));
			actions.Add("WholePage", new EventHandler(WholePage));
			actions.Add("ActualSize", new EventHandler(ActualSize));
			actions.Add("NewDocument", new EventHandler(NewDocument));
			actions.Add("Open", new EventHandler(Open));
			actions.Add("Save", new EventHandler(Save));
			actions.Add("SaveAs", new EventHandler(SaveAs));
			// No translation tables exist, so there is no language to choose.
			actions.Add("SelectLanguage", null).Enabled = false;
			actions.Add("Undo", new EventHandler(Undo));
			actions.Add("Redo", new EventHandler(Redo));
			actions.Add("CutObjects", new EventHandler(CutObjects));
			actions.Add("CopyObjects", new EventHandler(CopyObjects));
			actions.Add("PasteObjects", new EventHandler(PasteObjects));
			actions.Add("DeleteObjects", new EventHandler(DeleteObjects));
			actions.Add("BringToFront", new EventHandler(BringToFront));
			actions.Add("MoveForward", new EventHandler(MoveForward));
			actions.Add("MoveBack", new EventHandler(MoveBack));
			actions.Add("SendToBack", new EventHandler(SendToBack));
			actions.Add("ShowGrid", new EventHandler(ShowGrid));
			actions.Add("SnapToGrid", new EventHandler(SnapToGrid));
			actions.Add("ShowObjectBounds", new EventHandler(ShowObjectBounds));
			actions.Add("ShowRulers", new EventHandler(ShowRulers));
			actions.Add("LayoutBands", new EventHandler(LayoutBands));
			actions.Add("DocumentProperties", new EventHandler(DocumentProperties));
			actions.Add("PageProperties", new EventHandler(PageProperties));
			actions.Add("AddPage", new EventHandler(AddPage));
			actions.Add("DeletePage", new EventHandler(DeletePage));
			actions.Add("CheckScript", new EventHandler(CheckScript));
			actions.Add("Preview", new EventHandler(Preview));
			actions.Add("About", new EventHandler(About));
			actions.Add("ShowAlignForm", new EventHandler(ShowAlignForm));
		}

		/// <summary>
		/// Enables the actions that apply now and checks the ones that are on.
		/// </summary>
		private void UpdateActions()
		{
			bool hasDocument = document != null;
			// A selected page counts as no selection, so it can never be cut, copied, deleted or
			// reordered.
			bool hasControls = hasDocument && !selection.IsEmpty && !(selection.Main is Page);
			string[] documentActions = {"SelectMode", "PanMode", "ZoomInMode", "ZoomOutMode", "WindowZoomMode", "DynamicZoomMode", "CustomZoom", "PageWidth", "WholePage", "ActualSize", "Save", "SaveAs", "PasteObjects", "ShowGrid", "SnapToGrid", "ShowObjectBounds", "ShowRulers", "LayoutBands", "DocumentProperties", "PageProperties", "AddPage", "CheckScript", "Preview"};
			foreach (string name in documentActions)
				actions[name].Enabled = hasDocument;
			string[] selectionActions = {"CutObjects", "CopyObjects", "DeleteObjects", "BringToFront", "MoveForward", "MoveBack", "SendToBack", "ShowAlignForm"};
			foreach (string name in selectionActions)
				actions[name].Enabled = hasControls;
			actions["Undo"].Enabled = hasDocument && undoStack.Count > 0;
			actions["Redo"].Enabled = hasDocument && redoStack.Count > 0;
			// More than one page is needed, so a document always keeps at least one page.
			actions["DeletePage"].Enabled = hasDocument && document.Pages.Count > 1;
			// Checked by exact type, so a subclass of a mode would check no button.
			Type mode = mouseMode == null ? null : mouseMode.GetType();
			actions["SelectMode"].Checked = mode == typeof(SelectMouseMode);
			actions["PanMode"].Checked = mode == typeof(PanMouseMode);
			actions["ZoomInMode"].Checked = mode == typeof(ZoomInMouseMode);
			actions["ZoomOutMode"].Checked = mode == typeof(ZoomOutMouseMode);
			actions["WindowZoomMode"].Checked = mode == typeof(WindowZoomMouseMode);
			actions["DynamicZoomMode"].Checked = mode == typeof(DynamicZoomMouseMode);
			// hasDocument is tested first; a controller exists whenever a document does.
			actions["PageWidth"].Checked = hasDocument && viewController.Zoom.Mode == ZoomMode.PageWidth;
			actions["WholePage"].Checked = hasDocument && viewController.Zoom.Mode == ZoomMode.WholePage;
			actions["ShowGrid"].Checked = hasDocument && document.ShowGrid;
			actions["SnapToGrid"].Checked = hasDocument && document.SnapToGrid;
			actions["ShowObjectBounds"].Checked = hasDocument && viewController.ShowObjectBounds;
			actions["ShowRulers"].Checked = showRulers;
			actions["LayoutBands"].Checked = autoLayoutBands;
		}

		private void SelectMode(object sender, EventArgs e)
		{
			MouseMode = DesignerMouseMode.Select;
			UpdateView();
		}

		private void PanMode(object sender, EventArgs e)
		{
			MouseMode = DesignerMouseMode.Pan;
			UpdateView();
		}

		private void ZoomInMode(object sender, EventArgs e)
		{
			MouseMode = DesignerMouseMode.ZoomIn;
			UpdateView();
		}

		private void ZoomOutMode(object sender, EventArgs e)
		{
			MouseMode = DesignerMouseMode.ZoomOut;
			UpdateView();
		}

		private void WindowZoomMode(object sender, EventArgs e)
		{
			MouseMode = DesignerMouseMode.WindowZoom;
			UpdateView();
		}

		private void DynamicZoomMode(object sender, EventArgs e)
		{
			MouseMode = DesignerMouseMode.DynamicZoom;
			UpdateView();
		}

		private void CustomZoom(object sender, EventArgs e)
		{
			using (ZoomForm form = new ZoomForm())
			{
				// The dialog starts from the current scale, and a confirmed value switches to a
				// fixed scale.
				form.ZoomScale = viewController.Zoom.Scale;
				if (form.ShowDialog(FindForm()) == DialogResult.OK)
					viewController.Zoom = new Zoom(ZoomMode.Scale, form.ZoomScale);
			}
			UpdateView();
		}

		private void PageWidth(object sender, EventArgs e)
		{
			// Only the mode changes; the current scale value is passed on unchanged.
			viewController.Zoom = new Zoom(ZoomMode.PageWidth, viewController.Zoom.Scale);
			UpdateView();
		}

		private void WholePage(object sender, EventArgs e)
		{
			viewController.Zoom = new Zoom(ZoomMode.WholePage, viewController.Zoom.Scale);
			UpdateView();
		}

		private void ActualSize(object sender, EventArgs e)
		{
			// Scale 1 with a fixed mode leaves the size to the controller's own scale factor.
			viewController.Zoom = new Zoom(ZoomMode.Scale, 1);
			UpdateView();
		}

		/// <summary>
		/// A template built by the report wizard the user picks (the blank one gives one empty
		/// page).
		/// </summary>
		private void NewDocument(object sender, EventArgs e)
		{
			if (CheckSaveDocument())
			{
				WizardBase wizard;
				using (NewReportForm form = new NewReportForm())
				{
					// A cancelled dialog or one without a wizard type keeps the current document.
					if (form.ShowDialog(FindForm()) != DialogResult.OK || form.WizardType == null)
						return;
					// The chooser form is disposed before the wizard's own dialog opens.
					wizard = WizardBase.CreateWizard(form.WizardType);
				}
				if (wizard.ShowDialog(FindForm(), this) == DialogResult.OK)
				{
					Document doc = wizard.BuildTemplate();
					// The name is cleared before the document is set, so the first save of the new
					// template asks for a file.
					fileName = string.Empty;
					Document = doc;
				}
			}
		}

		/// <summary>
		/// Entry 1 is templates and entry 2 documents; SaveDocumentAs picks between them by these
		/// 1-based indexes.
		/// </summary>
		private const string FileFilter = "Report templates (*.rst)|*.rst|Report documents (*.rsd)|*.rsd|All files (*.*)|*.*";

		private void Open(object sender, EventArgs e)
		{
			if (!CheckSaveDocument())
				return;
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = FileFilter;
				if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
				{
					try
					{
						// The file is read before anything changes, so a failed read leaves the
						// current document and file name as they were.
						Document doc = (Document)new XmlSerializationManager().DeSerialize(dialog.FileName);
						// Set before Document, whose setter resets modified; the new document
						// opens unmodified under its own name.
						fileName = dialog.FileName;
						Document = doc;
					}
					catch (Exception ex)
					{
						MessageBox.Show(FindForm(), ex.Message, "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		private void Save(object sender, EventArgs e)
		{
			SaveDocument();
		}

		private void SaveAs(object sender, EventArgs e)
		{
			SaveDocumentAs();
		}

		/// <summary>
		/// A document never saved goes through Save As first.
		/// </summary>
		private void SaveDocument()
		{
			// SaveDocumentAs calls back here with a name, or returns when cancelled, so the call
			// pair ends after one round.
			if (fileName.Length == 0)
			{
				SaveDocumentAs();
				return;
			}
			try
			{
				new XmlSerializationManager().Serialize(document, fileName);
				// Cleared only after the write succeeds; a failure shows the message and keeps the
				// document marked.
				modified = false;
			}
			catch (Exception ex)
			{
				MessageBox.Show(FindForm(), ex.Message, "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void SaveDocumentAs()
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = FileFilter;
				// Templates default to the .rst entry and extension, other documents to .rsd.
				dialog.FilterIndex = document.IsTemplate ? 1 : 2;
				dialog.DefaultExt = document.IsTemplate ? "rst" : "rsd";
				dialog.FileName = fileName;
				if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
				{
					// The chosen name is kept even if the write that follows fails.
					fileName = dialog.FileName;
					SaveDocument();
				}
			}
		}

		private void Undo(object sender, EventArgs e)
		{
			Undo();
		}

		private void Redo(object sender, EventArgs e)
		{
			Redo();
		}

		private void CutObjects(object sender, EventArgs e)
		{
			// Copying comes first, since deleting clears the selection.
			CopyObjects(sender, e);
			DeleteSelectedObjects();
		}

		/// <summary>
		/// The clipboard gets the selected controls as XML text.
		/// </summary>
		private void CopyObjects(object sender, EventArgs e)
		{
			ReportControlCollection controls = selection.MainSelection;
			ReportControl[] list = new ReportControl[controls.Count];
			for (int i = 0; i < list.Length; i++)
				list[i] = controls[i];
			// Stored as plain text, which PasteObjects reads back as a string.
			Clipboard.SetDataObject(new DataObject(WriteControls(list)));
		}

		/// <summary>
		/// Pasted controls go into the selected container, or onto the page, under new names.
		/// </summary>
		private void PasteObjects(object sender, EventArgs e)
		{
			IDataObject data = Clipboard.GetDataObject();
			string text = data == null ? null : (string)data.GetData(typeof(string));
			// Nothing happens when the clipboard holds no text.
			if (text == null || text.Length == 0)
				return;
			ReportControl[] controls;
			try
			{
				// Any text that does not parse as copied controls, such as ordinary text, ends in
				// the message below.
				controls = ReadControls(text);
			}
			catch
			{
				MessageBox.Show(FindForm(), "Can't paste data from clipboard", "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Pasted controls go into the main selected control when it is a container, otherwise
			// onto the current page.
			DOM.IContainerControl parent = selection.Main as DOM.IContainerControl;
			if (parent == null)
				parent = CurrentPage;
			BeginCommand();
			foreach (ReportControl control in controls)
			{
				// Added before renaming, so each copy's own old name already counts as taken in
				// GetNewName.
				parent.Controls.Add(control);
				RenameControl(control);
				// The control was appended, so its index is the last position.
				AddCommand(new AddCommand(control, parent.Controls, parent.Controls.Count - 1));
			}
			// The pasted controls become the selection.
			selection.Select(controls);
			// Layout runs inside the open group, so the paste and any band moves undo as one step.
			LayoutBands();
			EndCommand();
		}

		private void DeleteObjects(object sender, EventArgs e)
		{
			DeleteSelectedObjects();
		}

		private void BringToFront(object sender, EventArgs e)
		{
			// The control reorders itself. No command is added, so only the modified flag and a
			// refresh follow.
			selection.Main.BringToFront();
			DocumentModified();
		}

		private void MoveForward(object sender, EventArgs e)
		{
			selection.Main.MoveForward();
			DocumentModified();
		}

		private void MoveBack(object sender, EventArgs e)
		{
			selection.Main.MoveBackward();
			DocumentModified();
		}

		private void SendToBack(object sender, EventArgs e)
		{
			selection.Main.PutToBack();
			DocumentModified();
		}

		private void ShowGrid(object sender, EventArgs e)
		{
			// The flag lives in the document but does not mark it as modified.
			document.ShowGrid = !document.ShowGrid;
			UpdateView();
		}

		private void SnapToGrid(object sender, EventArgs e)
		{
			document.SnapToGrid = !document.SnapToGrid;
			UpdateView();
		}

		private void ShowObjectBounds(object sender, EventArgs e)
		{
			viewController.ShowObjectBounds = !viewController.ShowObjectBounds;
			UpdateView();
		}

		private void ShowRulers(object sender, EventArgs e)
		{
			showRulers = !showRulers;
			UpdateView();
		}

		/// <summary>
		/// Turns automatic band layout on or off; turning it on lays the bands out at once.
		/// </summary>
		private void LayoutBands(object sender, EventArgs e)
		{
			// Once the flag is on, LayoutBands lays out the current page at once; once it is off,
			// the call does nothing.
			autoLayoutBands = !autoLayoutBands;
			LayoutBands();
			UpdateView();
		}

		private void DocumentProperties(object sender, EventArgs e)
		{
			// Making the document the selected object lets property tools show and edit it.
			selection.SelectedObject = document;
			UpdateView(Args(false));
		}

		private void PageProperties(object sender, EventArgs e)
		{
			selection.SelectedObject = CurrentPage;
			UpdateView(Args(false));
		}

		private void AddPage(object sender, EventArgs e)
		{
			Page page = new Page();
			// The page gets its initial settings before it is named and added.
			page.InitNew();
			// E.g. "page2" when only page1 exists.
			page.Name = GetNewName("page");
			document.Pages.Add(page);
			// Recording the command already refreshes the view; the PageNumber setter then moves
			// to the new page and clears a selection that lies elsewhere.
			AddCommand(new AddCommand(page, document.Pages, document.Pages.Count - 1));
			PageNumber = document.Pages.Count - 1;
		}

		private void DeletePage(object sender, EventArgs e)
		{
			Page page = CurrentPage;
			if (MessageBox.Show(FindForm(), "Page '" + page.Name + "' will be deleted.", "Report Sharp-Shooter", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				// Saved before the view moves, so the command gets the page's original position.
				int index = PageNumber;
				selection.Clear();
				// The view moves to the previous page, or the first, before removal. E.g. deleting
				// index 0 of two pages leaves 0, which then shows the former second page.
				viewController.PageNumber = Math.Max(index - 1, 0);
				document.Pages.Remove(page);
				AddCommand(new DeleteCommand(page, document.Pages, index));
			}
		}

		/// <summary>
		/// Compiles the report script. Errors go to CompilerResults and the error list.
		/// </summary>
		private bool CheckScript()
		{
			// Cleared first, so a passing check removes earlier errors.
			compilerResults = null;
			bool result = true;
			try
			{
				ScriptGenerator generator = new ScriptGenerator(document);
				generator.GenerateScript();
				generator.CompileScript();
			}
			catch (ScriptException ex)
			{
				compilerResults = ex.CompilerResults;
				result = false;
			}
			// The error list is refreshed even on success, so it empties after a fixed script.
			DesignerToolArgs args = new DesignerToolArgs();
			args.UpdateErrorList = true;
			UpdateView(args);
			return result;
		}

		private void CheckScript(object sender, EventArgs e)
		{
			if (CheckScript())
				MessageBox.Show(FindForm(), "Report Script is correct.", "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Renders the document with the data sources of DataSourceManager and shows the result.
		/// </summary>
		private void Preview(object sender, EventArgs e)
		{
			// The preview never renders a script that does not compile; the errors are already in
			// the error list.
			if (!CheckScript())
				return;
			PreviewReport report = new PreviewReport(document, dataSourceManager);
			// The finally block restores the cursor even when Prepare throws.
			Cursor = Cursors.WaitCursor;
			try
			{
				report.Prepare();
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			// Errors passed to ShowError while preparing are held in Error and stop the preview.
			if (report.Error != null)
			{
				MessageBox.Show(FindForm(), report.Error.Message, "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			using (PreviewForm form = new PreviewForm(report))
			{
				form.WindowState = FormWindowState.Maximized;
				form.ShowDialog(FindForm());
			}
		}

		private void About(object sender, EventArgs e)
		{
			using (AboutForm form = new AboutForm())
			{
				form.ShowDialog(FindForm());
			}
		}

		/// <summary>
		/// Asks how to align the selected controls and aligns them as one undo step.
		/// </summary>
		private void ShowAlignForm(object sender, EventArgs e)
		{
			using (Form form = new Form())
			{
				AlignControl align = new AlignControl();
				Button ok = new Button();
				Button cancel = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				// The buttons sit right-aligned below the align control, 84 pixels apart. E.g. a
				// control 300 wide puts OK at x 132 and Cancel at x 216.
				ok.Location = new Point(align.Width - 168, align.Height + 8);
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.Location = new Point(align.Width - 84, align.Height + 8);
				form.Text = "Align";
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterParent;
				form.ShowInTaskbar = false;
				form.MinimizeBox = false;
				form.MaximizeBox = false;
				// 40 extra pixels hold the button row.
				form.ClientSize = new Size(align.Width, align.Height + 40);
				form.Controls.Add(align);
				form.Controls.Add(ok);
				form.Controls.Add(cancel);
				// Enter confirms and Esc cancels.
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				if (form.ShowDialog(FindForm()) == DialogResult.OK)
					AlignSelection(align.HAlign, align.VAlign, align.AlignBoundKind);
			}
		}

		/// <summary>
		/// Aligns the main selection within the page's margins, the selection's bounds or the
		/// band that holds it.
		/// </summary>
		private void AlignSelection(AlignAction hAction, AlignAction vAction, AlignBoundKind kind)
		{
			ReportControlCollection controls = selection.MainSelection;
			ReportControl parent = selection.Main.Parent as ReportControl;
			// Control bounds are relative to their parent, so a parent other than the page
			// supplies an offset that moves the target rectangle into the same coordinates.
			Vector offset = parent == null || parent is Page ? new Vector(0, 0) : parent.PageLocation;
			VectorRect bounds;
			// Page alignment uses the area inside the page margins.
			if (kind == AlignBoundKind.Page)
				bounds = CurrentPage.GetInternalRectangle();
			else if (kind == AlignBoundKind.Selection)
				bounds = selection.SelectionBounds;
			else
				bounds = parent == null ? CurrentPage.GetInternalRectangle() : parent.PageBounds;
			// E.g. a band at page location (0,5) and target top 5 gives a local top of 0.
			bounds = new VectorRect(bounds.Location - offset, bounds.Size);
			VectorRect[] boxes = new VectorRect[controls.Count];
			for (int i = 0; i < boxes.Length; i++)
				boxes[i] = controls[i].Bounds;
			boxes = Aligner.Align(boxes, hAction, vAction, bounds);
			// All new bounds form one undo step; boxes that did not move add nothing.
			BeginCommand();
			for (int i = 0; i < boxes.Length; i++)
				ChangeBounds(controls[i], boxes[i]);
			EndCommand();
		}

		#endregion

		#region Nested types

		/// <summary>
		/// Double-buffered surface the page is drawn on.
		/// </summary>
		private class DesignerCanvas : Control
		{
			public DesignerCanvas()
			{
				// Double buffering with all painting done in WM_PAINT, a repaint on each resize,
				// and Selectable so the canvas can take focus for keys.
				SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			}
		}

		/// <summary>
		/// A data binding of a property whose expression changed; an empty expression means no
		/// binding.
		/// </summary>
		private class BindingCommand : Command
		{
			private ReportControl control;
			private string propertyName;
			private string newExpression;
			private string oldExpression;

			public BindingCommand(ReportControl control, string propertyName, string newExpression, string oldExpression)
			{
				this.control = control;
				this.propertyName = propertyName;
				this.newExpression = newExpression;
				this.oldExpression = oldExpression;
			}

			public override void Do()
			{
				SetBinding(newExpression);
			}

			public override void Undo()
			{
				SetBinding(oldExpression);
			}

			private void SetBinding(string expression)
			{
				// A null or empty expression removes the binding, a missing binding is added, and
				// an existing one gets the new text. E.g. old "" and new "[Name]": Do adds the
				// binding and Undo removes it.
				ReportDataBinding binding = control.DataBindings.FindBinding(propertyName);
				if (expression == null || expression.Length == 0)
				{
					if (binding != null)
						control.DataBindings.Remove(binding);
				}
				else if (binding == null)
				{
					control.DataBindings.Add(new ReportDataBinding(propertyName, expression));
				}
				else
				{
					binding.Expression = expression;
				}
			}
		}

		/// <summary>
		/// Renders the document for the preview; a render error is kept in Error.
		/// </summary>
		private class PreviewReport : ReportBase, IRenderSite
		{
			private Document template;
			private IDataSourceManager manager;
			private Exception error = null;

			public PreviewReport(Document template, IDataSourceManager manager)
			{
				this.template = template;
				this.manager = manager;
			}

			public Exception Error
			{
				get { return error; }
			}

			public override Document RenderDocument(IRenderSite renderSite)
			{
				// The engine gets this object as its site, so render errors arrive in ShowError.
				RenderEngine engine = new RenderEngine(this);
				if (manager != null)
				{
					// Every data source name the manager knows is passed with its object. Without
					// a manager the engine keeps its own objects.
					string[] names = manager.GetKnownDataSourceNames();
					object[] objects = new object[names.Length];
					for (int i = 0; i < names.Length; i++)
						objects[i] = manager.GetDataSource(names[i]);
					engine.Objects = new ObjectPointerCollection(names, objects);
				}
				return engine.RenderDocument(template);
			}

			public void ProgressStart()
			{
			}

			public void ProgressEnd()
			{
			}

			public void ShowProgress(string state, string subState)
			{
			}

			public void ShowError(Exception e)
			{
				// Only the last error reported is kept.
				error = e;
			}

			public void DocumentCreated(Document document)
			{
			}

			public void DocumentComplited(Document document)
			{
			}

			/// <summary>
			/// The add and remove accessors do not store handlers, so nothing is ever called
			/// through this event.
			/// </summary>
			public event EventHandler CancelRender
			{
				add
				{
				}
				remove
				{
				}
			}
		}

		#endregion
	}
}
