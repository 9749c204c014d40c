/*
 * Keeps Order objects in sequence, each public member forwarding to CollectionBase's List wrapper
 * so its validation and change hooks apply.
 */
using System.Collections;

namespace SharpShooterDemo.BusinessObjects
{
    public class OrderCollection : CollectionBase
    {
        public Order Add(Order value)
        {
            this.List.Add(value); 
            return value;
        }
        public void Remove(Order value)
        {
            this.List.Remove(value);
        }
        public void Insert(int index, Order value)
        {
            this.List.Insert(index, value);
        }
        public Order this[int index]
        {
            // An out-of-range index throws ArgumentOutOfRangeException from the wrapper.
            get{return this.List[index] as Order;}
            set{this.List[index]=value;}
        }
    }
}
