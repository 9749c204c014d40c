/*
 * Enumerates the numeric kinds Integer, Double and Decimal for aggregate values.
 */
using System;

namespace JalveVex.Reporting.DOM
{
	public enum AggregateDataType
	{
		Integer,
		Double,
		Decimal,
	}
}
