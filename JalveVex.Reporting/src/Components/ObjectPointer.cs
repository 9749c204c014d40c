/*
 * Pairs a name with any object, so that a data source can be shown and edited as a single value.
 * The converter attribute and the parameter attributes that name Name and Item tie the
 * two-argument constructor to the two properties.
 */
#region


using System.Windows.Forms;

using System.ComponentModel;



using JalveVex.Basics.Utils;
using System.Drawing.Design;

using JalveVex.Reporting.DOM;

#endregion

namespace JalveVex.Reporting.Components
{
	[TypeConverter(typeof(UniTypeConverter))]
	internal class ObjectPointer
	{
		string name = string.Empty;
		object item = null;

		public ObjectPointer()
		{
		}

		[AutoConstructorAttribute(AutoConstructorKind.Special)]    
		public ObjectPointer([ConstructorParamAttribute("Name")] string name, 
		                     [ConstructorParamAttribute("Item")] object item)
		{
			this.name = name;
			this.item = item;
		}


		public string Name
		{
			get 
			{
				return name;
			}
			set
			{
				this.name = value;
			}
		}

		public object Item
		{
			get 
			{
				return item;
			}
			set
			{
				this.item = value;
			}
		}

		/// <summary>
		/// A null item shows the name alone, for example "Orders"; otherwise the text is the name,
		/// " = ", and the item's own text.
		/// </summary>
		public override string ToString()
		{
			if (item != null)
			{
				return name + " = " + item.ToString ();
			}
			return name;
		}
		
	}
}
