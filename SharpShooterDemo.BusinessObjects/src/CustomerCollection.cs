/*
 * Keeps Customer objects in order, routing each add, remove, insert and index call through
 * CollectionBase's List wrapper so its validation and change hooks run.
 */
using System.Collections;

namespace SharpShooterDemo.BusinessObjects
{
    public class CustomerCollection : CollectionBase
    {
        public Customer Add(Customer value)
        {
            this.List.Add(value); 
            return value;
        }
        public void Remove(Customer value)
        {
            // Removing a customer not in the list throws ArgumentException.
            this.List.Remove(value);
        }
        public void Insert(int index, Customer value)
        {
            this.List.Insert(index, value);
        }
        public Customer this[int index]
        {
            get{return this.List[index] as Customer;}
            set{this.List[index]=value;}
        }
    }
}
