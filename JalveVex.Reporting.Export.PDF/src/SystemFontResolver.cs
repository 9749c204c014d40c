namespace JalveVex.Reporting.Export.PDF
{
	using System.IO;
	using PdfSharp.Fonts;

	/// <summary>
	/// Gives PDFsharp the machine's DejaVu TrueType faces: every family maps to the closest of
	/// DejaVu Sans, Serif and Sans Mono, with its bold and italic faces.
	/// </summary>
	internal class SystemFontResolver : IFontResolver
	{
		private const string FontFolder = "/usr/share/fonts/truetype/dejavu";

		/// <summary>
		/// Monospaced families (Courier, Consolas, Lucida Console...) map to Sans Mono, serif
		/// families (Times, Georgia, Garamond...) to Serif, all others to Sans. A styled face
		/// missing from the machine is simulated from the regular one.
		/// </summary>
		public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
		{
			string name = familyName.ToLower();
			string face = "DejaVuSans";
			if (name.IndexOf("mono") >= 0 || name.IndexOf("courier") >= 0 || name.IndexOf("consol") >= 0)
				face = "DejaVuSansMono";
			else if ((name.IndexOf("serif") >= 0 && name.IndexOf("sans") < 0) || name.IndexOf("times") >= 0 || name.IndexOf("georgia") >= 0 || name.IndexOf("garamond") >= 0)
				face = "DejaVuSerif";

			string style = (bold ? "Bold" : "") + (italic ? (face == "DejaVuSerif" ? "Italic" : "Oblique") : "");
			string faceName = style.Length == 0 ? face : face + "-" + style;
			if (File.Exists(FontFile(faceName)))
				return new FontResolverInfo(faceName);
			return new FontResolverInfo(face, bold, italic);
		}

		public byte[] GetFont(string faceName)
		{
			return File.ReadAllBytes(FontFile(faceName));
		}

		private static string FontFile(string faceName)
		{
			return Path.Combine(FontFolder, faceName + ".ttf");
		}
	}
}
