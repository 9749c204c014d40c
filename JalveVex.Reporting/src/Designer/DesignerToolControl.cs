/*
 * Base class for designer tool panels. Assigning Designer registers the tool in that designer's
 * Tools list and lets subclasses bind their controls to designer actions, while reassigning or
 * disposing undoes both for the previous designer. Each binding is recorded as an action name and
 * control pair so it can be unbound later.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalveVex.Reporting.Designer
{
	[ToolboxItem(false)]
	public class DesignerToolControl : System.Windows.Forms.UserControl, IDesignerTool
	{
		private ReportDesigner designer;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Holds object[] pairs of {actionName, control} that BindControl adds and
		/// InternalUnbindControls consumes.
		/// </summary>
		private System.Collections.ArrayList controls = new System.Collections.ArrayList();

		public DesignerToolControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// Setting Designer to null removes the tool from the designer's Tools list and
				// unbinds its actions.
				this.Designer = null;
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		[DefaultValue(null)]
		public virtual ReportDesigner Designer
		{
			get
			{
				return designer;
			}
			set
			{
				if (value != designer)
				{
					// Unbinding happens before the field changes because InternalUnbindControls
					// looks up actions on the current Designer.
					if (designer != null)
						designer.Tools.Remove(this);
					if (designer != null)
						InternalUnbindControls();
					designer = value;
					if (designer != null)
						designer.Tools.Add(this);
					if (designer != null)
						InternalBindControls();
				}
			}
		}
		public virtual void UpdateTool(DesignerToolArgs args)
		{
		}

		public virtual void SetStatusText(string text)
		{
		}

		protected void InternalBindControls()
		{
			// Clears the recorded pairs so that the subclass's BindControls starts a fresh list.
			controls.Clear();
			BindControls();
		}

		protected void InternalUnbindControls()
		{
			if (this.Designer != null)
			{
				for (int i = 0; i < controls.Count; i ++)
				{
					object[] obj = controls[i] as object[];
					string actionName = (string)obj[0];
					this.Designer.Actions[actionName].UnbindControl(obj[1]);
				}
				controls.Clear();
				UnbindControls();
			}
		}

		protected virtual void BindControls()
		{
		}

		protected virtual void UnbindControls()
		{
		}

		protected void BindControl(string actionName, object control)
		{
			// Without a designer, nothing is bound or recorded.
			if (this.Designer != null)
			{
				controls.Add(new object[] {actionName, control});
				this.Designer.Actions[actionName].BindControl(control);
			}
		}
	}
}
