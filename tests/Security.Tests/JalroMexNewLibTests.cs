/*
 * Builds minimal PDFs as Latin-1 text with a hand-written cross-reference table and runs the
 * library on them: loading, image extraction, text-to-PDF, text-block height, form-field lookup
 * and writing a CMS into a prepared signature placeholder. PdfPig and BouncyCastle check the
 * output files. Pdf, Stream and Page compose the inputs, Write stores them in a shared test
 * folder, and Loaded hands a stored file to the engine and selects page 1. The signature tests
 * chain Prepared, Cms, Written and AssertWritten: placeholder PDF plus INI, an even-length CMS,
 * the decoded placeholder bytes, and the comparison.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using EldeRia.EldeRia;
using EldeRia.QuavaVan;
using EldeRia.QuavaVan.CAdES;
using Org.BouncyCastle.Cms;
using Stubs;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using Xunit;

namespace Security.Tests
{
    // JalroMexNewLib on the PDF engine stand-in (copied beside Security.dll) and its own signature placement
    public class JalroMexNewLibTests
    {
        /// <summary>
        /// Latin-1 maps every byte 0–255 to exactly one char, so StringBuilder lengths equal byte
        /// offsets in the file and JPEG bytes survive the trip through a string.
        /// </summary>
        static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");
        /// <summary>
        /// Created once for the class, so the time-stamp test can reach a running server through
        /// Server.Url.
        /// </summary>
        static readonly TsaServer Server = new TsaServer(TestCertificates.TsaPfxPath, TestCertificates.Password, new Dictionary<string, string>());

        // a PDF of the given objects (object i+1 = objects[i], 1 = catalog), written by hand
        internal static byte[] Pdf(string trailer, params string[] objects)
        {
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                // The offset is taken before the object header, because each xref entry must point
                // at the "n 0 obj" line itself.
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            // The subsection starts at object 0, which is the free-list head with generation
            // 65535. With three objects the header reads "0 4".
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            // /Root is fixed to 1 0 R, so objects[0] must always be the catalog. The trailer
            // argument adds entries such as "/Info 9 0 R", and startxref holds the offset taken
            // before "xref".
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R ").Append(trailer).Append(" >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Latin1.GetBytes(pdf.ToString());
        }

        /// <summary>
        /// /Length counts chars, which equal bytes under Latin-1. For example, "q 40 0 0 30 10 10
        /// cm /Im1 Do Q" gives /Length 30.
        /// </summary>
        internal static string Stream(string dictionary, string data) => "<< " + dictionary + " /Length " + data.Length + " >>\nstream\n" + data + "\nendstream";

        /// <summary>
        /// Every page names object 2 as parent and has a 300x300 media box. Contents is an object
        /// number, and extra appends entries such as /Annots.
        /// </summary>
        internal static string Page(string resources, int contents, string extra = "") => "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 300 300] /Resources << " + resources + " >> /Contents " + contents + " 0 R " + extra + " >>";

        static string Jpeg(int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            using (MemoryStream jpeg = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.FillRectangle(Brushes.SteelBlue, 0, 0, width / 2, height);
                bitmap.Save(jpeg, ImageFormat.Jpeg);
                // The JPEG bytes are returned as a Latin-1 string, so they can go straight into a
                // /DCTDecode stream.
                return Latin1.GetString(jpeg.ToArray());
            }
        }

        static string Write(string name, byte[] bytes)
        {
            // All written PDFs go into a "pdf" subfolder of the shared certificate folder, which
            // is created if missing.
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(TestCertificates.Folder, "pdf")).FullName, name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>
        /// Reads a non-public instance field by name. An unknown name makes GetField return null,
        /// so the call throws.
        /// </summary>
        internal static T Private<T>(object o, string field) => (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        // no method of the library loads a document for these members yet: the engine's LoadFromFile is called through its private wrapper
        static JalroMexNewLib Loaded(string path)
        {
            JalroMexNewLib lib = new JalroMexNewLib("", "", "", true, true);
            object pdf = Private<object>(lib, "pdf");
            // The engine's LoadFromFile must report 1 for a loaded file. The second argument is
            // passed as an empty string.
            Assert.Equal(1, pdf.GetType().GetMethod("LoadFromFile").Invoke(pdf, new object[] { path, "" }));
            int page = 1;
            // Page 1 is selected before any measuring or field lookup runs on the returned
            // instance.
            lib.SelectPage(ref page);
            return lib;
        }

        [Fact]
        public void The_loaders_create_the_engine_object_and_keep_it_unlicensed_when_the_unlock_is_refused()
        {
            JalroMexNewLib lib = new JalroMexNewLib("SOME-KEY", "", "", true, true);

            object pdf = Private<object>(lib, "pdf");
            // The engine object exists even though loading reported an error.
            Assert.NotNull(Private<object>(pdf, "comObject"));
            Assert.False(Private<bool>(lib, "licensed"));
            // LoadLib_old fails first (no ProgID lookup under Mono); LoadLib_newer's CreateObject keeps the object, the unlock leaves no error
            Assert.Equal("exception in Loadlib (please try debugging in 32 bit): Unmanaged activation is not supported", lib.Last_Error);
        }

        [Fact]
        public void ExtractImages2NewPDF_puts_each_image_on_a_page_of_its_size_with_the_document_information()
        {
            string folder = Directory.CreateDirectory(Path.Combine(TestCertificates.Folder, "images")).FullName;
            // Nine objects: pages 3 and 4 each hold one image (objects 5 and 7) drawn by contents
            // 6 and 8, and /Info points at object 9.
            File.WriteAllBytes(Path.Combine(folder, "in.pdf"), Pdf("/Info 9 0 R",
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R 4 0 R] /Count 2 >>",
                Page("/XObject << /Im1 5 0 R >>", 6),
                Page("/XObject << /Im1 7 0 R >>", 8),
                Stream("/Type /XObject /Subtype /Image /Width 40 /Height 30 /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode", Jpeg(40, 30)),
                Stream("", "q 40 0 0 30 10 10 cm /Im1 Do Q"),
                Stream("/Type /XObject /Subtype /Image /Width 64 /Height 20 /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode", Jpeg(64, 20)),
                Stream("", "q 64 0 0 20 10 10 cm /Im1 Do Q"),
                "<< /Title (Scans) /Author (Tester) /Producer (Hand) >>"));
            JalroMex.NET.PDF pdf = new JalroMex.NET.PDF();

            // a Windows path, as the method requires (MONO_IOMAP=all maps it)
            Assert.True(pdf.ExtractImages2NewPDF(folder + "\\in.pdf", "", folder + "\\out.pdf"));

            using (PdfDocument output = PdfDocument.Open(Path.Combine(folder, "out.pdf")))
            {
                // Each output page takes the pixel size of its image, 40x30 and 64x20, not the
                // 300x300 box of the source pages.
                Assert.Equal(new[] { "40x30", "64x20" }, output.GetPages().Select(p => p.Width + "x" + p.Height));
                Assert.All(output.GetPages(), p => Assert.Single(p.GetImages()));
                Assert.Equal("Scans", output.Information.Title);
                Assert.Equal("Tester", output.Information.Author);
                // Title and author are copied from the source information, but the producer is
                // replaced by the library's own value.
                Assert.Equal("Selravio PDF", output.Information.Producer);
            }
            // without a backslash nothing runs
            Assert.False(pdf.ExtractImages2NewPDF(Path.Combine(folder, "in.pdf"), "", Path.Combine(folder, "out2.pdf")));
            // Not even an empty output file is left behind.
            Assert.False(File.Exists(Path.Combine(folder, "out2.pdf")));
        }

        // the page's words line by line from the top, grouped by baseline
        static IEnumerable<IGrouping<double, Word>> Baselines(Page page) => page.GetWords().GroupBy(w => Math.Round(w.Letters[0].StartBaseLine.Y, 1)).OrderByDescending(g => g.Key);

        /// <summary>
        /// Rounding the baseline to 0.1 keeps letters of one printed line together; lines are
        /// listed from the top of the page down.
        /// </summary>
        static string[] Lines(Page page) => Baselines(page).Select(g => string.Join(" ", g.Select(w => w.Text))).ToArray();

        [Fact]
        public void Ascii2PDF_writes_the_text_in_the_font_size_and_line_distance_given()
        {
            string output = Path.Combine(TestCertificates.Folder, "ascii.pdf");

            // The three lines are separated by CRLF and requested in Courier at 12 points with a
            // line distance of 20.
            Assert.True(new JalroMex.NET.PDF().Ascii2PDF("Invoice 42\r\nTotal: 10 EUR\r\nThank you", output, "Courier", 12, 20));

            using (PdfDocument pdf = PdfDocument.Open(output))
            {
                Page page = pdf.GetPage(1);
                Assert.Equal(1, pdf.NumberOfPages);
                Assert.Equal(new[] { "Invoice 42", "Total: 10 EUR", "Thank you" }, Lines(page));
                Assert.All(page.Letters, l => Assert.Contains("Courier", l.FontName));
                Assert.All(page.Letters, l => Assert.Equal(12, l.PointSize, 1));
                double[] baselines = Baselines(page).Select(g => g.Key).ToArray();
                // Three lines give two gaps between consecutive baselines, and each gap must be
                // exactly the requested 20.
                Assert.Equal(new[] { 20.0, 20.0 }, baselines.Zip(baselines.Skip(1), (upper, lower) => upper - lower));
            }
        }

        [Fact]
        public void Ascii2PDF_lays_the_letterhead_under_the_first_page_only_and_ignores_a_missing_letterhead()
        {
            // A one-page letterhead with its text near the top edge at y = 280.
            string letterhead = Write("letterhead.pdf", Pdf("",
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                Page("/Font << /F1 << /Type /Font /Subtype /Type1 /BaseFont /Helvetica >> >>", 4),
                Stream("", "BT /F1 10 Tf 20 280 Td (LETTERHEAD) Tj ET")));
            // Courier at the default size cannot fit 100 lines on one page, and the test expects
            // exactly two pages.
            string text = string.Join("\r\n", Enumerable.Range(1, 100).Select(i => "Line " + i));
            string output = Path.Combine(TestCertificates.Folder, "letter.pdf");
            string plain = Path.Combine(TestCertificates.Folder, "plain.pdf");

            // The empty font and the zero size and distance leave those values to the converter's
            // defaults.
            Assert.True(new JalroMex.NET.PDF().Ascii2PDF(text, output, "", 0, 0, letterhead, true));

            using (PdfDocument pdf = PdfDocument.Open(output))
            {
                Assert.Equal(2, pdf.NumberOfPages);
                Assert.Contains("LETTERHEAD", pdf.GetPage(1).Text);
                Assert.DoesNotContain("LETTERHEAD", pdf.GetPage(2).Text);
                // With the letterhead line removed, the 100 lines appear in order across both
                // pages, so nothing is lost or repeated at the page break.
                Assert.Equal(text.Split(new[] { "\r\n" }, StringSplitOptions.None), pdf.GetPages().SelectMany(p => Lines(p)).Where(l => l != "LETTERHEAD"));
            }
            // a letterhead path that does not exist is passed on as none
            Assert.True(new JalroMex.NET.PDF().Ascii2PDF("Plain", plain, "", 0, 0, Path.Combine(TestCertificates.Folder, "none.pdf")));
            using (PdfDocument pdf = PdfDocument.Open(plain))
                Assert.Equal(new[] { "Plain" }, Lines(pdf.GetPage(1)));
        }

        static class NoConverter
        {
            /// <summary>
            /// The result is stored with SetData because DoCallBack runs a static void method and
            /// cannot return a value to the caller's domain.
            /// </summary>
            public static void Run() => AppDomain.CurrentDomain.SetData("made", new JalroMex.NET.PDF().Ascii2PDF("Plain", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plain.pdf")));
        }

        [Fact]
        public void Ascii2PDF_is_false_when_the_converter_cannot_be_created()
        {
            // a folder of the test's assemblies without the stand-ins of ComServers.dll
            string bin = AppDomain.CurrentDomain.BaseDirectory, dir = Directory.CreateDirectory(Path.Combine(TestCertificates.Folder, "noconverter")).FullName;
            // Every DLL and the test executable are copied, except ComServers.dll, so the
            // converter cannot be created in the new domain.
            foreach (string f in Directory.GetFiles(bin, "*.dll").Append(Path.Combine(bin, "Security.Tests.exe")).Where(f => !f.EndsWith("ComServers.dll")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)), true);
            // ApplicationBase points at the copy, so assemblies in the new domain resolve from
            // there and not from the test's bin folder.
            AppDomain domain = AppDomain.CreateDomain("noconverter", null, new AppDomainSetup { ApplicationBase = dir });
            try
            {
                domain.DoCallBack(NoConverter.Run);
                // GetData returns a boxed bool, which is why the assertion compares with the
                // object false.
                Assert.Equal(false, domain.GetData("made"));
            }
            finally
            {
                // Unloading in finally frees the domain even when the callback or the assertion
                // fails.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void GetTextBlockHeight_gives_the_height_of_the_block_with_that_text_and_0_for_other_text()
        {
            string path = Write("text.pdf", Pdf("",
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                Page("/Font << /F1 << /Type /Font /Subtype /Type1 /BaseFont /Helvetica >> >>", 4),
                Stream("", "BT /F1 10 Tf 20 250 Td (Small print) Tj ET BT /F1 30 Tf 20 150 Td (Large Heading) Tj ET")));
            JalroMexNewLib lib = Loaded(path);

            double small = lib.GetTextBlockHeight(0, "Small print");
            // The @vblf@ token sits between the words in place of the space, and the block is
            // still found.
            double large = lib.GetTextBlockHeight(0, "Large@vblf@Heading");

            Assert.InRange(small, 5, 15);
            // The font sizes are 30 and 10, so the height ratio should be close to 3, within
            // 2.7–3.3.
            Assert.InRange(large / small, 2.7, 3.3);
            // Text that is not on the page gives height 0, not an error.
            Assert.Equal(0, lib.GetTextBlockHeight(0, "Fine print"));
        }

        [Fact]
        public void Form_Field_ID_by_Title_is_the_fields_index_and_0_for_a_missing_title()
        {
            // /Fields lists Name first and City second.
            string path = Write("form.pdf", Pdf("",
                "<< /Type /Catalog /Pages 2 0 R /AcroForm << /Fields [5 0 R 6 0 R] >> >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                Page("", 4, "/Annots [5 0 R 6 0 R]"),
                Stream("", ""),
                "<< /Type /Annot /Subtype /Widget /FT /Tx /T (Name) /Rect [20 250 200 270] /P 3 0 R /V (Ann) >>",
                "<< /Type /Annot /Subtype /Widget /FT /Tx /T (City) /Rect [20 200 200 220] /P 3 0 R /V (Bonn) >>"));
            JalroMexNewLib lib = Loaded(path);

            // The ID is the 1-based position in /Fields (City second, Name first), and 0 means no
            // field has that title.
            Assert.Equal(2, lib.get_Form_Field_ID_by_Title("City"));
            Assert.Equal(1, lib.get_Form_Field_ID_by_Title("Name"));
            Assert.Equal(0, lib.get_Form_Field_ID_by_Title("Street"));
        }

        // a prepared PDF with a /Contents placeholder and its INI beside it; returns the placeholder's '<' offset
        static long Prepared(string name, out string path)
        {
            // The placeholder is 20000 hex digits, which leaves room for 10000 CMS bytes.
            string placeholder = new string('0', 20000);
            byte[] pdf = Pdf("",
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                Page("", 4),
                Stream("", ""),
                "<< /Type /Sig /Filter /Adobe.PPKLite /SubFilter /adbe.pkcs7.detached /ByteRange [0 0 0 0] /Contents <" + placeholder + "> >>");
            // Under Latin-1, the char index of '<' is also its byte offset in the file.
            long start = Latin1.GetString(pdf).IndexOf("<" + placeholder, StringComparison.Ordinal);
            path = Write(name + ".pdf", pdf);
            // With '<' at offset S, the zeros occupy S+1 to S+20000, so end = S+20001 is the
            // offset of the closing '>'.
            File.WriteAllText(Path.ChangeExtension(path, ".ini"), "[Sigobject]\r\nstart=" + start + "\r\nend=" + (start + placeholder.Length + 1) + "\r\n");
            return start;
        }

        // a detached CMS of even length (its hex could pass for Base64)
        static byte[] Cms()
        {
            CadesSignature cs = new CadesSignature();
            cs.DigitalSignatureCertificate = TestCertificates.Signer();
            cs.SignatureStandard = SignatureStandard.BasicSignature;
            string err = "";
            for (int n = 0; ; n++)
            {
                // Each n changes the signed bytes, so the DER length of the result can change. The
                // loop runs until the length is even.
                byte[] cms = cs.ApplyDigitalSignature(Encoding.ASCII.GetBytes("byte range " + n), "", "", ref err, false, false);
                if (cms.Length % 2 == 0)
                    return cms;
            }
        }

        // the placeholder of the output as bytes (the CMS, then the placeholder's zeros); every byte outside it as in the input
        static byte[] Written(string input, string output, long start)
        {
            byte[] before = File.ReadAllBytes(input), after = File.ReadAllBytes(output);
            // end is the first '>' after start, which is the closing bracket of the placeholder.
            int end = Array.IndexOf(before, (byte)'>', (int)start);
            // Equal lengths show the placeholder is overwritten in place and never grown or
            // shrunk.
            Assert.Equal(before.Length, after.Length);
            Assert.Equal(before.Take((int)start + 1), after.Take((int)start + 1));
            Assert.Equal(before.Skip(end), after.Skip(end));
            string written = Latin1.GetString(after, (int)start + 1, end - (int)start - 1);
            // Each pair of hex digits becomes one byte, so 20000 digits yield 10000 bytes.
            return Enumerable.Range(0, written.Length / 2).Select(i => Convert.ToByte(written.Substring(2 * i, 2), 16)).ToArray();
        }

        static void AssertWritten(byte[] cms, byte[] written)
        {
            Assert.Equal(cms, written.Take(cms.Length));
            // The rest of the placeholder must remain zero bytes after the CMS.
            Assert.All(written.Skip(cms.Length), b => Assert.Equal(0, b));
        }

        [Fact]
        public void ApplySignature2PreparedPDF_writes_a_Base64_or_hex_CMS_as_hex_into_the_placeholder()
        {
            string input;
            long start = Prepared("prepared", out input);
            byte[] cms = Cms();
            JalroMexNewLib lib = new JalroMexNewLib("", "", "", true, true);

            Assert.True(lib.ApplySignature2PreparedPDF(input, Convert.ToBase64String(cms), input + ".b64.pdf"));
            AssertWritten(cms, Written(input, input + ".b64.pdf", start));
            // Uppercase hex without dashes must land as the same bytes as the Base64 form.
            Assert.True(lib.ApplySignature2PreparedPDF(input, BitConverter.ToString(cms).Replace("-", ""), input + ".hex.pdf"));
            AssertWritten(cms, Written(input, input + ".hex.pdf", start));
            // an output file already there is replaced by the copy
            File.WriteAllText(input + ".old.pdf", "old");
            // The existing three-byte file must be fully replaced, since Written requires the same
            // length as the input.
            Assert.True(lib.ApplySignature2PreparedPDF(input, Convert.ToBase64String(cms), input + ".old.pdf"));
            AssertWritten(cms, Written(input, input + ".old.pdf", start));
        }

        [Fact]
        public void ApplySignature2PreparedPDF_time_stamps_the_CMS_from_a_TSA_PFX_or_a_TSA_URL_and_keeps_it_unstamped_without_answer()
        {
            string input;
            long start = Prepared("stamped", out input);
            byte[] cms = Cms();
            JalroMexNewLib lib = new JalroMexNewLib("", "", "", true, true);
            // Binding to port 0 obtains a free port. Stopping the listener at once leaves a URL
            // where nothing answers.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string closed = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            // The three sources are tried in order: the TSA PFX file, the running server, and the
            // closed port.
            string[] tsas = { TestCertificates.TsaPfxPath, Server.Url, closed };

            for (int i = 0; i < tsas.Length; i++)
            {
                Assert.True(lib.ApplySignature2PreparedPDF(input, Convert.ToBase64String(cms), input + i + ".pdf", "", tsas[i], TestCertificates.Password));
                byte[] written = Written(input, input + i + ".pdf", start);
                SignerInformation signer = new CmsSignedData(written).GetSignerInfos().GetSigners().Cast<SignerInformation>().Single();
                // The attribute under that identifier must be present for the PFX and the server
                // (i < 2) and absent for the closed port, while the call still succeeds.
                Assert.Equal(i < 2, signer.UnsignedAttributes != null && signer.UnsignedAttributes[new Org.BouncyCastle.Asn1.DerObjectIdentifier("1.2.840.113549.1.9.16.2.14")] != null);
                // Stamping may only add an unsigned attribute; the signature value must stay that
                // of the original CMS.
                Assert.Equal(new CmsSignedData(cms).GetSignerInfos().GetSigners().Cast<SignerInformation>().Single().GetSignature(), signer.GetSignature());
            }
        }

        [Fact]
        public void ApplySignature2PreparedPDF_without_the_INI_writes_nothing()
        {
            string input;
            Prepared("no-ini", out input);
            File.Delete(Path.ChangeExtension(input, ".ini"));

            Assert.False(new JalroMexNewLib("", "", "", true, true).ApplySignature2PreparedPDF(input, Convert.ToBase64String(Cms())));
            // With no output path given, no file named after the input plus "_signed.pdf" appears.
            Assert.False(File.Exists(Path.ChangeExtension(input, null) + "_signed.pdf"));
        }
    }
}
