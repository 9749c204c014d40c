/*
 * Edits a data source name with a drop-down list. The list holds an empty entry followed by the
 * names the designer's data source manager knows, and a click on any entry closes the drop-down.
 * The value is returned unchanged when no service is available or nothing is selected.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JalveVex.Reporting.Data;
using JalveVex.Reporting.Designer;

namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Picks a data source name from a drop-down list of the names the designer's data source
	/// manager knows.
	/// </summary>
	public class DataSourceEditor : UITypeEditor
	{
		/// <summary>
		/// Kept in a field so list_Click can close the drop-down that EditValue opened.
		/// </summary>
		IWindowsFormsEditorService edSvc = null;

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (provider == null)
				return value;
			edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			IReportDesignerService designer = (IReportDesignerService)provider.GetService(typeof(IReportDesignerService));
			if (edSvc == null || designer == null || designer.DataSourceManager == null)
				return value;
			IDataSourceManager manager = designer.DataSourceManager;
			using (ListBox list = new ListBox())
			{
				// The empty entry lets the user clear the data source.
				list.Items.Add(string.Empty);
				list.Items.AddRange(manager.GetKnownDataSourceNames());
				// A value that is not in the list leaves nothing selected.
				list.SelectedItem = value;
				list.Click += new EventHandler(list_Click);
				// Blocks until the drop-down closes, by a click or by losing focus.
				edSvc.DropDownControl(list);
				if (list.SelectedItem != null)
					return list.SelectedItem;
			}
			return value;
		}

		private void list_Click(object sender, EventArgs e)
		{
			edSvc.CloseDropDown();
		}
	}
}
