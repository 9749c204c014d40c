/*
 * Holds reusable appearance settings for report content. A Style bundles a name, font, background
 * fill, text fill and border. A StyleCollection keeps styles in order and finds them by position
 * or by name. A StyleSheet owns one StyleCollection together with a title and a description.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Serialization;
using JalveVex.Reporting.View;



namespace JalveVex.Reporting.DOM
{
	#region Style:Presentations properties holder	
    public class Style: Atom
	{
		private  string name=string.Empty;

		[Stored(StoredModes.Always), Category("Appearance")]
		[Description("Get and set font value"), DefaultValue("")]
		public  string Name {get{return name;}set{name=value;}}

		/// <summary>
		/// A new style starts with a 12-point Arial font rather than null, so reading Font gives a
		/// usable value before anything is set.
		/// </summary>
		private  Font font=new Font("Arial", 12);

		[Stored(StoredModes.Always), Category("Appearance")]
		[Description("Get and set font value")]
		public Font Font {get{return font;}set{font=value;}}

		/// <summary>
		/// Null means the style defines no background fill; textFill and border below follow the
		/// same rule.
		/// </summary>
		private FillPattern fill=null;

		[Stored(StoredModes.Data), Category("Appearance")]
		[DefaultValue(null), Description("Get and set fill style")]
		public  FillPattern Fill {get{return fill;}set{fill=value;}}

		private  FillPattern textFill=null;

		[Stored(StoredModes.Data), Category("Appearance")]
		[DefaultValue(null), Description("Get and set text fill style")]
		public  FillPattern TextFill {get{return textFill;}set{textFill=value;}}

		private Border border=null;

		[Stored(StoredModes.Data), Category("Appearance")]
		[DefaultValue(null), Description("Get and set border style")]
		public  Border Border {get{return border;}set{border=value;}}

		public override string ToString()
		{
			// Returns the bare name, so a style whose name was never set displays as an empty
			// string.
			return name;
		}
	}
	#endregion	
	#region StyleCollection:List containing Style objects
	public class StyleCollection: CollectionBase
	{
		/// <summary>
		/// Returns the instance it was given, so a caller can create and add a style in one
		/// expression.
		/// </summary>
		public Style Add(Style value)
		{
			List.Add(value);
			return value;
		}
		
		/// <summary>
		/// Adds each element in array order through Add; a null array throws when the loop starts.
		/// </summary>
		public void AddRange(Style[] values)
		{
			foreach(Style v in values)
			{
				this.Add(v);
			}
		}
		
		public void Remove(Style value)
		{
			List.Remove(value);
		}

		public void Insert(int index, Style value)
		{
			List.Insert(index, value);
		}
		
		public bool Contains(Style value) 
		{
			return List.Contains(value);
		}

		public Style this[int index] 
		{
			get 
			{ 
				return List[index] as Style; 
			} 
		}

		/// <summary>
		/// Linear scan with exact, case-sensitive comparison; if names repeat, the first match
		/// wins, and null comes back when nothing matches.
		/// </summary>
		public Style this[string name] 
		{
			get 
			{ 
				foreach(Style aStyle in List)
				{
					if(aStyle.Name==name) 
					{
						return aStyle;
					}
				}
				return null;
			} 
		}


		public int IndexOf(Style value) 
		{
			return (List.IndexOf(value));
		}
	}
	#endregion	
	#region StyleSheet: Contains all presentation style used in a report	
	[Editor(typeof(Design.StyleSheetEditor), typeof(UITypeEditor))]
	public class StyleSheet:Atom
	{
		public const string  StyleSheetExt="rss";

		/// <summary>
		/// Created once and never replaced, because Styles has no setter; callers change the
		/// collection's contents instead.
		/// </summary>
		private StyleCollection  styles=new StyleCollection();
		
		[Stored(StoredModes.Data)]
		public  StyleCollection  Styles
		{
			get
			{
				return styles;
			}
		}
		private string title=string.Empty;

		[Stored(StoredModes.Always), DefaultValue("")]
		public  string Title 
		{
			get{return title;}
			set{title=value;}
		}
		private string description=string.Empty;

		[Stored(StoredModes.Always), DefaultValue("")]
		public  string Description 
		{
			get{return description;}
			set{description=value;}
		}
		public override string ToString()
		{
			// The title is appended with no separator, so a title of Main gives StyleSheetMain.
			return "StyleSheet"+title;
		}
	}
	#endregion	
}
