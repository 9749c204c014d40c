/*
 * Describes one field column for the wizard: its caption, its data member and its aggregate type.
 * Width is a relative weight rather than an absolute size. In list layout StandardWizard scales it
 * against the other fields' weights, so weights 1 and 3 across 400 units give columns of 100 and
 * 300.
 */
using System.ComponentModel;
using JalveVex.Basics;

namespace JalveVex.Reporting.Wizards {
	public class FieldWizardInfo : Atom {
		private string title = string.Empty;
		private	string dataMember = string.Empty;
		private	float width = 1;
		private	WizardAggregateType aggregateType = WizardAggregateType.None;


		[DefaultValue("")]
		[Stored(StoredModes.Stored)]
		public string Title {
			get {return title;}
			set {title = value;}
		}
		[Stored(StoredModes.Stored)]
		[DefaultValue("")]
		public string DataMember {
			get {return dataMember;}
			set {dataMember= value;}
		}
		[Stored(StoredModes.Stored)]
		[DefaultValue(1.0F)]
		public float Width {
			get {return width;}
			set {width = value;}
		}
		[DefaultValue(WizardAggregateType.None)]
		[Stored(StoredModes.Stored)]
		public WizardAggregateType AggregateType {
			get {return aggregateType;}
			set {aggregateType = value;}
		}
	}
}
