/*
 * Builds a report template in code, records what the render engine reports back, and reads the
 * texts out of rendered controls. ItemsReport assembles one page with a scripted header, a data
 * band over "Items" whose detail shows each item's name and amount and sums the amounts into an
 * aggregate, and a footer that reads that sum. The binding expressions cast Rows.DataItem to Item,
 * so the "Items" source must supply Item objects. RecordingSite collects errors and sets Done once
 * the engine reports completion, and Texts walks the rendered control tree.
 */
using System;
using System.Collections;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Rendering;

namespace JalveVex.Tests
{
	public class Item
	{
		public Item(string name, int amount) { Name = name; Amount = amount; }
		public string Name { get; set; }
		public int Amount { get; set; }
	}

	/// <summary>A render site that keeps what the engine reports.</summary>
	public class RecordingSite : IRenderSite
	{
		/// <summary>
		/// ShowError appends each exception here instead of throwing, so a test has to inspect this
		/// list to notice a failed render.
		/// </summary>
		public ArrayList Errors = new ArrayList();
		public Document Completed;
		/// <summary>
		/// Starts unset; DocumentComplited stores Completed before calling Set, so a thread woken
		/// by Done finds the document already filled in.
		/// </summary>
		public System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);
		public void ProgressStart() { }
		public void ProgressEnd() { }
		public void ShowProgress(string state, string subState) { }
		public void ShowError(Exception e) { Errors.Add(e); }
		public void DocumentCreated(Document document) { }
		public void DocumentComplited(Document document) { Completed = document; Done.Set(); }
		public event EventHandler CancelRender { add { } remove { } }
	}

	/// <summary>Templates built the way the designer builds them.</summary>
	public static class ReportTemplates
	{
		/// <summary>
		/// Puts the box at y 0 with height 60, the same height as the sections built below, and
		/// adds it to parent before returning it.
		/// </summary>
		public static TextBox Text(ContainerControl parent, string name, float x, float width, string text)
		{
			TextBox t = new TextBox();
			t.Name = name;
			t.Location = new Vector(x, 0);
			t.Size = new Vector(width, 60);
			t.Text = text;
			parent.Controls.Add(t);
			return t;
		}

		/// <summary>
		/// A page header whose text a script computes, a data band over "Items" with the name and
		/// amount of each item, and a footer with the total of the amounts.
		/// </summary>
		public static Document ItemsReport()
		{
			Document doc = new Document();
			doc.Name = "Report";
			doc.ScriptLanguage = ScriptLanguage.CSharp;
			Page page = new Page();
			page.Name = "Page1";
			doc.Pages.Add(page);

			PageHeader header = new PageHeader();
			header.Name = "PageHeader1";
			header.Size = new Vector(2000, 60);
			page.Controls.Add(header);
			TextBox title = Text(header, "Title", 0, 1000, "");
			// The script reaches the box through its Name, so renaming "Title" would break this
			// script.
			title.GenerateScript = "Title.Text = \"Items page \" + PageNumber;";

			DataBand band = new DataBand();
			band.Name = "Rows";
			band.DataSource = "Items";
			page.Controls.Add(band);
			Detail detail = new Detail();
			detail.Name = "Detail1";
			detail.Size = new Vector(2000, 60);
			band.Controls.Add(detail);
			Text(detail, "NameText", 0, 800, "").DataBindings.Add(new ReportDataBinding("Text", "((JalveVex.Tests.Item)Rows.DataItem).Name"));
			Text(detail, "AmountText", 800, 400, "").DataBindings.Add(new ReportDataBinding("Text", "((JalveVex.Tests.Item)Rows.DataItem).Amount"));
			// Named "Amount" so that the footer's Detail1.Sum("Amount") finds it; renaming either
			// one breaks the total.
			Aggregate sum = new Aggregate();
			sum.Name = "Amount";
			sum.Expression = "((JalveVex.Tests.Item)Rows.DataItem).Amount";
			detail.Aggregates.Add(sum);

			Footer footer = new Footer();
			footer.Name = "Footer1";
			footer.Size = new Vector(2000, 60);
			band.Controls.Add(footer);
			Text(footer, "TotalText", 0, 800, "").DataBindings.Add(new ReportDataBinding("Text", "\"Total \" + Detail1.Sum(\"Amount\")"));
			return doc;
		}

		/// <summary>The texts of the TextBoxes of a rendered page, in the order they were rendered.</summary>
		public static ArrayList Texts(ReportControl control)
		{
			ArrayList texts = new ArrayList();
			CollectTexts(control, texts);
			return texts;
		}

		/// <summary>
		/// Adds a control's own text before recursing into its children, so the list follows a
		/// depth-first, parent-first order.
		/// </summary>
		static void CollectTexts(ReportControl control, ArrayList texts)
		{
			if (control is TextBox)
				texts.Add(((TextBox)control).Text);
			if (control is ContainerControl)
				foreach (ReportControl c in ((ContainerControl)control).Controls)
					CollectTexts(c, texts);
		}
	}
}
