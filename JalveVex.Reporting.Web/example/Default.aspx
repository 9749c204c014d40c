<%@ Page Language="C#" %>
<%@ Register TagPrefix="ss" Namespace="JalveVex.Reporting.Web" Assembly="JalveVex.Reporting.Web" %>
<%@ Import Namespace="System.Drawing" %>
<%@ Import Namespace="JalveVex.Basics.Drawing" %>
<%@ Import Namespace="JalveVex.Reporting.Components" %>
<%@ Import Namespace="JalveVex.Reporting.DOM" %>
<script runat="server">
	// The data: one page of the report for each fruit.
	static readonly string[] Fruits = { "Apples", "Pears", "Plums" };

	void Page_Load(object sender, EventArgs e)
	{
		ReportGenerator generator = new ReportGenerator();
		generator.Template = CreateTemplate();
		generator.DataSources = new ObjectPointerCollection(new string[] { "Fruits" }, new object[] { Fruits });
		Viewer.Source = generator;
		Viewer.ViewMode = WholeReport.Checked ? ViewMode.HtmlWholeReport : ViewMode.HtmlSinglePage;
	}

	// A page header numbering the pages, and a band over Fruits whose row (the fruit's name
	// beside a disc, which is served as an image) starts a page of its own.
	static Document CreateTemplate()
	{
		Document template = new Document();
		template.ScriptLanguage = ScriptLanguage.CSharp;
		JalveVex.Reporting.DOM.Page page = new JalveVex.Reporting.DOM.Page();
		page.Name = "Page1";
		template.Pages.Add(page);

		PageHeader header = new PageHeader();
		header.Name = "Header";
		header.Size = new Vector(2000, 100);
		page.Controls.Add(header);
		JalveVex.Reporting.DOM.TextBox title = Text(header, "Title", 0, 1200);
		title.GenerateScript = "Title.Text = \"Fruit report, page \" + PageNumber;";

		DataBand band = new DataBand();
		band.Name = "Rows";
		band.DataSource = "Fruits";
		page.Controls.Add(band);
		Detail detail = new Detail();
		detail.Name = "Row";
		detail.Size = new Vector(2000, 300);
		detail.NewPageBefore = true;
		band.Controls.Add(detail);
		Shape disc = new Shape();
		disc.Name = "Disc";
		disc.ShapeStyle = new EllipseShape();
		disc.Fill = new SolidFill(Color.Orange);
		disc.Location = new Vector(0, 0);
		disc.Size = new Vector(300, 300);
		detail.Controls.Add(disc);
		Text(detail, "Name", 400, 1000).DataBindings.Add(new ReportDataBinding("Text", "(string)Rows.DataItem"));
		return template;
	}

	static JalveVex.Reporting.DOM.TextBox Text(ContainerControl parent, string name, float x, float width)
	{
		JalveVex.Reporting.DOM.TextBox text = new JalveVex.Reporting.DOM.TextBox();
		text.Name = name;
		text.Location = new Vector(x, 0);
		text.Size = new Vector(width, 100);
		text.Font = new Font("Arial", 14);
		parent.Controls.Add(text);
		return text;
	}
</script>
<html>
<head><title>JalveVex web viewer</title></head>
<body>
	<form runat="server">
		<asp:CheckBox ID="WholeReport" runat="server" AutoPostBack="true" Text="Whole report" />
		<ss:SharpShooterWebViewer ID="Viewer" runat="server" PagerPosition="Both" />
	</form>
</body>
</html>
