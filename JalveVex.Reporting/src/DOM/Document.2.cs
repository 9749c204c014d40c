using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Drawing.Design;
using JalveVex.Basics.Serialization;
using JalveVex.Basics.Utils;
using JalveVex.Reporting.View;



namespace JalveVex.Reporting.DOM
{
	#region Margins
	/// <summary>
	/// Top, Bottom, Left and Right are plain floats with no range check; IsEmpty is true only when
	/// all four are exactly zero.
	/// </summary>
	[TypeConverter(typeof(UniTypeConverter))]
    public class Margins: Atom
    {
        public Margins() {}

		/// <summary>
		/// All four margins zero; shared, so it is not to be changed.
		/// </summary>
		public static readonly Margins Empty=new Margins();

		public Margins(float top, float bottom, float left, float right)
		{
			this.top = top;
			this.bottom = bottom;
			this.left = left;
			this.right = right;
		}
		[Browsable(false)]
		public bool IsEmpty
		{
			get
			{
				return top==0f && bottom==0f && left==0f && right==0f;
			}
		}
		private  float top;
		private  float bottom;
		private  float right;
		private  float left;

		[TypeConverter(typeof(MeasuredFloatConverter)), Stored(StoredModes.Always)]
		public  float Top{get{return top;}set{top=value;}}

		[TypeConverter(typeof(MeasuredFloatConverter)), Stored(StoredModes.Always)]
		public  float Bottom {get{return bottom;}set{bottom=value;}}

		[Stored(StoredModes.Always), TypeConverter(typeof(MeasuredFloatConverter))]
		public  float Right {get{return right;}set{right=value;}}

		[TypeConverter(typeof(MeasuredFloatConverter)), Stored(StoredModes.Always)]
		public  float Left {get{return left;}set{left=value;}}

		public override string ToString()
		{
			return "Margins";
		}
		/// <summary>
		/// Clone builds a new Margins from the four values, so the copy shares no state with this
		/// instance.
		/// </summary>
		public override Object Clone()
		{
			return new Margins(this.Top, this.Bottom, this.Left, this.Right);
		}

    }
	#endregion
	#region PictureControl
	[System.Drawing.ToolboxBitmap(typeof(Picture))]
	public class Picture: Box
	{
        public Picture(){}
		private  System.Drawing.Image image=null;

		private  ContentAlignment imageAlign=ContentAlignment.MiddleCenter;

		private  PictureSizeMode sizeMode=PictureSizeMode.Stretch;
		
		[ReportBindable(),Category("Appearance"), DefaultValue(null), Stored(StoredModes.Data)]
		public  Image Image
		{
			get{return image;}
			set{image = value;}
		}


		[ReportBindable(),Category("Appearance"), DefaultValue(ContentAlignment.MiddleCenter), Stored(StoredModes.Always)]
		public  ContentAlignment ImageAlign 
		{
			get{return imageAlign;}
			set{imageAlign = value;}
		}


		[ReportBindable(),Category("Appearance"), DefaultValue(PictureSizeMode.Stretch), Stored(StoredModes.Always)]
		public  PictureSizeMode SizeMode 
		{
			get{return sizeMode;}
			set{sizeMode = value;}
		}
		/// <summary>
		/// Offset of the image inside the content rectangle for the chosen ImageAlign, in 1/300
		/// inch units. An image larger than the box gives negative offsets, so it overhangs to the
		/// left or top.
		/// </summary>
		private Vector GetImagePosition()
		{
			Vector result;
			result=new Vector();
			// PhysicalDimension is in pixels for bitmaps; dividing by the DPI gives inches. For
			// example, 600x300 pixels at 300 DPI is 2x1 inches, which becomes 600x300 units after
			// the scaling below.
			Vector imageSize=(Vector)this.Image.PhysicalDimension;
			// measured in inches
			imageSize.X /= this.Image.HorizontalResolution;
			imageSize.Y  /= this.Image.VerticalResolution;
			// convert to 1/300 inch units
			imageSize *= 300.0f;		 
			
			switch(ImageAlign)
			{
				case ContentAlignment.BottomCenter:
					result.X = (ContentRectangle.Width - imageSize.Width) / 2;
					result.Y = ContentRectangle.Height - imageSize.Height;
					break;
				case ContentAlignment.BottomLeft:
					result.X = 0.0f;
					result.Y = ContentRectangle.Height - imageSize.Height; 
					break;
				case ContentAlignment.BottomRight:
					result.X = ContentRectangle.Width - imageSize.Width;
					result.Y = ContentRectangle.Height - imageSize.Height;
					break;
				case ContentAlignment.MiddleCenter:
					result.X = (ContentRectangle.Width - imageSize.Width) / 2;
					result.Y = (ContentRectangle.Height - imageSize.Height) / 2;
					break;
				case ContentAlignment.MiddleLeft:
					result.X = 0.0f;
					result.Y = (ContentRectangle.Height - imageSize.Height) / 2;
					break;
				case ContentAlignment.MiddleRight:
					result.X = ContentRectangle.Width - imageSize.Width;
					result.Y = (ContentRectangle.Height - imageSize.Height) / 2;
					break;
				case ContentAlignment.TopCenter:
					result.X = (ContentRectangle.Width - imageSize.Width) / 2;
					result.Y = 0.0f;
					break;
				case ContentAlignment.TopLeft:
					result.X = 0.0f;
					result.Y = 0.0f;
					break;
				case ContentAlignment.TopRight:
					result.X = ContentRectangle.Width - imageSize.Width; 
					result.Y = 0.0f;
					break;
				// An alignment value outside the nine listed leaves the image at the origin.
				default:
					break;
			}
			return result;
		}
		/// <summary>
		/// Stretch fills the whole content rectangle and ignores ImageAlign; Normal draws at
		/// natural size, offset by ImageAlign. Any other size mode draws nothing, and so does a
		/// null image.
		/// </summary>
		protected override void PaintContent(PaintArguments args)
		{
			Graphics g=args.Graphics;			
			VectorRect r=this.ContentRectangle;
			if(this.image!=null)
			{
				switch(sizeMode)
				{
					case PictureSizeMode.Stretch:
						g.DrawImage(this.image, (RectangleF)r);
						break;
					case PictureSizeMode.Normal:
						Vector imagePosition=GetImagePosition();
						g.DrawImage(this.image, (PointF)(r.Location+imagePosition));
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Copies the Image reference, so the production Picture and this one share a single Image
		/// object.
		/// </summary>
		protected override void PopulateProperties(ReportControl production)
		{
			base.PopulateProperties(production);
			Picture a=production as Picture;
			a.Image=this.Image;
			a.ImageAlign=this.ImageAlign;
			a.SizeMode=this.SizeMode;
		}
		/// <summary>
		/// Render makes a new production Picture, copies the properties, places it, and adds it to
		/// the engine's production page. PopulateProperties must run first so the page gets a fully
		/// set-up control.
		/// </summary>
		public override void Render()
		{
			Picture production=new Picture();

			this.PopulateProperties(production);
			
			this.RenderLocation(production);
			this.Engine.ProductionPage.Controls.Add(production);
		}	
	}
	#endregion
	#region ReportBindableAttribute
	public class ReportBindableAttribute: Attribute
	{
		private bool isBindable=true;
		static ReportBindableAttribute yes=new ReportBindableAttribute(true);

		public ReportBindableAttribute(){}
		public ReportBindableAttribute(bool isBindable)
		{
			this.isBindable=isBindable;
		}
		public bool IsBindable
		{
			get{return isBindable;}
		}

		/// <summary>
		/// Two attributes match when their IsBindable flags are equal; any
		/// non-ReportBindableAttribute object never matches.
		/// </summary>
		public override bool Match(object obj)
		{
			if(!(obj is ReportBindableAttribute))
			{
				return false;
			}
			return isBindable==((ReportBindableAttribute)obj).IsBindable;
		}
		public static ReportBindableAttribute Yes
		{
			get
			{
				return yes;
			}
		}
	}
	#endregion
	#region ReportControlCollection
	[Serializable()]
    public class ReportControlCollection	:  CollectionBase 
	{
		private ReportComponent parent;

		public ReportControlCollection(){}
		internal ReportControlCollection(ReportComponent parent)
		{
			this.parent=parent;
		}

		/// <summary>
		/// Add sets Parent only when the collection has an owner. A collection built with the
		/// public constructor leaves Parent as it is.
		/// </summary>
		public ReportControl Add(ReportControl value)
		{
			if(this.parent!=null)
			{
				value.Parent = this.parent;
			}
			List.Add(value);
			return value;
		}
		
		public void AddRange(ReportControl[] values)
		{
			foreach(ReportControl v in values)
			{
				this.Add(v);
			}
		}
		
		/// <summary>
		/// Remove clears Parent only if this collection's owner is the current parent, so a control
		/// already moved to another parent keeps that link.
		/// </summary>
		public void Remove(ReportControl value)
		{
			if(this.parent==value.Parent)
			{
				value.Parent=null;
			}
			List.Remove(value);
		}

		public void Insert(int index, ReportControl value)
		{
			if(this.parent!=null)
			{
				value.Parent = this.parent;
			}
			List.Insert(index, value);
		}
		
		public bool Contains(ReportControl value) 
		{
			return List.Contains(value);
		}

		public ReportControl this[int index] 
		{
			get 
			{ 
				return List[index] as ReportControl; 
			} 
		}

		public int IndexOf(ReportControl value) 
		{
			return (List.IndexOf(value));
		}

	}
	#endregion
	#region ReportDataBinding
	public class ReportDataBinding: Atom
	{
		public ReportDataBinding(){}

		public ReportDataBinding(string propertyName, string expression)
		{
			this.propertyName=propertyName;
			this.expression=expression;
		}

		private string propertyName=string.Empty;

		[Stored(StoredModes.Always), DefaultValue("")]
		public string PropertyName
		{
			get{return propertyName;}
			set{propertyName=value;}
		}
		private string expression=string.Empty;

		[Stored(StoredModes.Always), DefaultValue("")]
		public string Expression
		{
			get{return expression;}
			set{expression=value;}
		}
	}
	#endregion
	#region ReportDataBindingCollection
	[Serializable()]
	public class ReportDataBindingCollection	:  CollectionBase 
	{
		public ReportDataBinding Add(ReportDataBinding value)
		{
			List.Add(value);
			return value;
		}
		
		public void AddRange(ReportDataBinding[] values)
		{
			foreach(ReportDataBinding v in values)
			{
				this.Add(v);
			}
		}
		
		public void Remove(ReportDataBinding value)
		{
			List.Remove(value);
		}

		public void Insert(int index, ReportDataBinding value)
		{
			List.Insert(index, value);
		}
		
		public bool Contains(ReportDataBinding value) 
		{
			return List.Contains(value);
		}

		public ReportDataBinding this[int index] 
		{
			get 
			{ 
				return List[index] as ReportDataBinding; 
			} 
		}

		public int IndexOf(ReportDataBinding value) 
		{
			return (List.IndexOf(value));
		}

		/// <summary>
		/// FindBinding returns the first binding whose PropertyName is an exact, case-sensitive
		/// match, or null if there is none. Duplicate names are not blocked, so later ones are
		/// never found.
		/// </summary>
		public ReportDataBinding FindBinding(string propName)
		{
			foreach(ReportDataBinding a in this)
			{
				if(a.PropertyName==propName)
				{
					return a;
				}
			}
			return null;
		}
	}
	#endregion
}
