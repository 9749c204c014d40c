using System;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JalveVex.Basics;
using JalveVex.Basics.Utils;
using JalveVex.Reporting.Designer;

namespace JalveVex.Reporting.Design
{
    /// <summary>
    /// A component container that creates ReportDesignerSite sites and sends all service lookups to
    /// the provider passed to the constructor.
    /// </summary>
    class ReportDesignerContainer:Container
    {
        protected override ISite CreateSite(IComponent component, string name)
        {
            return new ReportDesignerSite(this, component, name, sp);
        }
        private IServiceProvider sp;

        public ReportDesignerContainer(IServiceProvider sp)
        {
            this.sp = sp;
        }
        protected override System.Object GetService(System.Type serviceType)
        {
            // The base Container services are never consulted, and with no provider the result is
            // null.
            if (sp != null)
                return sp.GetService(serviceType);
            else
                return sp;
        }
    }
}
