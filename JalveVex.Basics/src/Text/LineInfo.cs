/*
 * Describes one laid-out line: the range of characters it covers, its left offset, its ascent and
 * descent, and a per-blank-character width delta supplied by the caller. Every value is set at
 * construction and exposed read-only.
 */
namespace JalveVex.Basics.Text {
    [ExcludeDocumentation]
    public struct LineInfo {
		private float left;
		private float ascent;
		private float descent;
		private int firstCharIndex;
		private int countChar;
		private float deltaWidthBlankCharacter;

		public LineInfo(int firstCharIndex, int countChar,
			float left, float ascent, float descent, float deltaWidthBlankCharacter) {
			this.firstCharIndex = firstCharIndex;
			this.countChar = countChar;
			this.left = left;
			this.ascent = ascent;
			this.descent = descent;
			this.deltaWidthBlankCharacter = deltaWidthBlankCharacter;
		}

		public float Left { get { return left; } }

		public float Ascent { get { return ascent; } }

		public float Descent { get { return descent; } }

		/// <summary>
		/// For example, an ascent of 12 plus a descent of 4 gives a line height of 16.
		/// </summary>
		public float Height { get { return ascent + descent; } }

		public int FirstCharIndex { get  { return firstCharIndex; } }

		public int CountChar { get  { return countChar; } }

		public float DeltaWidthBlankCharacter { get { return deltaWidthBlankCharacter; } }
    }
}
