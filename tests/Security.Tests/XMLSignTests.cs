/*
 * Tests the XML class's signing, PDF-signing and Word members with a certificate that
 * TestCertificates puts into the current user's store. Invoice writes a small unsigned XML file to
 * sign, and Verifies checks the first XML-DSig Signature in a text with SignedXml, using the key
 * carried in the signature. The Word test saves the shared invoice from XMLSaveTests as 2.x, fills
 * the built-in template and a template made here, and turns the result into a PDF read back with
 * PdfPig.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Linq;
using AlviNia;
using DocumentFormat.OpenXml.Packaging;
using UglyToad.PdfPig;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

namespace Security.Tests
{
    // AlviNia.XML's signing and Word members, with a certificate in the CurrentUser My store of the run (certmgr)
    public class XMLSignTests
    {
        /// <summary>
        /// The same certificate that InMyStore installs is loaded here, so tests can compare or
        /// pass its Thumbprint.
        /// </summary>
        static readonly X509Certificate2 Cert = new X509Certificate2(TestCertificates.InMyStore("xmlsign.pfx", "004F3858E1AC437C48"), TestCertificates.Password);

        static string Invoice(string name)
        {
            string path = AlviNiaPdfTests.NewPath(name);
            // UTF8Encoding(false) writes the file without a byte order mark.
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<Invoice>\n  <ID>R-4711</ID>\n  <Total>119.00</Total>\n</Invoice>\n", new UTF8Encoding(false));
            return path;
        }

        static bool Verifies(string xml)
        {
            // PreserveWhitespace keeps the text as signed; the digest covers it, and dropping
            // whitespace would make a valid signature fail.
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(xml);
            SignedXml signed = new SignedXml(doc);
            // CheckSignature with no argument verifies against the certificate or key found in the
            // signature's KeyInfo.
            signed.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            return signed.CheckSignature();
        }

        [Fact]
        public void Licensed_SignXML_signs_by_thumbprint_and_a_changed_value_no_longer_verifies()
        {
            XML xml = Licence.Licensed(new XML());
            XmlElement signature = null;
            // Lower case with a space inserted; the call still succeeds, so the thumbprint is
            // matched ignoring case and that space.
            string thumbprint = Cert.Thumbprint.ToLower().Insert(20, " ");
            // SignXML returns bytes; GetString keeps a leading U+FEFF from a byte order mark, and
            // LoadXml rejects text before the declaration, so it is trimmed.
            string signedXml = Encoding.UTF8.GetString(xml.SignXML(Invoice("sign.xml"), thumbprint, ref signature)).TrimStart('\uFEFF');
            Assert.Equal("Signature", signature.LocalName);
            Assert.True(Verifies(signedXml));
            // Changing one value after signing must break the digest.
            Assert.False(Verifies(signedXml.Replace("119.00", "911.00")));
            // The certificate embedded in the signature must be the one from the store.
            Assert.Equal(Cert.Thumbprint, new X509Certificate2(System.Convert.FromBase64String(signature.GetElementsByTagName("X509Certificate", SignedXml.XmlDsigNamespaceUrl)[0].InnerText)).Thumbprint);

            // An unknown thumbprint gives an empty byte array and a non-empty Last_Error instead
            // of an exception.
            Assert.Empty(xml.SignXML(Invoice("unknown.xml"), "00112233", ref signature));
            Assert.NotEqual("", xml.Last_Error);
        }

        [Fact]
        public void Licensed_Sign_XML_writes_the_signed_file_and_replaces_it_only_with_DoOverWrite()
        {
            XML xml = Licence.Licensed(new XML());
            string output = AlviNiaPdfTests.NewPath("signed.xml");
            // Deleted so the first call writes a new file.
            File.Delete(output);
            Assert.True(xml.Sign_XML(Invoice("in.xml"), output, Cert.Thumbprint));
            Assert.True(Verifies(File.ReadAllText(output)));
            // The output now exists, so without DoOverWrite the call answers false; true as the
            // fourth argument replaces the file.
            Assert.False(xml.Sign_XML(Invoice("in.xml"), output, Cert.Thumbprint));
            Assert.True(xml.Sign_XML(Invoice("in.xml"), output, Cert.Thumbprint, true));
        }

        [Fact]
        public void Unlicensed_SignXML_says_Not_Licensed()
        {
            XML xml = new XML();
            XmlElement signature = null;
            // A key passed as the extra argument does not get past the licence check.
            Assert.Empty(xml.SignXML(Invoice("unlicensed.xml"), Cert.Thumbprint, ref signature, "some key"));
            Assert.Equal("Not Licensed", xml.Last_Error);
        }

        [Fact]
        public void Licensed_XML_SignPDF_hands_on_to_AlviNia_PDF_and_the_signature_verifies()
        {
            string err = "", mail = "";
            X509Certificate2 used = null;
            string output = Path.Combine(Path.GetDirectoryName(PDFSignTests.Input("xml-sign.pdf")), "xml-signed.pdf");
            // The certificate is found from the given serial string; err is both the ref filled by
            // the call and the assertion message.
            Assert.True(Licence.Licensed(new XML()).SignPDF(PDFSignTests.Input("xml-sign.pdf"), "", "C3B2A1908F7E6D5C", OutputPDFPath: output, LastErrorSTR: ref err, CertificateEmailAddress: ref mail, Usedx509: ref used), err);
            PDFSignTests.Verified(output);
            // The used certificate reports its SerialNumber with a leading 00 that the search
            // value lacks.
            Assert.Equal("00C3B2A1908F7E6D5C", used.SerialNumber);
            Assert.False(new XML().SignPDF(PDFSignTests.Input("xml-unlicensed.pdf"), "some key", "C3B2A1908F7E6D5C", LastErrorSTR: ref err, CertificateEmailAddress: ref mail, Usedx509: ref used));
            Assert.Equal("Not Licensed", err);
        }

        static string DocxText(string path)
        {
            // Paragraphs, table-cell ones included, are joined with "|" in document order, so the
            // assert fixes both text and order.
            using (WordprocessingDocument docx = WordprocessingDocument.Open(path, false))
                return string.Join("|", docx.MainDocumentPart.Document.Body.Descendants<W.Paragraph>().Select(p => p.InnerText));
        }

        [Fact]
        public void Licensed_CreateDocFromXML_fills_the_internal_and_an_own_template_and_ConvertDOCX2PDF_makes_a_PDF_of_it()
        {
            XML xml = XMLSaveTests.Invoice();
            string invoice = AlviNiaPdfTests.NewPath("doc-invoice.xml");
            iXML.ZUGFeRDVersion version = iXML.ZUGFeRDVersion.xInvoice;
            Assert.True(xml.SaveXML(invoice, "", ref version), xml.Last_Error);

            string template = "", docx = AlviNiaPdfTests.NewPath("internal.docx");
            // An empty template ref selects the built-in template, and the call sets the ref to
            // the template's path.
            Assert.True(xml.CreateDocFromXML(invoice, docx, ref template), xml.Last_Error);
            Assert.True(File.Exists(template));
            string text = DocxText(docx);
            foreach (string value in new[] { "R-1", "Apfel", "Birne", "20.83" })
                Assert.Contains(value, text);

            // a complex field as Word writes it: begin, its code (maybe split over several runs), separate, result, end
            System.Func<string, string[], W.Run[]> complex = (result, code) => new[] { new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.Begin }) }
                .Concat(code.Select(c => new W.Run(new W.FieldCode(c) { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve })))
                .Concat(new[] { new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.Separate }), new W.Run(new W.Text(result)), new W.Run(new W.FieldChar { FieldCharType = W.FieldCharValues.End }) }).ToArray();
            // The template holds a simple field, two complex fields of which one has its code
            // split over two runs, and a table row with ItemName.
            string own = AlviNiaPdfTests.NewPath("own-template.docx");
            using (WordprocessingDocument doc = WordprocessingDocument.Create(own, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                doc.AddMainDocumentPart().Document = new W.Document(new W.Body(
                    new W.Paragraph(new W.Run(new W.Text("Number ")), new W.SimpleField { Instruction = " MERGEFIELD InvoiceNumber " }),
                    new W.Paragraph(new[] { new W.Run(new W.Text("Total: ") { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve }) }
                        .Concat(complex("«GrandTotal»", new[] { " MERGEFIELD ", "GrandTotal \\* MERGEFORMAT " })).Concat(new[] { new W.Run(new W.Text(" ") { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve }) })
                        .Concat(complex("«Currency»", new[] { " MERGEFIELD Currency " })).Concat(new[] { new W.Run(new W.Text(" due soon") { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve }) })),
                    new W.Table(new W.TableRow(new W.TableCell(new W.Paragraph(new W.SimpleField { Instruction = " MERGEFIELD ItemName " }))))));
            string filled = AlviNiaPdfTests.NewPath("own.docx");
            Assert.True(xml.CreateDocFromXML(invoice, filled, ref own), xml.Last_Error);
            // The single table row comes out once per line item, giving Apfel and Birne, and each
            // complex field's placeholder result is replaced by its value.
            Assert.Equal("Number R-1|Total: 20.83 EUR due soon|Apfel|Birne", DocxText(filled));

            string pdf = "";
            // With an empty ref the PDF is written beside the DOCX with a .pdf extension, and the
            // ref returns that path.
            Assert.True(xml.ConvertDOCX2PDF(filled, ref pdf), xml.Last_Error);
            Assert.Equal(Path.ChangeExtension(filled, ".pdf"), pdf);
            using (PdfDocument read = PdfDocument.Open(pdf))
                Assert.Contains("Number R-1", string.Concat(read.GetPages().Select(p => p.Text)));
            // With false as the third argument the call answers false here, where the PDF from the
            // call above already exists.
            Assert.False(xml.ConvertDOCX2PDF(filled, ref pdf, false));
            XML unlicensed = new XML();
            // CreateDocFromXML on an unlicensed instance fails even with a key argument.
            Assert.False(unlicensed.CreateDocFromXML(invoice, filled, ref own, "some key"));
            Assert.Equal("Not Licensed", unlicensed.Last_Error);
        }
    }
}
