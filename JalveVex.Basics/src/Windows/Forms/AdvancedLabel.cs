using System;
using System.Windows.Forms;

namespace JalveVex.Basics.Windows.Forms
{
	/// <summary>
	/// Label that keeps its linked control to its right: when the label grows over the control
	/// (e.g. after a longer localized text), the control's left edge moves right of the label and
	/// the control narrows, but not below ControlMinWidth; its right edge stays where it was
	/// unless the minimum width pushes it further.
	/// </summary>
	public class AdvancedLabel : Label
	{
		private const int Gap = 4;

		private int controlMinWidth = 0;
		private Control linkControl = null;

		public AdvancedLabel()
		{
		}

		public int ControlMinWidth
		{
			get { return controlMinWidth; }
			set
			{
				controlMinWidth = value;
				PlaceLinkControl();
			}
		}

		public Control LinkControl
		{
			get { return linkControl; }
			set
			{
				linkControl = value;
				PlaceLinkControl();
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			PlaceLinkControl();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			PlaceLinkControl();
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			PlaceLinkControl();
		}

		/// <summary>
		/// Acts only once the label has a handle, so the layout set up before the window shows
		/// (label and control placed one after the other) is taken as it is given.
		/// </summary>
		private void PlaceLinkControl()
		{
			if (linkControl == null || !IsHandleCreated)
				return;
			int left = Right + Gap;
			if (linkControl.Left >= left)
				return;
			int width = Math.Max(linkControl.Right - left, controlMinWidth);
			linkControl.SetBounds(left, linkControl.Top, width, linkControl.Height, BoundsSpecified.X | BoundsSpecified.Width);
		}
	}
}
