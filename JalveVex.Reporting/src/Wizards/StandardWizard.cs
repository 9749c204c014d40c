/*
 * Turns the wizard's settings and its tree of data sections into report bands. CreateDataBands
 * makes one data band for each top-level section. CreateDataSection then fills that band with
 * headers, group headers, details, nested sections, group footers and footers, calling itself
 * again for nested sections. Two fields carry state through this walk. aggregateContext is a stack
 * of grouping expressions: group headers push onto it, each band's LineNumber is pushed before its
 * nested sections, and entries are popped in reverse. aggregateBands maps each aggregated field to
 * the detail that holds its aggregate. Footer totals are built from both, so they must come after
 * the matching details and while their context entries are still on the stack.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Designer;
using TextBox = JalveVex.Reporting.DOM.TextBox;

namespace JalveVex.Reporting.Wizards {
	[WizardName("Standard Report")]
	public class StandardWizard : CommonWizard {
		/// <summary>
		/// The number of columns each top-level data band is split into; CreateDataSection divides
		/// the usable width among them.
		/// </summary>
		private int columnsCount = 1;
		private float columnsGap = 0;
		private	DataWizardInfoCollection dataSections = new DataWizardInfoCollection();


		[Stored(StoredModes.Stored)]
		[DefaultValue(1)]
		public int ColumnsCount {
			get {return columnsCount;}
			set {columnsCount = value;}
		}
		[DefaultValue(0.0f)]
		[Stored(StoredModes.Stored)]
		public float ColumnsGap {
			get {return columnsGap;}
			set {columnsGap = value;}
		}
		[Stored(StoredModes.AllItems)]
		public DataWizardInfoCollection DataSections {
			get {return dataSections;}
		}
		public override DialogResult ShowDialog(Form owner, IReportDesignerService rds) {
			using(StandardWizardForm form = new StandardWizardForm(this, rds)) {
				return form.ShowDialog(owner);
			}
		}

		/// <summary>
		/// Clears state left over from a previous build. Otherwise old context entries would leak
		/// into new expressions, and Hashtable.Add would reject fields that are already registered.
		/// </summary>
		protected override Document InternalBuildTemplate() {
			aggregateBands.Clear();
			aggregateContext.Clear();
			return base.InternalBuildTemplate();
		}

		protected override void CreateDataBands() {
			// Top-level sections get the postfixes "1", "2" and so on, which nested sections
			// extend as "1_1", "1_2".
			int i = 1;
			DataBand dataBand;
			foreach(DataWizardInfo dataSection in DataSections) {
				dataBand = CreateDataSection(dataSection, (i++).ToString(), 1);
				dataBand.ColumnsCount = ColumnsCount;
				dataBand.ColumnsGap = Unit.Convert(ColumnsGap, MeasureUnit, Unit.InternalUnit);
				AddBand(dataBand, dataBand.Size.Height);
			}
		}

		private DataBand CreateDataSection(DataWizardInfo dataSection, string postfix, int level) {
			DataBand dataBand = new DataBand();
			dataBand.DataSource = dataSection.DataSource;
			dataBand.Name = CheckName("dataBand" + postfix);

			// The usable width of one column is the inner page width minus the gaps between
			// columns, shared equally. For example, a width of 800 with 3 columns and a gap of 20
			// gives (800 - 40) / 3 ≈ 253.3.
			float totalWidth = Page.GetInternalRectangle().Width - Unit.Convert(ColumnsGap, MeasureUnit, Unit.InternalUnit)*(ColumnsCount - 1);
			totalWidth /= ColumnsCount;
			if(dataSection.LayoutType == DataLayoutType.List) {
				float totalWidthK = 0;
				foreach(FieldWizardInfo field in dataSection.Fields) {
					totalWidthK += field.Width;
				}
				// widthK scales the fields' relative weights to the column width; each column is
				// Width * widthK before quantizing.
				float widthK = totalWidth/totalWidthK;
				AddHeader(dataBand, "header"+ postfix, widthK, dataSection.Fields, level);
				// Group headers push their expressions before the detail is built, so aggregates
				// on detail fields are grouped by them.
				AddGroupHeaders(dataSection, dataBand, postfix, totalWidth, level);
				AddDetail(dataBand, "detail" + postfix, widthK, dataSection.Fields);
				// This band's LineNumber stays on the stack only while nested sections are built,
				// so their aggregates restart for each row of this band. It is popped before the
				// group footers pop the group entries.
				aggregateContext.Add(dataBand.Name + ".LineNumber");
				CreateNestedSections(dataSection, dataBand, postfix, level);
				aggregateContext.RemoveAt(aggregateContext.Count-1);
				AddGroupFooters(dataSection, dataBand, postfix, totalWidth, level);
				AddFooters(dataSection, dataBand, postfix, totalWidth, level);
			}
			else {
				AddGroupHeaders(dataSection, dataBand, postfix, totalWidth, level);
				// In form layout each field gets its own detail row, with the title in the left
				// half of the column and the value in the right half, starting at x12.
				float x1 = Page.Margins.Left;
				float totalWidthK = totalWidth/2;
				float x12 = Page.Margins.Left + totalWidthK;
				foreach(FieldWizardInfo field in dataSection.Fields) {
					Detail detail = new Detail();
					detail.Name = CheckName("detail" + postfix + "_" + field.DataMember);
					AddTextBox(detail, detail.Name + "_title", field.Title, "", new VectorRect(x1, 0, totalWidthK, Step).Quant(Step, Step));
					if(field.DataMember != "")
						AddTextBox(detail, detail.Name + "_value", "", "GetData(\"" + field.DataMember + "\")", new VectorRect(x12, 0, totalWidthK, Step).Quant(Step, Step));
					else
						AddTextBox(detail, detail.Name + "_value", "", "", new VectorRect(x12, 0, totalWidthK, Step).Quant(Step, Step));
					AddAggregateField(detail, field);
					AddDetail(dataBand, detail, Step);
				}
				aggregateContext.Add(dataBand.Name + ".LineNumber");
				CreateNestedSections(dataSection, dataBand, postfix, level);
				aggregateContext.RemoveAt(aggregateContext.Count-1);
				AddGroupFooters(dataSection, dataBand, postfix, totalWidth, level);
				AddFooters(dataSection, dataBand, postfix, totalWidth, level);
			}

			return dataBand;
		}
		private void AddAggregateField(Detail detailBand, FieldWizardInfo field) {
			// Fields without an aggregate create nothing and never enter aggregateBands, so
			// TotalExpression is only called for aggregated fields.
			if(field.AggregateType != WizardAggregateType.None) {
				// Dots become underscores to form the aggregate name, so "Order.Amount" becomes
				// "Order_Amount"; TotalExpression repeats the same replacement.
				string name = field.DataMember.Replace(".", "_");
				// A detail holds one aggregate per name, so a second field with the same data
				// member reuses the existing aggregate and its groups.
				if(detailBand.Aggregates[name] == null) {
					Aggregate aggregate =  new Aggregate();
					aggregate.Name = name;
					aggregate.Expression = "GetData(\"" + field.DataMember + "\")";
					aggregate.DataType = AggregateDataType.Decimal;
					AggregateGroup group;
					// The aggregate is grouped by every context currently on the stack, outermost
					// first.
					foreach(string context in aggregateContext) {
						group = new AggregateGroup();
						group.Expression = context;
						aggregate.Groups.Add(group);
					}
					detailBand.Aggregates.Add(aggregate);
				}
				// Hashtable.Add throws if the same field object is registered twice within one
				// build.
				aggregateBands.Add(field, detailBand);
			}
		}
		private void AddAggregateGroupFooter(FieldWizardInfo field, GroupWizardInfo group) {
			GroupFooter footer = new GroupFooter();
		}

		private string HeaderFooterStyle(int level) {
			// Levels deeper than 3 share the level-3 style, so level 5 gives "HeaderFooter3".
			if(level> 3) return "HeaderFooter3";
			else return "HeaderFooter" + level.ToString();
		}
		private Header AddHeader(DataBand band, string name, float widthK, FieldWizardInfoCollection fields, int level) {
			Header header = new Header();
			AddDetail(band, header, Step);
			header.Name = CheckName(name);
			header.StyleName = HeaderFooterStyle(level);
			float x = Page.Margins.Left;
			VectorRect rect;
			foreach(FieldWizardInfo field in fields) {
				rect = new VectorRect(x, 0, field.Width*widthK, Step).Quant(Step, Step);
				AddTextBox(header, name + "_" + field.DataMember, field.Title, "", rect);
				// Advancing by the quantized width keeps each title flush against the one before
				// it.
				x+= rect.Width;
			}
			return header;
		}
		private void AddGroupHeaders(DataWizardInfo dataSection, DataBand band, string postfix, float totalWidth, int level) {
			int i = 1;
			GroupHeader groupHeader;
			foreach(GroupWizardInfo groupInfo in dataSection.Groups) {
				groupHeader = new GroupHeader();
				AddDetail(band, groupHeader, Step);
				// For example, the second group of section "1_1" becomes "groupHeader1_1_g2".
				groupHeader.Name = CheckName("groupHeader" + postfix + "_g" + (i++).ToString());
				groupHeader.StyleName = HeaderFooterStyle(level);
				groupHeader.DataBindings.Add(new ReportDataBinding("Group", groupInfo.GetResultExpression()));
				AddTextBox(groupHeader, groupHeader.Name + "_Text", "", 
					groupInfo.GetResultExpression(),
					new VectorRect(Page.Margins.Left, 0, totalWidth, Step).Quant(Step, Step));
				// Groups are pushed in declaration order; AddGroupFooters pops them in reverse.
				aggregateContext.Add(groupInfo.GetResultExpression());
			}
		}
		private string TotalTypeString(WizardAggregateType aggregateType) {
			switch(aggregateType) {
				case WizardAggregateType.Sum:
					return "Total";
				case WizardAggregateType.Avg:
					return "Average";
				case WizardAggregateType.Min:
					return "Minimum";
				case WizardAggregateType.Max:
					return "Maximum";
				case WizardAggregateType.Count:
					return "Count";
				default:
					return string.Empty;
			}
		}
		/// <summary>
		/// Builds an expression that prints a caption and calls the aggregate-type method on the
		/// field's detail, passing each context entry as an extra argument. For Sum on
		/// "Order.Amount" in detail1 with context ["dataBand1.LineNumber"], it yields
		/// "Total(Order.Amount)=" + detail1.Sum("Order_Amount", dataBand1.LineNumber).ToString().
		/// </summary>
		private string TotalExpression(FieldWizardInfo field, string additional) {
			string result;
			result = "\"" +TotalTypeString(field.AggregateType) +"(" + field.DataMember + ")=\" + ";
			// The field must already have been registered by AddAggregateField in this build,
			// because its detail name is read from aggregateBands.
			result += ((Detail) aggregateBands[field]).Name + ".";
			result += field.AggregateType.ToString() +"(";
			result += "\"" + field.DataMember.Replace(".", "_") + "\"";
			foreach(string context in aggregateContext) {
				result += ", " + context;
			}
			result += ").ToString()";
			if(additional != string.Empty) {
				result += "+" + additional;
			}
			return result;
		}
		/// <summary>
		/// Adds a footer, bound to the same group expression, for each aggregated field of this
		/// section and of all its nested sections; every footer goes into the outer band.
		/// </summary>
		private void AddGroupFootersRecursive(DataWizardInfo dataSection, DataBand band, string postfix, float totalWidth, int level, GroupWizardInfo group) {
			GroupFooter footer;
			string expression;
			foreach(FieldWizardInfo field in dataSection.Fields) {
				if(field.AggregateType != WizardAggregateType.None) {
					footer = new GroupFooter();
					AddDetail(band, footer, Step);
					footer.Name = CheckName("groupFooter" + postfix + field.DataMember);
					footer.StyleName = HeaderFooterStyle(level);
					footer.DataBindings.Add(new ReportDataBinding("Group", group.GetResultExpression()));
					// The suffix appends "  {", the group's data member, "=", the group's current
					// value and "}" after the total.
					expression = TotalExpression(field, "\"  {" + group.DataMember + "\" + \"=\" + (" + group.GetResultExpression() + ").ToString() + \"}\"");
					AddTextBox(footer, footer.Name + "_Text", "", 
						expression,
						new VectorRect(Page.Margins.Left, 0, totalWidth, Step).Quant(Step, Step));
				}
			}
			foreach(DataWizardInfo section in dataSection.NestedSections) {
				AddGroupFootersRecursive(section, band, postfix, totalWidth, level, group);
			}
		}
		private void AddGroupFooters(DataWizardInfo dataSection, DataBand band, string postfix, float totalWidth, int level) {
			// Groups are walked from last to first, so the innermost group's footers come first,
			// mirroring the header order. Each group's entry is popped only after its own footers
			// are built, so their totals still include that grouping.
			for(int i = dataSection.Groups.Count-1; i >= 0; i--) {
				GroupWizardInfo groupInfo = dataSection.Groups[i];
				AddGroupFootersRecursive(dataSection, band, postfix, totalWidth, level, groupInfo);
				aggregateContext.RemoveAt(aggregateContext.Count-1);
			}
		}
		private void AddFooters(DataWizardInfo dataSection, DataBand band, string postfix, float totalWidth, int level) {
			Footer footer;
			string expression;
			foreach(FieldWizardInfo field in dataSection.Fields) {
				if(field.AggregateType != WizardAggregateType.None) {
					footer = new Footer();
					AddDetail(band, footer, Step);
					footer.Name = CheckName("footer" + postfix + field.DataMember);
					footer.StyleName = HeaderFooterStyle(level);
					expression = TotalExpression(field, string.Empty);
					AddTextBox(footer, footer.Name + "_Text", "", 
						expression,
						new VectorRect(Page.Margins.Left, 0, totalWidth, Step).Quant(Step, Step));
				}
			}
			// Aggregated fields of nested sections also get footers in this band, using the nested
			// details registered while those sections were built.
			foreach(DataWizardInfo section in dataSection.NestedSections) {
				AddFooters(section, band, postfix, totalWidth, level);
			}
		}

		private Detail AddDetail(DataBand band, string name, float widthK, FieldWizardInfoCollection fields) {
			Detail detail = new Detail();
			AddDetail(band, detail, Step);
			detail.Name = CheckName(name);
			float x = Page.Margins.Left;
			VectorRect rect;
			string expression;
			foreach(FieldWizardInfo field in fields) {
				rect = new VectorRect(x, 0, field.Width*widthK, Step).Quant(Step, Step);
				// An empty data member leaves the expression empty, so that column's text box gets
				// no binding.
				expression = field.DataMember;
				if(expression != string.Empty) {
					expression = "GetData(\"" + field.DataMember + "\")";
				}
				AddTextBox(detail, name + "_" + field.DataMember, "", expression, rect);
				x+= rect.Width;
				AddAggregateField(detail, field);
			}
			return detail;
		}
		private void CreateNestedSections(DataWizardInfo dataSection, DataBand dataBand, string postfix, int level) {
			int i = 1;
			DataBand nestedDataBand;
			foreach(DataWizardInfo nestedSection in dataSection.NestedSections) {
				// For example, the second nested section under "1" gets postfix "1_2" at level 2.
				nestedDataBand = CreateDataSection(nestedSection, postfix + "_" + (i++).ToString(), level+1);
				dataBand.Controls.Add(nestedDataBand);
				// The nested band goes below everything already in the parent, spans the page
				// width, and makes the parent grow by its height plus Gap.
				nestedDataBand.Bounds = new VectorRect(0, Gap + dataBand.Size.Y, Page.Size.Width, nestedDataBand.Size.Height);
				dataBand.Size += new Vector(0, nestedDataBand.Size.Height + Gap);
			}
		}
		private Footer AddFooter(DataBand band, string name, int level) {
			Footer footer = new Footer();
			footer.StyleName = HeaderFooterStyle(level);
			AddDetail(band, footer, Step);
			footer.Name = CheckName(name);
			band.Size += new Vector(0, footer.Size.Height);
			return footer;
		}
		/// <summary>
		/// Appends a child below the band's current content. With Gap 2, a band of height 0 and a
		/// child height of 10, the child lands at y=2 and the band grows to 12, so the next child
		/// starts at y=14.
		/// </summary>
		private void AddDetail(DataBand band, DetailBase detail, float height) {
			band.Controls.Add(detail);
			detail.Bounds = new VectorRect(0, Gap + band.Size.Y, Page.Size.Width, height);
			band.Size += new Vector(0, height + Gap);
			detail.CanGrow = true;
			detail.CanShrink = true;
		}
		private TextBox AddTextBox(DetailBase band, string name, string text, string expression, VectorRect bounds) {
			TextBox textBox = new TextBox();
			textBox.Name = CheckName(name);
			textBox.Text = text;
			// An empty expression gives a static box that shows only its text.
			if(expression != string.Empty) {
				textBox.DataBindings.Add(new ReportDataBinding("Value", expression));
			}
			textBox.CanShrink = true;
			textBox.CanGrow = true;
			textBox.GrowToBottom = true;
			textBox.TextAlign = ContentAlignment.MiddleLeft;
			textBox.Bounds = bounds;
			band.Controls.Add(textBox);
			return textBox;
		}

		/// <summary>
		/// A stack of grouping expressions that scope aggregates; each push has a matching removal
		/// of the last entry.
		/// </summary>
		StringCollection aggregateContext = new StringCollection();
		/// <summary>
		/// Maps each aggregated FieldWizardInfo to the Detail that holds its aggregate, for use by
		/// TotalExpression.
		/// </summary>
		System.Collections.Hashtable aggregateBands = new System.Collections.Hashtable();
	}
}
