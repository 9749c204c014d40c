using System;
using System.Drawing;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Rendering;

namespace JalveVex.Tests
{
	/// <summary>
	/// Renders templates of free page controls through RenderEngine, as the generator does.
	/// </summary>
	static class ExportDocuments
	{
		/// <summary>
		/// One template page per array of controls; scripts in C#, since Mono has no VB compiler here.
		/// </summary>
		public static Document Render(params ReportControl[][] pages)
		{
			Document template = new Document();
			template.ScriptLanguage = ScriptLanguage.CSharp;
			foreach (ReportControl[] controls in pages)
			{
				Page page = new Page();
				template.Pages.Add(page);
				foreach (ReportControl control in controls)
					page.Controls.Add(control);
			}
			return new RenderEngine(new RecordingSite()).RenderDocument(template);
		}

		public static T Place<T>(T control, string name, string text, float x, float y, float width, float height) where T : TextControl
		{
			control.Name = name;
			control.Text = text;
			control.TextAlign = ContentAlignment.TopLeft;
			control.Location = new Vector(x, y);
			control.Size = new Vector(width, height);
			return control;
		}

		public static TextBox Text(string name, string text, float x, float y, float width, float height)
		{
			return Place(new TextBox(), name, text, x, y, width, height);
		}
	}
}
