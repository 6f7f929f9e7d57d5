/*
 * Exercises SelravioCrypto against a certificate stored in the run's CurrentUser My store with
 * serial 00F1E2D3C4B5A69788, found by serial or thumbprint in several spellings. Each result is
 * checked independently with the .NET Pkcs and BouncyCastle classes: hashes against the managed
 * hash classes, signatures and encryption against the certificate's RSA keys, CMS output by
 * decoding and CheckSignature, and time stamps by parsing the token. The last test checks that
 * unknown certificates and bad inputs give empty results, null or false instead of exceptions.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using EldeRia;
using Org.BouncyCastle.Asn1;
using CmsObjectIdentifiers = Org.BouncyCastle.Asn1.Cms.CmsObjectIdentifiers;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;
using Stubs;
using Xunit;

namespace Security.Tests
{
    // SelravioCrypto with certificates in the CurrentUser My store of the run (certmgr)
    public class SelravioCryptoTests
    {
        /// <summary>
        /// The leading 00 is part of the stored serial; the tests also find the certificate by the
        /// digits without it, with spaces, or in lower case.
        /// </summary>
        const string Serial = "00F1E2D3C4B5A69788";
        static readonly string PfxPath = TestCertificates.InMyStore("stored.pfx", Serial);
        static readonly X509Certificate2 Cert = new X509Certificate2(PfxPath, TestCertificates.Password);

        /// <summary>
        /// SHA-256 of the UTF-8 text, a 32-byte digest used as the input to sign.
        /// </summary>
        static byte[] Sha256(string text) => SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(text));

        [Fact]
        public void get_Hash_hashes_the_strings_UTF16_bytes_with_each_HashType_and_Registry_with_SHA256()
        {
            // get_Hash is expected to hash UTF-16LE bytes (Encoding.Unicode), so the expected
            // values hash these same bytes.
            byte[] bytes = Encoding.Unicode.GetBytes("Grüße, Selravio");
            var expected = new (SelravioCrypto.HashTypes, System.Security.Cryptography.HashAlgorithm)[]
            {
                (SelravioCrypto.HashTypes.SHA1, new SHA1Managed()), (SelravioCrypto.HashTypes.SHA256, new SHA256Managed()),
                (SelravioCrypto.HashTypes.SHA384, new SHA384Managed()), (SelravioCrypto.HashTypes.RIPEMD160, new RIPEMD160Managed()),
                (SelravioCrypto.HashTypes.SHA512, new SHA512Managed()), (SelravioCrypto.HashTypes.Registry, new SHA256Managed()),
            };
            // The table must cover every HashTypes value, so an enum member without an entry fails
            // this test.
            Assert.Equal(Enum.GetValues(typeof(SelravioCrypto.HashTypes)).Length, expected.Length);
            foreach (var (type, hasher) in expected)
                Assert.Equal(hasher.ComputeHash(bytes), new SelravioCrypto().get_Hash("Grüße, Selravio", (int)type));
        }

        [Fact]
        public void Signs_a_hash_by_serial_as_typed_verifies_it_by_thumbprint_and_encrypts_and_decrypts()
        {
            SelravioCrypto crypto = new SelravioCrypto();
            byte[] hash = Sha256("document");
            // Thumbprint as 20 lower-case hex pairs separated by spaces, from the 40-digit
            // thumbprint, to show such spellings are accepted.
            string thumbprint = string.Join(" ", Enumerable.Range(0, 20).Select(i => Cert.Thumbprint.Substring(2 * i, 2).ToLower()));

            // The serial without its leading 00 and with spaces.
            byte[] signature = crypto.get_SignHashBA("F1 E2 D3 C4 B5 A6 97 88", "", hash);

            // Independent check with the certificate's public key over the SHA-256 digest.
            Assert.True(((RSACryptoServiceProvider)Cert.PublicKey.Key).VerifyHash(hash, CryptoConfig.MapNameToOID("SHA256"), signature));
            Assert.True(crypto.get_SignedHashBA_Valid("", thumbprint, hash, signature));
            Assert.True(crypto.get_SignedHashBA_Valid("00 f1 e2 d3 c4 b5 a6 97 88", "", hash, signature));
            // Flipping one bit of the digest must make verification fail.
            hash[0] ^= 1;
            Assert.False(crypto.get_SignedHashBA_Valid(Serial, "", hash, signature));
            // no serial and no thumbprint: the first certificate with a key signs and verifies
            Assert.True(crypto.get_SignedHashBA_Valid("", "", hash, crypto.get_SignHashBA("", "", hash)));

            // Both values of the padding flag; the certificate is chosen by serial to encrypt and
            // by thumbprint to decrypt.
            foreach (bool oaep in new[] { false, true })
            {
                byte[] secret = Encoding.UTF8.GetBytes("session key " + oaep);
                byte[] encrypted = crypto.get_EncryptPublicKeyBA(Serial, "", secret, oaep);
                Assert.NotEqual(secret, encrypted);
                Assert.Equal(secret, crypto.get_DecryptPrivateKeyBA("", Cert.Thumbprint, encrypted, oaep));
            }
        }

        [Fact]
        public void Encrypts_to_a_stored_certificate_whose_private_key_is_elsewhere()
        {
            X509Certificate2 recipient = TestCertificates.Signer();
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                // RawData carries no private key, so the store holds only the recipient's public
                // certificate.
                store.Add(new X509Certificate2(recipient.RawData));
            }
            byte[] secret = Encoding.UTF8.GetBytes("for the recipient only");

            // Encryption needs only the public key from the store; the padding flag is omitted.
            byte[] encrypted = new SelravioCrypto().get_EncryptPublicKeyBA("", recipient.Thumbprint, secret);

            // Decryption uses the key from the PFX with the flag false and must give back the
            // secret.
            Assert.Equal(secret, ((RSACryptoServiceProvider)recipient.PrivateKey).Decrypt(encrypted, false));
        }

        [Fact]
        public void Exports_the_certificate_as_DER_and_object_and_reads_the_serial_of_a_PFX()
        {
            SelravioCrypto crypto = new SelravioCrypto();
            // Serial without the leading 00, thumbprint in lower case; both must give the stored
            // certificate's DER bytes.
            Assert.Equal(Cert.RawData, crypto.get_CertBA("F1E2D3C4B5A69788", ""));
            Assert.Equal(Cert.RawData, crypto.get_CertObj("", Cert.Thumbprint.ToLower()).RawData);
            Assert.Equal(Serial, crypto.get_PFXSerial(PfxPath, TestCertificates.Password));
            // A wrong PFX password yields an empty serial rather than an exception.
            Assert.Equal("", crypto.get_PFXSerial(PfxPath, "wrong"));
        }

        [Fact]
        public void CMS_signatures_over_string_plain_text_file_bytes_and_VB6_bytes_verify_detached_and_attached()
        {
            SelravioCrypto crypto = new SelravioCrypto();
            // The umlaut and euro sign make the UTF-16 and UTF-8 bytes differ, so each variant's
            // content encoding is checked.
            string text = "Rechnung 4711 über 99,50 €";
            string file = Path.Combine(TestCertificates.Folder, "cms.txt");
            File.WriteAllText(file, text);
            foreach (bool detached in new[] { true, false })
            {
                // Each entry pairs the bytes that must be the signed content with the CMS
                // produced: the string, byte and VB6 variants sign UTF-16LE bytes, Plain signs
                // UTF-8, the file variant the raw file bytes; with 2 as the hash argument the
                // digest must be SHA-256.
                var signed = new (byte[] content, byte[] cms)[]
                {
                    (Encoding.Unicode.GetBytes(text), crypto.get_CMS_Signature(Serial, text, 2, detached)),
                    (Encoding.UTF8.GetBytes(text), crypto.get_CMS_SignaturePlain(Serial, text, 2, detached)),
                    (File.ReadAllBytes(file), crypto.get_CMS_SignatureFile(Serial, file, 2, detached)),
                    (Encoding.Unicode.GetBytes(text), crypto.get_CMS_Signature(Serial, Encoding.Unicode.GetBytes(text), 2, detached)),
                    (Encoding.Unicode.GetBytes(text), crypto.get_VB6Signature(Serial, Encoding.Unicode.GetBytes(text), 2, detached)),
                };
                foreach (var (content, cms) in signed)
                {
                    // A detached CMS holds no content, so it is decoded against a ContentInfo of
                    // the expected bytes; an attached one carries its own.
                    SignedCms signedCms = detached ? new SignedCms(new System.Security.Cryptography.Pkcs.ContentInfo(content), true) : new SignedCms();
                    signedCms.Decode(cms);
                    // true checks the signature only, without building a chain for the self-signed
                    // certificate.
                    signedCms.CheckSignature(true);
                    Assert.Equal(content, signedCms.ContentInfo.Content);
                    Assert.Equal(Cert.Thumbprint, signedCms.SignerInfos[0].Certificate.Thumbprint);
                    Assert.Equal(CryptoConfig.MapNameToOID("SHA256"), signedCms.SignerInfos[0].DigestAlgorithm.Value);
                }
            }
        }

        [Fact]
        public void Countersigns_the_first_signer_of_a_CMS_signature()
        {
            SelravioCrypto crypto = new SelravioCrypto();
            // Hash type 1 for the signature and 5 for the countersignature; the check below shows
            // 5 gives SHA-512.
            byte[] cms = crypto.get_CMS_Signature(Serial, "countersign me", 1, false);

            SignedCms signedCms = new SignedCms();
            signedCms.Decode(crypto.get_CounterSign_CMSSignature(Serial, cms, 5));

            // Single: exactly one countersigner under the first signer.
            SignerInfo counter = signedCms.SignerInfos[0].CounterSignerInfos.Cast<SignerInfo>().Single();
            counter.CheckSignature(true);
            Assert.Equal(CryptoConfig.MapNameToOID("SHA512"), counter.DigestAlgorithm.Value);
        }

        [Fact]
        public void makeTSA_returns_a_token_of_the_time_stamp_authority_over_the_given_hash()
        {
            byte[] hash = Sha256("stamp me");
            using (TsaServer server = new TsaServer(TestCertificates.TsaPfxPath, TestCertificates.Password))
            {
                byte[] token = new SelravioCrypto().makeTSA(hash, server.Url);

                Assert.Equal(hash, new TimeStampToken(new CmsSignedData(token)).TimeStampInfo.GetMessageImprintDigest());
                // A 24-byte hash gives an empty array, not an exception.
                Assert.Empty(new SelravioCrypto().makeTSA(new byte[24], server.Url));
            }
        }

        [Fact]
        public void Answers_an_Authenticode_time_stamp_request_with_the_signature_signed_at_a_time()
        {
            byte[] signatureValue = Sha256("the signature of a signed program");
            // The request is a sequence of an OID and a data ContentInfo holding the signature
            // value; the answer must sign exactly that value.
            byte[] request = new DerSequence(new DerObjectIdentifier("1.3.6.1.4.1.311.3.2.1"), new Org.BouncyCastle.Asn1.Cms.ContentInfo(CmsObjectIdentifiers.Data, new DerOctetString(signatureValue))).GetEncoded();

            SignedCms answer = new SignedCms();
            answer.Decode(new SelravioCrypto().get_AuthenticodeTimeStamp(Serial, request));

            answer.CheckSignature(true);
            Assert.Equal(signatureValue, answer.ContentInfo.Content);
            // The signing time is read from the signed attributes and must lie within 5 minutes of
            // now.
            Pkcs9SigningTime time = answer.SignerInfos[0].SignedAttributes.Cast<CryptographicAttributeObject>().SelectMany(a => a.Values.Cast<AsnEncodedData>()).OfType<Pkcs9SigningTime>().Single();
            Assert.True(Math.Abs((time.SigningTime.ToUniversalTime() - DateTime.UtcNow).TotalMinutes) < 5);
        }

        [Fact]
        public void WriteEventLog_writes_an_entry()
        {
            // IniTests points the event log into the run's folder (MONO_EVENTLOG_TYPE=local:<folder>)
            RuntimeHelpers.RunClassConstructor(typeof(IniTests).TypeHandle);
            // Strips the local: prefix to get the folder.
            string folder = Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE").Substring("local:".Length);
            string entry = "SelravioCrypto entry " + Guid.NewGuid();

            // The entry text carries a fresh GUID, so a match in the folder can only come from
            // this call.
            new SelravioCrypto().WriteEventLog(entry, "SelravioTests", 2, 4711);

            // The entry may be in any file anywhere under the folder.
            Assert.Contains(Directory.GetFiles(folder, "*", SearchOption.AllDirectories), f => File.ReadAllText(f).Contains(entry));
        }

        [Fact]
        public void An_unknown_serial_gives_empty_results_not_exceptions()
        {
            SelravioCrypto crypto = new SelravioCrypto();
            byte[] hash = Sha256("nobody");
            // A serial not in the store gives an empty signature.
            Assert.Empty(crypto.get_SignHashBA("0B AD", "", hash));
            // no digest of 24 bytes: SignHash fails, and so does its retry
            Assert.Empty(crypto.get_SignHashBA(Serial, "", new byte[24]));
            // Verification with an unknown serial gives false.
            Assert.False(crypto.get_SignedHashBA_Valid("0BAD", "", hash, new byte[256]));
            Assert.Empty(crypto.get_EncryptPublicKeyBA("0BAD", "", hash));
            Assert.Empty(crypto.get_CertBA("0BAD", ""));
            // A thumbprint matching nothing gives null.
            Assert.Null(crypto.get_CertObj("", "00112233"));
            Assert.Empty(crypto.get_CMS_Signature("0BAD", "text"));
            // The CMS to countersign is valid; only the countersigning serial is unknown.
            Assert.Empty(crypto.get_CounterSign_CMSSignature("0BAD", crypto.get_CMS_Signature(Serial, "text")));
            // Three bytes that are no valid request give an empty answer.
            Assert.Empty(crypto.get_AuthenticodeTimeStamp(Serial, new byte[] { 1, 2, 3 }));
        }
    }
}
