/*
 * Signs fixed invoice text with CadesSignature under both signature standards, checks the result
 * with CadesVerify, and reads raw CMS structures with BouncyCastle. Time stamps come from a local
 * TSA PFX through TimeStampExistingPKCS7_CMS and CreateTimestamp.CreateTimeStamp, with no server.
 * Errors come back through the ref err string and an empty result. One test inspects the
 * AppDomain's UnhandledException handlers to see that CadesVerify adds no handler per instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using SHA256 = System.Security.Cryptography.SHA256;
using EldeRia.QuavaVan;
using EldeRia.QuavaVan.CAdES;
using EldeRia.QuavaVan.Timestamping;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;
using Xunit;

namespace Security.Tests
{
    public class CadesTests
    {
        /// <summary>
        /// Tampered searches the signatures for these exact bytes, so every signature made here
        /// must embed the data.
        /// </summary>
        static readonly byte[] Data = System.Text.Encoding.ASCII.GetBytes("Invoice 4711 over 1234.56 EUR, signed for the CAdES tests");

        // the signature with one byte of its encapsulated data changed
        static byte[] Tampered(byte[] signature)
        {
            byte[] copy = (byte[])signature.Clone();
            // Finds the first offset where Data appears inside the CMS bytes. First throws if the
            // signature does not embed the data.
            int at = Enumerable.Range(0, copy.Length - Data.Length).First(i => copy.Skip(i).Take(Data.Length).SequenceEqual(Data));
            // Flips the low bit of Data's fourth byte, which is 'o' in "Invoice". The embedded
            // text becomes "Invnice", while the signed digest still matches the original.
            copy[at + 3] ^= 1;
            return copy;
        }

        /// <summary>
        /// Single throws unless the CMS has exactly one signer, so the helper also checks that
        /// stamping added no signer.
        /// </summary>
        static SignerInformation OnlySigner(byte[] signature) => new CmsSignedData(signature).GetSignerInfos().GetSigners().Cast<SignerInformation>().Single();

        static CadesSignature Signer()
        {
            CadesSignature cs = new CadesSignature();
            cs.DigitalSignatureCertificate = TestCertificates.Signer();
            return cs;
        }

        [Theory]
        [InlineData("BasicSignature")]
        [InlineData("AdvancedSignature")]
        public void Signs_a_file_and_bytes_and_CadesVerify_rejects_one_changed_byte(string standard)
        {
            CadesSignature cs = Signer();
            // Turns the theory's text into the enum member, so each signature standard runs the
            // same checks.
            cs.SignatureStandard = (SignatureStandard)Enum.Parse(typeof(SignatureStandard), standard);
            string file = Path.Combine(TestCertificates.Folder, standard + ".txt");
            File.WriteAllBytes(file, Data);
            string err = "";
            // The file overload and the byte overload are both signed. The file's signature is
            // written as .p7m so CadesVerify can also be tested with a path.
            byte[] fileSignature = cs.ApplyDigitalSignature(file, "", "", ref err);
            Assert.Equal("", err);
            byte[] bytesSignature = cs.ApplyDigitalSignature(Data, "", "", ref err);
            Assert.Equal("", err);
            // Both signatures must verify the same way, whether read from a file or from bytes.
            File.WriteAllBytes(file + ".p7m", fileSignature);

            foreach (CadesVerify verified in new[] { new CadesVerify(file + ".p7m"), new CadesVerify(bytesSignature) })
            {
                CadesSignatureInfo info = verified.Signatures.Single();
                Assert.True(info.SignatureIsValid);
                Assert.False(info.SignatureIsTimestamped);
                Assert.Equal(cs.DigitalSignatureCertificate.Thumbprint, info.SignatureCertificate.Thumbprint);
                // The OID of SHA-256: the signer hashes with SHA-256 under both standards.
                Assert.Equal("2.16.840.1.101.3.4.2.1", info.HashAlgorithm.Value);
                // The verifier returns the embedded content, which must equal the signed bytes
                // exactly.
                Assert.Equal(Data, verified.UnsignedDocument);
            }
            Assert.False(new CadesVerify(Tampered(fileSignature)).Signatures.Single().SignatureIsValid);
            Assert.False(new CadesVerify(Tampered(bytesSignature)).Signatures.Single().SignatureIsValid);
        }

        [Fact]
        public void TimeStampExistingPKCS7_CMS_with_a_local_TSA_pfx_stamps_the_signature_value()
        {
            CadesSignature cs = Signer();
            string err = "";
            byte[] signature = cs.ApplyDigitalSignature(Data, "", "", ref err);

            // The empty policy argument stamps under the TSA's own policy. The later policy test
            // passes one explicitly.
            byte[] stamped = cs.TimeStampExistingPKCS7_CMS(signature, TestCertificates.TsaPfxPath, HashAlgorithm.SHA256, "", TestCertificates.Password, ref err);

            Assert.Equal("", err);
            CadesSignatureInfo info = new CadesVerify(stamped).Signatures.Single();
            Assert.True(info.SignatureIsValid);
            Assert.True(info.SignatureIsTimestamped);
            byte[] signatureValue = new Org.BouncyCastle.Cms.CmsSignedData(signature).GetSignerInfos().GetSigners().Cast<Org.BouncyCastle.Cms.SignerInformation>().Single().GetSignature();
            // The token's message imprint is the SHA-256 hash of the signer's signature value, not
            // of Data. So the stamp covers that signature.
            Assert.Equal(SHA256.Create().ComputeHash(signatureValue), info.TimestampInfo.HashedMessage);
            // The stamp time must be within five minutes of the test's clock, in UTC.
            Assert.True(Math.Abs((info.TimestampInfo.Time - DateTime.UtcNow).TotalMinutes) < 5);
        }

        [Fact]
        public void TimeStampExistingPKCS7_CMS_stamps_under_the_policy_asked_for()
        {
            CadesSignature cs = Signer();
            string err = "";
            byte[] stamped = cs.TimeStampExistingPKCS7_CMS(cs.ApplyDigitalSignature(Data, "", "", ref err), TestCertificates.TsaPfxPath, HashAlgorithm.SHA256, "1.2.3.4.5", TestCertificates.Password, ref err);

            Assert.Equal("", err);
            // Reads the signer's unsigned time-stamp-token attribute (the OID
            // 1.2.840.113549.1.9.16.2.14) and decodes its first value as a CMS time-stamp token.
            byte[] token = OnlySigner(stamped).UnsignedAttributes[new DerObjectIdentifier("1.2.840.113549.1.9.16.2.14")].AttrValues[0].GetEncoded();
            Assert.Equal("1.2.3.4.5", new TimeStampToken(new CmsSignedData(token)).TimeStampInfo.Policy);
        }

        [Fact]
        public void Signing_without_certificate_or_data_gives_an_empty_result_and_LastError()
        {
            CadesSignature cs = new CadesSignature();
            string err = "";
            // With no certificate set, signing returns an empty array and sets the error text
            // instead of throwing.
            Assert.Empty(cs.ApplyDigitalSignature(Data, "", "", ref err));
            Assert.Equal("Certificate not defined", err);

            cs.DigitalSignatureCertificate = TestCertificates.Signer();
            err = "";
            // With a certificate but a missing file, the error names the path.
            Assert.Empty(cs.ApplyDigitalSignature(Path.Combine(TestCertificates.Folder, "missing.txt"), "", "", ref err));
            Assert.Contains("missing.txt", err);

            // a certificate without its key: SignedCms and BouncyCastle fail
            cs.DigitalSignatureCertificate = new X509Certificate2(TestCertificates.Signer().RawData);
            foreach (SignatureStandard standard in new[] { SignatureStandard.BasicSignature, SignatureStandard.AdvancedSignature })
            {
                cs.SignatureStandard = standard;
                err = "";
                Assert.Empty(cs.ApplyDigitalSignature(Data, "", "", ref err));
                Assert.NotEqual("", err);
            }
        }

        [Fact]
        public void BasicSignature_falls_back_to_BouncyCastle_where_SignedCms_fails()
        {
            CadesSignature cs = Signer();
            cs.SignatureStandard = SignatureStandard.BasicSignature;
            string err = "";
            // SignedCms refuses empty content
            byte[] signature = cs.ApplyDigitalSignature(new byte[0], "", "", ref err);
            Assert.Equal("", err);
            Assert.True(new CadesVerify(signature).Signatures.Single().SignatureIsValid);
        }

        [Fact]
        public void CadesVerify_of_bytes_or_a_file_that_are_no_CMS_gives_no_signatures_and_no_handler_keeps_an_instance()
        {
            string file = Path.Combine(TestCertificates.Folder, "plain.txt");
            File.WriteAllBytes(file, Data);
            // Plain text, given as bytes or as a file path, must give an empty signature list, not
            // an exception.
            Assert.Empty(new CadesVerify(Data).Signatures);
            Assert.Empty(new CadesVerify(file).Signatures);

            string err = "";
            byte[] signature = Signer().ApplyDigitalSignature(Data, "", "", ref err);
            // Three verifier instances are created so that any per-instance handler registration
            // would show up below.
            for (int i = 0; i < 3; i++)
                Assert.True(new CadesVerify(signature).Signatures.Single().SignatureIsValid);
            // Reads the runtime's private UnhandledException delegate by reflection, then keeps
            // only handlers declared in EldeRia.QuavaVan types.
            Delegate handlers = (Delegate)typeof(AppDomain).GetField("UnhandledException", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            Delegate[] ours = handlers.GetInvocationList().Where(d => d.Method.DeclaringType.Namespace.StartsWith("EldeRia.QuavaVan")).ToArray();
            // Every handler kept must be static (null Target), so no CadesVerify instance stays
            // reachable through the AppDomain. No method may appear twice, so repeated
            // construction did not register it again.
            Assert.All(ours, d => Assert.Null(d.Target));
            Assert.Equal(ours.Length, ours.Select(d => d.Method).Distinct().Count());
        }

        [Fact]
        public void CreateTimeStamp_answers_a_request_without_certReq()
        {
            byte[] hash = SHA256.Create().ComputeHash(Data);
            // The generated request leaves certReq unset, so the TSA is not asked to include its
            // certificate.
            byte[] request = new TimeStampRequestGenerator().Generate(TspAlgorithms.Sha256, hash).GetEncoded();
            string err = "";

            byte[] token = CreateTimestamp.CreateTimeStamp(request, TestCertificates.TsaPfxPath, "", TestCertificates.Password, ref err, true);

            // The token must carry the same SHA-256 hash the request asked to be stamped.
            Assert.Equal(hash, new TimeStampToken(new CmsSignedData(token)).TimeStampInfo.GetMessageImprintDigest());
        }

        [Fact]
        public void Stamping_a_stamped_CMS_again_keeps_the_first_time_stamp()
        {
            CadesSignature cs = Signer();
            string err = "";
            byte[] once = cs.TimeStampExistingPKCS7_CMS(cs.ApplyDigitalSignature(Data, "", "", ref err), TestCertificates.TsaPfxPath, HashAlgorithm.SHA256, "", TestCertificates.Password, ref err);

            byte[] twice = cs.TimeStampExistingPKCS7_CMS(once, TestCertificates.TsaPfxPath, HashAlgorithm.SHA256, "", TestCertificates.Password, ref err);

            Assert.Equal("", err);
            var attributes = OnlySigner(twice).UnsignedAttributes;
            // Stamping an already stamped CMS adds a second time-stamp attribute and keeps the
            // first, giving two in all.
            Assert.Equal(2, attributes.GetAll(new DerObjectIdentifier("1.2.840.113549.1.9.16.2.14")).Count);
        }

        [Fact]
        public void A_TSA_pfx_that_cannot_stamp_gives_an_empty_result_and_LastError()
        {
            CadesSignature cs = Signer();
            string err = "";
            byte[] signature = cs.ApplyDigitalSignature(Data, "", "", ref err);

            // A wrong PFX password must not throw: the result is empty and err is set.
            Assert.Empty(cs.TimeStampExistingPKCS7_CMS(signature, TestCertificates.TsaPfxPath, HashAlgorithm.SHA256, "", "wrong password", ref err));
            Assert.NotEqual("", err);
            err = "";
            // a certificate without the critical timeStamping key usage
            Assert.Empty(cs.TimeStampExistingPKCS7_CMS(signature, TestCertificates.SignerPfxPath, HashAlgorithm.SHA256, "", TestCertificates.Password, ref err));
            Assert.Contains("ExtendedKeyUsage", err);
        }
    }
}
