/*
 * Holds one sale's number, customer, employee, date and line items behind simple properties.
 */
using System;

namespace SharpShooterDemo.BusinessObjects
{
	public class Order
	{
		public Order()
		{			
			
		}

		private int orderNo=0;
		private Customer customer;
		private Employee employee;
		/// <summary>
		/// Left at DateTime.MinValue until set.
		/// </summary>
		private DateTime saleDate;
		// Line Items
		private OrderLineItemCollection lineItems = new OrderLineItemCollection();

		public int OrderNo
		{
			get {return orderNo;}
			set {orderNo=value;}
		}
		public Customer Customer
		{
			get {return customer;}
			set {customer=value;}
		}
		public Employee Employee
		{
			get {return employee;}
			set {employee=value;}
		}
		public DateTime SaleDate
		{
			get {return saleDate;}
			set {saleDate=value;}
		}
		/// <summary>
		/// No setter: callers fill the list made with the order rather than replace it.
		/// </summary>
		public OrderLineItemCollection LineItems
		{
			get {return lineItems;}
		}
	}
}
