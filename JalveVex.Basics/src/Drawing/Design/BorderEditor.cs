/*
 * Lets a property grid edit a Border value in a modal BorderForm dialog opened through the Windows
 * Forms editor service. The edited Border replaces the value only when the dialog closes with OK,
 * and the change is then reported to the context.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace JalveVex.Basics.Drawing.Design
{
	internal class BorderEditor : UITypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
			object ret = value;

			// Without a context instance or a provider, no dialog opens and the incoming value is
			// returned unchanged.
			if(context != null && context.Instance != null && provider != null)
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if(edSvc != null)
				{
					BorderForm form = new BorderForm((Border)value);
					if(edSvc.ShowDialog(form) == DialogResult.OK)
					{
						ret = form.Border;
						context.OnComponentChanged();
					}
					form.Dispose();
				}
			}

			return ret;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{
			if(context != null && context.Instance != null)
				return UITypeEditorEditStyle.Modal;
			return base.GetEditStyle(context);
		}

		private IWindowsFormsEditorService edSvc = null;
	}
}
