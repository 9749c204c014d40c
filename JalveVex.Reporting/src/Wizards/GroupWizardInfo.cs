/*
 * Describes one grouping level for a data section, keyed either by a data member or by an explicit
 * expression.
 */
using System.ComponentModel;
using JalveVex.Basics;

namespace JalveVex.Reporting.Wizards {
	public class GroupWizardInfo : Atom {
		private string dataMember = string.Empty;
		private	string groupExpression = string.Empty;


		[Stored(StoredModes.Stored)]
		[DefaultValue("")]
		public string DataMember {
			get {return dataMember;}
			set {dataMember= value;}
		}
		[DefaultValue("")]
		[Stored(StoredModes.Stored)]
		public string GroupExpression {
			get {return groupExpression;}
			set {groupExpression = value;}
		}
		/// <summary>
		/// An empty GroupExpression falls back to reading the data member, so "Orders.City" yields
		/// GetData("Orders.City").
		/// </summary>
		public string GetResultExpression() {
			if(GroupExpression == string.Empty) {
				return "GetData(\""+ DataMember +"\")";
			}
			else return GroupExpression;
		}
	}
}
