/*
 * Edits TextFormat values in a property grid: GetEditStyle asks for a modal editor when a
 * component instance is being edited, and EditValue shows a FormatForm through the editor service,
 * returning the form's TextFormat only after OK and otherwise the value it was given.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JalveVex.Basics.Text.Design {
	class FormatEditor:UITypeEditor {
		IWindowsFormsEditorService edSvc = null;

		public override object EditValue(
			ITypeDescriptorContext context,
			IServiceProvider provider,
			object value) {
			TextFormat sf = (TextFormat)value;
			if (context != null && context.Instance != null && provider != null) {
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (edSvc != null) {
					FormatForm frm = new FormatForm();
					frm.TextFormat = sf;
					DialogResult dr = edSvc.ShowDialog(frm);
					if (dr == DialogResult.OK) {
						sf = frm.TextFormat;
					}
					frm.Dispose();
				}
			}
			return sf;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			if (context != null && context.Instance != null) {
				return UITypeEditorEditStyle.Modal;
			} else {
				return base.GetEditStyle(context);
			}
		}
	}
}
