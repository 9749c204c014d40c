/*
 * Offers a drop-down list for choosing a FillPattern, made of "[None]" followed by the name of
 * each type in FillPattern.Patterns, and paints a swatch of the current pattern. EditValue blocks
 * in DropDownControl until the list's Click handler stores the choice in oldValue and closes the
 * drop-down. EditValue then returns that field.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;

namespace JalveVex.Basics.Drawing.Design
{
	internal class FillPatternEditor : UITypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
			if(context != null && context.Instance != null && provider != null)
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if(edSvc != null)
				{
					ListBox list = new ListBox();
					list.Items.Add("[None]");
					System.Collections.ArrayList patters = FillPattern.Patterns;
					foreach(Type type in patters)
						list.Items.Add(type.Name);
					if(value == null) list.SelectedIndex = 0;
					else list.SelectedIndex = 1 + patters.IndexOf(value.GetType());
					list.Click += new EventHandler(ValueChanged);

					oldValue = value as FillPattern;

					edSvc.DropDownControl(list);
				}
			}
			return oldValue;
		}

		private void ValueChanged(object sender, EventArgs e)
		{
			if(edSvc != null)
			{
				ListBox list = sender as ListBox;
				if(list.SelectedIndex == 0) oldValue = null;
				else
				{
					System.Collections.ArrayList patters = FillPattern.Patterns;
					Type type = (Type)patters[list.SelectedIndex - 1];
					// Picking the type already in use keeps the existing instance and its
					// settings. Any other type is built with its parameterless constructor.
					if(oldValue == null || oldValue.GetType() != type)
						oldValue = (FillPattern)type.GetConstructor(new Type[] {}).Invoke(null);
				}
				edSvc.CloseDropDown();
			}
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context) 
		{ 
			return true; 
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			System.Drawing.Rectangle rect = e.Bounds;
			FillPattern value = (FillPattern)e.Value;
			if(value != null)
				e.Graphics.FillRectangle(value.CreateBrush(rect),rect);
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{
			if(context != null && context.Instance != null)
				return UITypeEditorEditStyle.DropDown;
			return base.GetEditStyle(context);
		}

		FillPattern oldValue;
		/// <summary>
		/// This is kept in a field so the Click handler can close the drop-down that EditValue
		/// opened.
		/// </summary>
		private IWindowsFormsEditorService edSvc = null;
	}
}
