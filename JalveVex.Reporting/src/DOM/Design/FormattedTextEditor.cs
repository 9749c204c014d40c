/*
 * Supplies a modal string editor for report designer properties. EditValue opens only when the
 * context has an instance and a provider is given: it fetches the Windows Forms editor service and
 * the report designer service, shows FormattedTextEditorForm titled with the control and property
 * name, and returns the edited text. In every other case the incoming value comes back unchanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using JalveVex.Reporting.Designer;

namespace JalveVex.Reporting.DOM.Design
{
	class FormattedTextEditor : UITypeEditor
	{
		IWindowsFormsEditorService edSvc = null;

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{

			//"this" corresponds to an instance of type UITypeEditor
			if (null != context && (null != context.Instance) && null != provider) //втрой null - если редактор открывается из грида например
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				IReportDesignerService sid = (IReportDesignerService)(provider.GetService(typeof(IReportDesignerService)));
				if (null != edSvc)
				{
					// The incoming value must be a string or null, or this cast throws.
					string s = (string)value;
					using (FormattedTextEditorForm editform = new FormattedTextEditorForm(sid))
					{
						editform.FormattedText = s;
						editform.Title = sid.ReportControl.Name + "." + context.PropertyDescriptor.Name;
						if (DialogResult.OK == edSvc.ShowDialog(editform))
						{
							// Text is trimmed only on OK; on cancel, s still holds the original
							// value.
							s = editform.FormattedText.Trim();
						}
					}
					return s;
				}
			}
			return value;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal style is offered only when an instance is known, matching the check in
			// EditValue.
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.Modal;
			return base.GetEditStyle(context);
		}

	}
}
