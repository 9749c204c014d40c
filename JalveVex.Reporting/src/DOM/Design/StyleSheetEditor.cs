/*
 * Lets the property grid edit a style sheet in a modal window whose list and grid work on the
 * sheet's own Style objects. EditValue opens StyleSheetForm. Add and Remove change the sheet's
 * Styles collection, and FillList then rebuilds the list from it. Selecting an entry raises
 * SelectedIndexChanged, which shows that style in the grid. Because edits go directly into the
 * sheet, EditValue returns the same object however the window closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Edits a style sheet from the property grid: a list of its styles with Add and Remove, and
	/// the selected style's properties beside it. Changes go straight into the style sheet.
	/// </summary>
	public class StyleSheetEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			StyleSheet styleSheet = value as StyleSheet;
			IWindowsFormsEditorService edSvc = provider == null ? null :
				(IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// Without the editor service, or when the value is not a StyleSheet, the value is
			// returned unchanged and no window opens.
			if (edSvc == null || styleSheet == null)
				return value;
			using (StyleSheetForm form = new StyleSheetForm(styleSheet))
			{
				// The dialog result is ignored: the changes are already in the sheet, so closing
				// by Escape or the title bar keeps them too.
				edSvc.ShowDialog(form);
			}
			return styleSheet;
		}

		private class StyleSheetForm : Form
		{
			StyleSheet styleSheet;
			ListBox stylesList = new ListBox();
			PropertyGrid propertyGrid = new PropertyGrid();

			public StyleSheetForm(StyleSheet styleSheet)
			{
				this.styleSheet = styleSheet;
				Button addButton = new Button();
				Button removeButton = new Button();
				Button closeButton = new Button();
				Panel buttonPanel = new Panel();

				addButton.Text = "Add";
				addButton.Location = new Point(8, 8);
				addButton.Click += new EventHandler(addButton_Click);
				removeButton.Text = "Remove";
				removeButton.Location = new Point(96, 8);
				removeButton.Click += new EventHandler(removeButton_Click);
				closeButton.Text = "Close";
				closeButton.DialogResult = DialogResult.OK;
				closeButton.Location = new Point(184, 8);
				buttonPanel.Height = 40;
				buttonPanel.Dock = DockStyle.Bottom;
				buttonPanel.Controls.AddRange(new Control[] { addButton, removeButton, closeButton });

				stylesList.Dock = DockStyle.Left;
				stylesList.Width = 180;
				stylesList.SelectedIndexChanged += new EventHandler(stylesList_SelectedIndexChanged);
				propertyGrid.Dock = DockStyle.Fill;
				propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);

				Controls.Add(propertyGrid);
				Controls.Add(stylesList);
				Controls.Add(buttonPanel);
				AcceptButton = closeButton;
				ClientSize = new Size(520, 360);
				StartPosition = FormStartPosition.CenterParent;
				ShowInTaskbar = false;
				MinimizeBox = false;
				Text = "Style Sheet";
				FillList(0);
			}

			/// <summary>
			/// Rebuilds the list and selects the given index if it exists; setting SelectedIndex
			/// raises SelectedIndexChanged, which points the grid at that style. An index past the
			/// end, such as 0 on an empty sheet, clears the grid instead.
			/// </summary>
			private void FillList(int selected)
			{
				stylesList.Items.Clear();
				foreach (Style style in styleSheet.Styles)
					stylesList.Items.Add(style);
				if (selected < stylesList.Items.Count)
					stylesList.SelectedIndex = selected;
				else
					propertyGrid.SelectedObject = null;
			}

			private void addButton_Click(object sender, EventArgs e)
			{
				Style style = new Style();
				// The name comes from the current count: with two styles present, the new one is
				// named Style3.
				style.Name = "Style" + (styleSheet.Styles.Count + 1);
				styleSheet.Styles.Add(style);
				// The new style is last in the collection, so its index is Count - 1 and it
				// becomes selected.
				FillList(styleSheet.Styles.Count - 1);
			}

			private void removeButton_Click(object sender, EventArgs e)
			{
				int index = stylesList.SelectedIndex;
				if (index < 0)
					return;
				styleSheet.Styles.Remove(styleSheet.Styles[index]);
				// Selects the entry before the removed one: removing index 2 selects 1. Removing
				// index 0 selects the new first entry, or clears the grid if the list is now
				// empty.
				FillList(Math.Max(0, index - 1));
			}

			private void stylesList_SelectedIndexChanged(object sender, EventArgs e)
			{
				propertyGrid.SelectedObject = stylesList.SelectedItem;
			}

			/// <summary>
			/// The list shows style names, so a renamed style is shown again.
			/// </summary>
			private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
			{
				// Rebuilding keeps the same index selected, so the grid stays on the style being
				// edited.
				FillList(stylesList.SelectedIndex);
			}
		}
	}
}
