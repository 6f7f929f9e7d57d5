// Part of the PDF engine stand-in (see PDFLibrary.cs): the form fields of the selected document
// (1-based in the order FindFormFieldByTitle counts them), their fonts and flattening, and the
// document's XMP metadata, through iTextSharp's AcroFields, PdfStamper.FormFlattening and XmpMetadata.
// Its PDF/A mode only marks the document PDF/A in the XMP: no colour or font conversion.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;

namespace ComServers
{
    public partial class PDFLibrary
    {
        // Engine field types by iText's: 1 text, 2 push button, 3 check box, 4 radio button, 5 choice, 6 signature.
        private static readonly int[] FieldTypes = { 0, 2, 3, 4, 1, 5, 5, 6 };

        // Standard font ids 0-13 as the engine numbers them.
        private static readonly string[] StandardFonts = { BaseFont.COURIER, BaseFont.COURIER_BOLD, BaseFont.COURIER_BOLDOBLIQUE, BaseFont.COURIER_OBLIQUE,
            BaseFont.HELVETICA, BaseFont.HELVETICA_BOLD, BaseFont.HELVETICA_BOLDOBLIQUE, BaseFont.HELVETICA_OBLIQUE,
            BaseFont.TIMES_ROMAN, BaseFont.TIMES_BOLD, BaseFont.TIMES_ITALIC, BaseFont.TIMES_BOLDITALIC, BaseFont.SYMBOL, BaseFont.ZAPFDINGBATS };

        // Check styles 0-5 (check, circle, cross, diamond, square, star) as ZapfDingbats captions.
        private const string CheckCaptions = "4l8unH";

        private readonly Dictionary<int, BaseFont> fonts = new Dictionary<int, BaseFont>();
        private readonly Dictionary<int, List<int>> formFonts = new Dictionary<int, List<int>>();

        private static string FieldName(AcroFields form, int Index)
        {
            List<string> names = form.Fields.Keys.ToList();
            return Index >= 1 && Index <= names.Count ? names[Index - 1] : null;
        }

        private T ReadField<T>(int Index, Func<AcroFields, string, T> read, T none)
        {
            if (Selected == null) return none;
            AcroFields form = Reader(Selected).AcroFields;
            string name = FieldName(form, Index);
            return name == null ? none : read(form, name);
        }

        private int EditField(int Index, Func<PdfStamper, string, bool> edit) => Edit((d, r, s) =>
        {
            string name = FieldName(s.AcroFields, Index);
            if (name == null || !edit(s, name)) throw new ArgumentException("form field " + Index);
        });

        public int FormFieldCount() => Selected == null ? 0 : Reader(Selected).AcroFields.Fields.Count;

        public string GetFormFieldTitle(int Index) => ReadField(Index, (f, n) => n, "");

        public string GetFormFieldValue(int Index) => ReadField(Index, (f, n) => f.GetField(n) ?? "", "");

        public int GetFormFieldType(int Index) => ReadField(Index, (f, n) => FieldTypes[Math.Max(0, Math.Min(7, f.GetFieldType(n)))], 0);

        public int SetFormFieldValueByTitle(string Title, string NewValue) => Edit((d, r, s) =>
        {
            if (!s.AcroFields.SetField(Title, NewValue)) throw new ArgumentException(Title);
        });

        public int SetFormFieldReadOnly(int Index, int iReadOnly) =>
            EditField(Index, (s, n) => s.AcroFields.SetFieldProperty(n, iReadOnly != 0 ? "setfflags" : "clrfflags", PdfFormField.FF_READ_ONLY, null));

        public int SetFormFieldTextSize(int Index, double NewTextSize) =>
            EditField(Index, (s, n) => s.AcroFields.SetFieldProperty(n, "textsize", (float)NewTextSize, null));

        // The size in the field's default appearance (/DA ... size Tf); 0 means auto size.
        public double GetFormFieldTextSize(int Index) => ReadField(Index, (f, n) =>
        {
            PdfString da = f.GetFieldItem(n).GetMerged(0).GetAsString(PdfName.Da);
            return da == null ? 0 : Convert.ToDouble(AcroFields.SplitDAelements(da.ToUnicodeString())[1] ?? 0f);
        }, 0d);

        // The style is the caption of the widgets' appearance characteristics (/MK /CA).
        public int SetFormFieldCheckStyle(int Index, int CheckStyle, int Position) => CheckStyle < 0 || CheckStyle >= CheckCaptions.Length ? 0 :
            EditField(Index, (s, n) =>
            {
                foreach (PdfDictionary widget in s.AcroFields.GetFieldItem(n).Widgets)
                {
                    PdfDictionary mk = widget.GetAsDict(PdfName.Mk) ?? new PdfDictionary();
                    mk.Put(new PdfName("CA"), new PdfString(CheckCaptions.Substring(CheckStyle, 1)));
                    widget.Put(PdfName.Mk, mk);
                }
                return true;
            });

        public int AddStandardFont(int StandardFontID)
        {
            if (Selected == null || StandardFontID < 0 || StandardFontID >= StandardFonts.Length) return 0;
            try
            {
                fonts[++lastId] = BaseFont.CreateFont(StandardFonts[StandardFontID], BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                return lastId;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        // The form's fonts of the selected document; a font goes into its /DR when a field takes it.
        public int AddFormFont(int FontID)
        {
            if (Selected == null || !fonts.ContainsKey(FontID)) return 0;
            if (!formFonts.TryGetValue(selected, out List<int> list)) formFonts[selected] = list = new List<int>();
            if (!list.Contains(FontID)) list.Add(FontID);
            return list.IndexOf(FontID) + 1;
        }

        public int SetFormFieldFont(int Index, int FontIndex) =>
            !formFonts.TryGetValue(selected, out List<int> list) || FontIndex < 1 || FontIndex > list.Count ? 0 :
            EditField(Index, (s, n) => s.AcroFields.SetFieldProperty(n, "textfont", fonts[list[FontIndex - 1]], null));

        // Draws the field's appearance anew from its value and properties.
        public int UpdateAppearanceStream(int Index) => EditField(Index, (s, n) =>
        {
            s.AcroFields.RegenerateField(n);
            return true;
        });

        // The field's appearance becomes part of the page content and the field is removed.
        public int UpdateAndFlattenFormField(int Index) => EditField(Index, (s, n) =>
        {
            s.AcroFields.RegenerateField(n);
            s.FormFlattening = true;
            return s.PartialFormFlattening(n);
        });

        public string GetDocumentMetadata()
        {
            byte[] xmp = Selected == null ? null : Reader(Selected).Metadata;
            return xmp == null ? "" : Encoding.UTF8.GetString(xmp).TrimStart('\uFEFF');
        }

        public int SetDocumentMetadata(string XMP) => Edit((d, r, s) => s.XmpMetadata = Encoding.UTF8.GetBytes(XMP));

        // Modes 1-3: the XMP claims PDF/A-1b, -2b or -3b (an identification only; nothing is converted),
        // replacing a part and conformance already claimed.
        public int SetPDFAMode(int NewMode)
        {
            if (NewMode < 0 || NewMode > 3 || Selected == null) return 0;
            string xmp = GetDocumentMetadata();
            if (NewMode == 0) return 1;
            if (xmp.Contains("http://www.aiim.org/pdfa/ns/id/"))
                return SetDocumentMetadata(Regex.Replace(Regex.Replace(xmp, "(pdfaid:part(?:>|=\"))\\d", "${1}" + NewMode), "(pdfaid:conformance(?:>|=\"))[A-Za-z]", "${1}B"));
            string pdfaid = "<rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\"><pdfaid:part>" + NewMode
                + "</pdfaid:part><pdfaid:conformance>B</pdfaid:conformance></rdf:Description>";
            if (xmp == "")
            {
                xmp = "<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?><x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">"
                    + pdfaid + "</rdf:RDF></x:xmpmeta><?xpacket end=\"w\"?>";
            }
            else
            {
                int end = xmp.LastIndexOf("</rdf:RDF>", StringComparison.Ordinal);
                if (end < 0) return 0;
                xmp = xmp.Insert(end, pdfaid);
            }
            return SetDocumentMetadata(xmp);
        }
    }
}
