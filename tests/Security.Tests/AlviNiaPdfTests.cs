/*
 * Tests AlviNia.PDF and AlviNia.XML against small PDFs that iText writes during the test: one page
 * with the two files embedded, with none, or encrypted. MakePdf and NewPath create these files
 * under TestCertificates.Folder, and the tests compare counts, names and bytes with First and
 * Second. Instances passed through Licence.Licensed read the attachments. Bare instances return 0
 * and report "Not Licensed": PDF keeps that text in a private _LastError field, read here by
 * reflection, and XML exposes it as Last_Error. The last two tests need no PDF and check XML's
 * trade-item wrappers, serialisation and code lookups.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using AlviNia;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

namespace Security.Tests
{
    // AlviNia.PDF's loading, attachments and licence queries, and the same members of AlviNia.XML
    public class AlviNiaPdfTests
    {
        internal static readonly byte[] First = Encoding.ASCII.GetBytes("first attachment");
        /// <summary>
        /// The zero byte and the bytes above 127 mean a save or read that treats the attachment as
        /// text would not return these exact bytes.
        /// </summary>
        internal static readonly byte[] Second = { 0, 1, 2, 250, 251, 252 };

        /// <summary>
        /// Every PDF and saved attachment goes into one shared "alvinia" folder. A name used twice
        /// overwrites the earlier file, because MakePdf calls File.Create.
        /// </summary>
        internal static string NewPath(string name) => Path.Combine(Directory.CreateDirectory(Path.Combine(TestCertificates.Folder, "alvinia")).FullName, name);

        // a one-page PDF made with iText: with the two files embedded, or encrypted with a user and an owner password
        internal static string MakePdf(string name, bool attachments = true, string owner = null)
        {
            string path = NewPath(name);
            using (FileStream fs = File.Create(path))
            {
                Document document = new Document(PageSize.A4);
                PdfWriter writer = PdfWriter.GetInstance(document, fs);
                // Only with an owner password is the file encrypted: user password "user",
                // printing allowed, 128-bit standard encryption. Callers must then pass that owner
                // password to open it.
                if (owner != null)
                    writer.SetEncryption(Encoding.ASCII.GetBytes("user"), Encoding.ASCII.GetBytes(owner), PdfWriter.AllowPrinting, PdfWriter.STANDARD_ENCRYPTION_128);
                document.Open();
                document.Add(new Paragraph("Attachments"));
                if (attachments)
                {
                    // The third argument is the name the tests expect from get_AttachmentName, so
                    // index 0 is "first.txt" and index 1 is "second.bin", in the order they are
                    // added here.
                    writer.AddFileAttachment("first", First, "first.txt", "first.txt");
                    writer.AddFileAttachment("second", Second, "second.bin", "second.bin");
                }
                document.Close();
            }
            return path;
        }

        [Fact]
        public void Licensed_PDF_counts_reads_and_saves_the_two_embedded_files()
        {
            AlviNia.PDF pdf = Licence.Licensed(new AlviNia.PDF());
            Assert.Equal(2, pdf.get_AttachmentCount(MakePdf("two.pdf")));
            Assert.Equal(new[] { "first.txt", "second.bin" }, new[] { pdf.get_AttachmentName(0), pdf.get_AttachmentName(1) });
            Assert.Equal(First, pdf.get_AttachmentBytes(0));
            string target = NewPath("second.bin");
            // Deleting first makes the first SaveAttachment write a new file. The call after it
            // then finds the file already there.
            File.Delete(target);
            Assert.True(pdf.SaveAttachment(target, 1));
            Assert.Equal(Second, File.ReadAllBytes(target));
            // Without the overwrite flag, saving onto an existing file returns false and leaves
            // the bytes of attachment 1 in place. Passing true replaces them with attachment 0.
            Assert.False(pdf.SaveAttachment(target, 0));
            Assert.Equal(Second, File.ReadAllBytes(target));
            Assert.True(pdf.SaveAttachment(target, 0, true));
            Assert.Equal(First, File.ReadAllBytes(target));
            // Out-of-range indexes give different empty answers: null bytes for index 2 (one past
            // the last) and an empty name for -1.
            Assert.Null(pdf.get_AttachmentBytes(2));
            Assert.Equal("", pdf.get_AttachmentName(-1));
        }

        [Fact]
        public void Unlicensed_PDF_counts_nothing_says_Not_Licensed_and_raises_LicenseProblem_once()
        {
            AlviNia.PDF pdf = new AlviNia.PDF();
            int raised = 0;
            pdf.LicenseProblem += () => raised++;
            // The PDF has two attachments, so the 0 comes from the missing licence, not from the
            // file.
            Assert.Equal(0, pdf.get_AttachmentCount(MakePdf("unlicensed.pdf"), "", "some key"));
            Assert.Equal("Not Licensed", typeof(AlviNia.PDF).GetField("_LastError", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pdf));
            // One failing call raises LicenseProblem exactly once, not once per member it touches.
            Assert.Equal(1, raised);
            Assert.False(pdf.Highest_UserCount() > 0);
        }

        [Fact]
        public void Licensed_LoadPDF2Mem_refuses_a_missing_file_and_a_wrong_owner_password()
        {
            AlviNia.PDF pdf = Licence.Licensed(new AlviNia.PDF());
            string encrypted = MakePdf("encrypted.pdf", false, "owner");
            Assert.False(pdf.LoadPDF2Mem(NewPath("missing.pdf")));
            // The file has no attachments and is encrypted with owner password "owner". Loading
            // succeeds only with that exact password.
            Assert.False(pdf.LoadPDF2Mem(encrypted, "wrong"));
            Assert.True(pdf.LoadPDF2Mem(encrypted, "owner"));
        }

        // the PDF named to get_AttachmentCount is counted, opened with the owner password of the call, never an earlier one
        [Fact]
        public void Licensed_AttachmentCount_reads_the_named_PDF_with_its_owner_password_and_0_for_a_missing_one()
        {
            string none = MakePdf("none.pdf", false), encrypted = MakePdf("encrypted-two.pdf", true, "Chef-2025"), missing = NewPath("fehlt.pdf");
            AlviNia.PDF pdf = Licence.Licensed(new AlviNia.PDF());
            // Loading "none.pdf" first means a count of 2 can only come from the encrypted file
            // named in the next call, opened with the password given in that call.
            Assert.True(pdf.LoadPDF2Mem(none));
            Assert.Equal(2, pdf.get_AttachmentCount(encrypted, "Chef-2025"));
            // After the count, the name lookup reads the same encrypted file that
            // get_AttachmentCount just opened.
            Assert.Equal("second.bin", pdf.get_AttachmentName(1));
            Assert.Equal(0, pdf.get_AttachmentCount(missing));
            // A missing file gives 0, and the error text names the file, so a caller can tell
            // which path failed.
            Assert.Contains("fehlt.pdf", (string)typeof(AlviNia.PDF).GetField("_LastError", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pdf));

            XML xml = Licence.Licensed(new XML());
            Assert.True(xml.LoadPDF2Mem(none));
            Assert.Equal(2, xml.get_AttachmentCount(encrypted, "Chef-2025"));
            Assert.Equal("first.txt", xml.get_AttachmentName(0));
            Assert.Equal(0, xml.get_AttachmentCount(missing));
            Assert.Contains("fehlt.pdf", xml.Last_Error);
        }

        [Fact]
        public void Licensed_XML_reads_the_attachments_and_unlicensed_says_Not_Licensed()
        {
            string path = MakePdf("xml.pdf");
            XML xml = Licence.Licensed(new XML());
            Assert.True(xml.LoadPDF2Mem(path));
            // Called with no arguments, the count uses the PDF loaded by LoadPDF2Mem.
            Assert.Equal(2, xml.get_AttachmentCount());
            Assert.Equal("second.bin", xml.get_AttachmentName(1));
            Assert.Equal(Second, xml.get_AttachmentBytes(1));
            XML unlicensed = new XML();
            Assert.Equal(0, unlicensed.get_AttachmentCount(path));
            Assert.Equal("Not Licensed", unlicensed.Last_Error);
        }

        [Fact]
        public void XML_item_wrappers_write_into_the_invoice_and_serialisation_keeps_it()
        {
            XML xml = new XML();
            // The invoice gets two empty item slots so that indexes 0 and 1 exist for the wrappers
            // below.
            xml.ZUGFeRDData.TradeItems = new iXML.TradeItem[2];
            xml.set_Document_ID("R-4711");
            XML.InvoiceTradeItems.InvoiceTradeItem item = xml.get_Invoice_TradeItem(1);
            item.PositionNumber_LineID = "2";
            xml.set_Invoice_TradeItem(1, item);
            // Index 1 keeps "2" after the same item is changed to "1" and written to index 0. So
            // set_Invoice_TradeItem stored the values the item had at that moment, not a live link
            // to it.
            item.PositionNumber_LineID = "1";
            xml.get_Invoice_TradeItems().set_Item(0, item);
            Assert.Equal(new[] { "1", "2" }, xml.ZUGFeRDData.TradeItems.Select(t => t.PositionNumber_LineID));

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            // A BinaryFormatter round trip must keep both the document ID and the item values
            // written through the wrappers.
            formatter.Serialize(ms, xml);
            ms.Position = 0;
            XML copy = (XML)formatter.Deserialize(ms);
            Assert.Equal("R-4711", copy.get_Document_ID());
            Assert.Equal(new[] { "1", "2" }, copy.ZUGFeRDData.TradeItems.Select(t => t.PositionNumber_LineID));
        }

        [Fact]
        public void XML_date_format_codes_and_VAT_category_letters()
        {
            XML xml = new XML();
            // Eight digits give "102" and six digits give "610". A dotted date matches neither, so
            // the default passed as the second argument ("999") comes back.
            Assert.Equal("102", xml.get_DateFormat("20261213"));
            Assert.Equal("610", xml.get_DateFormat("202612"));
            Assert.Equal("999", xml.get_DateFormat("13.12.2026", "999"));
            Assert.Equal("S", xml.get_VatCategoryCode(iXML.VAT_Category.StandardRate));
            Assert.Equal("AE", xml.get_VatCategoryCode(iXML.VAT_Category.VATReverseCharge));
        }
    }
}
