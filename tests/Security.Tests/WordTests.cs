/*
 * Builds small .docx files with the Open XML SDK, converts them through
 * AlviNia.PDF.ConvertDOC2PDFA, and opens the output with PdfPig. It checks both the page text and
 * the PDF/A identification in the XMP metadata. A PDF object wrapped by Licence.Licensed must
 * convert, while a bare one must refuse with "Not Licensed". Every failure comes back as false
 * with a message in the ref error string.
 */
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using UglyToad.PdfPig;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Security.Tests
{
    // AlviNia.PDF.ConvertDOC2PDFA through the Word stand-in (copied beside Security.dll)
    public class WordTests
    {
        /// <summary>
        /// Each string becomes one Paragraph holding one Run and one Text. The using block disposes
        /// the package, which saves it, before the path is returned, so the file is complete when
        /// the converter reads it.
        /// </summary>
        static string Docx(string name, params string[] paragraphs)
        {
            string path = Path.Combine(TestCertificates.Folder, name);
            using (WordprocessingDocument docx = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                docx.AddMainDocumentPart().Document = new W.Document(new W.Body(paragraphs.Select(p => new W.Paragraph(new W.Run(new W.Text(p))))));
            }
            return path;
        }

        [Fact]
        public void ConvertDOC2PDFA_Licensed_WritesPdfA1WithTheParagraphs()
        {
            string output = Path.Combine(TestCertificates.Folder, "word.pdf");
            string error = "";
            // error is passed as the assertion message, so a failed conversion shows the
            // converter's own reason.
            Assert.True(Licence.Licensed(new AlviNia.PDF()).ConvertDOC2PDFA(Docx("two.docx", "First paragraph", "Second paragraph"), output, "", ref error), error);
            using (PdfDocument pdf = PdfDocument.Open(output))
            {
                // Joins the text of all pages, so each paragraph is found wherever it lands.
                string text = string.Concat(pdf.GetPages().Select(p => p.Text));
                Assert.Contains("First paragraph", text);
                Assert.Contains("Second paragraph", text);
                // TryGetXmpMetadata returns false when the PDF has no XMP, so xmp is only read
                // after this assert.
                Assert.True(pdf.TryGetXmpMetadata(out var xmp));
                string xml = xmp.GetXDocument().ToString();
                // part 1 together with conformance B is the PDF/A-1b identification.
                Assert.Contains("<pdfaid:part>1</pdfaid:part>", xml);
                Assert.Contains("<pdfaid:conformance>B</pdfaid:conformance>", xml);
            }
        }

        [Fact]
        public void ConvertDOC2PDFA_Licensed_MissingOrUnreadableInput_False()
        {
            AlviNia.PDF pdf = Licence.Licensed(new AlviNia.PDF());
            string error = "";
            // The input path does not exist, so the call must fail with a non-empty message.
            Assert.False(pdf.ConvertDOC2PDFA(Path.Combine(TestCertificates.Folder, "none.docx"), Path.Combine(TestCertificates.Folder, "none.pdf"), "", ref error));
            Assert.NotEqual("", error);
            string bad = Path.Combine(TestCertificates.Folder, "bad.docx");
            // Plain text under a .docx name is not a Word package. The error must name the file.
            File.WriteAllText(bad, "no Word document");
            error = "";
            Assert.False(pdf.ConvertDOC2PDFA(bad, Path.Combine(TestCertificates.Folder, "bad.pdf"), "", ref error));
            Assert.Contains("bad.docx", error);
        }

        [Fact]
        public void ConvertDOC2PDFA_Unlicensed_NotLicensed()
        {
            string error = "";
            // Without Licence.Licensed, the exact message "Not Licensed" is expected.
            Assert.False(new AlviNia.PDF().ConvertDOC2PDFA(Docx("unlicensed.docx", "text"), Path.Combine(TestCertificates.Folder, "unlicensed.pdf"), "", ref error));
            Assert.Equal("Not Licensed", error);
        }
    }
}
