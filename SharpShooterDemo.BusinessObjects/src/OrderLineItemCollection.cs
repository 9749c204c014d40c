/*
 * Holds an order's line items as an ordered list, each member delegating to CollectionBase's List
 * wrapper, which validates values and raises change hooks.
 */
using System.Collections;

namespace SharpShooterDemo.BusinessObjects
{
    public class OrderLineItemCollection : CollectionBase
    {
        public OrderLineItem Add(OrderLineItem value)
        {
            // Add returns the same item it was given.
            this.List.Add(value); 
            return value;
        }
        public void Remove(OrderLineItem value)
        {
            this.List.Remove(value);
        }
        public void Insert(int index, OrderLineItem value)
        {
            this.List.Insert(index, value);
        }
        public OrderLineItem this[int index]
        {
            get{return this.List[index] as OrderLineItem;}
            set{this.List[index]=value;}
        }
    }
}
