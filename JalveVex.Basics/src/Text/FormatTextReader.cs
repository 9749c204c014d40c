/*
 * Abstract base whose subclasses parse a string into a FormattedText document.
 */
namespace JalveVex.Basics.Text {
	[ExcludeDocumentation]
	public abstract class FormatTextReader {
		public abstract FormattedText CreateDocument(string text);
	}
}
