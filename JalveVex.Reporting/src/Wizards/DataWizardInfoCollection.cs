/*
 * A typed CollectionBase list of DataWizardInfo sections, used for top-level and nested sections
 * alike. AddRange adds items one at a time in array order. The indexer is read-only, and it
 * returns null for any entry that is not a DataWizardInfo.
 */
using System;
using System.Collections;

namespace JalveVex.Reporting.Wizards {
	public class DataWizardInfoCollection : CollectionBase {
		public DataWizardInfo Add(DataWizardInfo value) {
			List.Add(value);
			return value;
		}
		public void AddRange(DataWizardInfo[] values) {
			foreach (DataWizardInfo value in values) {
				Add(value);
			}
		}
		public void Remove(DataWizardInfo value) {
			List.Remove(value);
		}
		public void Insert(int index, DataWizardInfo value) {
			List.Insert(index, value);
		}
		public bool Contains(DataWizardInfo value) {
			return List.Contains(value);
		}
		public DataWizardInfo this[int index] {
			get {return List[index] as DataWizardInfo;}
		}
		public int IndexOf(DataWizardInfo value) {
			return List.IndexOf(value);
		}
	}

}
