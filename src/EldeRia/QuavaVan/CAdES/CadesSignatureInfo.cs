/*
 * Holds the results for one signer of a PKCS#7 signature, which CadesVerify fills in per signer:
 * the digest algorithm, the signer certificate, whether the signature checked out, the reason
 * text, the signing time and any attached timestamp. Construction sets "nothing found" defaults,
 * so a property that the verifier cannot read keeps its default value. Construction also hooks a
 * static process-wide unhandled-exception handler.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using EldeRia.QuavaVan.Timestamping;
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
using Microsoft.VisualBasic;

namespace EldeRia.QuavaVan.CAdES
{
    /// <summary>
    /// Contains a CAdES formatted PKCS #7 binary signature's attributes.
    /// CAdES uses PKCS#7 SignedData format.
    /// </summary>
    /// <remarks></remarks>
    [Serializable()]
    class CadesSignatureInfo
    {
        /// <summary>
        /// Taken from the signer's digest algorithm, not from the certificate. It stays null if
        /// that OID cannot be wrapped.
        /// </summary>
        private Oid _HashAlgorithm;
        /// <summary>
        /// Null when no certificate in the signed data matches the signer ID.
        /// </summary>
        private X509Certificate2 _SignatureCertificate;
        private bool _SignatureIsTimestamped;
        /// <summary>
        /// Becomes true only after a signer certificate was found and verifying with its public key
        /// succeeded.
        /// </summary>
        private bool _SignatureIsValid;
        private string _SignatureReason;
        /// <summary>
        /// When the signing-time attribute is absent, this is DateTime.MinValue, which is the same
        /// value that new DateTime() gives at construction.
        /// </summary>
        private DateTime _SignatureTime;
        /// <summary>
        /// Set only when an unsigned timestamp-token attribute parses, which is the same moment
        /// SignatureIsTimestamped becomes true. Otherwise it stays null.
        /// </summary>
        public TimestampInfo TimestampInfo;

        #region "Properties - Get/Set"
        public Oid HashAlgorithm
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
        public X509Certificate2 SignatureCertificate
        {
            get
            {
                return _SignatureCertificate;
            }
            set
            {
                _SignatureCertificate = value;
            }
        }
        public bool SignatureIsTimestamped
        {
            get
            {
                return _SignatureIsTimestamped;
            }
            set
            {
                _SignatureIsTimestamped = value;
            }
        }
        public bool SignatureIsValid
        {
            get
            {
                return _SignatureIsValid;
            }
            set
            {
                _SignatureIsValid = value;
            }
        }
        public string SignatureReason
        {
            get
            {
                return _SignatureReason;
            }
            set
            {
                _SignatureReason = value;
            }
        }
        public DateTime SignatureTime
        {
            get
            {
                return _SignatureTime;
            }
            set
            {
                _SignatureTime = value;
            }
        }
        #endregion
        //New
        public CadesSignatureInfo()
        {
            _SignatureCertificate = null;
            _SignatureIsTimestamped = false;
            _SignatureIsValid = false;
            // An empty string, not null, means no document-description attribute supplied a
            // reason.
            _SignatureReason = "";
            _SignatureTime = new DateTime();
            // static and taken off before it is added: registered once, keeping no instance alive
            AppDomain.CurrentDomain.UnhandledException -=
                new UnhandledExceptionEventHandler(MyHandler);
            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler(MyHandler);
        }
        //ignore errors
        public static void MyHandler(Object sender, UnhandledExceptionEventArgs args)
        {
            // Resets the Visual Basic Err object's error state and does nothing else with the
            // exception.
            Information.Err().Clear();
        }
    }
}
