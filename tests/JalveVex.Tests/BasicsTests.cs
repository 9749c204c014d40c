/*
 * Tests the basic library: stored-attribute objects written to XML and read back, the reader
 * skipping child elements it cannot use, cloning, unit conversion, type converters, markup text
 * and value formatting. Each test builds its own objects, so no state is shared between tests. The
 * sample classes above the tests give the serializer one property of each stored kind: text, a
 * defaulted number, a color, a nested object, a collection, an image and a property marked never
 * to be stored.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Serialization;
using JalveVex.Basics.Text;
using JalveVex.Basics.Utils;
using Xunit;

namespace JalveVex.Tests
{
	/// <summary>
	/// Covers every stored kind the round-trip test checks; Transient is marked Never, so it must
	/// come back null.
	/// </summary>
	public class SampleAtom : Atom
	{
		[Stored] public string Title { get; set; }
		/// <summary>
		/// The DefaultValue matches the initializer, so an object whose Count was never set still
		/// reads back as 7, as the child in the round trip shows.
		/// </summary>
		[Stored, DefaultValue(7)] public int Count { get; set; } = 7;
		[Stored] public Color Color { get; set; }
		[Stored] public SampleAtom Child { get; set; }
		/// <summary>
		/// Items has no setter, so nothing outside the class can assign it; reading must fill the
		/// collection the initializer created.
		/// </summary>
		[Stored] public SampleAtomCollection Items { get; } = new SampleAtomCollection();
		[Stored] public Image Picture { get; set; }
		[Stored(StoredModes.Never)] public string Transient { get; set; }
	}

	/// <summary>
	/// A smaller atom with no collection or image, used where only attributes and one nested child
	/// matter.
	/// </summary>
	public class PlainAtom : Atom
	{
		[Stored] public string Title { get; set; }
		[Stored, DefaultValue(7)] public int Count { get; set; } = 7;
		[Stored] public PlainAtom Child { get; set; }
	}

	public class SampleAtomCollection : CollectionBase
	{
		/// <summary>
		/// List.Add returns the index of the new entry, which Add passes on.
		/// </summary>
		public int Add(SampleAtom item) { return List.Add(item); }
		public SampleAtom this[int i] { get { return (SampleAtom)List[i]; } }
	}

	/// <summary>
	/// A struct, so a converter cannot change it in place; it must build a new value from the
	/// property values it is given.
	/// </summary>
	public struct SamplePair
	{
		public int X { get; set; }
		public string Name { get; set; }
	}

	public class PairHolder
	{
		public SamplePair Pair { get; set; }
	}

	/// <summary>
	/// What a property grid hands a converter: the edited object and its property.
	/// </summary>
	class GridContext : ITypeDescriptorContext
	{
		/// <summary>
		/// Only Instance and PropertyDescriptor carry anything; the context offers no container, no
		/// services and never blocks a change.
		/// </summary>
		public object Instance { get; set; }
		public PropertyDescriptor PropertyDescriptor { get; set; }
		public IContainer Container { get { return null; } }
		public void OnComponentChanged() { }
		public bool OnComponentChanging() { return true; }
		public object GetService(Type serviceType) { return null; }
	}

	public class BasicsTests
	{
		[Fact]
		public void AtomGraphRoundTripsThroughXml()
		{
			SampleAtom root = new SampleAtom { Title = "root", Count = 3, Color = Color.Red, Transient = "gone" };
			root.Child = new SampleAtom { Title = "child" };
			root.Items.Add(new SampleAtom { Title = "one" });
			root.Items.Add(new SampleAtom { Title = "two", Count = 9 });
			// A 4 by 3 bitmap with one blue pixel, so the round trip is checked on pixel data as
			// well as on size.
			Bitmap bmp = new Bitmap(4, 3);
			bmp.SetPixel(1, 1, Color.Blue);
			root.Picture = bmp;

			MemoryStream ms = new MemoryStream();
			new XmlSerializationManager().Serialize(root, ms);
			// Reads from a new stream over the written bytes, because ms is left positioned at its
			// end after writing.
			SampleAtom back = (SampleAtom)new XmlSerializationManager().DeSerialize(new MemoryStream(ms.ToArray()));

			Assert.Equal("root", back.Title);
			Assert.Equal(3, back.Count);
			Assert.Equal(Color.Red.ToArgb(), back.Color.ToArgb());
			Assert.Null(back.Transient);
			Assert.Equal("child", back.Child.Title);
			// The child's Count was never set, so it should read back as the default of 7, while
			// the second item keeps its 9.
			Assert.Equal(7, back.Child.Count);
			Assert.Equal(2, back.Items.Count);
			Assert.Equal("two", back.Items[1].Title);
			Assert.Equal(9, back.Items[1].Count);
			Assert.Equal(new Size(4, 3), back.Picture.Size);
			Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)back.Picture).GetPixel(1, 1).ToArgb());
		}

		[Fact]
		public void UnknownOrUnfillableChildElementsAreSkippedWithTheirContent()
		{
			// Extra is an unknown element and Title has no use for child content, yet both have a
			// nested Inner; Child comes after them and must still be read.
			string xml = "<root type=\"JalveVex.Tests.PlainAtom\" Title=\"r\"><Extra><Inner /></Extra><Title><Inner /></Title>"
				+ "<Child type=\"JalveVex.Tests.PlainAtom\" Title=\"c\" /></root>";
			PlainAtom back = (PlainAtom)new XmlSerializationManager().DeSerialize(new StringReader(xml));
			// Title keeps "r" from the attribute, so the Title element with its content was
			// skipped rather than read over it.
			Assert.Equal("r", back.Title);
			Assert.Equal("c", back.Child.Title);
		}

		[Fact]
		public void UniTypeConverterRebuildsAValueTypeFromItsPropertyValues()
		{
			PairHolder holder = new PairHolder { Pair = new SamplePair { X = 1 } };
			// Mirrors a property grid: the context names the holder and its Pair property, and the
			// hashtable holds the values to rebuild from.
			GridContext context = new GridContext { Instance = holder, PropertyDescriptor = TypeDescriptor.GetProperties(holder)["Pair"] };
			SamplePair pair = (SamplePair)new UniTypeConverter().CreateInstance(context, new Hashtable { { "X", 5 }, { "Name", "five" } });
			Assert.Equal(5, pair.X);
			Assert.Equal("five", pair.Name);
		}

		[Fact]
		public void CloneCopiesStoredPropertiesDeeply()
		{
			PlainAtom a = new PlainAtom { Title = "a", Count = 5, Child = new PlainAtom { Title = "c" } };
			PlainAtom b = (PlainAtom)a.Clone();
			Assert.Equal("a", b.Title);
			Assert.Equal(5, b.Count);
			// NotSame shows the clone made a new child object instead of sharing the original's.
			Assert.NotSame(a.Child, b.Child);
			Assert.Equal("c", b.Child.Title);
		}

		[Fact]
		public void UnitsConvertThroughTheInternalUnit()
		{
			// One inch is 300 internal units, so 300 and 600 internal units become 1 and 2 inches
			// below.
			Assert.Equal(300f, Unit.Convert(1f, Unit.Inch, Unit.InternalUnit), 3);
			Assert.Equal(2.54f, Unit.Convert(1f, Unit.Inch, Unit.Centimeter), 3);
			Assert.Equal(10f, Unit.Convert(1f, Unit.Centimeter, Unit.Millimeter), 3);
			// Same, not Equal: converting the text "Centimeter" returns the shared Unit.Centimeter
			// instance.
			Assert.Same(Unit.Centimeter, TypeDescriptor.GetConverter(typeof(Unit)).ConvertFromInvariantString("Centimeter"));
			Vector v = new Vector(300f, 600f).ConvertUnits(Unit.InternalUnit, Unit.Inch);
			Assert.Equal(new Vector(1f, 2f), v);
		}

		[Fact]
		public void BorderLineTextFormRoundTrips()
		{
			TypeConverter c = TypeDescriptor.GetConverter(typeof(BorderLine));
			BorderLine line = new BorderLine(LineStyle.DashDot, Color.FromArgb(10, 20, 30), 1.5f);
			string text = c.ConvertToInvariantString(line);
			BorderLine back = (BorderLine)c.ConvertFromInvariantString(text);
			Assert.Equal(LineStyle.DashDot, back.Style);
			Assert.Equal(1.5f, back.Width);
			Assert.Equal(line.Color.ToArgb(), back.Color.ToArgb());
			// A line whose style is None gives no pen, so callers must allow for null.
			Assert.Null(new BorderLine(LineStyle.None, Color.Black, 1f).CreatePen());
		}

		[Fact]
		public void MarkupReadsIntoFormattedTextAndPlainText()
		{
			FormattedText ft = new HtmlTextReader().CreateDocument("<b>Total</b>: <font color=\"#FF0000\">12 &amp; 3</font><br>next");
			// Tags are dropped, &amp; becomes &, and <br> becomes CRLF in the plain text.
			Assert.Equal("Total: 12 & 3\r\nnext", ft.ToString());
			// Writing the text back to markup and reading it again gives the same plain text.
			Assert.Equal(ft.ToString(), new HtmlTextReader().CreateDocument(ft.GetHtmlText()).ToString());
		}

		[Fact]
		public void TextFormatFormatsNumbersAndDates()
		{
			TextFormat number = new TextFormat();
			number.FormatStyle = FormatStyle.Number;
			number.FormatMask = "0.00";
			// The expected text comes from the same format mask under the current culture, so the
			// test does not depend on the decimal separator.
			Assert.Equal(1234.5.ToString("0.00"), number.FormatValue(1234.5));
			TextFormat date = new TextFormat();
			date.FormatStyle = FormatStyle.DateTime;
			date.FormatMask = "yyyy-MM-dd";
			Assert.Equal("2024-02-29", date.FormatValue(new DateTime(2024, 2, 29, 13, 0, 0)));
			// A string in ISO form is read as a date before the mask is applied, giving the same
			// result as the DateTime above.
			Assert.Equal("2024-02-29", date.FormatValue("2024-02-29T13:00:00"));
		}
	}
}
