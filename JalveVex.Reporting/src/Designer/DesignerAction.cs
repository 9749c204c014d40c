using System;
using System.Collections;
using System.Windows.Forms;

namespace JalveVex.Reporting.Designer
{
	/// <summary>
	/// A named designer command. Menu items and toolbar buttons bound to it run Execute when
	/// clicked and show its Enabled and Checked state.
	/// </summary>
	public class DesignerAction
	{
		private string name;
		private bool enabled = true;
		private bool isChecked = false;
		private ArrayList controls = new ArrayList();

		public event EventHandler Execute;

		public DesignerAction(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				enabled = value;
				foreach (object control in controls)
					UpdateControl(control);
			}
		}

		public bool Checked
		{
			get { return isChecked; }
			set
			{
				isChecked = value;
				foreach (object control in controls)
					UpdateControl(control);
			}
		}

		/// <summary>
		/// A toolbar button has no click event of its own, so its toolbar's ButtonClick is
		/// watched and only clicks on a bound button run the action.
		/// </summary>
		public void BindControl(object control)
		{
			if (controls.Contains(control))
				return;
			controls.Add(control);
			if (control is MenuItem)
				((MenuItem)control).Click += new EventHandler(control_Click);
			else if (control is ToolBarButton && ((ToolBarButton)control).Parent != null)
				((ToolBarButton)control).Parent.ButtonClick += new ToolBarButtonClickEventHandler(toolBar_ButtonClick);
			UpdateControl(control);
		}

		public void UnbindControl(object control)
		{
			if (!controls.Contains(control))
				return;
			controls.Remove(control);
			if (control is MenuItem)
				((MenuItem)control).Click -= new EventHandler(control_Click);
			else if (control is ToolBarButton && ((ToolBarButton)control).Parent != null)
				((ToolBarButton)control).Parent.ButtonClick -= new ToolBarButtonClickEventHandler(toolBar_ButtonClick);
		}

		/// <summary>
		/// Runs the handlers while the action is enabled.
		/// </summary>
		public void DoExecute()
		{
			if (enabled && Execute != null)
				Execute(this, EventArgs.Empty);
		}

		private void UpdateControl(object control)
		{
			if (control is MenuItem)
			{
				((MenuItem)control).Enabled = enabled;
				((MenuItem)control).Checked = isChecked;
			}
			else if (control is ToolBarButton)
			{
				((ToolBarButton)control).Enabled = enabled;
				((ToolBarButton)control).Pushed = isChecked;
			}
		}

		private void control_Click(object sender, EventArgs e)
		{
			DoExecute();
		}

		private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if (controls.Contains(e.Button))
			{
				DoExecute();
				// A click toggles the button's own Pushed state; the action's state is shown
				// again afterwards.
				UpdateControl(e.Button);
			}
		}
	}
}
