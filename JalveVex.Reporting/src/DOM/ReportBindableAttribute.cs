/*
 * Marks a property as bindable to report data, true by default. Match compares only the flag, so
 * any two instances with equal flags match. Yes returns one shared true instance.
 */
using System;

namespace JalveVex.Reporting.DOM
{
	#region ReportBindableAttribute
	public class ReportBindableAttribute: Attribute
	{
		private bool isBindable=true;
		static ReportBindableAttribute yes=new ReportBindableAttribute(true);

		public ReportBindableAttribute(){}
		public ReportBindableAttribute(bool isBindable)
		{
			this.isBindable=isBindable;
		}
		public bool IsBindable
		{
			get{return isBindable;}
		}

		public override bool Match(object obj)
		{
			if(!(obj is ReportBindableAttribute))
			{
				return false;
			}
			return isBindable==((ReportBindableAttribute)obj).IsBindable;
		}
		public static ReportBindableAttribute Yes
		{
			get
			{
				return yes;
			}
		}
	}
	#endregion
}
