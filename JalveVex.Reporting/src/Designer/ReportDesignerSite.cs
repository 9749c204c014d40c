/*
 * Ties a component to a container and a name as an ISite, and forwards service requests to a
 * provider passed in.
 */
using System;
using System.ComponentModel;

namespace JalveVex.Reporting.Designer
{
	public class ReportDesignerSite : ISite, IServiceProvider
	{
		private IComponent component;
		private IContainer container;
		private IServiceProvider sp;
		private string name;
		/// <summary>
		/// Nothing in this class changes the field, so DesignMode always reports true.
		/// </summary>
		private bool designMode = true;

		/// <summary>
		/// Leaves the component, container, name and provider null, so GetService returns null.
		/// </summary>
		public ReportDesignerSite()
		{
		}

		public ReportDesignerSite(IContainer container, IComponent component, string name, IServiceProvider sp)
		{
			this.component = component;
			this.container = container;
			this.name=name;
			this.sp=sp;
		}

		#region ISite Members

		public virtual IComponent Component
		{
			get
			{
				return component;
			}
		}

		public virtual IContainer Container
		{
			get
			{
				return container;
			}
		}

		public virtual bool DesignMode
		{
			get
			{
				return designMode;
			}
		}

		public virtual string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		#endregion


		#region IServiceProvider Members

		/// <summary>
		/// Returns null when no provider was given; otherwise hands the request to that provider.
		/// </summary>
		public virtual object GetService(Type serviceType)
		{
			if (sp == null)
				return null;
			return sp.GetService(serviceType);
		}

		#endregion

	}
}
