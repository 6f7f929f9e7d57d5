/*
 * Saves an invoice from XMLSaveTests.Invoice with SaveXML and merges it into PDFs made by
 * AlviNiaPdfTests.MakePdf. Each result is checked with XML's own readers, iTextSharp's PdfReader
 * and PdfPig. The tests cover file and stream merging, extraction, export with and without
 * overwrite, the second trailer ID, PDF/A-3 conversion, and failures where Last_Error names the
 * offending file. Objects that were not passed through Licence.Licensed must answer "Not
 * Licensed".
 */
using System.IO;
using System.Linq;
using System.Text;
using AlviNia;
using iTextSharp.text.pdf;
using Xunit;

namespace Security.Tests
{
    // AlviNia.XML and PDFs: the invoice embedded into a PDF/A-3 and extracted again, attachments, metadata
    public class XMLPdfTests
    {
        // an invoice made with the data-entry members and saved with SaveXML
        static string Invoice(string name, iXML.ZUGFeRDVersion version = iXML.ZUGFeRDVersion.xInvoice)
        {
            // version is passed by ref to SaveXML, and the assert stops the test at once if saving
            // fails.
            string path = AlviNiaPdfTests.NewPath(name);
            Assert.True(XMLSaveTests.Invoice().SaveXML(path, "", ref version));
            return path;
        }

        /// <summary>
        /// Opens the PDF from bytes and returns the text of page 1 only, which is enough for the
        /// one-page test PDFs compared here.
        /// </summary>
        static string PageText(byte[] pdf)
        {
            using (UglyToad.PdfPig.PdfDocument document = UglyToad.PdfPig.PdfDocument.Open(pdf))
                return document.GetPage(1).Text;
        }

        [Fact]
        public void Licensed_MergeXMLIntoTargetPDF_embeds_the_invoice_as_PDF_A_3_alternative_with_ZUGFeRD_metadata_and_the_added_file()
        {
            string invoice = Invoice("invoice.xml");
            string extra = AlviNiaPdfTests.NewPath("extra.txt");
            File.WriteAllText(extra, "delivery note");
            string output = AlviNiaPdfTests.NewPath("zugferd.pdf");
            XML xml = Licence.Licensed(new XML());
            xml.AddFile2Attach(extra);

            Assert.True(xml.MergeXMLIntoTargetPDF(invoice, AlviNiaPdfTests.MakePdf("plain.pdf", false), output, true));

            // The extracted bytes must equal the saved file exactly, so embedding must not rewrite
            // the XML.
            Assert.Equal(File.ReadAllBytes(invoice), xml.GetZUGFeRD_XMLfromPDF(output));
            string version = "", level = "", fileName = "", type = "", xmp = "";
            Assert.True(xml.PDFAMetaProperties(output, ref version, ref level, ref fileName, "", ref type, ref xmp));
            // For an xInvoice file, the metadata reports version "2p0", level "EN 16931", file
            // name "zugferd-invoice.xml" and type "INVOICE".
            Assert.Equal(new[] { "2p0", "EN 16931", "zugferd-invoice.xml", "INVOICE" }, new[] { version, level, fileName, type });
            // The pdfaid:part element in the PDF/A identification namespace must read "3".
            Assert.Equal("3", xml.get_PDFMetaData_XML(output).GetElementsByTagName("part", "http://www.aiim.org/pdfa/ns/id/")[0].InnerText);
            PdfReader reader = new PdfReader(output);
            // Finds, in the catalog's AF array, the file spec whose UF name is the invoice. Single
            // fails if there is none or more than one.
            PdfDictionary spec = (PdfDictionary)PdfReader.GetPdfObject(reader.Catalog.GetAsArray(new PdfName("AF")).ArrayList.Single(s => ((PdfDictionary)PdfReader.GetPdfObject(s)).GetAsString(PdfName.Uf).ToUnicodeString() == "zugferd-invoice.xml"));
            // The invoice must be linked with AFRelationship Alternative.
            Assert.Equal(new PdfName("Alternative"), spec.GetAsName(new PdfName("AFRelationship")));
            Assert.Equal(Encoding.ASCII.GetBytes("delivery note"), xml.get_PDFAttachments(output).Single(a => a.FileName == "extra.txt").FileBytes);
        }

        [Fact]
        public void Licensed_ZUGFeRD_1_invoice_is_embedded_under_its_own_name_and_found_in_any_letter_case()
        {
            string invoice = Invoice("invoice1.xml", iXML.ZUGFeRDVersion.ZUGFeRD);
            string output = AlviNiaPdfTests.NewPath("zugferd1.pdf");
            XML xml = Licence.Licensed(new XML());
            Assert.True(xml.MergeXMLIntoPDF(invoice, AlviNiaPdfTests.MakePdf("plain1.pdf", false), output, true));
            string version = "", level = "", fileName = "", type = "", xmp = "";
            Assert.True(xml.PDFAMetaProperties(output, ref version, ref level, ref fileName, "", ref type, ref xmp));
            Assert.Equal(new[] { "1.0", "COMFORT", "ZUGFeRD-invoice.xml" }, new[] { version, level, fileName });
            Assert.Equal(File.ReadAllBytes(invoice), xml.GetZUGFeRD_XMLfromPDF(output));
        }

        [Fact]
        public void Licensed_stream_merge_and_extraction_give_back_the_invoice()
        {
            string invoice = Invoice("stream.xml");
            XML xml = Licence.Licensed(new XML());
            Stream merged = null;
            // merged starts as null and receives the result through the ref argument.
            Assert.True(xml.MergeXMLStreamIntoPDFStream(new MemoryStream(File.ReadAllBytes(invoice)), File.OpenRead(AlviNiaPdfTests.MakePdf("plain2.pdf", false)), ref merged));
            MemoryStream extracted = new MemoryStream();
            // The returned stream is copied into memory so its bytes can be compared with the
            // file.
            xml.GetZUGFeRD_XMLStreamfromPDFStream(merged).CopyTo(extracted);
            Assert.Equal(File.ReadAllBytes(invoice), extracted.ToArray());
        }

        [Fact]
        public void Licensed_ExportZUGFeRDXML2Disk_writes_the_invoice_and_replaces_a_file_only_with_DoOverwrite()
        {
            string invoice = Invoice("export.xml");
            string pdf = AlviNiaPdfTests.NewPath("export.pdf");
            string target = AlviNiaPdfTests.NewPath("exported.xml");
            // Deleting first means the first export creates the file instead of meeting an
            // existing one.
            File.Delete(target);
            XML xml = Licence.Licensed(new XML());
            Assert.True(xml.MergeXMLIntoPDF(invoice, AlviNiaPdfTests.MakePdf("plain3.pdf", false), pdf, true));
            Assert.True(xml.ExportZUGFeRDXML2Disk(pdf, target));
            Assert.Equal(File.ReadAllBytes(invoice), File.ReadAllBytes(target));
            File.WriteAllText(target, "old");
            // Without the overwrite argument, an existing target makes the export return false and
            // leaves the file untouched.
            Assert.False(xml.ExportZUGFeRDXML2Disk(pdf, target));
            Assert.Equal("old", File.ReadAllText(target));
            // With the fourth argument true, the existing file is replaced by the invoice.
            Assert.True(xml.ExportZUGFeRDXML2Disk(pdf, target, "", true));
            Assert.Equal(File.ReadAllBytes(invoice), File.ReadAllBytes(target));
        }

        [Fact]
        public void Licensed_ChangePDF_hashFingerPrint_gives_other_bytes_a_new_second_ID_and_the_same_text()
        {
            byte[] input = File.ReadAllBytes(AlviNiaPdfTests.MakePdf("fingerprint.pdf", false));
            byte[] output = Licence.Licensed(new XML()).ChangePDF_hashFingerPrint(input);
            Assert.NotEqual(input, output);
            Assert.Equal(PageText(input), PageText(output));
            // The trailer /ID array must keep its first entry and change its second, while the
            // page text stays the same.
            PdfArray before = new PdfReader(input).Trailer.GetAsArray(PdfName.Id), after = new PdfReader(output).Trailer.GetAsArray(PdfName.Id);
            Assert.Equal(before[0].ToString(), after[0].ToString());
            Assert.NotEqual(before[1].ToString(), after[1].ToString());
        }

        [Fact]
        public void Licensed_ConvertPDF2PDFA_output_claims_PDF_A_3_also_over_a_PDF_A_1b_claim_and_keeps_the_text()
        {
            string input = AlviNiaPdfTests.MakePdf("convert.pdf", false);
            string output = AlviNiaPdfTests.NewPath("converted.pdf"), claimed = AlviNiaPdfTests.NewPath("claims-1b.pdf");
            using (PdfReader reader = new PdfReader(input))
            using (FileStream fs = File.Create(claimed))
            {
                // Stamps an XMP that claims PDF/A-1b onto the plain PDF, so the conversion must
                // replace an existing claim. Close writes the stamped file before the using blocks
                // dispose the stream.
                PdfStamper stamper = new PdfStamper(reader, fs);
                stamper.XmpMetadata = Encoding.UTF8.GetBytes("<x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\"><rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\"><pdfaid:part>1</pdfaid:part><pdfaid:conformance>B</pdfaid:conformance></rdf:Description></rdf:RDF></x:xmpmeta>");
                stamper.Close();
            }
            XML xml = Licence.Licensed(new XML());
            Assert.True(xml.ConvertPDF2PDFA(claimed, output, ""));
            Assert.Equal("3", xml.get_PDFMetaData_XML(output).GetElementsByTagName("part", "http://www.aiim.org/pdfa/ns/id/")[0].InnerText);
            Assert.True(xml.ConvertPDF2PDFA(input, output, ""));
            Assert.Equal("3", xml.get_PDFMetaData_XML(output).GetElementsByTagName("part", "http://www.aiim.org/pdfa/ns/id/")[0].InnerText);
            Assert.Equal(PageText(File.ReadAllBytes(input)), PageText(File.ReadAllBytes(output)));
            // After trimming, the sixth line of the metadata string must contain the iTextSharp
            // producer.
            Assert.Contains("Producer: iTextSharp", xml.get_PDFMetaData_STR(output).Split('\n').Select(l => l.Trim()).ToArray()[5]);
        }

        [Fact]
        public void Licensed_a_PDF_without_invoice_a_missing_input_or_attachment_give_false_and_the_first_error()
        {
            string plain = AlviNiaPdfTests.MakePdf("noinvoice.pdf", false);
            XML xml = Licence.Licensed(new XML());
            // A PDF without an invoice gives null, and the error names the attachment name it
            // looked for.
            Assert.Null(xml.GetZUGFeRD_XMLfromPDF(plain));
            Assert.Contains("zugferd-invoice.xml", xml.Last_Error);
            xml.Last_Error = "";
            // The input PDF path was never created, and the error must name it.
            Assert.False(xml.MergeXMLIntoTargetPDF(Invoice("missing.xml"), AlviNiaPdfTests.NewPath("missing.pdf"), AlviNiaPdfTests.NewPath("out.pdf"), true));
            Assert.Contains("missing.pdf", xml.Last_Error);
            xml.Last_Error = "";
            string output = AlviNiaPdfTests.NewPath("attached.pdf");
            File.Delete(output);
            // The second attachment does not exist, so the call returns false and the error names
            // that file.
            Assert.False(xml.AddAttachments2PDF(plain, new[] { Invoice("attach.xml"), AlviNiaPdfTests.NewPath("none.txt") }, output, true, ""));
            Assert.Contains("none.txt", xml.Last_Error);
            Assert.False(File.Exists(output));
        }

        [Fact]
        public void Unlicensed_XML_PDF_members_say_Not_Licensed()
        {
            string pdf = AlviNiaPdfTests.MakePdf("unlicensed-merge.pdf", false);
            XML xml = new XML();
            Assert.False(xml.MergeXMLIntoPDF(Invoice("unlicensed.xml"), pdf, AlviNiaPdfTests.NewPath("unlicensed-out.pdf"), true));
            Assert.Equal("Not Licensed", xml.Last_Error);
            // A second, fresh object makes sure the "Not Licensed" at 603 comes from
            // get_PDFMetaData_STR and not from the merge.
            XML other = new XML();
            // Unlicensed, the metadata reader returns "" instead of throwing.
            Assert.Equal("", other.get_PDFMetaData_STR(pdf));
            Assert.Equal("Not Licensed", other.Last_Error);
        }
    }
}
