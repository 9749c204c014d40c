using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Edits a script property of the property grid in a ScriptEditorForm.
	/// </summary>
	public class ScriptEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			return EditText(context, provider, value, true);
		}

		/// <summary>
		/// Shows the text in the form and gives back the edited text on OK, else the value as it
		/// was.
		/// </summary>
		internal static object EditText(ITypeDescriptorContext context, IServiceProvider provider, object value, bool script)
		{
			IWindowsFormsEditorService edSvc = provider == null ? null :
				(IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (edSvc == null)
				return value;
			using (ScriptEditorForm form = new ScriptEditorForm(provider))
			{
				if (!script)
					form.textBox.Font = Control.DefaultFont;
				if (context != null && context.PropertyDescriptor != null)
				{
					ReportComponent component = context.Instance as ReportComponent;
					form.Title = (component != null ? component.Name + "." : "") + context.PropertyDescriptor.Name;
				}
				form.textBox.Text = (string)value;
				if (edSvc.ShowDialog(form) == DialogResult.OK)
					return form.textBox.Text;
			}
			return value;
		}
	}
}
