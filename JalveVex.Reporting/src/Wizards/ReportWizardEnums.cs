/*
 * Wizard option enums for layout, page numbers and aggregates.
 */
using System;

namespace JalveVex.Reporting.Wizards
{
	public enum DataLayoutType
	{
		Card,
		List,
	}

	public enum PageNumberAlign
	{
		Left,
		Center,
		Right,
	}

	/// <summary>
	/// Flag values: None 0, Header 1, Footer 2, so Both is 3.
	/// </summary>
	[Flags]
	public enum PageNumberPosition
	{
		None,
		Header,
		Footer,
		Both=Header|Footer,
	}

	public enum WizardAggregateType
	{
		None,
		Sum,
		Count,
		Min,
		Max,
		Avg,
	}
}
