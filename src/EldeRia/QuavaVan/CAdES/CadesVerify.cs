using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using EldeRia.QuavaVan.Timestamping;
using Microsoft.VisualBasic;

using Org.BouncyCastle;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.Utilities.IO;
using Org.BouncyCastle.Utilities.Encoders;

using Org.BouncyCastle.X509.Store;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Cms;


namespace EldeRia.QuavaVan.CAdES
{
    /// <summary>
    /// Class to Verify a CAdES formatted PKCS#7 binary signature.
    /// CAdES uses PKCS#7 SignedData format.
    /// </summary>
    /// <remarks></remarks>
    [Serializable()]
    class CadesVerify
    {
        private const string _ID_TIME_STAMP_TOKEN_ = "1.2.840.113549.1.9.16.2.14";
        private CmsSignedData cmsSignedData;
        /// <summary>
        /// Never null once a constructor returns, because processSignedFile assigns a list even
        /// when the bytes are not CMS signed data.
        /// </summary>
        private List<CadesSignatureInfo> signatureInfos;
        public string DocumentName;
        public byte[] UnsignedDocument;

        #region "Properties - Get/Set"
        /// <summary>
        /// A list of signature info items
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public List<CadesSignatureInfo> Signatures
        {
            get
            {
                return signatureInfos;
            }
        }
        #endregion

        /// <summary>
        /// Opens and verifies a signed CAdES file
        /// </summary>
        /// <param name="signedFile">Path to *.p7m file</param>
        /// <remarks></remarks>
        public CadesVerify(string signedFile)
        {
            // static and taken off before it is added: registered once, keeping no verifier alive
            AppDomain.CurrentDomain.UnhandledException -=
                new UnhandledExceptionEventHandler(MyHandler);
            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler(MyHandler);
            // Only a name with an inner dot is taken. For example "report.pdf.p7m" gives
            // "report.pdf", while "report.p7m" leaves DocumentName null. A document-name attribute
            // in any signature overrides this later.
            if (Path.GetFileNameWithoutExtension(signedFile).Contains("."))
            {
                DocumentName = Path.GetFileNameWithoutExtension(signedFile);
            }

            // handle PEM Encoded 7 files
            // incoming file may be in PEM format which is a BASE64 encoding of the PKCS7 *.p7m file
            // so try to convert from BASE64 to a binary byte() array first, if that fails then
            // try loading the file as raw binary directly.
            try
            {
                // The retry below runs only when reading or base64 decoding throws. Text that
                // decodes but is not CMS yields an empty signature list instead, because
                // processSignedFile does not throw for that.
                string unsafeString = File.ReadAllText(signedFile).Replace("-----BEGIN PKCS7-----", "").Replace("-----END PKCS7-----", "");
                processSignedFile(Convert.FromBase64String(unsafeString));
            }
            catch (Exception ex)
            {
                processSignedFile(File.ReadAllBytes(signedFile));
            }
        }

        /// <summary>
        /// Verify a CAdES formatted PKCS #7 binary signature.
        /// </summary>
        /// <param name="signedArray">Binary PKCS #7 object (may be DER encoded or BER encoded) per IETF RFC 5652.  This byte array is actually a COM SafeByteArray, containing VB ASCII Bytes.</param>
        /// <remarks></remarks>
        public CadesVerify(byte[] signedArray)
        {
            processSignedFile(signedArray);
            AppDomain.CurrentDomain.UnhandledException -=
                new UnhandledExceptionEventHandler(MyHandler);
            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler(MyHandler);
        }
        //ignore errors
        public static void MyHandler(Object sender, UnhandledExceptionEventArgs args)
        {
            Information.Err().Clear();
        }
        private void processSignedFile(byte[] signedArray, byte[] orgdata = null)
        {
            try
            {
                cmsSignedData = new CmsSignedData(signedArray);
            }
            catch (Exception ex)
            {
                // no CMS signed data: no signatures
                signatureInfos = new List<CadesSignatureInfo>();
                return;
            }
            try
            {
                // With detached content SignedContent is null and this throws. UnsignedDocument
                // then keeps its value unless orgdata is supplied.
                UnsignedDocument = (byte[])cmsSignedData.SignedContent.GetContent();
            }
            catch (Exception ex)
            {
                // error - PDFs usually return an exception
                if (orgdata != null && orgdata.Length > 0)
                {
                    UnsignedDocument = orgdata;
                }
            }
            // Holds one entry per SignerInformation, even when every attribute lookup below fails.
            signatureInfos = new List<CadesSignatureInfo>();

            // check each signature
            foreach (SignerInformation signer in cmsSignedData.GetSignerInfos().GetSigners())
            {
                // Each lookup below is independent. A missing or malformed attribute leaves only
                // its own field at the default.
                CadesSignatureInfo signatureInfo = new CadesSignatureInfo();
                Org.BouncyCastle.Asn1.Cms.Attribute mattribute;

                // look for document name attribute
                try
                {
                    // A missing attribute indexes to null. The exception that follows is how "not
                    // present" is handled.
                    mattribute = signer.SignedAttributes[new Org.BouncyCastle.Asn1.DerObjectIdentifier("1.3.6.1.4.1.311.88.2.1")];
                    Pkcs9DocumentName name = new Pkcs9DocumentName(mattribute.AttrValues[0].GetEncoded());
                    if (!string.IsNullOrEmpty(name.DocumentName))
                    {
                        // DocumentName belongs to the verifier, not the signature, so the last
                        // signer carrying a non-empty name wins.
                        DocumentName = name.DocumentName;
                    }
                }
                catch (Exception ex)
                {
                }

                // look for document description attribute (reason for signing)
                try
                {
                    mattribute = signer.SignedAttributes[new Org.BouncyCastle.Asn1.DerObjectIdentifier("1.3.6.1.4.1.311.88.2.2")];
                    Pkcs9DocumentDescription name = new Pkcs9DocumentDescription(mattribute.AttrValues[0].GetEncoded());
                    if (!string.IsNullOrEmpty(name.DocumentDescription))
                    {
                        signatureInfo.SignatureReason = name.DocumentDescription;
                    }
                }
                catch (Exception ex)
                {
                }

                // look for clock time when this document was signed
                try
                {
                    mattribute = signer.SignedAttributes[CmsAttributes.SigningTime];
                    Pkcs9SigningTime name = new Pkcs9SigningTime(mattribute.AttrValues[0].GetEncoded());
                    signatureInfo.SignatureTime = name.SigningTime;
                }
                catch (Exception ex)
                {
                    signatureInfo.SignatureTime = DateTime.MinValue;
                }

                // look for an attached timestamp within each signature
                try
                {
                    // Only the first value of the attribute is parsed. Any further tokens in it
                    // are ignored.
                    mattribute = signer.UnsignedAttributes[new Org.BouncyCastle.Asn1.DerObjectIdentifier(_ID_TIME_STAMP_TOKEN_)];
                    TimestampInfo ti = new TimestampInfo(mattribute.AttrValues[0].GetEncoded());
                    signatureInfo.TimestampInfo = ti;
                    signatureInfo.SignatureIsTimestamped = true;
                }
                catch (Exception ex)
                {
                    signatureInfo.SignatureIsTimestamped = false;
                }

                // find the X.509 v3 certificate within this signature (there may be more than one signature)
                try
                {
                    ArrayList certificates = new ArrayList();
                    IX509Store certDetails = X509StoreFactory.Create("Certificate/Collection", new X509CollectionStoreParameters(certificates));
                    certDetails = cmsSignedData.GetCertificates("Collection");
                    // Only the first certificate matching the signer ID is used. With no match,
                    // reading or encoding it fails into the outer catch, so the certificate stays
                    // null and SignatureIsValid stays false.
                    IEnumerator enumCerts = certDetails.GetMatches(signer.SignerID).GetEnumerator();
                    enumCerts.MoveNext();
                    Org.BouncyCastle.X509.X509Certificate cert = (Org.BouncyCastle.X509.X509Certificate)enumCerts.Current;
                    signatureInfo.SignatureCertificate = new X509Certificate2(cert.GetEncoded());

                    try  // verify the cryptographic validity of the signature using the public key
                    {
                        // Checks the signature with this public key only. It does not build the
                        // certificate chain or check the certificate's validity period.
                        signatureInfo.SignatureIsValid = signer.Verify(cert.GetPublicKey());
                    }
                    catch (Exception ex)
                    {
                        signatureInfo.SignatureIsValid = false;
                    }
                }
                catch (Exception ex)
                {
                    // not found
                }

                // examine the OID of the hash algorithm used to sign the document. Note the hash
                // algorithm is stored with the signature attributes, not with the certificate
                // because a single X.509 digital certificate may be used to sign multiple documents
                // with different hash algorithms.
                try
                {
                    signatureInfo.HashAlgorithm = new Oid(signer.DigestAlgOid);
                }
                catch (Exception ex)
                {
                }

                // attach this signature to list of signature returned to the end user
                signatureInfos.Add(signatureInfo);
            }
        }
    }
}
