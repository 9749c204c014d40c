/*
 * Exports a report document as delimited text (CSV) or as column-aligned plain text (TXT), and
 * IsAlign picks the path. Both paths trace the selected pages with a TableTracer into a grid of
 * cells. Each cell's text comes from an adapter looked up by control type, and all output goes
 * through one StreamWriter. Adapter types are registered statically and turned into instances per
 * export by CreateAdapters, which must run before FindAdapter can return anything. Each traced
 * cell's Render flag is shared state: CSV output uses it to write a cell once, while TXT output
 * sets it while sizing columns and clears it while writing.
 */
namespace JalveVex.Reporting.Export.CSV
{
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Text;
	using JalveVex.Reporting.Export.CSV.Adapters;

	/// <summary>
	/// Export mode
	/// </summary>
	public enum ExportMode
	{
		/// <summary>
		/// In TXT output, all selected pages are traced into one table and written as one block
		/// with shared column widths. Only the TXT path reads this mode.
		/// </summary>
		WholeDocument	= 0, 
		/// <summary>
		/// In TXT output, each page is traced and written on its own, and a form feed follows each
		/// page.
		/// </summary>
		PageByPage		= 1
	}

	/// <summary>
	/// One class serves both formats: IsAlign, set by the factory that created the filter, chooses
	/// CSV or TXT, and the factory also presets the separator.
	/// </summary>
	[ToolboxBitmap(typeof(CSVExportFilter))]
	public class CSVExportFilter : ExportFilter
	{
		#region Static members

		/// <summary>
		/// Maps each control type to the adapter type that exports it. It is shared by all filters
		/// and filled through RegisterAdapter, and CreateAdapters builds per-filter instances from
		/// it.
		/// </summary>
		private static Hashtable  AdaptersTypes = new Hashtable();

		/// <summary>
		/// Adds both factories to ExportFilters and registers the built-in adapters. ReportControl
		/// maps to the base adapter, so any ReportControl subclass resolves to at least an adapter
		/// returning empty text.
		/// </summary>
		static CSVExportFilter()
		{
			ExportFilters.Add(CSVExportFilterFactory.Factory);
			ExportFilters.Add(TXTExportFilterFactory.Factory);

			lock (AdaptersTypes)
			{
				RegisterAdapter(typeof(DOM.ReportControl), typeof(CSVAdapter));
				RegisterAdapter(typeof(DOM.TextBox), typeof(TextBoxCSVAdapter));
				RegisterAdapter(typeof(DOM.AdvancedText), typeof(AdvancedTextCSVAdapter));
			}
		}
		#endregion

		/// <summary>
		/// Written between values. The CSV factory sets ';' and the TXT factory a single space, and
		/// in TXT output its length is also counted into spanning cell widths.
		/// </summary>
		private string		separator = ";";
		/// <summary>
		/// Ends every written row in both formats.
		/// </summary>
		private string		rowSeparator = "\r\n";
		/// <summary>
		/// Handed to the StreamWriter on each export; the options dialog can set it to one of six
		/// encodings.
		/// </summary>
		private Encoding	encoding = Encoding.Default;
		private bool		isAlign = false;
		private ExportMode	exportMode = ExportMode.WholeDocument;
		/// <summary>
		/// Adapter instances keyed by control type, cleared and rebuilt from AdaptersTypes at the
		/// start of each export.
		/// </summary>
		private Hashtable	Adapters = new Hashtable();

		#region Filter constructors

		public CSVExportFilter(IContainer container) : this()
		{
			container.Add(this);
		}
		public CSVExportFilter()
		{
		}

		#endregion

		#region Filter methods

		/// <summary>
		/// Returns the factory that matches the output format; the options dialog uses the result
		/// to decide whether to show the export mode choice.
		/// </summary>
		public override ExportFilterFactory GetFactory()
		{
			if (IsAlign)
			{
				return TXTExportFilterFactory.Factory;
			}
			else
			{
				return CSVExportFilterFactory.Factory;
			}
		}
		#endregion

		#region Filter properties

		[DefaultValue(";")]
		public string Separator
		{
			get
			{
				return separator;
			}
			set
			{
				separator = value;
			}
		}

		[BrowsableAttribute(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden )]
		[DefaultValue(typeof(Encoding), "Default")]
		public Encoding Encoding
		{
			get
			{
				return encoding;
			}
			set
			{
				encoding = value;
			}
		}

		/// <summary>
		/// True selects aligned TXT output and false selects CSV; the two factories set it when
		/// they create a filter.
		/// </summary>
		internal bool IsAlign
		{
			get
			{
				return isAlign;
			}
			set
			{
				isAlign = value;
			}
		}
		public ExportMode ExportMode
		{
			get
			{
				return exportMode;
			}
			set
			{
				exportMode = value;
			}
		}
		#endregion

		#region Support methods

		/// <summary>
		/// Handed to the tracer as its callback. It compares exact runtime types, so it returns
		/// true only for TextBox and AdvancedText and rejects subclasses of either, even though
		/// FindAdapter would resolve them.
		/// </summary>
		private bool SupportControl( DOM.ReportControl control )
		{
			if (control.GetType() == typeof(DOM.TextBox))
			{ 
				return true;
			}

			if (control.GetType() == typeof(DOM.AdvancedText))
			{
				return true;
			}

			return false;
		}

		private int SeparatorLength()
		{
			return Separator.Length;
		}

		protected override void ExportDocument( JalveVex.Reporting.DOM.Document document, Stream stream )
		{
			// Rebuilt first, so adapters registered since the last export are included and
			// FindAdapter can resolve control types.
			CreateAdapters(); 

			// Create the StreamWriter.
			StreamWriter writer = new StreamWriter(stream, Encoding);

			if (IsAlign)
			{
				ExportTXT(document, writer);
			}
			else
			{
				ExportCSV(document, writer);
			}
			// Flushing pushes the buffered text into the stream. The writer is not disposed, so
			// the stream stays open for the caller; the file overload closes it through its using
			// block.
			writer.Flush();
			writer = null;
		}

		protected override void ExportDocument( JalveVex.Reporting.DOM.Document document, string fileName )
		{
			// FileMode.Create replaces any existing file with that name.
			using(FileStream stream = new FileStream(fileName, FileMode.Create))
			{
				ExportDocument(document, stream);
			}
		}

		#endregion

		#region CSV support methods

		/// <summary>
		/// Doubles embedded quotes, turns line feeds into spaces and drops carriage returns, so a
		/// CRLF becomes one space. The value is quoted when the original text contains the
		/// separator or a quote: with ';', a;b becomes "a;b" and say "hi" becomes "say ""hi""".
		/// IndexOf finds an empty separator at index 0, so an empty separator quotes every value.
		/// </summary>
		private string ConvertCSVString(string text)
		{
			string result = text.Replace("\"", "\"\"").Replace("\n", " ").Replace("\r", "");

			if (text.IndexOf(Separator) != -1 || text.IndexOf("\"") != -1)
			{
				return "\"" + result + "\"";
			}

			return result ;
		}


		/// <summary>
		/// First pass finds which grid columns have a control starting in them. Second pass writes
		/// each row's values, with separators only for those columns, so a column that never starts
		/// a control adds no separator to any row.
		/// </summary>
		private void ExportCSV( JalveVex.Reporting.DOM.Document document, StreamWriter writer )
		{
			Export.Tracing.TableTracer tracer = new Export.Tracing.TableTracer();
			//
			// Trace document pages, insert any control 
			//
			tracer.Trace(SelectPages(document.Pages), new Export.Tracing.TableTracer.SupportControlCallback(this.SupportControl));

			ArrayList list = new ArrayList();

			//
			// For each column write text data only if it appear in the document.
			// 
			bool [] usedColumns = new bool[tracer.X.Count - 1];

			int i;
			//
			// Set all colums to unused.
			// 
			for (i = 0; i < usedColumns.Length; i++)
			{
				usedColumns[i] = false;
			}

			//
			// For each row except the last one, (it's empty because an artifact of the
			// fact that the table tracer allways add another final row.)
			//
			for (i = 0; i < tracer.Y.Count - 1; i++)
			{
				tracer.GetRowCells(i, list);
				//
				// Not an empty row
				//
				if ((list.Count > 1) || ((list.Count == 1) && (((Export.Tracing.Cell) list[0]).Control != null)))
				{
					int ProccessedColumns = 0;

					for (int j = 0; j < list.Count; j++)
					{
						Export.Tracing.Cell cell = (Export.Tracing.Cell) list[j];
						// The span width is the number of grid columns the cell covers. A column
						// is marked only where a control starts, not in the further columns it
						// spans.
						int cellSpan = (int) tracer.GetCellSpan(j, i).Width;

						if (cell.Control != null)
						{
							usedColumns[ProccessedColumns] = true;
						}

						ProccessedColumns += cellSpan;
					}
				}
			}

			//
			// For each row except the last one, (it's empty because an artifact of the
			// fact that the table tracer allways add another final row.)
			//
			for (i = 0; i < tracer.Y.Count - 1; i++)
			{
				tracer.GetRowCells(i, list);
				//
				// Not an empty row
				//
				if ((list.Count > 1) || ((list.Count == 1) && (((Export.Tracing.Cell) list[0]).Control != null)))
				{
					int ProccessedColumns = 0;
					// Separators owed for used columns passed since the last value. It is written
					// only before the next value, so a row never ends with separators. With three
					// used columns and values in the first and third, it holds ';' after a, the
					// empty middle cell makes it ';;', and the row becomes a;;c.
					string delimiter = "";

					for (int j = 0; j < list.Count; j++)
					{
						Export.Tracing.Cell cell = (Export.Tracing.Cell) list[j];
						// A cell whose Render flag is already set is not written again if the same
						// cell object comes back in a later row.
						if (!cell.Render)
						{
							if (cell.Control != null)
							{
								writer.Write(delimiter);
								delimiter =  "";

								CSVAdapter adapter = FindAdapter(cell.Control.GetType());
								writer.Write(ConvertCSVString(adapter.GetText(cell.Control)));
							}
							cell.Render = true;
						}

						int cellSpan = (int) tracer.GetCellSpan(j, i).Width;

						// Each used column the cell covers adds one separator, whether or not the
						// cell had text.
						for (int k = ProccessedColumns; k < ProccessedColumns + cellSpan; k++)
						{
							if (usedColumns[k] == true)
							{
								delimiter += Separator;
							}
						}

						ProccessedColumns += cellSpan;
					}
					writer.Write(rowSeparator);
				}
			}
		}
		#endregion

		#region TXT support methods

		/// <summary>
		/// Line breaks become spaces as in CSV output, but no quoting is applied because values are
		/// separated by padding.
		/// </summary>
		private string ConvertTXTString(string text)
		{
			return text.Replace("\n", " ").Replace("\r", "");
		}

		private void ExportTXT( JalveVex.Reporting.DOM.Document document, StreamWriter writer )
		{
			DOM.PageCollection selectedPages = SelectPages(document.Pages);
			Export.Tracing.TableTracer tracer = new Export.Tracing.TableTracer();
			Export.Tracing.TableTracer.SupportControlCallback callback 
				= new Export.Tracing.TableTracer.SupportControlCallback(this.SupportControl);

			// One table for all selected pages means one set of column widths for the whole
			// output.
			if (ExportMode == ExportMode.WholeDocument)
			{
				tracer.Trace(selectedPages, callback);
				ExportPage(tracer, writer);
				return;
			}

			foreach(DOM.Page page in selectedPages)
			{
				// Each page is traced into a cleared table, sized and written on its own. A form
				// feed follows every page, including the last.
				tracer.ClearTable();
				tracer.Trace(page, callback);
				ExportPage(tracer, writer);
				writer.Write("\f");
			}
		}

		/// <summary>
		/// Computes each grid column's width in characters as the largest text length that falls
		/// into it. A one-column cell claims its full length. A spanning cell spreads its length
		/// over its columns in proportion to their geometric widths, and the last column takes what
		/// is left. For example, length 20 over boundaries 0, 30 and 100 with a control width of
		/// 100 gives the first column 20*30/100 = 6 and the last 20-6 = 14, each applied only if it
		/// exceeds the current width.
		/// </summary>
		private float[] CalculateColumnWidth(Export.Tracing.TableTracer tracer)
		{
			float[] CalculatedColumnWidth = new float[tracer.X.Count - 1];

			ArrayList list = new ArrayList();

			for (int i = 0; i < tracer.Y.Count - 1; i++)
			{
				tracer.GetRowCells(i, list);

				int ProccessedColumns = 0;
				int column = 0;

				foreach (Export.Tracing.Cell cell in list) 
				{
					// GetCellSpan takes the cell's index in the row, while column is the
					// column index.
					int cellSpan = (int) tracer.GetCellSpan(ProccessedColumns, i).Width;

					// Only unmarked cells with a control are measured. Every visited cell is then
					// marked, which tells ExportPage the cell is ready to print.
					if (!cell.Render && cell.Control != null)
					{
						CSVAdapter adapter = FindAdapter(cell.Control.GetType());
   						string result = ConvertTXTString(adapter.GetText(cell.Control));
						int length = result.Length;

						if (cellSpan > 1)
						{
							float cellWidth = cell.Control.Size.Width;

							int AccumulatedWidth = 0;

							for (int j = 0; j < cellSpan - 1; j++)
							{
								int ActualLength = (int)(length * (tracer.X[column + j + 1] - tracer.X[column + j]) / cellWidth) ;
								
								if (CalculatedColumnWidth[column + j] < ActualLength)
								{
									CalculatedColumnWidth[column + j] = ActualLength;
								}
								// Adds the width actually stored, which may exceed the
								// proportional share if an earlier row widened the column, leaving
								// less for the last column.
								AccumulatedWidth += (int) CalculatedColumnWidth[column + j];
							}

							if (CalculatedColumnWidth[column + cellSpan - 1] < (length - AccumulatedWidth))
							{
								CalculatedColumnWidth[column + cellSpan - 1] = ( length - AccumulatedWidth);
							}
						}
						else
						{
							if (CalculatedColumnWidth[column] < length)
							{
								CalculatedColumnWidth[column] = length;
							}
						}
					}
					cell.Render = true;

					ProccessedColumns ++;
					column += cellSpan;
				}
			}

			return CalculatedColumnWidth;
		}

		/// <summary>
		/// Writes the table as fixed-width text. CalculateColumnWidth must run first because it
		/// sets the Render flags this loop reads and then clears.
		/// </summary>
		private void ExportPage( Export.Tracing.TableTracer tracer, StreamWriter writer )
		{
			ArrayList list = new ArrayList();

			float[] CalculatedColumnWidth = CalculateColumnWidth(tracer);
			int separatorLength = SeparatorLength();

			for (int i = 0; i < tracer.Y.Count - 1; i++)
			{
				tracer.GetRowCells(i, list);

				int ProccessedColumns = 0;
				int column = 0;

				foreach (Export.Tracing.Cell cell in list) 
				{
					int cellSpan = (int) tracer.GetCellSpan(ProccessedColumns, i).Width;

					int cellWidth = 0;

					for (int j = 0; j < cellSpan; j++)
					{
						cellWidth += (int) CalculatedColumnWidth[column + j];
					}
					
					// A spanning cell also takes in the separators between its columns so it lines
					// up with rows where those columns are separate: widths 6 and 14 with a
					// one-space separator give 6+14+1 = 21.
					cellWidth += (cellSpan - 1) * separatorLength;
					
					string cellText = string.Empty;
					
					// Render set means the width pass visited this cell and it has not been
					// printed yet. Otherwise, or in an empty cell, the cell is filled with spaces.
					if (cell.Render == true && cell.Control != null)
					{
						cellText = GetCellString(cell.Control, cellWidth);
					}
					else
					{
						cellText = string.Empty.PadRight(cellWidth, ' ');
					}

					writer.Write(cellText);

					// Cleared so that the same cell object, if it comes back in a later row,
					// prints as blank padding.
					cell.Render = false;

					// A separator goes between cells only, not after the last cell in a row.
					if (ProccessedColumns < list.Count - 1)
					{
						writer.Write(Separator);
					}

					ProccessedColumns += 1;
					column += cellSpan;
				}

				writer.Write(rowSeparator);
			}
		}

		/// <summary>
		/// Pads the text to the width by alignment: left-aligned text is padded on the right,
		/// right-aligned text on the left, and anything else is centered. Padding never truncates,
		/// so longer text overruns the width. With no adapter the cell is blank.
		/// </summary>
		private string GetCellString(DOM.ReportControl control, int columnWidth)
		{
			string result = "";
			CSVAdapter adapter = FindAdapter(control.GetType());
			if (adapter != null)
			{
				result = ConvertTXTString(adapter.GetText(control));

				ContentAlignment alignment = adapter.GetAlignment(control);

				if ((alignment == ContentAlignment.BottomLeft) ||
					(alignment == ContentAlignment.TopLeft) || 
					(alignment == ContentAlignment.MiddleLeft))
				{
					result = result.PadRight(columnWidth,  ' ');
				}
				else if ((alignment == ContentAlignment.BottomRight) ||
					(alignment == ContentAlignment.TopRight) || 
					(alignment == ContentAlignment.MiddleRight))
				{
					result = result.PadLeft(columnWidth, ' ');
				}
				else
				{
					// Centering pads the left side first: 'abc' in width 10 gives (int)6.5 = 6, so
					// three spaces go before and four after.
					result = result.PadLeft((int) ((columnWidth + result.Length) / 2.0), ' ').PadRight(columnWidth, ' ');
				}
			}
			else
			{
				result = result.PadLeft(columnWidth, ' ');
			}
			return result;
		}
		#endregion

		#region Filter export methods

		/// <summary>
		/// Runs the stream export directly with the filter's current settings.
		/// </summary>
		public void Export( JalveVex.Reporting.DOM.Document document, Stream stream )
		{
			ExportDocument(document, stream); 
		}

		/// <summary>
		/// The dialog writes edited settings back into this filter only when it closes with OK.
		/// </summary>
		public override DialogResult ShowDialog()
		{
			CSVOptionsDialog dlg = new CSVOptionsDialog(this);
			return dlg.ShowDialog();
		}

		#endregion

		/// <summary>
		/// Adds a mapping used by all filters. Hashtable.Add throws ArgumentException for a control
		/// type that is already registered, so existing mappings cannot be replaced this way. The
		/// adapter type needs a public parameterless constructor and must derive from CSVAdapter,
		/// or the next CreateAdapters call throws.
		/// </summary>
		public static void RegisterAdapter(Type controlType, Type adapterType)
		{
			AdaptersTypes.Add(controlType, adapterType);
		}

		/// <summary>
		/// Walks from the given type up through its base types and returns the first adapter found,
		/// so an unregistered TextBox subclass gets the TextBox adapter. Returns null when nothing
		/// matches, which includes any call made before CreateAdapters has run on this filter.
		/// </summary>
		public CSVAdapter FindAdapter(Type type)
		{
			while (type != typeof(Object))
			{
				if (Adapters.ContainsKey(type))
				{
					return (CSVAdapter) Adapters[type];
				}
				type = type.BaseType;
			}
			return null ;
		}

		/// <summary>
		/// Creates one adapter instance per registered control type, replacing any instances from
		/// an earlier export.
		/// </summary>
		private void CreateAdapters()
		{
			Adapters.Clear();
 
			foreach(Type controltype in AdaptersTypes.Keys)
			{
				CSVAdapter adapter = (CSVAdapter) Activator.CreateInstance((Type) AdaptersTypes[controltype]);
				Adapters.Add(controltype, adapter);
			}
		}
	}
	
	#region Factory
	public class CSVExportFilterFactory : ExportFilterFactory
	{
		private static CSVExportFilterFactory factory;

		public static CSVExportFilterFactory Factory
		{
			get
			{
				// The shared factory instance is created on first access and reused afterwards.
				if (factory == null)
				{
					factory = new CSVExportFilterFactory();
				}
				return factory;
			}
		}

		//
		// Create 
		//
		public override ExportFilter CreateFilter()
		{
			// Produces a CSV filter with ';' as separator; all other settings keep their defaults.
			CSVExportFilter filter = new CSVExportFilter();
			filter.IsAlign = false;
			filter.Separator = ";";
			return filter;
		}

		public override string GetFilterName()
		{
			return "CSV export filter";
		}

		public override string GetFilterFormat()
		{
			return "CSV";
		}

		public override string GetFilterFileExtension()
		{
			return "csv";
		}
	}
	#endregion

	#region Export filter options dialog
	/// <summary>
	/// Edits a filter's page range, separator, encoding and export mode. The constructor copies the
	/// current settings in, and the Closing handler writes them back only on OK.
	/// </summary>
	internal class CSVOptionsDialog : System.Windows.Forms.Form
	{
		CSVExportFilter filter;

		// UI defined components
	
		private System.Windows.Forms.TextBox separatorTextBox;
		private System.Windows.Forms.Label separatorLabel;
		private System.Windows.Forms.ComboBox encodingComboBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private PageRangeControl pageRangeControl;
		private System.Windows.Forms.GroupBox exportModeGroupBox;
		private System.Windows.Forms.RadioButton wholeDocumentRadioButton;
		private System.Windows.Forms.RadioButton pageByPageRadioButton;
		private JalveVex.Basics.Localization.ControlLocalizer cl;
		private System.Windows.Forms.Label encodingLabel;
		private System.ComponentModel.IContainer components;
	
		public CSVOptionsDialog(CSVExportFilter filter)
		{
			InitializeComponent();
			// These are the same six encodings that ToEncoding maps back, matched by display name.
			this.encodingComboBox.Items.AddRange(new object[] {
																  Encoding.ASCII.EncodingName,
																  Encoding.BigEndianUnicode.EncodingName,
																  Encoding.Default.EncodingName,
																  Encoding.Unicode.EncodingName,
																  Encoding.UTF7.EncodingName,
																  Encoding.UTF8.EncodingName});
			this.filter = filter;
			this.pageRangeControl.PageRange = filter.PagesRange;
			this.encodingComboBox.Text  = filter.Encoding.EncodingName;
			this.separatorTextBox.Text = filter.Separator;
			if (this.filter.ExportMode == ExportMode.WholeDocument)
			{
				this.wholeDocumentRadioButton.Checked = true;
			}
			else
			{
				this.pageByPageRadioButton.Checked = true;
			}

			// Export mode only affects TXT output, so the group is shown only for filters whose
			// factory is the TXT one.
			this.exportModeGroupBox.Visible = (filter.GetFactory() is TXTExportFilterFactory);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.separatorTextBox = new System.Windows.Forms.TextBox();
			this.separatorLabel = new System.Windows.Forms.Label();
			this.encodingComboBox = new System.Windows.Forms.ComboBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.pageRangeControl = new PageRangeControl();
			this.exportModeGroupBox = new System.Windows.Forms.GroupBox();
			this.pageByPageRadioButton = new System.Windows.Forms.RadioButton();
			this.wholeDocumentRadioButton = new System.Windows.Forms.RadioButton();
			this.cl = new JalveVex.Basics.Localization.ControlLocalizer(this.components);
			this.encodingLabel = new System.Windows.Forms.Label();
			this.exportModeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// separatorTextBox
			// 
			this.separatorTextBox.Location = new System.Drawing.Point(344, 36);
			this.separatorTextBox.Name = "separatorTextBox";
			this.separatorTextBox.Size = new System.Drawing.Size(116, 20);
			this.separatorTextBox.TabIndex = 4;
			this.separatorTextBox.Text = ";";
			// 
			// separatorLabel
			// 
			this.separatorLabel.AutoSize = true;
			this.separatorLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.separatorLabel.Location = new System.Drawing.Point(260, 36);
			this.separatorLabel.Name = "separatorLabel";
			this.separatorLabel.Size = new System.Drawing.Size(54, 16);
			this.separatorLabel.TabIndex = 3;
			this.separatorLabel.Text = "Separator";
			// 
			// encodingComboBox
			// 
			this.encodingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.encodingComboBox.Location = new System.Drawing.Point(344, 8);
			this.encodingComboBox.Name = "encodingComboBox";
			this.encodingComboBox.Size = new System.Drawing.Size(116, 21);
			this.encodingComboBox.TabIndex = 2;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(8, 132);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 6;
			this.okButton.Text = "Ok";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(96, 132);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "Cancel";
			// 
			// pageRangeControl
			// 
			this.pageRangeControl.Location = new System.Drawing.Point(4, 0);
			this.pageRangeControl.Name = "pageRangeControl";
			this.pageRangeControl.Size = new System.Drawing.Size(248, 128);
			this.pageRangeControl.TabIndex = 0;
			// 
			// exportModeGroupBox
			// 
			this.exportModeGroupBox.Controls.Add(this.pageByPageRadioButton);
			this.exportModeGroupBox.Controls.Add(this.wholeDocumentRadioButton);
			this.exportModeGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.exportModeGroupBox.Location = new System.Drawing.Point(260, 60);
			this.exportModeGroupBox.Name = "exportModeGroupBox";
			this.exportModeGroupBox.Size = new System.Drawing.Size(200, 68);
			this.exportModeGroupBox.TabIndex = 5;
			this.exportModeGroupBox.TabStop = false;
			this.exportModeGroupBox.Text = "Export mode";
			// 
			// pageByPageRadioButton
			// 
			this.pageByPageRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.pageByPageRadioButton.Location = new System.Drawing.Point(4, 40);
			this.pageByPageRadioButton.Name = "pageByPageRadioButton";
			this.pageByPageRadioButton.Size = new System.Drawing.Size(192, 24);
			this.pageByPageRadioButton.TabIndex = 1;
			this.pageByPageRadioButton.Text = "Page by page";
			// 
			// wholeDocumentRadioButton
			// 
			this.wholeDocumentRadioButton.Checked = true;
			this.wholeDocumentRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.wholeDocumentRadioButton.Location = new System.Drawing.Point(4, 16);
			this.wholeDocumentRadioButton.Name = "wholeDocumentRadioButton";
			this.wholeDocumentRadioButton.Size = new System.Drawing.Size(192, 24);
			this.wholeDocumentRadioButton.TabIndex = 0;
			this.wholeDocumentRadioButton.TabStop = true;
			this.wholeDocumentRadioButton.Text = "Whole document";
			// 
			// cl
			// 
			this.cl.Control = this;
			this.cl.Section = "TextOptionsDialog";
			// 
			// encodingLabel
			// 
			this.encodingLabel.AutoSize = true;
			this.encodingLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.encodingLabel.Location = new System.Drawing.Point(260, 12);
			this.encodingLabel.Name = "encodingLabel";
			this.encodingLabel.Size = new System.Drawing.Size(51, 16);
			this.encodingLabel.TabIndex = 0;
			this.encodingLabel.Text = "Encoding";
			// 
			// CSVOptionsDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(470, 160);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.encodingLabel,
																		  this.separatorTextBox,
																		  this.separatorLabel,
																		  this.exportModeGroupBox,
																		  this.encodingComboBox,
																		  this.okButton,
																		  this.cancelButton,
																		  this.pageRangeControl});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CSVOptionsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Text options dialog";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.CSVOptionsDialog_Closing);
			this.exportModeGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Compares the name with the six names the combo box lists. Any other name throws
		/// ArgumentException, which the Closing handler catches.
		/// </summary>
		private Encoding ToEncoding(string encodingName)
		{
			if (encodingName == Encoding.ASCII.EncodingName)
			{
				return Encoding.ASCII;
			}

			if (encodingName == Encoding.BigEndianUnicode.EncodingName)
			{
				return Encoding.BigEndianUnicode;
			}

			if (encodingName == Encoding.Default.EncodingName)
			{
				return Encoding.Default;
			}

			if (encodingName == Encoding.Unicode.EncodingName)
			{
				return Encoding.Unicode;
			}

			if (encodingName == Encoding.UTF7.EncodingName)
			{
				return Encoding.UTF7;
			}

			if (encodingName == Encoding.UTF8.EncodingName)
			{
				return Encoding.UTF8;
			}
			throw new ArgumentException("Unknow encoding " + encodingName, "encodingName");
		}

		/// <summary>
		/// On OK, copies the controls' values into the filter. If any step throws, an error box
		/// appears and closing is cancelled so the input can be corrected, but values assigned
		/// before the failing step stay on the filter.
		/// </summary>
		private void CSVOptionsDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				try
				{
					filter.PagesRange = pageRangeControl.PageRange;
					filter.Separator = separatorTextBox.Text;
					filter.Encoding = ToEncoding(encodingComboBox.Text);
					if (this.wholeDocumentRadioButton.Checked )
					{
						filter.ExportMode = ExportMode.WholeDocument;
					}
					else
					{
						filter.ExportMode = ExportMode.PageByPage;
					}					
				}
				catch
				{
					MessageBox.Show(JalveVex.Basics.Localization.LocalizationManager.GetString("DefaultOptionDialog", "InvalidInputFormat", "Invalid format input"), 
						"Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
			}
		}
	}
	#endregion
}
