/*
 * Event data carrying a FindTextArgument that can be replaced after construction.
 */
using System;

namespace JalveVex.Reporting.View
{
	public class FindEventArgs : EventArgs
	{
		private FindTextArgument findTextArgument;

		public FindEventArgs(FindTextArgument text)
		{
			this.findTextArgument = text;
		}

		public FindTextArgument FindTextArgument
		{
			get { return findTextArgument; }
			set { findTextArgument = value; }
		}
	}
}
