// Stands in for the enums of CrystalDecisions.Shared (Crystal Reports runtime) that the importer reads.

namespace CrystalDecisions.Shared
{
	/// <summary>
	/// The kind of a report section.
	/// </summary>
	public enum AreaSectionKind
	{
		ReportHeader,
		PageHeader,
		GroupHeader,
		Detail,
		GroupFooter,
		PageFooter,
		ReportFooter
	}

	/// <summary>
	/// The kind of a report object.
	/// </summary>
	public enum ReportObjectKind
	{
		FieldObject,
		TextObject,
		BoxObject,
		LineObject,
		GraphObject,
		PictureObject,
		SubreportObject
	}

	/// <summary>
	/// The style of one side of an object's border.
	/// </summary>
	public enum LineStyle
	{
		NoLine,
		SingleLine,
		DoubleLine,
		DashLine,
		DotLine
	}

	/// <summary>
	/// The horizontal alignment of an object's content.
	/// </summary>
	public enum Alignment
	{
		LeftAlign,
		RightAlign,
		HorizontalCenterAlign
	}
}
