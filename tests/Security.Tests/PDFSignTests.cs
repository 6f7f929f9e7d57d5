/*
 * Drives the AlviNia PDF signers end to end. Each test writes a small PDF, signs it with a
 * certificate placed in the run's CurrentUser My store by TestCertificates.InMyStore, and then
 * checks the output at byte level and through PdfPig. Verified is the shared check: it finds the
 * last /ByteRange, rebuilds the signed bytes and verifies the embedded CMS against Cert, and each
 * successful signing test calls it on its output. The static fields are built once for the class:
 * the stored PFX and its certificate, a local time stamp server, and a "sign" folder under the
 * run's folder that the tests share by file name.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Security;
using Stubs;
using UglyToad.PdfPig;
using UglyToad.PdfPig.AcroForms;
using UglyToad.PdfPig.AcroForms.Fields;
using UglyToad.PdfPig.Annotations;
using Xunit;

namespace Security.Tests
{
    // Signing PDFs: AlviNia.PDF.SignPDF and folder signing, on the PDF engine stand-in, with a certificate of the run's store
    public class PDFSignTests
    {
        /// <summary>
        /// ISO-8859-1 maps each byte to one char, so offsets in the decoded text equal byte offsets
        /// in the file, which Verified relies on when it indexes text with ByteRange values.
        /// </summary>
        static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");
        /// <summary>
        /// Puts a signer with serial C3B2A1908F7E6D5C into the store; the tests find it by that
        /// serial, spelled exactly or in lower case with spaces, or by its thumbprint.
        /// </summary>
        static readonly string PfxPath = TestCertificates.InMyStore("pdfsigner.pfx", "C3B2A1908F7E6D5C");
        static readonly X509Certificate2 Cert = new X509Certificate2(PfxPath, TestCertificates.Password);
        /// <summary>
        /// One time stamp server for the class; its Url is passed to SignPDF in the visible signing
        /// test.
        /// </summary>
        static readonly TsaServer Server = new TsaServer(TestCertificates.TsaPfxPath, TestCertificates.Password);
        /// <summary>
        /// Each test uses its own file names in this shared folder.
        /// </summary>
        static readonly string Folder = Directory.CreateDirectory(Path.Combine(TestCertificates.Folder, "sign")).FullName;

        // a one-page PDF (300 x 300 points)
        internal static string Input(string name, string folder = null)
        {
            // folder defaults to the shared sign folder; the folder-signing test passes its
            // watched folder instead.
            string path = Path.Combine(folder ?? Folder, name);
            // The references fix the numbering: catalog 1, page tree 2, the page 3 whose content
            // is object 4, an empty stream.
            File.WriteAllBytes(path, JalroMexNewLibTests.Pdf("",
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                JalroMexNewLibTests.Page("", 4),
                JalroMexNewLibTests.Stream("", "")));
            return path;
        }

        // the file's last signature: its byte range covers the whole file but /Contents, and its CMS verifies over it
        internal static SignerInformation Verified(string path)
        {
            byte[] file = File.ReadAllBytes(path);
            string text = Latin1.GetString(file);
            // Takes the last match, so the newest signature dictionary is checked; the pattern
            // expects single spaces between the four numbers.
            Match range = Regex.Matches(text, @"/ByteRange\s*\[\s*(\d+) (\d+) (\d+) (\d+)\s*\]").Cast<Match>().Last();
            // r holds offset1, length1, offset2, length2 of the two signed byte spans.
            int[] r = Enumerable.Range(1, 4).Select(i => int.Parse(range.Groups[i].Value)).ToArray();
            // The spans must start at byte 0 and end at the file's end, leaving only the gap
            // between them unsigned; e.g. a 10000-byte file with ByteRange [0 840 9000 1000]
            // passes, as 9000 + 1000 = 10000.
            Assert.Equal(0, r[0]);
            Assert.Equal(file.Length, r[2] + r[3]);
            // The gap must start with '<' at r[1] and end with '>' at r[2] - 1, so it is exactly
            // the hex string of /Contents.
            Assert.Equal('<', text[r[1]]);
            Assert.Equal('>', text[r[2] - 1]);
            // Hex digits between the brackets: r[2] - r[1] - 2 of them; in the example 9000 - 840
            // - 2 = 8158 digits.
            string hex = text.Substring(r[1] + 1, r[2] - r[1] - 2);
            // Each pair of hex digits becomes one byte; an odd trailing digit would be dropped by
            // the integer division.
            byte[] cms = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
            // The signed content is the file without the gap: bytes [0, r[1]) followed by [r[2],
            // end).
            byte[] data = file.Take(r[1]).Concat(file.Skip(r[2])).ToArray();
            // Detached CMS, so the content is supplied separately; Single fails the test unless
            // there is exactly one signer.
            SignerInformation signer = new CmsSignedData(new CmsProcessableByteArray(data), cms).GetSignerInfos().GetSigners().Cast<SignerInformation>().Single();
            // Verifies against Cert's public key; the signer is returned so callers can check its
            // attributes.
            Assert.True(signer.Verify(DotNetUtilities.FromX509Certificate(Cert)));
            return signer;
        }

        [Fact]
        public void SignPDF_licensed_by_serial_as_typed_signs_invisibly_into_the_signed_name_and_the_signature_verifies_over_the_file()
        {
            string input = Input("invisible.pdf");
            // mail starts as "x" so the later check proves SignPDF overwrote it with the
            // certificate's e-mail name.
            string err = "", mail = "x";
            X509Certificate2 used = null;

            // The serial is given in lower case with spaces and must still find the stored
            // certificate; with no output path given, the result is expected next to the input as
            // invisible_signed.pdf.
            Assert.True(Licence.Licensed(new AlviNia.PDF()).SignPDF(input, "", "c3 b2 a1 90 8f 7e 6d 5c", LastErrorSTR: ref err, CertificateEmailAddress: ref mail, Usedx509: ref used), err);

            string output = Path.Combine(Folder, "invisible_signed.pdf");
            Verified(output);
            Assert.Equal(Cert.Thumbprint, used.Thumbprint);
            Assert.Equal(Cert.GetNameInfo(X509NameType.EmailName, false), mail);
            Assert.Equal("", err);
            // Invisible signing: no annotation on page 1 may have a positive width.
            using (PdfDocument pdf = PdfDocument.Open(output))
                Assert.Empty(pdf.GetPage(1).ExperimentalAccess.GetAnnotations().Where(a => a.Rectangle.Width > 0));
        }

        [Fact]
        public void SignPDF_licensed_visible_with_image_and_text_on_page_1_as_CAdES_with_a_time_stamp()
        {
            string input = Input("visible.pdf");
            // A 120 x 60 ellipse saved as PNG for the appearance; only an image object in the
            // output is checked.
            string image = Path.Combine(Folder, "seal.png");
            using (Bitmap bitmap = new Bitmap(120, 60))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.FillEllipse(Brushes.DarkRed, 0, 0, 120, 60);
                bitmap.Save(image, ImageFormat.Png);
            }
            string output = Path.Combine(Folder, "visible-out.pdf");
            string err = "", mail = "";
            X509Certificate2 used = null;

            // Positional arguments: 50, 250, 150, 60 and page 1 place the appearance; the widget
            // check below shows them read as left 50, top 250, width 150, height 60, giving [50
            // 190 200 250] since 250 - 60 = 190 and 50 + 150 = 200.
            Assert.True(Licence.Licensed(new AlviNia.PDF()).SignPDF(input, "", Cert.Thumbprint, 2, "Approved", "", "Bonn", output, image, 50, 250, 150, 60, 1, "", true, Server.Url, 30000, false, false, false, ref err, true, false, "", ref mail, "Signed by Test", false, true, ref used), err);

            SignerInformation signer = Verified(output);
            // The unsigned attribute under this OID must be present in the signer's CMS; the
            // test's name ties it to the time stamp from Server.Url.
            Assert.NotNull(signer.UnsignedAttributes[new Org.BouncyCastle.Asn1.DerObjectIdentifier("1.2.840.113549.1.9.16.2.14")]);
            string text = Latin1.GetString(File.ReadAllBytes(output));
            // Raw text checks for the SubFilter name and an image XObject, searched as written
            // without spaces.
            Assert.Contains("/ETSI.CAdES.detached", text);
            Assert.Contains("/Subtype/Image", text);
            using (PdfDocument pdf = PdfDocument.Open(output))
            {
                // Single: the visible signature must be the only widget on the page.
                Annotation widget = pdf.GetPage(1).ExperimentalAccess.GetAnnotations().Single(a => a.Type == AnnotationType.Widget);
                Assert.Equal(new[] { 50.0, 190, 200, 250 }, new[] { widget.Rectangle.Left, widget.Rectangle.Bottom, widget.Rectangle.Right, widget.Rectangle.Top });
            }
        }

        [Fact]
        public void SignPDF_licensed_stops_at_an_unknown_serial_and_an_existing_output_and_without_licence_says_Not_Licensed()
        {
            string input = Input("refused.pdf");
            string output = Path.Combine(Folder, "refused_signed.pdf");
            string err = "", mail = "";
            X509Certificate2 used = null;
            // One licensed instance serves both refusal checks; the unlicensed check uses a fresh
            // instance.
            AlviNia.PDF pdf = Licence.Licensed(new AlviNia.PDF());

            // With StopIfCertNotFound the call fails on a serial not in the store, and the error
            // text carries the serial as given.
            Assert.False(pdf.SignPDF(input, "", "0BADBADBAD", StopIfCertNotFound: true, LastErrorSTR: ref err, CertificateEmailAddress: ref mail, Usedx509: ref used));
            Assert.Equal("certificate not found: 0BADBADBAD", err);
            // A file already at the default output path; with DoOverWrite false the call must
            // refuse and leave its content untouched.
            File.WriteAllText(output, "kept");
            Assert.False(pdf.SignPDF(input, "", "C3B2A1908F7E6D5C", DoOverWrite: false, LastErrorSTR: ref err, CertificateEmailAddress: ref mail, Usedx509: ref used));
            Assert.Equal("file exists: " + output, err);
            Assert.Equal("kept", File.ReadAllText(output));
            // Without a licence the call refuses; none of the three refusals sets used.
            Assert.False(new AlviNia.PDF().SignPDF(input, "NO-KEY", "C3B2A1908F7E6D5C", LastErrorSTR: ref err, CertificateEmailAddress: ref mail, Usedx509: ref used));
            Assert.Equal("Not Licensed", err);
            Assert.Null(used);
        }

        [Fact]
        public void Sign_And_Save_licensed_saves_the_filled_form_and_signs_it_into_its_empty_signature_field_with_the_certificate_given()
        {
            string input = Path.Combine(Folder, "form.pdf");
            // A form: text field name (object 5) and empty signature field sig (object 6), both
            // widgets in the page's /Annots, with a Helvetica font (object 7) in the AcroForm
            // resources.
            File.WriteAllBytes(input, JalroMexNewLibTests.Pdf("",
                "<< /Type /Catalog /Pages 2 0 R /AcroForm << /Fields [5 0 R 6 0 R] /DA (/Helv 0 Tf 0 g) /DR << /Font << /Helv 7 0 R >> >> >> >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                JalroMexNewLibTests.Page("", 4, "/Annots [5 0 R 6 0 R]"),
                JalroMexNewLibTests.Stream("", ""),
                "<< /Type /Annot /Subtype /Widget /FT /Tx /T (name) /Rect [20 200 220 230] /P 3 0 R /F 4 /DA (/Helv 12 Tf 0 g) >>",
                "<< /Type /Annot /Subtype /Widget /FT /Sig /T (sig) /Rect [20 100 220 140] /P 3 0 R /F 4 >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"));
            string output = Path.Combine(Folder, "form-signed.pdf");
            AlviNia.PDFForms form = Licence.Licensed(new AlviNia.PDFForms());
            // The form is loaded into memory and filled there; Sign_And_Save then saves and signs
            // that state.
            form.LoadPDF2Mem(input);
            double size = -1;
            bool fonts = true;
            // Non-ASCII text checks that the value survives saving and signing; size and fonts are
            // passed by ref.
            form.WriteData2FormField("name", "Jürgen Müller", false, ref size, ref fonts);
            // A separate instance from Cert is passed as object by ref, so the result is compared
            // by thumbprint.
            object given = new X509Certificate2(PfxPath, TestCertificates.Password), used = null;
            string err = "", mail = "";

            // UseExistingSignatureField "sig" names the prepared field to sign into.
            Assert.True(form.Sign_And_Save("", output, Sign_x509: ref given, LastSignError: ref err, CertficateEMailAddress: ref mail, Usedx509: ref used, UseExistingSignatureField: "sig"), err);

            Verified(output);
            Assert.Equal(Cert.Thumbprint, ((X509Certificate2)used).Thumbprint);
            using (PdfDocument pdf = PdfDocument.Open(output))
            {
                Assert.True(pdf.TryGetForm(out AcroForm acro));
                Assert.Equal("Jürgen Müller", acro.Fields.OfType<AcroTextField>().Single().Value);
                // Widgets below y 150 are only the signature field, as the text field lies at
                // 200-230; its rectangle must remain [20 100 220 140].
                Assert.Equal(new[] { 20.0, 100, 220, 140 }, pdf.GetPage(1).ExperimentalAccess.GetAnnotations().Where(a => a.Type == AnnotationType.Widget).Select(a => a.Rectangle).Where(r => r.Bottom < 150).SelectMany(r => new[] { r.Left, r.Bottom, r.Right, r.Top }));
            }
        }

        [Fact]
        public void Folder_signing_licensed_asks_for_the_folder_keeps_a_failed_PDF_in_TempSignFolder_with_its_error_logged_and_stops()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Folder, "watched")).FullName;
            string temp = Path.Combine(Folder, "temp");
            // a.pdf is to be picked up; b_signed.pdf must stay in the watched folder.
            Input("a.pdf", folder);
            Input("b_signed.pdf", folder);
            AlviNia.PDF pdf = Licence.Licensed(new AlviNia.PDF());
            pdf.TempSignFolder = temp;
            int raised = 0, stopped = 0;
            // The handler answers each folder request by writing the watched folder into the ref
            // parameter; raised counts the requests.
            pdf.SignFolderEvent += (ref string f) => { f = folder; Interlocked.Increment(ref raised); };
            pdf.SigningStopped += () => stopped++;
            string err = "";
            // Concatenates whichever of the two log files in the temp path exist, so polling works
            // whichever one the signer writes.
            Func<string> log = () => string.Concat(new[] { "Selravio.log", "SelravioDotNetCrypto.log" }.Select(n => Path.Combine(Path.GetTempPath(), n)).Where(File.Exists).Select(File.ReadAllText));

            pdf.StartSigning(ref err);
            // The worker threads are read by reflection before stopping, so the test can later
            // check that each has ended.
            Thread[] threads = (Thread[])typeof(AlviNia.PDF).GetField("SignThreads", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(pdf);
            // Polls up to 300 times 100 ms, about 30 s, until the log names a.pdf under
            // TempSignFolder.
            for (int i = 0; i < 300 && !log().Contains(Path.Combine(temp, "a.pdf")); i++)
                Thread.Sleep(100);
            // StopSigning must end every worker and raise SigningStopped exactly once.
            pdf.StopSigning();

            Assert.True(raised > 0);
            Assert.Equal(1, stopped);
            Assert.All(threads, t => Assert.False(t.IsAlive));
            // no card under Mono and no certificate picker: the file is not signed
            Assert.Contains(Path.Combine(temp, "a.pdf") + ": certificate selection", log());
            Assert.True(File.Exists(Path.Combine(temp, "a.pdf")));
            // a.pdf has left the watched folder; only b_signed.pdf remains.
            Assert.Equal(new[] { "b_signed.pdf" }, Directory.GetFiles(folder).Select(Path.GetFileName));
        }
    }
}
