using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using JalveVex.Basics.Drawing.Design;

namespace JalveVex.Basics.Drawing
{
	/// <summary>
	/// Base of the fill patterns. Patterns lists the pattern types the editor offers.
	/// </summary>
	[Editor (typeof (FillPatternEditor), typeof (UITypeEditor))]
	public abstract class FillPattern : Atom
	{
		private static ArrayList patterns = new ArrayList () ;

		static FillPattern ()
		{
			patterns.Add (typeof (SolidFill)) ;
			patterns.Add (typeof (HatchFill)) ;
			patterns.Add (typeof (LinearGradientFill)) ;
		}

		/// <summary>
		/// Fill pattern types, each with a public parameterless constructor.
		/// </summary>
		public static ArrayList Patterns
		{
			get { return patterns ; }
		}

		/// <summary>
		/// Creates a new brush for the rectangle; the caller disposes it.
		/// </summary>
		public abstract Brush CreateBrush (RectangleF rect) ;

		/// <summary>
		/// Single color standing in for the pattern where only plain colors can be used.
		/// </summary>
		public abstract Color GetReplaceColor () ;
	}
}
