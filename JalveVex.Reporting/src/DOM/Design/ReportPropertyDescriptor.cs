/*
 * Wraps property descriptors so the property grid shows localized display names and categories,
 * while value access and metadata pass through unchanged to the wrapped descriptor. GetProperties
 * takes the component's browsable properties from TypeDescriptor and wraps each with the same
 * designer context. GetChildProperties does the same for nested properties, so expanded
 * sub-properties are wrapped too. SetValue and ResetValue capture the value before the change and
 * report old and new values to the report designer service found through the context.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using JalveVex.Reporting.Designer;
using System.Drawing.Design;

using JalveVex.Basics.Localization;

namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Позволяет локализовать свойства
	/// </summary>
	internal class ReportPropertyDescriptor: PropertyDescriptor
	{
		/// <summary>
		/// Descriptor that supplies name, types, value access, editor, converter and attributes;
		/// every override except IsBrowsable, DisplayName and Category forwards to it.
		/// </summary>
		private PropertyDescriptor underlaingProperty;
		/// <summary>
		/// Context used to find the designer service for change notifications; when null, changes
		/// are applied but not reported.
		/// </summary>
		private ITypeDescriptorContext context;

		/// <summary>
		/// The base gets an empty attribute array; the Attributes override returns the wrapped
		/// descriptor's attributes instead.
		/// </summary>
		public ReportPropertyDescriptor(PropertyDescriptor underlaingProperty, ITypeDescriptorContext context) : base(underlaingProperty.Name, new Attribute[0])
		{
			this.underlaingProperty = underlaingProperty;
			this.context = context;
		}

		public override string Name
		{
			get { return this.underlaingProperty.Name; }
		}

		/// <summary>
		/// Reported as true because only properties already filtered as browsable get wrapped.
		/// </summary>
		public override bool IsBrowsable
		{
			get { return true; }
		}

		/// <summary>
		/// The wrapped display name serves as the key for the localized lookup.
		/// </summary>
		public override string DisplayName
		{
			get { return LocalizationManager.GetPropertyName(this.underlaingProperty.DisplayName); }
		}

		public override string Category
		{
			get { return LocalizationManager.GetCategoryName(this.underlaingProperty.Category); }
		}

		public override Type ComponentType
		{
			get { return underlaingProperty.ComponentType; }
		}

		public override Type PropertyType
		{
			get { return underlaingProperty.PropertyType; }
		}

		public override bool IsReadOnly
		{
			get { return underlaingProperty.IsReadOnly; }
		}

		public override bool CanResetValue(object component)
		{
			return underlaingProperty.CanResetValue(component);
		}

		/// <summary>
		/// Notifies only when both the context and an IReportDesignerService obtained from it
		/// exist; otherwise nothing happens.
		/// </summary>
		private void RaisePropertyChanged(object component, object oldValue, object newValue)
		{
			if (context != null)
			{
				IReportDesignerService sv =	(IReportDesignerService)(context.GetService(typeof(IReportDesignerService)));
				if (sv != null)
					sv.ObjectPropertyChanged(component, Name, oldValue, newValue);
			}
		}

		/// <summary>
		/// Reads the value before and after the reset, so the notification carries the value the
		/// reset actually produced.
		/// </summary>
		public override void ResetValue(object component)
		{
			object oldValue = underlaingProperty.GetValue(component) ;
			underlaingProperty.ResetValue(component);
			object newValue = underlaingProperty.GetValue(component);
			RaisePropertyChanged(component, oldValue, newValue);
		}

		public override object GetValue(object component)
		{
			return underlaingProperty.GetValue(component);
		}

		/// <summary>
		/// The old value is read before writing; the value passed in is reported as the new one.
		/// </summary>
		public override void SetValue(object component, object value)
		{
			object oldValue = underlaingProperty.GetValue(component);

			underlaingProperty.SetValue(component, value);

			RaisePropertyChanged(component, oldValue, value);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return underlaingProperty.ShouldSerializeValue(component);
		}
		public override object GetEditor(Type editorBaseType)
		{
			return this.underlaingProperty.GetEditor(editorBaseType);
		}
		public override AttributeCollection Attributes
		{
			get
			{
				return this.underlaingProperty.Attributes;
			}
		}
		public override TypeConverter Converter
		{
			get
			{
				return this.underlaingProperty.Converter;
			}
		}
		public override string Description
		{
			get
			{
				return this.underlaingProperty.Description;
			}
		}

		/// <summary>
		/// Builds a collection of the same count, wrapping each descriptor in order with the shared
		/// context.
		/// </summary>
		private static PropertyDescriptorCollection GetPropertiesInternal(PropertyDescriptorCollection basic, ITypeDescriptorContext context)
		{
			PropertyDescriptor[] newProps = new PropertyDescriptor[basic.Count];
			int i = 0;
			foreach (PropertyDescriptor desc in basic)
			{
				newProps[i] = new ReportPropertyDescriptor(desc, context);
				i ++;
			}
			return new PropertyDescriptorCollection(newProps);
		}

		public static PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes, ITypeDescriptorContext context)
		{
			PropertyDescriptorCollection basic;
			// Only properties marked browsable are taken.
			basic = TypeDescriptor.GetProperties(component, new Attribute[] {BrowsableAttribute.Yes});
			return GetPropertiesInternal(basic, context);			
		}

		public override PropertyDescriptorCollection GetChildProperties(object component, Attribute[] attributes)
		{
			PropertyDescriptorCollection basic;
			// Wrapping child properties keeps localization and change notification for nested
			// properties expanded in the grid.
			basic = underlaingProperty.GetChildProperties(component, new Attribute[] {BrowsableAttribute.Yes});
			return GetPropertiesInternal(basic, context);			
		}

	}
}
