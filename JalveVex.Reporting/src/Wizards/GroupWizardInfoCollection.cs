/*
 * A typed CollectionBase list of GroupWizardInfo items. StandardWizard reads it in order for group
 * headers and in reverse for group footers. The indexer is read-only and returns null for any
 * entry of another type.
 */
using System;
using System.Collections;

namespace JalveVex.Reporting.Wizards {
	public class GroupWizardInfoCollection : CollectionBase {
		public GroupWizardInfo Add(GroupWizardInfo value) {
			List.Add(value);
			return value;
		}
		public void AddRange(GroupWizardInfo[] values) {
			foreach (GroupWizardInfo value in values) {
				Add(value);
			}
		}
		public void Remove(GroupWizardInfo value) {
			List.Remove(value);
		}
		public void Insert(int index, GroupWizardInfo value) {
			List.Insert(index, value);
		}
		public bool Contains(GroupWizardInfo value) {
			return List.Contains(value);
		}
		public GroupWizardInfo this[int index] {
			get {return List[index] as GroupWizardInfo;}
		}
		public int IndexOf(GroupWizardInfo value) {
			return List.IndexOf(value);
		}
	}

}
