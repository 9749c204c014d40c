/*
 * Holds a name and an amount, set once in the constructor; these are the rows of the "Items"
 * source.
 */
namespace DesignerExample
{
	public class Item
	{
		private string name;
		private int amount;

		public Item(string name, int amount)
		{
			this.name = name;
			this.amount = amount;
		}

		public string Name
		{
			get { return name; }
		}

		public int Amount
		{
			get { return amount; }
		}
	}
}
