/*
 * Property grid editor for RTF strings: it obtains the Windows Forms editor service, shows
 * RichTextEditorForm as a modal dialog with the current value loaded, and returns the edited RTF
 * only when the dialog closes with OK. GetEditStyle reports Modal whenever there is an instance,
 * matching that dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;


namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Редактор текста в формате RTF.
	/// </summary>
	internal class RichTextEditor:System.Drawing.Design.UITypeEditor
	{
		private IWindowsFormsEditorService edSvc = null;	

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{	


			// Without a context, instance, provider or editor service, the value is returned
			// unchanged.
			if (context != null && context.Instance != null && provider != null)
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if (edSvc != null)
				{

					string val = (string)value;
				
					using (RichTextEditorForm form = new RichTextEditorForm())
					{
						form.textBox.Rtf = val;

						// On any result other than OK, val keeps the original text.
						if (edSvc.ShowDialog(form) == DialogResult.OK)
						{
							val = form.textBox.Rtf;
						}
					}
					return val;
				}
                
			}
			return value; 
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle(context);
		}
	}
}
