namespace SharpShooterDemo.BusinessObjects
{
	/// <summary>
	/// A demo business object held by the typed collections; it carries no data of its own.
	/// </summary>
	public class OrderLineItem
	{
		public OrderLineItem()
		{
		}
	}
}
