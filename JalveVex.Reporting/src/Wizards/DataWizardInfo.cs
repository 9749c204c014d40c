/*
 * Describes one data section for the report wizard: the data source it binds to, whether it is
 * laid out as a list or as a form, its fields, its groups and the sections nested inside it.
 * Because NestedSections holds more DataWizardInfo objects, sections form a tree. StandardWizard
 * walks that tree recursively and builds one nested data band for each entry.
 */
using JalveVex.Basics;
using System.ComponentModel;

namespace JalveVex.Reporting.Wizards {
	public class DataWizardInfo : Atom {
		private string dataSource = string.Empty;
		private	DataLayoutType layoutType = DataLayoutType.List;
		private FieldWizardInfoCollection fields = new FieldWizardInfoCollection();
		private DataWizardInfoCollection nestedSections = new DataWizardInfoCollection();
		private	GroupWizardInfoCollection groups = new GroupWizardInfoCollection();


		[DefaultValue("")]
		[Stored(StoredModes.Stored)]
		public string DataSource {
			get {return dataSource;}
			set {dataSource = value;}
		}
		[DefaultValue(DataLayoutType.List)]
		[Stored(StoredModes.Stored)]
		public DataLayoutType LayoutType {
			get {return layoutType;}
			set {layoutType = value;}
		}
		[Stored(StoredModes.AllItems)]
		public FieldWizardInfoCollection Fields {
			get {return fields;}
		}
		[Stored(StoredModes.AllItems)]
		public DataWizardInfoCollection NestedSections {
			get {return nestedSections;}
		}
		[Stored(StoredModes.AllItems)]
		public GroupWizardInfoCollection Groups {
			get {return groups;}
		}
	}
}
