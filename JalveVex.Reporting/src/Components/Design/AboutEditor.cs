#region

using System;
using System.ComponentModel;
using System.Drawing.Design;

#endregion

namespace JalveVex.Reporting.Components.Design
{
	/// <summary>
	/// Property editor whose button opens the about box. The value is left unchanged.
	/// </summary>
	public class AboutEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			using (AboutForm af = new AboutForm())
			{
				af.ShowDialog();
			}
			return value;
		}
	}
}
