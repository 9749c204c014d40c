/*
 * Draws an image in a box's content rectangle and copies itself onto the output page during a
 * render. PaintContent stretches the image over the content rectangle or, in Normal mode, draws it
 * unscaled at an offset from GetImagePosition. That offset is the image's size in 1/300-inch
 * units, placed by ImageAlign. Render builds a new Picture, copies the properties through
 * PopulateProperties, places it at the engine's caret and adds it to the production page.
 */
using System.Drawing;
using System.ComponentModel;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.DOM
{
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
		private Vector GetImagePosition()
		{
			Vector result;
			result=new Vector();
			// Requires a non-null Image; PaintContent calls this only after checking the image.
			Vector imageSize=this.Image.PhysicalDimension;
			// measured in inches
			imageSize.X /= this.Image.HorizontalResolution;
			imageSize.Y  /= this.Image.VerticalResolution;
			// convert to 1/300 inch units
			imageSize *= 300.0f;		 
			
			// Example: a 600x300 image at 300 dpi measures 600 by 300 units. In a 1000x500 content
			// rectangle, MiddleCenter places it at (200, 100). An image larger than the rectangle
			// gets negative offsets and extends past its left or top.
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
				// Any other alignment leaves the zero vector, which is the top-left corner.
				default:
					break;
			}
			return result;
		}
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
						// The offset is relative to the content rectangle, so the rectangle's
						// location is added before drawing.
						g.DrawImage(this.image, (PointF)(r.Location+imagePosition));
						break;
					// Any other size mode draws nothing.
					default:
						break;
				}
			}
		}

		protected override void PopulateProperties(ReportControl production)
		{
			base.PopulateProperties(production);
			// Render passes a new Picture here, so the cast succeeds on that path.
			Picture a=production as Picture;
			// The production refers to the same Image object as this control.
			a.Image=this.Image;
			a.ImageAlign=this.ImageAlign;
			a.SizeMode=this.SizeMode;
		}
		public override void Render()
		{
			Picture production=new Picture();

			this.PopulateProperties(production);
			
			// RenderLocation sizes the production by RenderHeight, so Prepare must run first;
			// otherwise a new control's height is 0.
			this.RenderLocation(production);
			// Engine is null outside a render of the owning document.
			this.Engine.ProductionPage.Controls.Add(production);
		}	
	}
	#endregion
}
