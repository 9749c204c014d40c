/*
 * Carries a hyperlink string to event handlers together with a Handled flag that they can set; the
 * link is fixed at construction, and Handled starts as false.
 */
using System;

namespace JalveVex.Reporting.Components
{
	public class HyperlinkEventArgs : EventArgs
	{
		private string hyperlink = string.Empty;                                            
		private bool handled = false;
		
		public HyperlinkEventArgs(string hyperlink) 
		{
			this.hyperlink = hyperlink;
		}

		public string Hyperlink 
		{
			get
			{
				return hyperlink;
			}
		}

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
	}
}
