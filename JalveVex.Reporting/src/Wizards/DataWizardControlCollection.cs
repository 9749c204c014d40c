/*
 * A typed list of DataWizardControl items built on CollectionBase. Add returns the item it was
 * given, and the indexer's getter uses an "as" cast, so any stored entry that is not a
 * DataWizardControl reads back as null.
 */
using System;
using System.Collections;

namespace JalveVex.Reporting.Wizards {
	internal class DataWizardControlCollection : CollectionBase {
		public DataWizardControl Add(DataWizardControl value) {
			List.Add(value);
			return value;
		}
		public void Add(DataWizardControl[] values) {
			foreach (DataWizardControl value in values) {
				Add(value);
			}
		}
		public void Remove(DataWizardControl value) {
			List.Remove(value);
		}
		public void Insert(int index, DataWizardControl value) {
			List.Insert(index, value);
		}
		public bool Contains(DataWizardControl value) {
			return List.Contains(value);
		}
		public int IndexOf(DataWizardControl value) {
			return List.IndexOf(value);
		}
		public DataWizardControl this[int index] {
			get {return List[index] as DataWizardControl;}
			set { List[index] = value; }
		}
	}

}
