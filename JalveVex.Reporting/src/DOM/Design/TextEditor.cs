using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Edits a multi-line text property of the property grid in a modal window.
	/// </summary>
	public class TextEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			return ScriptEditor.EditText(context, provider, value, false);
		}
	}
}
