/*
 * Gives the report generator component a design-time verb and a default action that open the
 * end-user designer on its template and data sources. When the dialog closes, the edited document
 * is written back to the component and the host is told that the Template property changed. The
 * Release symbol defined here keeps the Conditional trial-dialog call compiled in.
 */
#define Release

#region

using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using JalveVex.Reporting.Design;

using System.Reflection;
using System.ComponentModel;

using System.Windows.Forms;
using System.Drawing.Drawing2D;

#endregion

namespace JalveVex.Reporting.Components.Design
{
	internal class ReportGeneratorDesigner : ComponentDesigner
	{
		public ReportGeneratorDesigner()
		{
			
		}

		#region Events

		public override DesignerVerbCollection Verbs
		{
			get
			{
				DesignerVerb[] verbs = new DesignerVerb[] 
					                   { new DesignerVerb("Run Designer",new EventHandler(RunDesigner))
					                   };
				return new DesignerVerbCollection(verbs);
			}
		}

		public override void DoDefaultAction()
		{
			ExecuteDesigner();
		}

		#endregion
		void RunDesigner(Object sender, EventArgs e)
		{   
			ExecuteDesigner();
		}

		/// <summary>
		/// Calls are compiled only where the Release symbol is defined, as it is at the top of this
		/// file, and the dialog appears only for the trial edition.
		/// </summary>
		[Conditional("Release")]
		void ShowNagScreen()
		{
			if (Register.Version == ProductVersion.Trial )
			{
				using (AboutForm af = new AboutForm (  ))
				{
					af.ShowDialog();
				}
			}
		}

		void ExecuteDesigner()
		{
			ReportGenerator pg = this.Component as ReportGenerator;

			using (DesignerForm df = new DesignerForm())
			{
				df.DataObjects = pg.DataSources;
				df.AttachDocument (pg.Template,String.Empty,0);

				ShowNagScreen();

				df.ShowDialog();
				pg.Template = df.Document;
			}
			PropertyDescriptorCollection coll = TypeDescriptor.GetProperties(pg);
			PropertyDescriptor pd = coll.Find ("Template",false);
				
			// Raising the change through the Template property descriptor notifies the design
			// host's change service, which can then mark the component as modified.
			RaiseComponentChanged(pd, pg.Template,pg.Template);
		}
	}
}
