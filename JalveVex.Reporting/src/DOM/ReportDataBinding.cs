/*
 * Holds one data binding: the name of a report property and the expression string bound to it.
 * Both start empty and are always stored, even at their empty default.
 */
using System.ComponentModel;
using JalveVex.Basics;

namespace JalveVex.Reporting.DOM
{
	#region ReportDataBinding
	public class ReportDataBinding: Atom
	{
		public ReportDataBinding(){}

		public ReportDataBinding(string propertyName, string expression)
		{
			this.propertyName=propertyName;
			this.expression=expression;
		}

		private string propertyName=string.Empty;

		[Stored(StoredModes.Always), DefaultValue("")]
		public string PropertyName
		{
			get{return propertyName;}
			set{propertyName=value;}
		}
		private string expression=string.Empty;

		[Stored(StoredModes.Always), DefaultValue("")]
		public string Expression
		{
			get{return expression;}
			set{expression=value;}
		}
	}
	#endregion
}
