/*
 * A typed CollectionBase list of FieldWizardInfo items. Add returns the added item, and AddRange
 * adds items in array order. The read-only indexer uses an "as" cast, so an entry of any other
 * type reads back as null.
 */
using System;
using System.Collections;

namespace JalveVex.Reporting.Wizards {
	public class FieldWizardInfoCollection : CollectionBase {
		public FieldWizardInfo Add(FieldWizardInfo value) {
			List.Add(value);
			return value;
		}
		public void AddRange(FieldWizardInfo[] values) {
			foreach (FieldWizardInfo value in values) {
				Add(value);
			}
		}
		public void Remove(FieldWizardInfo value) {
			List.Remove(value);
		}
		public void Insert(int index, FieldWizardInfo value) {
			List.Insert(index, value);
		}
		public bool Contains(FieldWizardInfo value) {
			return List.Contains(value);
		}
		public FieldWizardInfo this[int index] {
			get {return List[index] as FieldWizardInfo;}
		}
		public int IndexOf(FieldWizardInfo value) {
			return List.IndexOf(value);
		}
	}

}
