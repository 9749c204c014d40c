/*
 * Event data with a Handled flag, false by default, that a handler can set.
 */
using System;

namespace JalveVex.Reporting.Windows.Forms
{
	public class ExecutingEventArgs : EventArgs
	{
		public bool Handled
		{
			get
			{
				return handled;
			}
			set
			{
				handled = value;
			}
		}
		bool handled = false;

		public ExecutingEventArgs()
		{
		}
	}
}
