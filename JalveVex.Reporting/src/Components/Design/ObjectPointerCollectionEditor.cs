#region

using System;
using System.ComponentModel.Design;

#endregion

namespace JalveVex.Reporting.Components.Design
{
	/// <summary>
	/// Edits the name/object pairs of an ObjectPointerCollection as a list of ObjectPointer items.
	/// The collection is refilled in place when the editor closes with OK.
	/// </summary>
	public class ObjectPointerCollectionEditor : CollectionEditor
	{
		public ObjectPointerCollectionEditor() : base(typeof(ObjectPointerCollection))
		{
		}

		public ObjectPointerCollectionEditor(Type type) : base(type)
		{
		}

		protected override Type CreateCollectionItemType()
		{
			return typeof(ObjectPointer);
		}

		protected override object[] GetItems(object editValue)
		{
			ObjectPointerCollection collection = editValue as ObjectPointerCollection;
			if (collection == null)
			{
				return new object[0];
			}
			object[] items = new object[collection.Count];
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = new ObjectPointer(collection.Keys[i], collection[i]);
			}
			return items;
		}

		protected override object SetItems(object editValue, object[] value)
		{
			ObjectPointerCollection collection = editValue as ObjectPointerCollection;
			if (collection == null)
			{
				collection = new ObjectPointerCollection();
			}
			collection.Clear();
			foreach (ObjectPointer pointer in value)
			{
				collection.Add(pointer.Name, pointer.Item);
			}
			return collection;
		}
	}
}
