/*
 * Produces CMS/PKCS#7 signatures over a file or a byte array with an X.509 certificate, and can
 * add an RFC 3161 time-stamp token as unsigned signer attributes. The public ApplyDigitalSignature
 * overloads check the certificate and then pick a path from TimeStamping.ServerUrl. SignMsg signs
 * only. SignMsgTSA calls SignMsg, hashes the signer's signature value, fetches a token through
 * GetTimestampToken and GetTSAResponse, and attaches it. SignMsg chooses between the .NET
 * SignedCms builder and the BouncyCastle builder by SignatureStandard. TimeStampExistingPKCS7_CMS
 * stamps an already encoded CMS through a PFX-based stamping routine instead of an HTTP server.
 * Errors come back through a ref LastError string, and the byte-array methods return an empty
 * array on failure.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using EldeRia.QuavaVan.Certificates;
using EldeRia.QuavaVan.Timestamping;
using EldeRia;

namespace EldeRia.QuavaVan.CAdES
{
    [Serializable]
    internal partial class CadesSignature
    {
        /// <summary>
        /// The lowercase algorithm names are given to the Oid constructor, which resolves them as
        /// friendly names; its Value then carries the dotted OID that the BouncyCastle signer is
        /// given.
        /// </summary>
        private const string _SHA1_ = "sha1";
        private const string _SHA256_ = "sha256";
        private const string _SHA384_ = "sha384";
        private const string _SHA512_ = "sha512";
        private const string _MD5_ = "md5";
        /// <summary>
        /// Attribute type under which a time-stamp token is stored among a signer's unsigned
        /// attributes, in both SignMsgTSA and TimeStampExistingPKCS7_CMS.
        /// </summary>
        private const string _ID_TIME_STAMP_TOKEN_ = "1.2.840.113549.1.9.16.2.14";
        /// <summary>
        /// SHA-1 OID, used to look up a digest name for the ESS certificate hash and as the request
        /// algorithm when a SHA-1 TSA hash is chosen.
        /// </summary>
        private const string _ID_SHA1_OID_ = "1.3.14.3.2.26";
        /// <summary>
        /// Content type passed to the BouncyCastle generator for the signed content.
        /// </summary>
        private const string _PKCS7_DATA_ = "1.2.840.113549.1.7.1";
        private DateTime signingDate;
        /// <summary>
        /// Signer certificate. Both ApplyDigitalSignature overloads return an empty result while it
        /// is null, and SignMsg overwrites it with the certificate it is given.
        /// </summary>
        private System.Security.Cryptography.X509Certificates.X509Certificate2 _DigitalSignatureCertificate;
        /// <summary>
        /// Digest for the signature in both signing paths. A value other than the four SHA members
        /// leaves the BouncyCastle path on SHA-1 and leaves CmsSigner.DigestAlgorithm unchanged in
        /// the .NET path.
        /// </summary>
        private global::EldeRia.QuavaVan.HashAlgorithm _HashAlgorithm;
        /// <summary>
        /// AdvancedSignature, the constructor default, sends SignMsg straight to BouncyCastle; any
        /// other value tries the .NET SignedCms path first.
        /// </summary>
        private SignatureStandard _SignatureStandard;
        /// <summary>
        /// A null ServerUrl here means no time stamp. Otherwise its URL, timeout, credentials,
        /// client certificate, policy, nonce flag and hash algorithm shape the HTTP time-stamp
        /// request.
        /// </summary>
        private TimestampSettings _TimeStamping;

        public System.Security.Cryptography.X509Certificates.X509Certificate2 DigitalSignatureCertificate
        {
            get
            {
                return _DigitalSignatureCertificate;
            }
            set
            {
                _DigitalSignatureCertificate = value;
            }
        }
        public global::EldeRia.QuavaVan.HashAlgorithm HashAlgorithm
        {
            get
            {
                return _HashAlgorithm;
            }
            set
            {
                _HashAlgorithm = value;
            }
        }
        public SignatureStandard SignatureStandard
        {
            get
            {
                return _SignatureStandard;
            }
            set
            {
                _SignatureStandard = value;
            }
        }
        public TimestampSettings TimeStamping
        {
            get
            {
                return _TimeStamping;
            }
            set
            {
                _TimeStamping = value;
            }
        }

        public CadesSignature()
        {
            // Because of this fresh settings object, ApplyDigitalSignature can read
            // TimeStamping.ServerUrl without a null check, unless the property is later set to
            // null.
            TimeStamping = new TimestampSettings();
            signingDate = DateTime.MinValue;
            HashAlgorithm = global::EldeRia.QuavaVan.HashAlgorithm.SHA256;
            SignatureStandard = global::EldeRia.QuavaVan.SignatureStandard.AdvancedSignature;
            // The handler is static and taken off before it is added, so it is registered once
            // however many instances are created, and it keeps no instance alive.
            AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(MyHandler);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(MyHandler);
        }
        //ignore errors
        public static void MyHandler(Object sender, UnhandledExceptionEventArgs args)
        {
            // Only the Visual Basic Err object's state is cleared; the event arguments are not
            // read.
            Information.Err().Clear();
        }

        /// <summary>
        /// Signs the bytes of a file on disk. It can derive the document name and description from
        /// the path, then hands the bytes to SignMsg or SignMsgTSA. Failures end up as an empty
        /// array, with the message in LastError.
        /// </summary>
        public byte[] ApplyDigitalSignature(string inputFile, [Optional][DefaultParameterValue("")] string DocumentName, [Optional][DefaultParameterValue("")] string DocumentDescription, [Optional][DefaultParameterValue("")] ref string LastError, bool IncludeCRL = false, bool Encapsulate = true, string PIN = "")
        {
            byte[] sig = new byte[0];
            try
            {
                // The file check only sets LastError and does not return. Reading the file below
                // then throws, and that exception's message replaces the earlier one.
                if (File.Exists(inputFile) == false)
                    LastError = "File not found: " + inputFile;
                if (DigitalSignatureCertificate == null)
                {
                    LastError = "Certificate not defined";
                    return sig;
                }
                // A name is derived only from a path containing a backslash. For example,
                // "C:\docs\a.pdf" gives DocumentName "a.pdf", and DocumentDescription also becomes
                // "a.pdf" if it was empty. A path with forward slashes or no directory leaves both
                // as given.
                if ((DocumentName == null | (DocumentName == "")) && (!string.IsNullOrEmpty(inputFile)) && (inputFile.IndexOf("\\", 0) >= 0))
                {
                    DocumentName = inputFile.Split('\\').Last();
                    if ((DocumentDescription == null | (DocumentDescription == "")))
                        DocumentDescription = DocumentName;
                }
                // Only a null URL skips time-stamping; any non-null URL, even an empty one, goes
                // to SignMsgTSA.
                if (TimeStamping.ServerUrl == null)
                {
                    // A property cannot be passed by ref, so a local copy goes to SignMsg, and
                    // whatever the call leaves in it is written back to the property.
                    System.Security.Cryptography.X509Certificates.X509Certificate2 signerCert = DigitalSignatureCertificate;
                    sig = SignMsg(File.ReadAllBytes(inputFile), ref signerCert, DocumentName, DocumentDescription, ref LastError, IncludeCRL, Encapsulate, PIN);
                    DigitalSignatureCertificate = signerCert;
                }
                else
                {
                    System.Security.Cryptography.X509Certificates.X509Certificate2 signerCert = DigitalSignatureCertificate;
                    sig = SignMsgTSA(File.ReadAllBytes(inputFile), ref signerCert, DocumentName, DocumentDescription, ref LastError, IncludeCRL, Encapsulate, PIN);
                    DigitalSignatureCertificate = signerCert;
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
            }

            return sig;
        }

        /// <summary>
        /// Same routing as the file overload, for bytes already in memory. No document name or
        /// description is derived here; both pass through exactly as given.
        /// </summary>
        public byte[] ApplyDigitalSignature(byte[] unsignedArray, [Optional][DefaultParameterValue("")] string DocumentName, [Optional][DefaultParameterValue("")] string DocumentDescription, [Optional][DefaultParameterValue("")] ref string LastError, bool IncludeCRL = false, bool Encapsulate = true, string PIN = "")
        {
            byte[] sig = new byte[0];
            try
            {
                // As in the file overload, a missing certificate returns an empty result at once.
                if (DigitalSignatureCertificate == null)
                {
                    LastError = "Certificate not defined";
                    return sig;
                }
                // The same ServerUrl rule applies: null signs only, and any other value signs and
                // then time-stamps.
                if (TimeStamping.ServerUrl == null)
                {
                    System.Security.Cryptography.X509Certificates.X509Certificate2 signerCert = DigitalSignatureCertificate;
                    sig = SignMsg(unsignedArray, ref signerCert, DocumentName, DocumentDescription, ref LastError, IncludeCRL, Encapsulate, PIN);
                    DigitalSignatureCertificate = signerCert;
                }
                else
                {
                    System.Security.Cryptography.X509Certificates.X509Certificate2 signerCert = DigitalSignatureCertificate;
                    sig = SignMsgTSA(unsignedArray, ref signerCert, DocumentName, DocumentDescription, ref LastError, IncludeCRL, Encapsulate, PIN);
                    DigitalSignatureCertificate = signerCert;
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
            }

            return sig;
        }

        /// <summary>
        /// Builds the SignedData with BouncyCastle. It embeds the signer's certificate chain,
        /// optionally adds a CRL fetched for the signer, and signs with the digest chosen by
        /// HashAlgorithm. On failure it returns an empty array and writes the exception message to
        /// LastError.
        /// </summary>
        private byte[] CadesBouncyCastleSignature(byte[] msg, System.Security.Cryptography.X509Certificates.X509Certificate2 signerCert, [Optional][DefaultParameterValue("")] ref string LastError, bool IncludeCRL = false, bool Encapsulate = true)
        {
            byte[] ret = new byte[0];
            try
            {
                List<byte[]> crlList = null;
                byte[] crl;
                X509CertificateParser x509CertificateParser = new X509CertificateParser();
                x509CertificateParser.ReadCertificate(signerCert.RawData);
                // When GetChain returns null, only the signer's own certificate is embedded.
                // Otherwise every element that X509Chain assembled is embedded, starting with the
                // end-entity certificate.
                System.Security.Cryptography.X509Certificates.X509Chain chain = GetChain(signerCert);
                IList arrayList = new ArrayList();
                if (chain == null)
                {
                    arrayList.Add(x509CertificateParser.ReadCertificate(signerCert.RawData));
                }
                else
                {
                    var enumerator = chain.ChainElements.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        var element = enumerator.Current;
                        arrayList.Add(x509CertificateParser.ReadCertificate(element.Certificate.RawData));
                    }
                }
                // The certificate list is wrapped in a BouncyCastle collection store, because the
                // generator takes its certificates from a store.
                Org.BouncyCastle.X509.Store.IX509Store x509Certs = Org.BouncyCastle.X509.Store.X509StoreFactory.Create("Certificate/Collection", new Org.BouncyCastle.X509.Store.X509CollectionStoreParameters(arrayList));
                Org.BouncyCastle.Cms.CmsSignedDataGenerator generator = new Org.BouncyCastle.Cms.CmsSignedDataGenerator();
                generator.AddCertificates(x509Certs);
                // crlList stays null unless IncludeCRL is set, a non-empty CRL comes back for the
                // signer, and the VB Err number reads zero.
                if (IncludeCRL)
                {
                    crl = Certificates.DigitalCertificate.get_Crl_BA_fromURL(ref signerCert);
                    Microsoft.VisualBasic.Information.Err().Clear();
                    if (crl.Length > 0)
                    {
                        if ((Microsoft.VisualBasic.Information.Err().Number == 0))
                        {
                            crlList = new List<byte[]>();
                            crlList.Add(crl);
                        }
                        else
                        {
                            crlList = null;
                        }
                    }
                    else
                    {
                        crlList = null;
                    }
                }
                else
                {
                    crlList = null;
                }
                // SHA-1 is the starting value and each following test may replace it. For example,
                // SHA384 ends with Oid("sha384"), whose Value is "2.16.840.1.101.3.4.2.2"; any
                // other enum value keeps SHA-1.
                Oid HashOid = new Oid(_SHA1_);
                if ((HashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA1))
                {
                    HashOid = new Oid(_SHA1_);
                }
                if ((HashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA256))
                {
                    HashOid = new Oid(_SHA256_);
                }
                if ((HashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA384))
                {
                    HashOid = new Oid(_SHA384_);
                }
                if ((HashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA512))
                {
                    HashOid = new Oid(_SHA512_);
                }
                var cmsCertificate = x509CertificateParser.ReadCertificate(signerCert.RawData);
                // The signer is registered with the dotted digest OID. Generate then builds the
                // structure over msg with the PKCS#7 data content type, passing Encapsulate and
                // the CRL list (null when there is none).
                generator.AddSigner(signerCert, cmsCertificate, HashOid.Value, null, null);
                var cmsSignedData = generator.Generate(signerCert, true, _PKCS7_DATA_, new Org.BouncyCastle.Cms.CmsProcessableByteArray(msg), Encapsulate, crlList);
                ret = cmsSignedData.GetEncoded();
                generator = null;
                GC.Collect();
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
            }
            return ret;
        }
        /// <summary>
        /// Hashes msg with the .NET hash classes by default, or with BouncyCastle digests when
        /// UseAlternative is true. For the same algorithm both give the same bytes: 20, 32, 48 or
        /// 64 for SHA-1, SHA-256, SHA-384 and SHA-512. Any other algorithm gives an empty array in
        /// either branch.
        /// </summary>
        private byte[] ComputeHash(byte[] msg, global::EldeRia.QuavaVan.HashAlgorithm hashAlgorithm, bool UseAlternative = false)
        {
            byte[] hash = new byte[0];
            if (UseAlternative == false)
            {
                try
                {
                    // With an algorithm outside the four, hasher stays null, and the resulting
                    // exception is caught, so hash remains empty.
                    System.Security.Cryptography.HashAlgorithm hasher = null;
                    if ((hashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA1))
                        hasher = new SHA1CryptoServiceProvider();
                    if ((hashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA256))
                        hasher = new SHA256Managed();
                    if ((hashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA384))
                        hasher = new SHA384Managed();
                    if ((hashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA512))
                        hasher = new SHA512Managed();
                    hash = hasher.ComputeHash(msg);
                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                try
                {
                    if ((hashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA1))
                    {
                        var newHash = new Sha1Digest();
                        // The buffer starts at one byte and is resized to the digest size, for
                        // example 32 for SHA-256, before DoFinal writes the digest into it from
                        // offset 0.
                        byte[] newHashValue = new byte[] { 0 };
                        Array.Resize<byte>(ref newHashValue, newHash.GetDigestSize());
                        newHash.BlockUpdate(msg, 0, msg.Length);
                        newHash.DoFinal(newHashValue, 0);
                        hash = newHashValue;
                    }
                    if ((hashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA256))
                    {
                        var newHash = new Sha256Digest();
                        byte[] newHashValue = new byte[] { 0 };
                        Array.Resize<byte>(ref newHashValue, newHash.GetDigestSize());
                        newHash.BlockUpdate(msg, 0, msg.Length);
                        newHash.DoFinal(newHashValue, 0);
                        hash = newHashValue;
                    }
                    if ((hashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA384))
                    {
                        var newHash = new Sha384Digest();
                        byte[] newHashValue = new byte[] { 0 };
                        Array.Resize<byte>(ref newHashValue, newHash.GetDigestSize());
                        newHash.BlockUpdate(msg, 0, msg.Length);
                        newHash.DoFinal(newHashValue, 0);
                        hash = newHashValue;
                    }
                    if ((hashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA512))
                    {
                        var newHash = new Sha512Digest();
                        byte[] newHashValue = new byte[] { 0 };
                        Array.Resize<byte>(ref newHashValue, newHash.GetDigestSize());
                        newHash.BlockUpdate(msg, 0, msg.Length);
                        newHash.DoFinal(newHashValue, 0);
                        hash = newHashValue;
                    }
                }
                catch (Exception ex)
                {
                }
            }
            return hash;
        }
        /// <summary>
        /// Builds the certificate chain with revocation checking off, so no CRL or OCSP lookup
        /// happens. Build's boolean result is not checked, so a chain that does not validate is
        /// still returned with whatever elements it holds; null comes back only when an exception
        /// is thrown.
        /// </summary>
        private System.Security.Cryptography.X509Certificates.X509Chain GetChain(System.Security.Cryptography.X509Certificates.X509Certificate2 signingCertificate)
        {
            System.Security.Cryptography.X509Certificates.X509Chain result;
            try
            {
                var x509Chain = new System.Security.Cryptography.X509Certificates.X509Chain();
                x509Chain.ChainPolicy.RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck;
                x509Chain.Build(signingCertificate);
                result = x509Chain;
            }
            catch (Exception ex)
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Builds the signing-certificate attribute that identifies the signer's certificate by
        /// hash. SHA-1 yields a SigningCertificate with an ESSCertID holding the certificate's
        /// SHA-1 hash. Other algorithms yield a SigningCertificateV2 with an ESSCertIDv2 naming the
        /// algorithm. In both cases the value is wrapped in a DER SET under the matching attribute
        /// OID, and null is returned on any failure.
        /// </summary>
        private AsnEncodedData GetESSCertIDv2Signature(System.Security.Cryptography.X509Certificates.X509Certificate2 cert,global::EldeRia.QuavaVan.HashAlgorithm hashAlg)
        {
            AsnEncodedData essCertSig;
            try
            {
                // The SHA-1 hash is computed first; it survives only in the SHA-1 branch and is
                // recomputed below for every other algorithm.
                byte[] certHash = DigestUtilities.CalculateDigest(DigestUtilities.GetAlgorithmName(new DerObjectIdentifier(_ID_SHA1_OID_)), cert.RawData);
                if ((hashAlg != global::EldeRia.QuavaVan.HashAlgorithm.SHA1))
                {
                    // The SHA-256 OID is the starting value, so an algorithm other than the three
                    // SHA-2 members, such as MD5, is hashed and labelled as SHA-256.
                    string strAlgorithmId = "2.16.840.1.101.3.4.2.1";
                    // SHA256-1,SHA384-2,and SHA512-3
                    if ((hashAlg == global::EldeRia.QuavaVan.HashAlgorithm.SHA256))
                    {
                        strAlgorithmId = "2.16.840.1.101.3.4.2.1";
                    }
                    if ((hashAlg == global::EldeRia.QuavaVan.HashAlgorithm.SHA384))
                    {
                        strAlgorithmId = "2.16.840.1.101.3.4.2.2";
                    }
                    if ((hashAlg == global::EldeRia.QuavaVan.HashAlgorithm.SHA512))
                    {
                        strAlgorithmId = "2.16.840.1.101.3.4.2.3";
                    }
                    certHash = DigestUtilities.CalculateDigest(DigestUtilities.GetAlgorithmName(new DerObjectIdentifier(strAlgorithmId)), cert.RawData);
                    EssCertIDv2 essCertv2 = new EssCertIDv2(new AlgorithmIdentifier(strAlgorithmId), certHash);
                    EssCertIDv2[] essCertSigns = new EssCertIDv2[1];
                    essCertSigns[0] = essCertv2;
                    SigningCertificateV2 signingCertificateV2 = new SigningCertificateV2(essCertSigns);
                    essCertSig = new AsnEncodedData(new Oid(PkcsObjectIdentifiers.IdAASigningCertificateV2.Id), new DerSet(signingCertificateV2).GetEncoded());
                }
                else
                {
                    SigningCertificate signingCertificate = new SigningCertificate(new EssCertID(certHash));
                    essCertSig = new AsnEncodedData(new Oid(PkcsObjectIdentifiers.IdAASigningCertificate.Id), new DerSet(signingCertificate).GetEncoded());
                }
            }
            catch (Exception ex)
            {
                essCertSig = null;
            }
            return essCertSig;
        }
        /// <summary>
        /// Requests a time-stamp token for a digest that was already computed. The imprint should
        /// have been made with TimeStamping.HashAlgorithm, since the request labels it with that
        /// algorithm's OID. Returns the encoded token, or an empty array if any step throws.
        /// </summary>
        internal byte[] GetTimestampToken(byte[] imprint)
        {
            byte[] asnEncodedResponse = new byte[0];
            try
            {
                // The enum member's name is resolved as an OID friendly name to get the dotted
                // algorithm OID for the request.
                string hashOid = new Oid(TimeStamping.HashAlgorithm.ToString()).Value;
                Org.BouncyCastle.Tsp.TimeStampRequestGenerator timeStampRequestGenerator = new Org.BouncyCastle.Tsp.TimeStampRequestGenerator();
                // Asks the authority to include its certificate in the token.
                timeStampRequestGenerator.SetCertReq(true);
                if (TimeStamping.PolicyOid != null)
                {
                    timeStampRequestGenerator.SetReqPolicy(TimeStamping.PolicyOid.Value.ToString());
                }
                Org.BouncyCastle.Tsp.TimeStampRequest timeStampRequest = null;
                if (!TimeStamping.UseNonce)
                {
                    timeStampRequest = timeStampRequestGenerator.Generate(hashOid, imprint);
                }
                else
                {
                    // The nonce is the sum of the tick counter and the current local time in
                    // ticks; Validate checks that the response echoes it.
                    var ticks = Environment.TickCount;
                    var now = System.DateTime.Now;
                    BigInteger nonce = BigInteger.ValueOf(ticks + now.Ticks);
                    timeStampRequest = timeStampRequestGenerator.Generate(hashOid, imprint, nonce);
                }
                // An empty or unreadable response makes the TimeStampResponse constructor throw,
                // which ends in the empty return value.
                Org.BouncyCastle.Tsp.TimeStampResponse response = new Org.BouncyCastle.Tsp.TimeStampResponse(this.GetTSAResponse(timeStampRequest.GetEncoded()));
                // Validate throws when the response does not match the request, for example in
                // imprint or nonce; like every other exception here it is swallowed, and the
                // method returns an empty array.
                response.Validate(timeStampRequest);
                Org.BouncyCastle.Tsp.TimeStampToken timeStampToken = response.TimeStampToken;
                asnEncodedResponse = timeStampToken.GetEncoded();
            }
            catch (Exception ex)
            {
            }
            return asnEncodedResponse;
        }
        /// <summary>
        /// Posts the DER-encoded request to ServerUrl with the time-stamp query content type and
        /// returns the whole response body. It adds Basic credentials when a user name is set and a
        /// client certificate when one is configured. Any failure returns an empty array.
        /// </summary>
        internal byte[] GetTSAResponse(byte[] requestBytes)
        {
            byte[] ret = new byte[0];
            byte[] responseBytes = new byte[0];
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(TimeStamping.ServerUrl);
                // HttpWebRequest.Timeout is in milliseconds, so ServerTimeout is read as
                // milliseconds.
                request.Timeout = TimeStamping.ServerTimeout;
                request.ContentType = "application/timestamp-query";
                request.Method = "POST";
                if (String.IsNullOrEmpty(TimeStamping.UserName) == false)
                {
                    // The header carries "user:password" as ASCII in Base64; for example, user "a"
                    // with password "b" gives "Basic YTpi".
                    request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(TimeStamping.UserName + ":" + TimeStamping.Password)));
                }
                if (!(TimeStamping.AuthenticationCertificate == null))
                {
                    request.ClientCertificates.Add(TimeStamping.AuthenticationCertificate);
                }
                // The length is set before the request stream is opened, so the body is sent with
                // a fixed Content-Length.
                request.ContentLength = requestBytes.Length;
                Stream stream = request.GetRequestStream();
                stream.Write(requestBytes, 0, requestBytes.Length);
                stream.Close();
                WebResponse response = request.GetResponse();
                Stream tsaStream = response.GetResponseStream();
                byte[] buffer = new byte[4096];
                MemoryStream ms = new MemoryStream();
                int read = 0;
                // The body is read in 4096-byte chunks until Read returns 0; the last, zero-length
                // write adds nothing.
                do
                {
                    read = tsaStream.Read(buffer, 0, buffer.Length);
                    ms.Write(buffer, 0, read);
                }
                while ((read != 0));
                responseBytes = ms.ToArray();
                response.Close();
                ret = responseBytes;
            }
            catch (Exception ex)
            {
            }
            return ret;
        }
        /// <summary>
        /// Signs with the .NET SignedCms and CmsSigner classes. It adds the signing time, the
        /// optional document name and description as signed attributes, and the chain certificates.
        /// On success it returns the encoded CMS and clears LastError; on failure it returns an
        /// empty array with the message in LastError.
        /// </summary>
        private byte[] Pkcs7NetSignature(byte[] msg, ref System.Security.Cryptography.X509Certificates.X509Certificate2 signerCert, [Optional][DefaultParameterValue("")] string DocumentName, [Optional][DefaultParameterValue("")] string DocumentDescription, [Optional][DefaultParameterValue("")] ref string LastError, bool Encapsulate = true)
        {
            byte[] ret = new byte[0];
            try
            {
                System.Security.Cryptography.Pkcs.SignedCms signedCms = null;
                // The second constructor argument is the detached flag, so Encapsulate true embeds
                // msg and false yields a detached signature.
                if (Encapsulate)
                {
                    signedCms = new System.Security.Cryptography.Pkcs.SignedCms(new System.Security.Cryptography.Pkcs.ContentInfo(msg), false);
                }
                else
                {
                    signedCms = new System.Security.Cryptography.Pkcs.SignedCms(new System.Security.Cryptography.Pkcs.ContentInfo(msg), true);
                }
                System.Security.Cryptography.Pkcs.CmsSigner cmssigner = new System.Security.Cryptography.Pkcs.CmsSigner(signerCert);
                Org.BouncyCastle.X509.X509Certificate cmsCertificate = DotNetUtilities.FromX509Certificate(signerCert);
                System.Security.Cryptography.X509Certificates.X509Chain chain = GetChain(signerCert);
                // EndCertOnly puts the signer's own certificate in the output, and each chain
                // element is added to the signer's extra certificate collection, so the chain is
                // still carried along.
                if (chain != null)
                {
                    cmssigner.IncludeOption = System.Security.Cryptography.X509Certificates.X509IncludeOption.EndCertOnly;
                    var enumerator = chain.ChainElements.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        var element = enumerator.Current;
                        cmssigner.Certificates.Add(element.Certificate);
                    }
                }
                // This first tries to read msg as an existing CMS structure. When msg is plain
                // data, Decode throws and its message goes to LastError; signing still goes ahead
                // below, and LastError is cleared after a successful encode.
                try
                {
                    try
                    {
                        signedCms.Decode(msg);
                    }
                    catch (Exception ex)
                    {
                        LastError = ex.Message;
                        signedCms.Decode(Convert.FromBase64String(Convert.ToBase64String(msg)));
                    }
                }
                catch (Exception ex)
                {
                    LastError = ex.Message;
                }
                // The signing time is the machine's local clock at the moment of signing.
                cmssigner.SignedAttributes.Add(new System.Security.Cryptography.Pkcs.Pkcs9SigningTime(System.DateTime.Now));
                // The description falls back to the name. For example, name "a.pdf" with an empty
                // description adds both attributes as "a.pdf"; when both are null or empty,
                // neither attribute is added.
                if (DocumentName != null | DocumentDescription != null)
                {
                    if (string.IsNullOrEmpty(DocumentDescription) & !string.IsNullOrEmpty(DocumentName))
                        DocumentDescription = DocumentName;
                    if (!string.IsNullOrEmpty(DocumentName))
                        cmssigner.SignedAttributes.Add(new System.Security.Cryptography.Pkcs.Pkcs9DocumentName(DocumentName));
                    if (!string.IsNullOrEmpty(DocumentDescription))
                        cmssigner.SignedAttributes.Add(new System.Security.Cryptography.Pkcs.Pkcs9DocumentDescription(DocumentDescription));
                }
                if ((HashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA1))
                {
                    cmssigner.DigestAlgorithm = new System.Security.Cryptography.Oid(_SHA1_);
                }
                if ((HashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA256))
                {
                    cmssigner.DigestAlgorithm = new System.Security.Cryptography.Oid(_SHA256_);
                }
                if ((HashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA384))
                {
                    cmssigner.DigestAlgorithm = new System.Security.Cryptography.Oid(_SHA384_);
                }
                if ((HashAlgorithm == global::EldeRia.QuavaVan.HashAlgorithm.SHA512))
                {
                    cmssigner.DigestAlgorithm = new System.Security.Cryptography.Oid(_SHA512_);
                }
                // The true argument is the silent flag, so the signing call may not prompt the
                // user.
                signedCms.ComputeSignature(cmssigner, true);
                ret = signedCms.Encode();
                LastError = "";
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
            }
            return ret;
        }
        /// <summary>
        /// Sets the signer certificate and, when a PIN is given, logs on to the token. It then
        /// picks the signing path by SignatureStandard and returns the encoded CMS, or an empty
        /// array with the message in LastError.
        /// </summary>
        private byte[] SignMsg(byte[] msg, ref System.Security.Cryptography.X509Certificates.X509Certificate2 signerCert, [Optional][DefaultParameterValue("")] string DocumentName, [Optional][DefaultParameterValue("")] string DocumentDescription, [Optional][DefaultParameterValue("")] ref string LastError, bool IncludeCRL = false, bool Encapsulate = true, string PIN = "")
        {
            byte[] ret = new byte[0];
            try
            {
                // The property is overwritten here, so the instance keeps the most recent signer
                // certificate.
                if (signerCert != null)
                    DigitalSignatureCertificate = signerCert;
                if (PIN == null)
                    PIN = "";
                // The PIN fields on DigitalCertificate are static and shared by all instances.
                // SmartCardPin is cleared again after the logon, but useSmartCardPIN stays true.
                if (PIN != "")
                {
                    global::EldeRia.QuavaVan.Certificates.DigitalCertificate.SmartCardPin = PIN;
                    global::EldeRia.QuavaVan.Certificates.DigitalCertificate.useSmartCardPIN = true;
                    global::EldeRia.QuavaVan.Certificates.DigitalCertificate.LogOnEToken(signerCert, PIN);
                    global::EldeRia.QuavaVan.Certificates.DigitalCertificate.SmartCardPin = "";
                }
                // Only the non-advanced standard tries the .NET SignedCms path first. The
                // BouncyCastle path is tried when that gives no signature: Pkcs7NetSignature
                // catches its own errors and leaves them in LastError, which is thrown on here.
                if ((SignatureStandard != SignatureStandard.AdvancedSignature))
                {
                    try
                    {
                        ret = Pkcs7NetSignature(msg, ref signerCert, DocumentName, DocumentDescription, ref LastError, Encapsulate);
                        if (ret.Length > 0) LastError = ""; else throw new Exception(LastError);
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            ret = CadesBouncyCastleSignature(msg, signerCert, ref LastError, IncludeCRL, Encapsulate);
                            // When the fallback also gives nothing, LastError is set back to the
                            // message from the .NET path instead of the BouncyCastle one.
                            LastError = ret.Length > 0 ? "" : ex.Message;
                        }
                        catch (Exception ex2)
                        {
                            LastError = ex.Message;
                        }
                    }
                }
                else
                {
                    try
                    {
                        ret = CadesBouncyCastleSignature(msg, signerCert, ref LastError, IncludeCRL, Encapsulate);
                        if (ret.Length > 0) LastError = ""; // an empty result keeps the signer's error
                    }
                    catch (Exception ex)
                    {
                        LastError = ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
            }
            return ret;
        }

        /// <summary>
        /// Adds a time stamp to the first signer of an already encoded CMS. It hashes that signer's
        /// signature value, builds a request with a random nonce, and has CreateTimestamp sign it
        /// with the key from the given PFX. The token is then attached as unsigned attributes. Any
        /// failure, including input of 100 bytes or fewer, returns an empty array.
        /// </summary>
        public byte[] TimeStampExistingPKCS7_CMS(byte[] PKCS7_CMS, string TSA_PFXPath, [Optional][DefaultParameterValue(global::EldeRia.QuavaVan.HashAlgorithm.SHA256)] global::EldeRia.QuavaVan.HashAlgorithm TSA_HashAlgorithm, [Optional][DefaultParameterValue("1.3.6.1.4.1.5309.1.2.3")] string tsaPolicyOID, [Optional][DefaultParameterValue("")] string TSA_PFX_Password, [Optional][DefaultParameterValue("")] ref string LastError)
        {
            byte[] ret = new byte[0];
            try
            {
                if ((PKCS7_CMS.Length > 100))
                {
                    Org.BouncyCastle.Cms.CmsSignedData bcSignedData = null;
                    var index = 0;
                    // Parsing is tried with 0 to 7 trailing zero bytes. For example, input that
                    // fails as is and with one extra byte but parses with two is read from a
                    // buffer two bytes longer, and that padded buffer replaces PKCS7_CMS.
                    do
                    {
                        try
                        {
                            // Array.Resize fills the new tail with zeros, so only the copied input
                            // and zero padding reach the parser.
                            byte[] padded = new byte[] { 0 };
                            if ((bcSignedData == null))
                            {
                                Array.Resize<byte>(ref padded, PKCS7_CMS.Count() + index);
                                Array.Copy(PKCS7_CMS, padded, PKCS7_CMS.Count());
                                bcSignedData = new Org.BouncyCastle.Cms.CmsSignedData(padded);
                            }
                            if ((bcSignedData != null))
                                PKCS7_CMS = padded;
                            break;
                        }
                        catch (Exception ex)
                        {
                        }
                        index = index + 1;
                    }
                    while (index <= 7);
                    if ((bcSignedData != null))
                    {
                        Org.BouncyCastle.Cms.SignerInformationStore signers = bcSignedData.GetSignerInfos();
                        IList signersList = new ArrayList();
                        byte[] signatureValue = null;
                        Org.BouncyCastle.Cms.SignerInformation cSigner = null;
                        // Every signer is kept in signersList, and the first one in store order
                        // becomes the signer whose signature value is stamped.
                        foreach (Org.BouncyCastle.Cms.SignerInformation signer in signers.GetSigners())
                        {
                            try
                            {
                                signersList.Add(signer);
                            }
                            catch (Exception ex)
                            {
                            }
                            try
                            {
                                if ((cSigner == null))
                                {
                                    cSigner = signer;
                                    signatureValue = cSigner.GetSignature();
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        if ((cSigner != null))
                        {
                            byte[] hash = new byte[0];
                            byte[] tsa = new byte[0];
                            try
                            {
                                // A null policy, or one with no dot, is replaced with the default.
                                // For example, "" splits into a single part and is replaced.
                                if ((tsaPolicyOID == null || tsaPolicyOID.Split('.').Length < 2))
                                    tsaPolicyOID = "1.3.6.1.4.1.5309.1.2.3";
                                // The digest uses the BouncyCastle implementations; an algorithm
                                // outside the four SHA members yields an empty hash.
                                hash = ComputeHash(signatureValue, TSA_HashAlgorithm, true);
                                Org.BouncyCastle.Tsp.TimeStampRequestGenerator tstRequestGenerator = new Org.BouncyCastle.Tsp.TimeStampRequestGenerator();
                                tstRequestGenerator.SetCertReq(true);
                                if (tsaPolicyOID != null && tsaPolicyOID != "")
                                    tstRequestGenerator.SetReqPolicy(tsaPolicyOID);
                                string algorithmId = "";
                                // Each member maps to its dotted digest OID; any other value
                                // leaves algorithmId empty.
                                switch (TSA_HashAlgorithm)
                                {
                                    case global::EldeRia.QuavaVan.HashAlgorithm.SHA1:
                                        {
                                            algorithmId = _ID_SHA1_OID_; // "1.3.14.3.2.26"
                                        }
                                        break;
                                    case global::EldeRia.QuavaVan.HashAlgorithm.SHA256:
                                        {
                                            algorithmId = "2.16.840.1.101.3.4.2.1";
                                        }
                                        break;
                                    case global::EldeRia.QuavaVan.HashAlgorithm.SHA384:
                                        {
                                            algorithmId = "2.16.840.1.101.3.4.2.2";
                                        }
                                        break;
                                    case global::EldeRia.QuavaVan.HashAlgorithm.SHA512:
                                        {
                                            algorithmId = "2.16.840.1.101.3.4.2.3";
                                        }
                                        break;
                                }
                                // The nonce is a random non-negative value below 2^32.
                                Org.BouncyCastle.Security.SecureRandom rnd = new Org.BouncyCastle.Security.SecureRandom();
                                Org.BouncyCastle.Math.BigInteger bc_nonce = new Org.BouncyCastle.Math.BigInteger(32, rnd);
                                var tsRequest = tstRequestGenerator.Generate(algorithmId, hash, bc_nonce);
                                byte[] rawRequest = tsRequest.GetEncoded();
                                // CreateTimestamp receives the raw request, the PFX path and
                                // password, and the policy; it reports its own errors through
                                // LastError.
                                tsa = global::EldeRia.QuavaVan.Timestamping.CreateTimestamp.CreateTimeStamp(rawRequest, TSA_PFXPath, tsaPolicyOID, TSA_PFX_Password, ref LastError, true);
                            }
                            catch (Exception ex)
                            {
                                LastError = ex.Message;
                            }
                            // A token of 10 bytes or fewer is treated as no token, and the input
                            // is not changed.
                            if ((tsa != null && tsa.Length > 10))
                            {
                                try
                                {
                                    // The same token bytes are read twice through separate
                                    // streams, so that each of the two unsigned attributes gets
                                    // its own parsed sequence. Both are added to the unsigned
                                    // attributes the signer already has.
                                    Org.BouncyCastle.Asn1.Asn1InputStream readerA = new Org.BouncyCastle.Asn1.Asn1InputStream(new MemoryStream(tsa));
                                    Org.BouncyCastle.Asn1.Asn1EncodableVector unsignedAttrA = cSigner.UnsignedAttributes == null ? new Org.BouncyCastle.Asn1.Asn1EncodableVector() : cSigner.UnsignedAttributes.ToAsn1EncodableVector();
                                    Org.BouncyCastle.Asn1.Asn1EncodableVector vA = new Org.BouncyCastle.Asn1.Asn1EncodableVector();
                                    vA.Add(new Org.BouncyCastle.Asn1.DerObjectIdentifier(_ID_TIME_STAMP_TOKEN_)); // (id-aa-signatureTimeStampToken)
                                    var xA = (Org.BouncyCastle.Asn1.Asn1Sequence)readerA.ReadObject();
                                    vA.Add(new Org.BouncyCastle.Asn1.DerSet(xA));
                                    unsignedAttrA.Add(new Org.BouncyCastle.Asn1.DerSequence(vA));
                                    Org.BouncyCastle.Asn1.Asn1InputStream readerB = new Org.BouncyCastle.Asn1.Asn1InputStream(new MemoryStream(tsa));
                                    Org.BouncyCastle.Asn1.Asn1EncodableVector vB = new Org.BouncyCastle.Asn1.Asn1EncodableVector();
                                    vB.Add(new Org.BouncyCastle.Asn1.DerObjectIdentifier("1.2.840.113549.1.9.16.2.25"));
                                    var xB = (Org.BouncyCastle.Asn1.Asn1Sequence)readerB.ReadObject();
                                    vB.Add(new Org.BouncyCastle.Asn1.DerSet(xB));
                                    unsignedAttrA.Add(new Org.BouncyCastle.Asn1.DerSequence(vB));
                                    // The stamped signer is taken out of the list and added back
                                    // at the end, so the other signers keep their relative order.
                                    signersList.Remove(cSigner);
                                    // The new table holds the signer's earlier unsigned
                                    // attributes and the time stamp.
                                    cSigner = Org.BouncyCastle.Cms.SignerInformation.ReplaceUnsignedAttributes(cSigner, new Org.BouncyCastle.Asn1.Cms.AttributeTable(unsignedAttrA));
                                    signersList.Add(cSigner);
                                    // ReplaceSigners builds a new SignedData with the same content
                                    // and certificates but the updated signer store.
                                    bcSignedData = Org.BouncyCastle.Cms.CmsSignedData.ReplaceSigners(bcSignedData, new Org.BouncyCastle.Cms.SignerInformationStore(signersList));
                                    byte[] cmsEncoded = bcSignedData.GetEncoded();
                                    // The result is returned only if encoding produced bytes.
                                    // Every failure path in this method yields an empty array;
                                    // building the request or the CMS reports its error.
                                    if ((cmsEncoded != null && cmsEncoded.Length > 0))
                                        ret = cmsEncoded;
                                }
                                catch (Exception ex)
                                {
                                    LastError = ex.Message;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return ret;
        }

        /// <summary>
        /// Signs msg through SignMsg and then time-stamps the signer whose certificate serial
        /// number matches signerCert. It attaches the token under both unsigned attribute types and
        /// re-encodes. Any exception, including a SignMsg failure, leaves an empty result with the
        /// exception message in LastError.
        /// </summary>
        private byte[] SignMsgTSA(byte[] msg, ref System.Security.Cryptography.X509Certificates.X509Certificate2 signerCert, [Optional][DefaultParameterValue("")] string DocumentName, [Optional][DefaultParameterValue("")] string DocumentDescription, [Optional][DefaultParameterValue("")] ref string LastError, bool IncludeCRL = false, bool Encapsulate = true, string PIN = "")
        {
            byte[] ret = new byte[0];
            try
            {
                // An empty result from SignMsg makes this constructor throw, so the parser's
                // message replaces the signing error in LastError.
                var bcSignedData = new Org.BouncyCastle.Cms.CmsSignedData(SignMsg(msg, ref signerCert, DocumentName, DocumentDescription, ref LastError, IncludeCRL, Encapsulate, PIN));
                Org.BouncyCastle.Cms.SignerInformationStore signers = bcSignedData.GetSignerInfos();
                byte[] signatureValue = null;
                Org.BouncyCastle.Cms.SignerInformation cSigner = null;
                Org.BouncyCastle.X509.X509Certificate cmsCertificate = DotNetUtilities.FromX509Certificate(signerCert);
                IList signersList = new ArrayList();
                // Signers are matched only by serial number text. Non-matching signers are kept
                // unchanged, and if several match, the last one wins.
                foreach (Org.BouncyCastle.Cms.SignerInformation signer in signers.GetSigners())
                {
                    if ((signer.SignerID.SerialNumber.ToString() != cmsCertificate.SerialNumber.ToString()))
                    {
                        signersList.Add(signer);
                    }
                    else
                    {
                        cSigner = signer;
                    }
                }
                // When no signer matched, cSigner is null here and the resulting exception ends in
                // the empty return value.
                signatureValue = cSigner.GetSignature();
                // The .NET hash classes are used with TimeStamping.HashAlgorithm, the same setting
                // GetTimestampToken uses to label the imprint in the request.
                byte[] tsa = GetTimestampToken(this.ComputeHash(signatureValue, TimeStamping.HashAlgorithm, false));
                Org.BouncyCastle.Asn1.Asn1InputStream readerA = new Org.BouncyCastle.Asn1.Asn1InputStream(new MemoryStream(tsa));
                Org.BouncyCastle.Asn1.Asn1EncodableVector unsignedAttributes = new Org.BouncyCastle.Asn1.Asn1EncodableVector();
                Org.BouncyCastle.Asn1.Asn1EncodableVector v = new Org.BouncyCastle.Asn1.Asn1EncodableVector();
                v.Add(new Org.BouncyCastle.Asn1.DerObjectIdentifier(_ID_TIME_STAMP_TOKEN_)); // (id-aa-signatureTimeStampToken)
                var x = (Org.BouncyCastle.Asn1.Asn1Sequence)readerA.ReadObject();
                v.Add(new Org.BouncyCastle.Asn1.DerSet(x));
                unsignedAttributes.Add(new Org.BouncyCastle.Asn1.DerSequence(v));
                Org.BouncyCastle.Asn1.Asn1InputStream readerB = new Org.BouncyCastle.Asn1.Asn1InputStream(new MemoryStream(tsa));
                Org.BouncyCastle.Asn1.Asn1EncodableVector vB = new Org.BouncyCastle.Asn1.Asn1EncodableVector();
                vB.Add(new Org.BouncyCastle.Asn1.DerObjectIdentifier("1.2.840.113549.1.9.16.2.25"));
                var xB = (Org.BouncyCastle.Asn1.Asn1Sequence)readerB.ReadObject();
                vB.Add(new Org.BouncyCastle.Asn1.DerSet(xB));
                unsignedAttributes.Add(new Org.BouncyCastle.Asn1.DerSequence(vB));
                // The new table replaces the signer's unsigned attributes; SignMsg produces none.
                cSigner = Org.BouncyCastle.Cms.SignerInformation.ReplaceUnsignedAttributes(cSigner, new Org.BouncyCastle.Asn1.Cms.AttributeTable(unsignedAttributes));
                // The stamped signer is added after the unchanged ones, so it ends up last in the
                // new store.
                signersList.Add(cSigner);
                bcSignedData = Org.BouncyCastle.Cms.CmsSignedData.ReplaceSigners(bcSignedData, new Org.BouncyCastle.Cms.SignerInformationStore(signersList));
                // The re-encoded structure keeps the content and certificates from SignMsg's
                // output, with only the stamped signer changed.
                ret = bcSignedData.GetEncoded();
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
            }

            return ret;
        }
    }
}
