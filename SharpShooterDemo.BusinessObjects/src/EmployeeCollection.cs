/*
 * Stores Employee objects as an ordered list; every member forwards to CollectionBase's List
 * wrapper, which validates the value and fires the change hooks.
 */
using System.Collections;

namespace SharpShooterDemo.BusinessObjects
{
    public class EmployeeCollection : CollectionBase
    {
        public Employee Add(Employee value)
        {
            // A null employee is rejected by CollectionBase validation.
            this.List.Add(value); 
            return value;
        }
        public void Remove(Employee value)
        {
            this.List.Remove(value);
        }
        public void Insert(int index, Employee value)
        {
            this.List.Insert(index, value);
        }
        public Employee this[int index]
        {
            get{return this.List[index] as Employee;}
            set{this.List[index]=value;}
        }
    }
}
