/*
 * Signs a fixed ASCII payload as CAdES through CadesSignature and reads the result back with
 * CadesVerify and BouncyCastle's CmsSignedData. The one static TsaServer on loopback is shared by
 * every test in the class. Its Url serves both as the time-stamp address and as the prefix of the
 * certificate's CRL distribution point. The last test instead points at a port that was free a
 * moment earlier, so nothing answers there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using SHA256 = System.Security.Cryptography.SHA256;
using EldeRia.QuavaVan;
using EldeRia.QuavaVan.CAdES;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.X509;
using Stubs;
using Xunit;

namespace Security.Tests
{
    // CAdES signatures that reach a time-stamp authority and a CRL distribution point over HTTP (the stand-in)
    public class TsaServerTests
    {
        static readonly byte[] Data = System.Text.Encoding.ASCII.GetBytes("Invoice 4712, time-stamped by the loopback TSA");
        static readonly string CrlPath = Path.Combine(TestCertificates.Folder, "crl-signer.crl");
        static readonly TsaServer Server = new TsaServer(TestCertificates.TsaPfxPath, TestCertificates.Password, new Dictionary<string, string> { { "/crl-signer.crl", CrlPath } });

        static CadesSignature Signer(string standard)
        {
            CadesSignature cs = new CadesSignature();
            cs.DigitalSignatureCertificate = TestCertificates.Signer();
            // Enum.Parse throws ArgumentException for a name that is not a SignatureStandard
            // member, so each InlineData value must be an exact member name.
            cs.SignatureStandard = (SignatureStandard)Enum.Parse(typeof(SignatureStandard), standard);
            return cs;
        }

        /// <summary>
        /// Single throws unless the CMS holds exactly one signer, so this helper also checks the
        /// signer count.
        /// </summary>
        static SignerInformation OnlySigner(byte[] signature) => new CmsSignedData(signature).GetSignerInfos().GetSigners().Cast<SignerInformation>().Single();

        [Theory]
        [InlineData("BasicSignature")]
        [InlineData("AdvancedSignature")]
        public void A_signature_made_with_ServerUrl_carries_a_time_stamp_of_its_signature_value(string standard)
        {
            CadesSignature cs = Signer(standard);
            cs.TimeStamping.ServerUrl = Server.Url;
            string err = "";

            byte[] signature = cs.ApplyDigitalSignature(Data, "", "", ref err);

            // err is passed by ref and must still be empty after a successful signing.
            Assert.Equal("", err);
            CadesSignatureInfo info = new CadesVerify(signature).Signatures.Single();
            Assert.True(info.SignatureIsValid);
            Assert.True(info.SignatureIsTimestamped);
            // The token's hashed message must equal SHA-256 of the signer's signature value. This
            // proves the time stamp covers the signature itself and not Data.
            Assert.Equal(SHA256.Create().ComputeHash(OnlySigner(signature).GetSignature()), info.TimestampInfo.HashedMessage);
            // Time is compared with UtcNow, so it must be UTC. The five-minute window in either
            // direction allows for a slow run but still catches a fixed or shifted time.
            Assert.True(Math.Abs((info.TimestampInfo.Time - DateTime.UtcNow).TotalMinutes) < 5);
        }

        [Fact]
        public void IncludeCRL_embeds_the_CRL_of_the_certificates_distribution_point()
        {
            CadesSignature cs = Signer("AdvancedSignature");
            // Replaces the certificate set by Signer with one whose CRL distribution point is the
            // loopback server's CRL path.
            cs.DigitalSignatureCertificate = TestCertificates.SignerWithCrl(Server.Url + "crl-signer.crl", CrlPath);
            string err = "";

            // With the extra true argument, the signature is expected to carry the CRL fetched
            // from that distribution point.
            byte[] signature = cs.ApplyDigitalSignature(Data, "", "", ref err, true);

            Assert.Equal("", err);
            X509Crl crl = new CmsSignedData(signature).GetCrls("Collection").GetMatches(null).Cast<X509Crl>().Single();
            Assert.Equal(File.ReadAllBytes(CrlPath), crl.GetEncoded());
            Assert.True(new CadesVerify(signature).Signatures.Single().SignatureIsValid);
        }

        [Fact]
        public void No_answer_at_the_time_stamp_URL_fails_the_signature_and_no_distribution_point_signs_without_CRL()
        {
            // Binding to port 0 lets the system pick a free port. Stopping the listener right away
            // leaves that port closed, so the connection is refused.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int closedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            CadesSignature cs = Signer("AdvancedSignature");
            cs.TimeStamping.ServerUrl = "http://127.0.0.1:" + closedPort + "/";
            string err = "";
            // no token: SignMsgTSA fails on the empty answer and reports it
            Assert.Empty(cs.ApplyDigitalSignature(Data, "", "", ref err));
            Assert.NotEqual("", err);

            // With ServerUrl cleared and the certificate from Signer, asking for CRLs must still
            // sign without error and embed no CRL at all.
            cs.TimeStamping.ServerUrl = null;
            err = "";
            byte[] signature = cs.ApplyDigitalSignature(Data, "", "", ref err, true);
            Assert.Equal("", err);
            Assert.Empty(new CmsSignedData(signature).GetCrls("Collection").GetMatches(null));
        }
    }
}
