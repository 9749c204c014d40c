/*
 * Gathers the workbook-wide tables (fonts, cell formats, shared strings and the palette) while
 * sheets are filled, then writes everything as one BIFF record stream inside an OLE compound file.
 * ExcelSheet calls GetFormatIndex and GetStringIndex for each cell and keeps only the returned
 * indexes. Those indexes must therefore stay the positions at which the records are written, so
 * each table only grows. An equal entry already in a table's hashtable is reused. Save calls
 * MergeLists, which puts the global records before each sheet's records and fills in each sheet's
 * stream offset.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using JalveVex.Basics;
using JalveVex.Reporting.DOM;
using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.Export.Excel.Internal
{
	[ExcludeDocumentationAttribute()]
	public class ExcelDocument
	{
		private ArrayList sheets = new ArrayList();
		/// <summary>
		/// Each list keeps its records in write order, and the paired hashtable maps a record or
		/// string to its position in that list, so an equal entry is stored once.
		/// </summary>
		private ArrayList fonts = new ArrayList();
		private Hashtable hashFonts = new Hashtable();
		private ArrayList formats = new ArrayList();
		private Hashtable hashFormats = new Hashtable();
        private StringCollection strings = new StringCollection();
        private Hashtable hashStrings = new Hashtable();
		private PaletteRecord palette = new PaletteRecord();

		public ExcelDocument() 
		{
			InitDefaultRecord();	
		}

        private int GetColorIndex(Color color)
        {
            return palette.IndexOfColor(color);
        }

        /// <summary>
        /// The text color is part of the font record, so the same font in two colors takes two
        /// entries.
        /// </summary>
        private int GetFontIndex(Font font, Color color)
        {
            int index = -1;
            object tmp = null;
            FontRecord fontRecord = new FontRecord(font, GetColorIndex(color));
            tmp = hashFonts[fontRecord];

            if (tmp == null)
            {
                index = fonts.Add(fontRecord);
                hashFonts.Add(fontRecord, index);
            }
            else
            {
                index = (int)tmp;
            }

            // Returned indexes skip 4: list position 4 gives 5 and position 5 gives 6, while
            // positions 0 to 3 are returned as they are.
            if (index > 3)
            {
                index++;
            }
            return index;
        }

        /// <summary>
        /// Resolves each border line color, the font and the two colors to palette and font
        /// indexes, builds a format record from them, and looks the record up so that equal styles
        /// share one index. Because formats already holds 16 records when InitDefaultRecord builds
        /// the default cell format, that default gets index 16 and later formats follow it.
        /// </summary>
        internal int GetFormatIndex(CellStyle style)
        {
            BiffBorderLine biffLeftBorder = new BiffBorderLine(style.Border.LeftLine.Style, GetColorIndex(style.Border.LeftLine.Color), style.Border.LeftLine.Width);
            BiffBorderLine biffRightBorder = new BiffBorderLine(style.Border.RightLine.Style, GetColorIndex(style.Border.RightLine.Color), style.Border.RightLine.Width);
            BiffBorderLine biffTopBorder = new BiffBorderLine(style.Border.TopLine.Style, GetColorIndex(style.Border.TopLine.Color), style.Border.TopLine.Width);
            BiffBorderLine biffBottomBorder = new BiffBorderLine(style.Border.BottomLine.Style, GetColorIndex(style.Border.BottomLine.Color), style.Border.BottomLine.Width);
            BiffBorder biffBorder = new BiffBorder(biffLeftBorder, biffTopBorder, biffRightBorder, biffBottomBorder);


            ExtendetFormatCellRecord formatRecord = new ExtendetFormatCellRecord(GetFontIndex(style.Font, style.TextColor), 49, GetColorIndex(style.TextColor), GetColorIndex(style.FillColor), biffBorder, style.TextAlign, style.Angle, style.Margins);
            int index = -1;
            object tmp = null;
            tmp = hashFormats[formatRecord];
            
            if (tmp == null)
            {
                index = formats.Add(formatRecord);
                hashFormats.Add(formatRecord, index);
            }
            else
            {
                index = (int)tmp;
            }

            return index;
        }

        /// <summary>
        /// Text longer than 4000 characters is cut to its first 4000 before the lookup, so two
        /// texts that differ only after that point share one entry. A new text gets its position in
        /// strings.
        /// </summary>
        internal int GetStringIndex(string text)
        {
            int index = 1;
            if (text.Length > 4000)
            {
                text = text.Remove(4000, text.Length - 4000);
            }

            object tmp = hashStrings[text];
            
            if (tmp == null)
            {
                index = strings.Add(text);
                hashStrings.Add(text, index);
            }
            else
            {
                index = (int)tmp;
            }
            return index;
        }

        /// <summary>
        /// Fills the tables before any sheet uses them: five fonts, sixteen style-level format
        /// records, and then the default cell format (Arial 10, black on white, no border).
        /// </summary>
        private void InitDefaultRecord()
        {
            FontRecord fr = null;

            // A font missing on the machine takes its substitute's name, so two of these can be
            // equal; each still takes its place in the list.

            fr = new FontRecord(new Font("Arial", 8f), GetColorIndex(Color.Black));
            hashFonts[fr] = fonts.Add(fr);
            fr = new FontRecord(new Font("Arial", 10f), GetColorIndex(Color.Black));
            hashFonts[fr] = fonts.Add(fr);
            fr = new FontRecord(new Font("Arial", 12f), GetColorIndex(Color.Black));
            hashFonts[fr] = fonts.Add(fr);
            fr = new FontRecord(new Font("MS Sans Serif", 10f), GetColorIndex(Color.Black));
            hashFonts[fr] = fonts.Add(fr);
            fr = new FontRecord(new Font("MS Sans Serif", 12f), GetColorIndex(Color.Black));
            hashFonts[fr] = fonts.Add(fr);
            
            formats.Add(new ExtendetFormatStyleRecord(0, 0));
            formats.Add(new ExtendetFormatStyleRecord(1, 0));
            formats.Add(new ExtendetFormatStyleRecord(1, 0));
            formats.Add(new ExtendetFormatStyleRecord(2, 0));
            formats.Add(new ExtendetFormatStyleRecord(2, 0));

            for (int i = 0; i < 10; i++)
            {
                formats.Add(new ExtendetFormatStyleRecord(0, 0));
            }

            formats.Add(new ExtendetFormatDefaultCellRecord(1, 0));
            // Going through GetFormatIndex also enters the default in hashFormats, so a later
            // equal style reuses its index.
            GetFormatIndex(new CellStyle(new Font("Arial", 10f), ContentAlignment.TopLeft, new Border(), 0, Color.White, Color.Black, Margins.Empty));
        }

        /// <summary>
        /// The records go in this order: workbook BOF, window, palette, fonts, formats, one
        /// bound-sheet record per sheet, shared strings and EOF. After that, each sheet adds its
        /// BOF, its own records and an EOF.
        /// </summary>
        private ArrayList MergeLists()
        {
            ArrayList list = new ArrayList();
            list.Add(new BofRecord(TypeBOF.Workbookglobals));
            list.Add(new WindowBookRecord());
            list.Add(palette);
            list.AddRange(fonts);
            list.AddRange(formats);

            foreach (ExcelSheet sheet in sheets)
            {
                sheet.boundSheetRecord = new BoundSheetRecord(sheet.Name);
                list.Add(sheet.boundSheetRecord);
            }

            list.AddRange(StringTableRecord.GetStringTables(strings));
            list.Add(new EofRecord());

            foreach (ExcelSheet sheet in sheets)
            {
                sheet.bof = new BofRecord(TypeBOF.Worksheet);
                list.Add(sheet.bof);

                sheet.AddRecordsToArray(list);

                list.Add(new EofRecord());
            }

            // A second pass adds up record lengths to find each record's byte offset. At each
            // worksheet BOF, that offset is stored in the matching sheet's bound-sheet record; the
            // pairing holds because the BOFs were appended in the same order as the sheets list.
            int positionSheet = 0;
            int posRec = 0;

            foreach (BiffRecord rec in list)
            {
                if (rec is BofRecord)
                {
                    if ((rec as BofRecord).Type == TypeBOF.Worksheet)
                    {
                        ExcelSheet sheet = sheets[positionSheet] as ExcelSheet;

                        if (rec == sheet.bof)
                        {
                            sheet.boundSheetRecord.Position = posRec;
                        }

                        positionSheet++;
                    }
                }
                posRec += rec.Length;
            }
            return list;
        }

        public ExcelSheet CreateSheet(string name)
        {
            ExcelSheet sheet = new ExcelSheet(this, name);
            sheets.Add(sheet);
            return sheet;
        }

		/// <summary>
		/// The compound-file writer seeks to sector positions, so a stream that cannot seek is
		/// written to a memory buffer first and copied into the target at the end.
		/// </summary>
		public void Save(Stream stream)
		{
			
            Stream result = null;

            if (!stream.CanSeek)
            {
                 result = new MemoryStream();
            }
            else
            {
                result = stream;           
            }

			OleDocument ole = new OleDocument(result);
            OleStream wb = ole.CreateStream("Workbook");
            BiffWriter wr = new BiffWriter(wb);
            wr.Write(MergeLists());	   

            // The workbook stream is closed before Flush writes the header, directory and FAT,
            // which need its final length. Flush closes it again, which adds nothing once the
            // stream is padded.
            wb.Close();
			ole.Flush();

            if (!stream.CanSeek)
            {
                byte[] buffer = new byte[result.Length];
                result.Position = 0;
                int count = result.Read(buffer, 0, (int)result.Length);
                stream.Write(buffer, 0, count);
                stream.Flush();
            }
		}
	}	
}
