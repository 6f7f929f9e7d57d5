using System;
using System.IO;
using System.Linq;
using SHA256 = System.Security.Cryptography.SHA256;
using EldeRia.QuavaVan;
using EldeRia.QuavaVan.CAdES;
using Xunit;

namespace Security.Tests
{
    public class CadesTests
    {
        static readonly byte[] Data = System.Text.Encoding.ASCII.GetBytes("Invoice 4711 over 1234.56 EUR, signed for the CAdES tests");

        // the signature with one byte of its encapsulated data changed
        static byte[] Tampered(byte[] signature)
        {
            byte[] copy = (byte[])signature.Clone();
            int at = Enumerable.Range(0, copy.Length - Data.Length).First(i => copy.Skip(i).Take(Data.Length).SequenceEqual(Data));
            copy[at + 3] ^= 1;
            return copy;
        }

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
            cs.SignatureStandard = (SignatureStandard)Enum.Parse(typeof(SignatureStandard), standard);
            string file = Path.Combine(TestCertificates.Folder, standard + ".txt");
            File.WriteAllBytes(file, Data);
            string err = "";
            byte[] fileSignature = cs.ApplyDigitalSignature(file, "", "", ref err);
            Assert.Equal("", err);
            byte[] bytesSignature = cs.ApplyDigitalSignature(Data, "", "", ref err);
            Assert.Equal("", err);
            File.WriteAllBytes(file + ".p7m", fileSignature);

            foreach (CadesVerify verified in new[] { new CadesVerify(file + ".p7m"), new CadesVerify(bytesSignature) })
            {
                CadesSignatureInfo info = verified.Signatures.Single();
                Assert.True(info.SignatureIsValid);
                Assert.False(info.SignatureIsTimestamped);
                Assert.Equal(cs.DigitalSignatureCertificate.Thumbprint, info.SignatureCertificate.Thumbprint);
                Assert.Equal("2.16.840.1.101.3.4.2.1", info.HashAlgorithm.Value);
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

            byte[] stamped = cs.TimeStampExistingPKCS7_CMS(signature, TestCertificates.TsaPfxPath, HashAlgorithm.SHA256, "", TestCertificates.Password, ref err);

            Assert.Equal("", err);
            CadesSignatureInfo info = new CadesVerify(stamped).Signatures.Single();
            Assert.True(info.SignatureIsValid);
            Assert.True(info.SignatureIsTimestamped);
            byte[] signatureValue = new Org.BouncyCastle.Cms.CmsSignedData(signature).GetSignerInfos().GetSigners().Cast<Org.BouncyCastle.Cms.SignerInformation>().Single().GetSignature();
            Assert.Equal(SHA256.Create().ComputeHash(signatureValue), info.TimestampInfo.HashedMessage);
            Assert.True(Math.Abs((info.TimestampInfo.Time - DateTime.UtcNow).TotalMinutes) < 5);
        }

        [Fact]
        public void Signing_without_certificate_or_data_gives_an_empty_result_and_LastError()
        {
            CadesSignature cs = new CadesSignature();
            string err = "";
            Assert.Empty(cs.ApplyDigitalSignature(Data, "", "", ref err));
            Assert.Equal("Certificate not defined", err);

            cs.DigitalSignatureCertificate = TestCertificates.Signer();
            err = "";
            Assert.Empty(cs.ApplyDigitalSignature(Path.Combine(TestCertificates.Folder, "missing.txt"), "", "", ref err));
            Assert.Contains("missing.txt", err);

            // SignedCms refuses empty content; BouncyCastle (AdvancedSignature) signs it
            cs.SignatureStandard = SignatureStandard.BasicSignature;
            err = "";
            Assert.Empty(cs.ApplyDigitalSignature(new byte[0], "", "", ref err));
            Assert.NotEqual("", err);
        }

        [Fact]
        public void A_TSA_pfx_that_cannot_stamp_gives_an_empty_result_and_LastError()
        {
            CadesSignature cs = Signer();
            string err = "";
            byte[] signature = cs.ApplyDigitalSignature(Data, "", "", ref err);

            Assert.Empty(cs.TimeStampExistingPKCS7_CMS(signature, TestCertificates.TsaPfxPath, HashAlgorithm.SHA256, "", "wrong password", ref err));
            Assert.NotEqual("", err);
            err = "";
            // a certificate without the critical timeStamping key usage
            Assert.Empty(cs.TimeStampExistingPKCS7_CMS(signature, TestCertificates.SignerPfxPath, HashAlgorithm.SHA256, "", TestCertificates.Password, ref err));
            Assert.NotEqual("", err);
        }
    }
}
