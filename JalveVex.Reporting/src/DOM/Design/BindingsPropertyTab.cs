using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms.Design;
using JalveVex.Reporting.Designer;

using JalveVex.Basics.Localization;

namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Property tab that lists the bindable properties of a report control, each showing the
	/// expression bound to it. Its bitmap is the embedded BindingsPropertyTab.bmp.
	/// </summary>
	internal class BindingsPropertyTab : PropertyTab
	{
		/// <summary>
		/// The last context seen, handed to the descriptors so they can reach the designer service.
		/// </summary>
		private ITypeDescriptorContext context = null;

		public override string TabName
		{
			get
			{
				return LocalizationManager.GetString("PropertyGrid", "DataBindings", "Data Bindings");
			}
		}

		public override bool CanExtend(object extendee)
		{
			return extendee is ReportControl;
		}

		/// <summary>
		/// Properties marked ReportBindable (and not ReportBindable(false)); none for objects that
		/// are not report controls.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
		{
			ArrayList list = new ArrayList();
			if(component is ReportControl)
			{
				foreach(PropertyDescriptor pd in TypeDescriptor.GetProperties(component))
				{
					ReportBindableAttribute bindable = (ReportBindableAttribute)pd.Attributes[typeof(ReportBindableAttribute)];
					if(bindable!=null && bindable.IsBindable)
					{
						list.Add(new BindingPropertyDescriptor(pd, context));
					}
				}
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])list.ToArray(typeof(PropertyDescriptor)));
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object component, Attribute[] attributes)
		{
			this.context = context;
			return GetProperties(component, attributes);
		}
	}

	/// <summary>
	/// The binding of one property as a string: the expression of the control's ReportDataBinding
	/// for that property, or "" when there is none. Setting "" removes the binding.
	/// </summary>
	internal class BindingPropertyDescriptor : PropertyDescriptor
	{
		private PropertyDescriptor property;
		private ITypeDescriptorContext context;

		public BindingPropertyDescriptor(PropertyDescriptor property, ITypeDescriptorContext context) : base(property.Name, new Attribute[] {new CategoryAttribute(property.Category), new DescriptionAttribute(property.Description)})
		{
			this.property = property;
			this.context = context;
		}

		public override Type ComponentType
		{
			get { return property.ComponentType; }
		}

		public override Type PropertyType
		{
			get { return typeof(string); }
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		public override bool CanResetValue(object component)
		{
			return ShouldSerializeValue(component);
		}

		public override void ResetValue(object component)
		{
			SetValue(component, string.Empty);
		}

		/// <summary>
		/// True for a bound property, so the grid shows it in bold.
		/// </summary>
		public override bool ShouldSerializeValue(object component)
		{
			return ((string)GetValue(component)).Length>0;
		}

		public override object GetValue(object component)
		{
			ReportDataBinding binding = ((ReportControl)component).DataBindings.FindBinding(Name);
			if(binding==null)
			{
				return string.Empty;
			}
			return binding.Expression;
		}

		/// <summary>
		/// Changes are reported when the context supplies an IReportDesignerService.
		/// </summary>
		public override void SetValue(object component, object value)
		{
			ReportDataBindingCollection bindings = ((ReportControl)component).DataBindings;
			string oldValue = (string)GetValue(component);
			string expression = value==null ? string.Empty : (string)value;
			ReportDataBinding binding = bindings.FindBinding(Name);
			if(expression.Length==0)
			{
				if(binding!=null)
				{
					bindings.Remove(binding);
				}
			}
			else
			{
				if(binding==null)
				{
					binding = new ReportDataBinding();
					binding.PropertyName = Name;
					bindings.Add(binding);
				}
				binding.Expression = expression;
			}
			if(context!=null)
			{
				IReportDesignerService sv = (IReportDesignerService)context.GetService(typeof(IReportDesignerService));
				if(sv!=null)
				{
					sv.ObjectBindingChanged(component, Name, oldValue, expression);
				}
			}
		}
	}
}
