using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM.Design;
using JalveVex.Reporting.Rendering;
using JalveVex.Reporting.View;

namespace JalveVex.Reporting.DOM
{
	/// <summary>
	/// Base of every control, band and page. Location is relative to the parent; a template
	/// control renders by making a production copy placed at the engine's caret.
	/// </summary>
	public class ReportControl : ReportComponent
	{
		#region Control types
		static ArrayList controlTypes = new ArrayList(new Type[]
			{
				typeof(TextBox), typeof(AdvancedText), typeof(Box), typeof(Shape), typeof(Picture),
				typeof(BarCode), typeof(ZipCode), typeof(PageHeader), typeof(PageFooter),
				typeof(PageOverlay), typeof(DataBand), typeof(Header), typeof(Detail),
				typeof(Footer), typeof(GroupHeader), typeof(GroupFooter), typeof(CrossBand)
			});

		/// <summary>
		/// Control types the designer offers, in toolbox order.
		/// </summary>
		public static ArrayList ControlTypes
		{
			get
			{
				return controlTypes;
			}
		}
		#endregion

		#region Fields
		ReportComponent parent = null;
		Vector location = new Vector(0, 0);
		Vector size = new Vector(300, 100);
		float renderHeight = 0;
		bool visible = true;
		string styleName = string.Empty;
		string generateScript = string.Empty;
		string hyperlink = string.Empty;
		string bookmark = string.Empty;
		string toolTip = string.Empty;
		ReportDataBindingCollection dataBindings = new ReportDataBindingCollection();
		#endregion

		public ReportControl()
		{
		}

		#region Tree
		[Browsable(false)]
		public ReportComponent Parent
		{
			get
			{
				return parent;
			}
			set
			{
				parent = value;
			}
		}

		/// <summary>
		/// The page holding this control; a page is its own page. Null while the control is not on
		/// a page.
		/// </summary>
		[Browsable(false)]
		public Page Page
		{
			get
			{
				ReportControl c = this;
				while (c != null && !(c is Page))
					c = c.Parent as ReportControl;
				return c as Page;
			}
		}

		[Browsable(false)]
		public Document Document
		{
			get
			{
				Page p = Page;
				if (p == null)
					return null;
				return p.Parent as Document;
			}
		}

		/// <summary>
		/// The engine rendering the owning document; null outside a render.
		/// </summary>
		[Browsable(false)]
		public RenderEngine Engine
		{
			get
			{
				Document d = Document;
				if (d == null)
					return null;
				return d.Engine;
			}
		}
		#endregion

		#region Layout
		[Stored(StoredModes.Stored), Category("Layout")]
		public Vector Location
		{
			get
			{
				return Bounds.Location;
			}
			set
			{
				Bounds = new VectorRect(value, Size);
			}
		}

		[Stored(StoredModes.Stored), Category("Layout")]
		public Vector Size
		{
			get
			{
				return Bounds.Size;
			}
			set
			{
				Bounds = new VectorRect(Location, value);
			}
		}

		/// <summary>
		/// Location and size in the parent's coordinates. New bounds pass through
		/// ReCalculateBounds, so a band keeps its full width.
		/// </summary>
		[Browsable(false)]
		public virtual VectorRect Bounds
		{
			get
			{
				return new VectorRect(location, size);
			}
			set
			{
				VectorRect r = ReCalculateBounds(value);
				location = r.Location;
				size = r.Size;
			}
		}

		protected virtual VectorRect ReCalculateBounds(VectorRect currentBounds)
		{
			return currentBounds;
		}

		/// <summary>
		/// Location relative to the page: the sum of the locations of this control and its
		/// parents below the page.
		/// </summary>
		[Browsable(false)]
		public Vector PageLocation
		{
			get
			{
				Vector result = Location;
				ReportControl p = Parent as ReportControl;
				while (p != null && !(p is Page))
				{
					result += p.Location;
					p = p.Parent as ReportControl;
				}
				return result;
			}
			set
			{
				ReportControl p = Parent as ReportControl;
				if (p == null || p is Page)
					Location = value;
				else
					Location = value - p.PageLocation;
			}
		}

		[Browsable(false)]
		public VectorRect PageBounds
		{
			get
			{
				return new VectorRect(PageLocation, Size);
			}
		}

		/// <summary>
		/// Height the control takes in the output; set by Prepare, then grown by the band.
		/// </summary>
		[Browsable(false)]
		public float RenderHeight
		{
			get
			{
				return renderHeight;
			}
			set
			{
				renderHeight = value;
			}
		}
		#endregion

		#region Appearance and navigation
		[Stored(StoredModes.Stored), ReportBindable, DefaultValue(true), Category("Render")]
		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
			}
		}

		[Stored(StoredModes.Stored), DefaultValue(""), Category("Appearance")]
		public string StyleName
		{
			get
			{
				return styleName;
			}
			set
			{
				styleName = value;
			}
		}

		/// <summary>
		/// The style named by StyleName in the document's style sheet, or null. A control with no
		/// StyleName takes its parent control's style.
		/// </summary>
		protected Style GetStyle()
		{
			if (styleName == string.Empty)
			{
				ReportControl p = Parent as ReportControl;
				return p == null ? null : p.GetStyle();
			}
			Document d = Document;
			if (d == null || d.StyleSheet == null)
				return null;
			return d.StyleSheet.Styles[styleName];
		}

		[Stored(StoredModes.Stored), ReportBindable, DefaultValue(""), Category("Navigation")]
		public string Hyperlink
		{
			get
			{
				return hyperlink;
			}
			set
			{
				hyperlink = value;
			}
		}

		[Stored(StoredModes.Stored), ReportBindable, DefaultValue(""), Category("Navigation")]
		public string Bookmark
		{
			get
			{
				return bookmark;
			}
			set
			{
				bookmark = value;
			}
		}

		[Stored(StoredModes.Stored), ReportBindable, DefaultValue(""), Category("Navigation")]
		public string ToolTip
		{
			get
			{
				return toolTip;
			}
			set
			{
				toolTip = value;
			}
		}
		#endregion

		#region Scripts and bindings
		/// <summary>
		/// Bindings assign a property from an expression each time Generate is raised.
		/// </summary>
		[Stored(StoredModes.Stored), Browsable(false)]
		public ReportDataBindingCollection DataBindings
		{
			get
			{
				return dataBindings;
			}
		}

		[Stored(StoredModes.Stored), DefaultValue(""), Category("Script")]
		[Editor(typeof(ScriptEditor), typeof(UITypeEditor))]
		public string GenerateScript
		{
			get
			{
				return generateScript;
			}
			set
			{
				generateScript = value;
			}
		}

		/// <summary>
		/// Raised before the control renders; its handler runs the bindings, then the script.
		/// </summary>
		public event EventHandler Generate;

		protected virtual void OnGenerate(EventArgs e)
		{
			if (Generate != null)
				Generate(this, e);
		}

		protected void RaiseGenerate()
		{
			OnGenerate(EventArgs.Empty);
		}

		/// <summary>
		/// A generate script or any binding gives one Generate handler, which also carries the
		/// bindings.
		/// </summary>
		public override void GetScripts(ScriptInfoCollection scripts)
		{
			base.GetScripts(scripts);
			if (generateScript != string.Empty || dataBindings.Count > 0)
			{
				ScriptInfo info = new ScriptInfo();
				info.Control = this;
				info.EventArgType = typeof(EventArgs);
				info.EventDelegateType = typeof(EventHandler);
				info.EventName = "Generate";
				info.ScriptText = generateScript;
				info.Bindings = dataBindings;
				scripts.Add(info);
			}
		}
		#endregion

		#region Design
		/// <summary>
		/// Sets the defaults of a control newly placed in the designer.
		/// </summary>
		public virtual void InitNew()
		{
		}

		public virtual ReportControl ControlAt(PointF point)
		{
			if (Bounds.Contains(point))
				return this;
			return null;
		}

		public virtual ReportControl ControlByName(string controlName)
		{
			if (Name == controlName)
				return this;
			return null;
		}

		/// <summary>
		/// The container that would take c when dropped at its page location; none for a plain
		/// control.
		/// </summary>
		public virtual IContainerControl FindParent(ReportControl c)
		{
			return null;
		}

		public virtual bool IsValidParent(ReportControl c)
		{
			return true;
		}

		public virtual bool FindText(string pattern, FindTextOptions options)
		{
			return false;
		}

		/// <summary>
		/// Moves the control within its parent's list; later controls paint on top.
		/// </summary>
		private void MoveTo(int index)
		{
			IContainerControl container = Parent as IContainerControl;
			if (container == null)
				return;
			ReportControlCollection controls = container.Controls;
			if (index < 0 || index >= controls.Count || controls.IndexOf(this) == index)
				return;
			controls.Remove(this);
			controls.Insert(index, this);
		}

		public void BringToFront()
		{
			IContainerControl container = Parent as IContainerControl;
			if (container != null)
				MoveTo(container.Controls.Count - 1);
		}

		public void PutToBack()
		{
			MoveTo(0);
		}

		public void MoveForward()
		{
			IContainerControl container = Parent as IContainerControl;
			if (container != null)
				MoveTo(container.Controls.IndexOf(this) + 1);
		}

		public void MoveBackward()
		{
			IContainerControl container = Parent as IContainerControl;
			if (container != null)
				MoveTo(container.Controls.IndexOf(this) - 1);
		}
		#endregion

		#region Painting
		/// <summary>
		/// Paints in the control's own coordinates: the caller has translated to Location.
		/// </summary>
		public void Paint(PaintArguments args)
		{
			OnPaint(args);
		}

		protected virtual void OnPaint(PaintArguments args)
		{
		}
		#endregion

		#region Rendering
		/// <summary>
		/// Raises Generate, so bindings and script set the values, then measures the height.
		/// </summary>
		public virtual void Prepare()
		{
			RaiseGenerate();
			CalculateRenderHeight();
		}

		protected virtual void CalculateRenderHeight()
		{
			RenderHeight = Size.Height;
		}

		/// <summary>
		/// Lets the control stretch to the band's final height; the base keeps its height.
		/// </summary>
		public virtual void GrowRenderHeight(float parentRenderHeight)
		{
		}

		/// <summary>
		/// Adds a production copy of the control to the engine's current page.
		/// </summary>
		public virtual void Render()
		{
			ReportControl production = (ReportControl)Activator.CreateInstance(GetType());
			PopulateProperties(production);
			RenderLocation(production);
			Engine.ProductionPage.Controls.Add(production);
		}

		/// <summary>
		/// Copies the properties the output keeps; subclasses add their own.
		/// </summary>
		protected virtual void PopulateProperties(ReportControl production)
		{
			production.Name = Name;
			production.Size = Size;
			production.Visible = Visible;
			Style style = GetStyle();
			production.StyleName = style == null ? StyleName : style.Name;
			production.Hyperlink = Hyperlink;
			production.Bookmark = Bookmark;
			production.ToolTip = ToolTip;
		}

		/// <summary>
		/// Places the production at the caret plus this control's location, with the render
		/// height.
		/// </summary>
		protected void RenderLocation(ReportControl production)
		{
			production.Location = Engine.Caret + Location;
			production.Size = new Vector(Size.Width, RenderHeight);
		}
		#endregion
	}
}
