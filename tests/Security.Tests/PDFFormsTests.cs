/*
 * Tests PDFForms on a one-page form built by Form: a text field, a check box with Yes and Off
 * appearance streams, shared fonts, and an XMP metadata stream. Licensed tests go through Loaded,
 * which sets the private licence flag and loads the file into memory. Values are written, saved
 * with Save, then read back by a fresh instance, by PdfPig, or by iTextSharp. Error reads the
 * private last-error string that the failure cases check.
 */
using System.IO;
using System.Linq;
using AlviNia;
using UglyToad.PdfPig;
using UglyToad.PdfPig.AcroForms;
using UglyToad.PdfPig.AcroForms.Fields;
using Xunit;
using static Security.Tests.JalroMexNewLibTests;

namespace Security.Tests
{
    // PDFForms on the PDF engine stand-in, with a form made by hand: a text field "name" and a check box "agree"
    public class PDFFormsTests
    {
        /// <summary>
        /// The packet starts with CreatorTool "Hand" and a dc:title language alternative "Entwurf"
        /// in x-default; the XMP test reads and overwrites both.
        /// </summary>
        const string Xmp = "<?xpacket begin=\"\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?><x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">"
            + "<rdf:Description rdf:about=\"\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\"><xmp:CreatorTool>Hand</xmp:CreatorTool></rdf:Description>"
            + "<rdf:Description rdf:about=\"\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\"><dc:title><rdf:Alt><rdf:li xml:lang=\"x-default\">Entwurf</rdf:li></rdf:Alt></dc:title></rdf:Description></rdf:RDF></x:xmpmeta><?xpacket end=\"w\"?>";

        static string Form(string name)
        {
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(TestCertificates.Folder, "forms")).FullName, name);
            // Fields are objects 4 and 5, form fonts are 6 and 7, page contents is 8, the check
            // box appearances are 9 (Yes) and 10 (Off), and metadata is 11.
            File.WriteAllBytes(path, Pdf("",
                "<< /Type /Catalog /Pages 2 0 R /Metadata 11 0 R /AcroForm << /Fields [4 0 R 5 0 R] /DA (/Helv 0 Tf 0 g) /DR << /Font << /Helv 6 0 R /ZaDb 7 0 R >> >> >> >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                Page("", 8, "/Annots [4 0 R 5 0 R]"),
                "<< /Type /Annot /Subtype /Widget /FT /Tx /T (name) /Rect [20 200 220 230] /P 3 0 R /F 4 /DA (/Helv 12 Tf 0 g) >>",
                "<< /Type /Annot /Subtype /Widget /FT /Btn /T (agree) /Rect [20 150 40 170] /P 3 0 R /F 4 /V /Off /AS /Off /MK << /CA (4) >> /DA (/ZaDb 0 Tf 0 g) /AP << /N << /Yes 9 0 R /Off 10 0 R >> >> >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /ZapfDingbats >>",
                Stream("", ""),
                Stream("/Type /XObject /Subtype /Form /BBox [0 0 20 20] /Resources << /Font << /ZaDb 7 0 R >> >>", "BT /ZaDb 14 Tf 3 4 Td (4) Tj ET"),
                Stream("/Type /XObject /Subtype /Form /BBox [0 0 20 20]", ""),
                Stream("/Type /Metadata /Subtype /XML", Xmp)));
            return path;
        }

        static PDFForms Loaded(string path)
        {
            PDFForms form = Licence.Licensed(new PDFForms());
            form.LoadPDF2Mem(path);
            return form;
        }

        static string Error(PDFForms form) => Private<string>(form, "_LastErrorString");

        [Fact]
        public void Licensed_form_fields_written_are_saved_and_read_back_and_a_read_only_field_stays_read_only()
        {
            string output = Path.Combine(TestCertificates.Folder, "forms", "filled.pdf");
            PDFForms form = Loaded(Form("fill.pdf"));
            double size = 10, auto = -1;
            bool fonts = true;

            // The text field is written with true, the check box with false. After saving, only
            // the text field must carry the ReadOnly flag.
            Assert.Equal("Jürgen Müller", form.WriteData2FormField("name", "Jürgen Müller", true, ref size, ref fonts));
            // The font size of 10 comes back unchanged through the ref parameter; the check box is
            // written with -1.
            Assert.Equal(10, size);
            Assert.True(fonts);
            Assert.Equal("Yes", form.WriteData2FormField("agree", "Yes", false, ref auto, ref fonts));
            Assert.True(form.Save(output));

            PDFForms reopened = Loaded(output);
            int type = -1;
            Assert.Equal("Jürgen Müller", reopened.ReadDataFromFormField("name", ref type));
            // Reading reports type 1 for the text field and type 3 for the check box.
            Assert.Equal(1, type);
            Assert.Equal("Yes", reopened.ReadDataFromFormField("agree", ref type));
            Assert.Equal(3, type);
            using (PdfDocument pdf = PdfDocument.Open(output))
            {
                Assert.True(pdf.TryGetForm(out AcroForm acro));
                Assert.True(acro.Fields.OfType<AcroTextField>().Single().Flags.HasFlag(AcroTextFieldFlags.ReadOnly));
                Assert.False(acro.Fields.OfType<AcroCheckboxField>().Single().Flags.HasFlag(AcroButtonFieldFlags.ReadOnly));
            }
        }

        [Fact]
        public void Licensed_XMP_fields_written_are_saved_and_read_back_from_the_saved_file()
        {
            string output = Path.Combine(TestCertificates.Folder, "forms", "xmp.pdf");
            PDFForms form = Loaded(Form("xmp-in.pdf"));
            Assert.Equal("Hand", form.get_DataFromXMPField("xmp:CreatorTool"));

            Assert.Equal("Forms", form.WriteData2XMPField("xmp:CreatorTool", "Forms"));
            // InvoiceNumber is absent from the original packet, so this write adds a new property.
            Assert.Equal("4711", form.WriteData2XMPField("InvoiceNumber", "4711"));
            Assert.Equal("Rechnung", form.WriteData2XMPField("dc:title", "Rechnung"));
            Assert.True(form.Save(output));

            PDFForms reopened = Loaded(output);
            // The saved value is found by the name without its prefix as well.
            Assert.Equal("Forms", reopened.get_DataFromXMPField("CreatorTool"));
            Assert.Equal("4711", reopened.get_DataFromXMPField("InvoiceNumber"));
            Assert.Equal("Rechnung", reopened.get_DataFromXMPField("dc:title"));
            // dc:title stays a language alternative
            System.Xml.XmlDocument xmp = new System.Xml.XmlDocument();
            using (iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(output))
                xmp.LoadXml(System.Text.Encoding.UTF8.GetString(reader.Metadata).TrimStart('\uFEFF'));
            System.Xml.XmlNamespaceManager ns = new System.Xml.XmlNamespaceManager(xmp.NameTable);
            ns.AddNamespace("rdf", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            ns.AddNamespace("dc", "http://purl.org/dc/elements/1.1/");
            Assert.Equal("Rechnung", xmp.SelectSingleNode("//dc:title/rdf:Alt/rdf:li", ns).InnerText);
        }

        [Fact]
        public void Licensed_SealAndFlatten_of_a_filled_form_leaves_no_form_fields_and_the_text_on_the_page()
        {
            string filled = Path.Combine(TestCertificates.Folder, "forms", "to-flatten.pdf"), output = Path.Combine(TestCertificates.Folder, "forms", "flat.pdf");
            PDFForms form = Loaded(Form("flatten.pdf"));
            double size = -1;
            bool fonts = true;
            // Writing with size -1, with the result saved as the input for flattening.
            form.WriteData2FormField("name", "Sealed Text", false, ref size, ref fonts);
            Assert.True(form.Save(filled));

            // A fresh licensed instance flattens the saved file, given as the third argument, into
            // output.
            Assert.True(Licence.Licensed(new PDFForms()).SealAndFlatten(output, false, filled));

            using (PdfDocument pdf = PdfDocument.Open(output))
            {
                // Either no form remains or it has no fields, and the filled text must still be on
                // the page.
                Assert.False(pdf.TryGetForm(out AcroForm acro) && acro.Fields.Count > 0);
                Assert.Contains("Sealed Text", string.Join(" ", pdf.GetPage(1).GetWords().Select(w => w.Text)));
            }
        }

        [Fact]
        public void Unlicensed_load_is_refused_and_licensed_a_missing_field_gives_empty_and_an_error_and_Save_replaces_a_target_only_with_DoOverWrite()
        {
            string input = Form("errors.pdf"), target = Path.Combine(TestCertificates.Folder, "forms", "existing.pdf");
            PDFForms unlicensed = new PDFForms();
            // Loading is refused because the instance is not licensed, whatever key is passed.
            unlicensed.LoadPDF2Mem(input, "ANY-KEY");
            Assert.Equal("Not Licensed", Error(unlicensed));
            // Nothing was loaded, so no XMP is returned.
            Assert.Null(unlicensed.get_XMPXML());

            PDFForms form = Loaded(input);
            int type = -1;
            // A missing field returns an empty string and records its name in the error.
            Assert.Equal("", form.ReadDataFromFormField("missing", ref type));
            Assert.Equal("no form field missing", Error(form));

            File.WriteAllText(target, "keep");
            form = Loaded(input);
            // Without DoOverWrite, Save refuses an existing target, reports it, and leaves its
            // content untouched.
            Assert.False(form.Save(target));
            Assert.Equal("file exists: " + target, Error(form));
            Assert.Equal("keep", File.ReadAllText(target));
            // With DoOverWrite true, the same target is replaced.
            Assert.True(form.Save(target, true));
            Assert.NotEqual("keep", File.ReadAllText(target));
        }
    }
}
