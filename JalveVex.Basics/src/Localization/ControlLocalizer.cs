using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace JalveVex.Basics.Localization
{
	/// <summary>
	/// Localizes a form or user control once its handle is created: each named child control gets
	/// the text found under its name in Section, then Localize is raised so the owner can set the
	/// texts of menus and other items through GetString. With NeedMirror, a right-to-left UI
	/// culture turns the control right to left.
	/// </summary>
	public class ControlLocalizer : Component
	{
		private Control control = null;
		private string section = string.Empty;
		private bool needMirror = false;
		private bool localized = false;

		public event EventHandler Localize;

		public ControlLocalizer()
		{
		}

		public ControlLocalizer(IContainer container)
		{
			container.Add(this);
		}

		/// <summary>
		/// The control to localize. It is localized at once when its handle exists, otherwise when
		/// the handle is created.
		/// </summary>
		public Control Control
		{
			get { return control; }
			set
			{
				if (control != null)
					control.HandleCreated -= new EventHandler(control_HandleCreated);
				control = value;
				localized = false;
				if (control != null)
				{
					control.HandleCreated += new EventHandler(control_HandleCreated);
					if (control.IsHandleCreated)
						DoLocalize();
				}
			}
		}

		public string Section
		{
			get { return section; }
			set { section = value; }
		}

		public bool NeedMirror
		{
			get { return needMirror; }
			set { needMirror = value; }
		}

		public string GetString(string key, string defaultValue)
		{
			return LocalizationManager.GetString(section, key, defaultValue);
		}

		private void control_HandleCreated(object sender, EventArgs e)
		{
			// A handle created again (e.g. after a RightToLeft change) does not localize twice.
			if (!localized)
				DoLocalize();
		}

		private void DoLocalize()
		{
			localized = true;
			if (needMirror && CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
				control.RightToLeft = RightToLeft.Yes;
			LocalizeChildren(control);
			if (Localize != null)
				Localize(this, EventArgs.Empty);
		}

		private void LocalizeChildren(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				if (c.Name.Length > 0)
				{
					string text = GetString(c.Name, c.Text);
					if (text != c.Text)
						c.Text = text;
				}
				LocalizeChildren(c);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && control != null)
				control.HandleCreated -= new EventHandler(control_HandleCreated);
			base.Dispose(disposing);
		}
	}
}
