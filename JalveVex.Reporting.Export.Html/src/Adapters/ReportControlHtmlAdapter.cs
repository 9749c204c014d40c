/*
 * Base adapter that holds the control and context it is given and renders one element in a fixed
 * order: styles, attributes, begin tag, content, end tag. Subclasses change the parts by
 * overriding the virtual steps.
 */
namespace JalveVex.Reporting.Export.Html.Adapters {
	
	/// <summary>
	/// Base HTML adapter for report controls.
	/// </summary>
	public class ReportControlHtmlAdapter : HtmlAdapter {
		
		private JalveVex.Reporting.DOM.ReportControl	control;
		private IHtmlContext							context;

		public JalveVex.Reporting.DOM.ReportControl Control { 
			get {return control;}
		}

		public IHtmlContext Context { 
			get {return context;} 
		}

		public ReportControlHtmlAdapter(
			JalveVex.Reporting.DOM.ReportControl control, IHtmlContext context
		) {
			this.control = control;
			this.context = context;
		}

		public override void RenderHtml() {
			// Styles and attributes must be added before the begin tag, since the writer puts
			// whatever was added onto the next tag it opens.
			RenderStyle();
			RenderAttributes();
			RenderBeginTag();
			RenderContent();
			RenderEndTag();
		}

		protected virtual void RenderBeginTag() {
			Context.Writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Span);
		}

		protected virtual void RenderEndTag() {
			Context.Writer.RenderEndTag();
		}

		protected virtual void RenderStyle() {
			// Every element gets its width and height from the control's size, formatted by the
			// context's FormatUnits.
			Context.Writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Width, 
				Context.FormatUnits(Control.Size.Width));
			Context.Writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Height, 
				Context.FormatUnits(Control.Size.Height));
		}

		protected virtual void RenderAttributes() {
		}

		protected virtual void RenderContent() {
		}
	}
}
