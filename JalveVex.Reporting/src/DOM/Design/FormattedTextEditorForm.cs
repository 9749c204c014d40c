/*
 * Provides a dialog for editing report text written in an HTML-like tag markup. Toolbar clicks
 * wrap the TextBox selection in tags through InsertTag. An RTF file can be converted and loaded in
 * place of the whole text, and fields dragged from the data-source panel are inserted as "{=...}"
 * expressions through InsertField. The window's caption joins Title and the form's own Text
 * through the TextChanged handler. Window bounds are read from the current user's registry on Load
 * and written back on Closed.
 */
namespace JalveVex.Reporting.DOM.Design {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using JalveVex.Reporting.Designer;
	using JalveVex.Basics;
	using JalveVex.Basics.Localization;
	internal class FormattedTextEditorForm : Form {
		private GroupBox dataSourcesGroupBox;
		private DataSourcesControl dataSourcesControl;
		private Panel panel1;
		private Button okButton;
		private Button cancelButton;
		private ControlLocalizer cl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private FontDialog fontDialog1;
		private ToolBar toolBar1;
		private ToolBarButton openButton;
		private ToolBarButton separator1;
		private ToolBarButton boldButton;
		private ToolBarButton italicButton;
		private ToolBarButton underlineButton;
		private ToolBarButton separator2;
		private ToolBarButton fontButton;
		private ToolBarButton colorButton;
		private ToolBarButton separator3;
		private ToolBarButton leftAlignButton;
		private ToolBarButton centerAlignButton;
		private ToolBarButton rightAlignButton;
		private ToolBarButton justifyAlignButton;
		private ToolBarButton separator4;
		private ToolBarButton lineBreakButton;
		private OpenFileDialog openFileDialog1;
		private ColorDialog colorDialog1;
		private Panel panel2;
		private Splitter splitter1;
		private ImageList imageList1;
		private TextBox textBox;
		private ToolBarButton spaceButton;
		/// <summary>
		/// The designer service passed to the constructor; Load takes the data-source manager,
		/// current page and report control from it.
		/// </summary>
		private IReportDesignerService reportDS;
		public FormattedTextEditorForm(IReportDesignerService reportDesignerService) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.reportDS = reportDesignerService;
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormattedTextEditorForm));
			this.dataSourcesGroupBox = new System.Windows.Forms.GroupBox();
			this.dataSourcesControl = new JalveVex.Reporting.Designer.DataSourcesControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.cl = new JalveVex.Basics.Localization.ControlLocalizer(this.components);
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.openButton = new System.Windows.Forms.ToolBarButton();
			this.separator1 = new System.Windows.Forms.ToolBarButton();
			this.boldButton = new System.Windows.Forms.ToolBarButton();
			this.italicButton = new System.Windows.Forms.ToolBarButton();
			this.underlineButton = new System.Windows.Forms.ToolBarButton();
			this.separator2 = new System.Windows.Forms.ToolBarButton();
			this.fontButton = new System.Windows.Forms.ToolBarButton();
			this.colorButton = new System.Windows.Forms.ToolBarButton();
			this.separator3 = new System.Windows.Forms.ToolBarButton();
			this.leftAlignButton = new System.Windows.Forms.ToolBarButton();
			this.centerAlignButton = new System.Windows.Forms.ToolBarButton();
			this.rightAlignButton = new System.Windows.Forms.ToolBarButton();
			this.justifyAlignButton = new System.Windows.Forms.ToolBarButton();
			this.separator4 = new System.Windows.Forms.ToolBarButton();
			this.spaceButton = new System.Windows.Forms.ToolBarButton();
			this.lineBreakButton = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.panel2 = new System.Windows.Forms.Panel();
			this.textBox = new System.Windows.Forms.TextBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.dataSourcesGroupBox.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataSourcesGroupBox
			// 
			this.dataSourcesGroupBox.Controls.Add(this.dataSourcesControl);
			this.dataSourcesGroupBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.dataSourcesGroupBox.Location = new System.Drawing.Point(440, 0);
			this.dataSourcesGroupBox.Name = "dataSourcesGroupBox";
			this.dataSourcesGroupBox.Size = new System.Drawing.Size(216, 322);
			this.dataSourcesGroupBox.TabIndex = 10;
			this.dataSourcesGroupBox.TabStop = false;
			this.dataSourcesGroupBox.Text = "Data Sources";
			// 
			// dataSourcesControl
			// 
			this.dataSourcesControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataSourcesControl.Location = new System.Drawing.Point(3, 16);
			this.dataSourcesControl.Manager = null;
			this.dataSourcesControl.Name = "dataSourcesControl";
			this.dataSourcesControl.Page = null;
			this.dataSourcesControl.Size = new System.Drawing.Size(210, 303);
			this.dataSourcesControl.TabIndex = 5;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.okButton);
			this.panel1.Controls.Add(this.cancelButton);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 350);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(656, 40);
			this.panel1.TabIndex = 8;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.okButton.Location = new System.Drawing.Point(8, 8);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cancelButton.Location = new System.Drawing.Point(96, 8);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			// 
			// cl
			// 
			this.cl.Control = this;
			this.cl.NeedMirror = true;
			this.cl.Section = "ScriptEditorForm";
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.openButton,
																						this.separator1,
																						this.boldButton,
																						this.italicButton,
																						this.underlineButton,
																						this.separator2,
																						this.fontButton,
																						this.colorButton,
																						this.separator3,
																						this.leftAlignButton,
																						this.centerAlignButton,
																						this.rightAlignButton,
																						this.justifyAlignButton,
																						this.separator4,
																						this.spaceButton,
																						this.lineBreakButton});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(656, 28);
			this.toolBar1.TabIndex = 16;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// openButton
			// 
			this.openButton.ImageIndex = 0;
			this.openButton.ToolTipText = "Open RTF document";
			// 
			// separator1
			// 
			this.separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// boldButton
			// 
			this.boldButton.ImageIndex = 1;
			this.boldButton.ToolTipText = "Bold";
			// 
			// italicButton
			// 
			this.italicButton.ImageIndex = 2;
			this.italicButton.ToolTipText = "Italic";
			// 
			// underlineButton
			// 
			this.underlineButton.ImageIndex = 3;
			this.underlineButton.ToolTipText = "Underline";
			// 
			// separator2
			// 
			this.separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// fontButton
			// 
			this.fontButton.ImageIndex = 4;
			this.fontButton.ToolTipText = "Font";
			// 
			// colorButton
			// 
			this.colorButton.ImageIndex = 5;
			this.colorButton.ToolTipText = "Color";
			// 
			// separator3
			// 
			this.separator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// leftAlignButton
			// 
			this.leftAlignButton.ImageIndex = 6;
			this.leftAlignButton.ToolTipText = "Left align";
			// 
			// centerAlignButton
			// 
			this.centerAlignButton.ImageIndex = 7;
			this.centerAlignButton.ToolTipText = "Center align";
			// 
			// rightAlignButton
			// 
			this.rightAlignButton.ImageIndex = 8;
			this.rightAlignButton.ToolTipText = "Right align";
			// 
			// justifyAlignButton
			// 
			this.justifyAlignButton.ImageIndex = 9;
			this.justifyAlignButton.ToolTipText = "Justify";
			// 
			// separator4
			// 
			this.separator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// spaceButton
			// 
			this.spaceButton.ImageIndex = 11;
			this.spaceButton.ToolTipText = "Inser space";
			// 
			// lineBreakButton
			// 
			this.lineBreakButton.ImageIndex = 10;
			this.lineBreakButton.ToolTipText = "Insert line break";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "Rich Text Format(*.rtf)|*rtf";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.textBox);
			this.panel2.Controls.Add(this.splitter1);
			this.panel2.Controls.Add(this.dataSourcesGroupBox);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 28);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(656, 322);
			this.panel2.TabIndex = 17;
			// 
			// textBox
			// 
			this.textBox.AllowDrop = true;
			this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox.Location = new System.Drawing.Point(0, 0);
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox.Size = new System.Drawing.Size(437, 322);
			this.textBox.TabIndex = 13;
			this.textBox.Text = "";
			this.textBox.WordWrap = false;
			this.textBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBox_DragDrop);
			this.textBox.DragOver += new System.Windows.Forms.DragEventHandler(this.textBox_DragOver);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(437, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 322);
			this.splitter1.TabIndex = 12;
			this.splitter1.TabStop = false;
			// 
			// FormattedTextEditorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(656, 390);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormattedTextEditorForm";
			this.Text = "FormatedTextEditorForm";
			this.Load += new System.EventHandler(this.FormattedTextEditorForm_Load);
			this.Closed += new System.EventHandler(this.FormattedTextEditorForm_Closed);
			this.TextChanged += new System.EventHandler(this.FormattedTextEditorForm_TextChanged);
			this.dataSourcesGroupBox.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Replaces the current selection with the field in "{=...}" form and puts the caret just
		/// after the closing brace. With Text "ab", SelectionStart 1, length 0 and field "X", the
		/// result is "a{=X}b" and the caret lands at 1+1+3=5; the 3 counts "{=" and "}".
		/// </summary>
		void InsertField(string fieldText) {
			this.textBox.Update();
			string leftPart = this.textBox.Text.Substring(0, this.textBox.SelectionStart);
			// rightPart starts after the selection, so any selected text is dropped rather than
			// kept.
			string rightPart = this.textBox.Text.Substring(this.textBox.SelectionStart + this.textBox.SelectionLength);
			// The selected text is replaced by the field wrapped as "{=...}".
			this.textBox.Text = leftPart + "{=" + fieldText + "}" + rightPart;
			this.textBox.SelectionStart = leftPart.Length + fieldText.Length + 3;
			this.textBox.SelectionLength = 0;
			this.textBox.Focus();
		}

		/// <summary>
		/// Starts empty, so until Title is set the caption reads " : " followed by the form text.
		/// </summary>
		string title = string.Empty;
		/// <summary>
		/// Reads and writes the TextBox content directly, with no conversion of the markup.
		/// </summary>
		public string FormattedText {
			get {
				return this.textBox.Text;
			}
			set {
				this.textBox.Text = value;
			}
		}

		public string Title {
			get {
				return title;
			}
			set {
				title = value;
				// Passing null EventArgs tells the handler that only the title changed, so it
				// reuses the stored caption text instead of the current one.
				FormattedTextEditorForm_TextChanged(this, null);
			}
		}
		/// <summary>
		/// With an empty close tag, as for line break and space, only the open tag is inserted
		/// before the selection. For "&lt;br&gt;" at start 2, length 0, the caret ends at 6, after
		/// the tag.
		/// </summary>
		void InsertTag(string openTag, string closeTag) {
			int start = textBox.SelectionStart;
			int len = textBox.SelectionLength;
			// The close tag goes in first, at the end of the selection, so that start still points
			// at the same place for the open tag. With "abc", start 1 and length 1, bold gives
			// "a<b>b</b>c".
			textBox.Text = textBox.Text.Insert(start + len, closeTag).Insert(start, openTag);
			// The original text is selected again inside the new tags (start 4, length 1 in the
			// example), so a second button wraps the same text.
			textBox.SelectionStart = start + openTag.Length;
			textBox.SelectionLength = len;
		}
		/// <summary>
		/// Each button field is compared in turn; separators match no branch and do nothing.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e) {
			if (e.Button==this.openButton) {
				if (this.openFileDialog1.ShowDialog()==DialogResult.OK) {
					string txt = "";
					// The whole file is read as one string, which is what RtfReader takes.
					using (System.IO.StreamReader r = new System.IO.StreamReader(openFileDialog1.FileName)) {
						txt = r.ReadToEnd();
					}
					JalveVex.Basics.Text.FormattedText ft = new JalveVex.Basics.Text.FormattedText();
					// The converted markup replaces the entire TextBox content rather than being
					// inserted at the selection.
					new JalveVex.Basics.Text.RtfReader().AppendText(ft, txt);
					// A multiline TextBox needs "\r\n" to show a line break, so bare "\n" from the
					// converted text is widened.
					textBox.Text = ft.GetHtmlText().Replace("\n", "\r\n");
				}				
			} else if (e.Button==this.boldButton) {
				InsertTag("<b>", "</b>");
			} else if (e.Button==this.italicButton) {
				InsertTag("<i>", "</i>");
			} else if (e.Button==this.underlineButton) {
				InsertTag("<u>", "</u>");
			} else if (e.Button==this.lineBreakButton) {
				InsertTag("<br>", "");
			} else if (e.Button==this.spaceButton) {
				InsertTag("&nbsp;", "");
			} else if (e.Button==this.leftAlignButton) {
				// Alignment tags sit on their own lines around the selection, so the paragraph
				// markup shows as separate lines in the TextBox.
				InsertTag("<p>\r\n", "</p>\r\n");
			} else if (e.Button==this.centerAlignButton) {
				InsertTag("<p align=center>\r\n", "</p>\r\n");
			} else if (e.Button==this.rightAlignButton) {
				InsertTag("<p align=right>\r\n", "</p>\r\n");
			} else if (e.Button==this.justifyAlignButton) {
				InsertTag("<p align=justify>\r\n", "</p>\r\n");
			} else if (e.Button==this.fontButton) {
				if (this.fontDialog1.ShowDialog()==DialogResult.OK) {
					System.Drawing.Font font = this.fontDialog1.Font;
					string tagS = "";
					string tagE = "";
					if (font.Bold) {
						tagS+="<b>";
						// Close tags are put in front so they nest in reverse order: bold plus
						// italic gives "<b><i>" and "</i></b>".
						tagE = "</b>"+tagE;
					}
					if (font.Italic) {
						tagS+="<i>";
						tagE = "</i>"+tagE;
					}
					if (font.Underline) {
						tagS+="<u>";
						tagE = "</u>"+tagE;
					}
					// The point size is cut to a whole number, so 10.5 becomes size=10.
					tagS = "<font face="+font.Name+" size="+((int)font.Size)+">"+tagS;
					tagE+="</font>";
					InsertTag(tagS, tagE);
				}
			} else if (e.Button==this.colorButton) {
				if (this.colorDialog1.ShowDialog()==DialogResult.OK) {								
					System.Drawing.Color c = this.colorDialog1.Color;
					// Each channel is written as two uppercase hex digits. R=5, G=160, B=255 gives
					// "#05A0FF".
					string colorString = "#"+c.R.ToString("X").PadLeft(2,'0')+c.G.ToString("X").PadLeft(2,'0')+c.B.ToString("X").PadLeft(2,'0');
					InsertTag("<font color="+colorString+">", "</font>");
				}
			}
		}

		/// <summary>
		/// Guards against re-entry while the handler sets this.Text; caption holds the text part
		/// without the title prefix.
		/// </summary>
		bool canUpdateCaption = true;
		string caption = null;
		private void FormattedTextEditorForm_TextChanged(object sender, System.EventArgs e) {
			// Setting this.Text raises TextChanged again, and the flag stops that nested call from
			// adding the title a second time. With Title "Body" and Text "X", the caption becomes
			// "Body : X". A new Title (e is null) goes in front of the last caption set.
			if (canUpdateCaption) {
				canUpdateCaption = false;
				if (e != null || caption == null) caption = this.Text;
				this.Text = Title + " : " + caption;
				canUpdateCaption = true;
			}
		}

		/// <summary>
		/// Restores saved bounds first, then fills the data-source panel.
		/// </summary>
		private void FormattedTextEditorForm_Load(object sender, System.EventArgs e) {
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\9Rays.Net\\Report Sharp-Shooter\\Settings\\");
			if (key!=null) {
				// A missing value or one that is not an int throws here. Any values already set
				// are kept and the rest stay at their defaults.
				try {
					this.Top = (int)key.GetValue("ScriptEditorForm.Top");
					this.Left = (int)key.GetValue("ScriptEditorForm.Left");
					this.Height = (int)key.GetValue("ScriptEditorForm.Height");
					this.Width = (int)key.GetValue("ScriptEditorForm.Width");
				} catch {
				}
			}
			// The data-source panel is built from the designer service, so the constructor needs a
			// non-null service.
			dataSourcesControl.Manager = reportDS.DataSourceManager;
			dataSourcesControl.Page = reportDS.CurrentPage;
			// Build is called only after Manager and Page are set, since the panel is built from
			// the report control against them.
			dataSourcesControl.Build(reportDS.ReportControl);
		}

		private void textBox_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
			// Reached only for ReportDragData drops because DragOver sets no effect for other
			// data; the dragged expression replaces the current selection.
			InsertField(((ReportDragData)e.Data.GetData(typeof(ReportDragData))).Expression);
		}

		private void textBox_DragOver(object sender, System.Windows.Forms.DragEventArgs e) {
			if (e.Data.GetDataPresent(typeof(ReportDragData))) {
				// Only drags that carry ReportDragData get an effect, so DragDrop fires only for
				// those.
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// Runs on every close, whether OK or Cancel was pressed, so the last bounds are always
		/// saved.
		/// </summary>
		private void FormattedTextEditorForm_Closed(object sender, System.EventArgs e) {
			// The key is opened for writing and created if absent. It uses the same value names
			// that Load reads.
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\9Rays.Net\\Report Sharp-Shooter\\Settings\\", true);
			if (key==null) {
				key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\9Rays.Net\\Report Sharp-Shooter\\Settings\\");
			}
			// The values are written as ints, so the (int) casts in Load succeed when they are
			// read back.
			if (key!=null) {
				key.SetValue("ScriptEditorForm.Top", this.Top);
				key.SetValue("ScriptEditorForm.Left", this.Left);
				key.SetValue("ScriptEditorForm.Height", this.Height);
				key.SetValue("ScriptEditorForm.Width", this.Width);
			}
		}
	}
}
