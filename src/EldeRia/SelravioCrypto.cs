/*
 * Exposes RSA operations to COM clients, each working on a certificate chosen by serial number or
 * fingerprint. The public sign, verify, decrypt and encrypt methods follow one pattern. When both
 * identifiers are blank, they look up a serial through get_SerialNumberFirstCert, trying true and
 * then false. They then obtain a CSP key through GetPublicKey or GetPrivateKey, run the RSA call,
 * record the certificate in LastX509Cert and clear the key. Failures are logged through
 * PlainHelper and return false or an empty array instead of throwing. Signing can instead go
 * through Crypto.get_AloahasignHASH_BA, first copying the stored PIN into PlainHelper's cache.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
//reference Microsoft.VisualBasic.dll
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;



namespace EldeRia
{
    [global::Microsoft.VisualBasic.ComClass(SelravioCrypto.ClassId, SelravioCrypto.InterfaceId, SelravioCrypto.EventsId)]
    [Guid(SelravioCrypto.ClassId)]
    [ClassInterface(ClassInterfaceType.None)]
    internal partial class SelravioCrypto : SelravioCrypto._SelravioCrypto, iSelravioCrypto
    {
        /// <summary>
        /// Used by both the ComClass and Guid attributes, so it is the registered COM class
        /// identity; changing it breaks clients registered against the old value.
        /// </summary>
        public const string ClassId = "f5759185-7a19-47b5-b4b7-37443c59baac";

        /// <summary>
        /// Also the Guid of the nested _SelravioCrypto dispatch interface below.
        /// </summary>
        public const string InterfaceId = "d5a87e3b-40a6-45dc-9640-a6f00afa4a15";

        /// <summary>
        /// Passed only to the ComClass attribute as the events interface identifier.
        /// </summary>
        public const string EventsId = "b82ac673-49d6-45ae-a07c-ae70fc62f522";

        private const int CAPICOM_LOCAL_MACHINE_STORE = 1;
        private const int CAPICOM_CURRENT_USER_STORE = 2;
        private const int CAPICOM_STORE_OPEN_READ_ONLY = 0;
        private const int CAPICOM_STORE_OPEN_READ_WRITE = 1;
        private const int CAPICOM_KEY_SPEC_KEYEXCHANGE = 1;
        private const int CAPICOM_KEY_SPEC_SIGNATURE = 2;

        /// <summary>
        /// Held as object and set to a boxed 0 by the constructor.
        /// </summary>
        private object CAPICOM_ENCODE_BASE64;
        private RSAParameters rsaPubParams;
        private RSAParameters rsaPrivateParams;
        private string LastPublicKey;
        /// <summary>
        /// Set only after a verify, sign, decrypt or encrypt call returns without an exception, so
        /// it holds the certificate of the last such operation.
        /// </summary>
        private X509Certificate LastX509Cert;
        private string LastCertString;
        private string LastSearchCert;
        private string RSAAESexistsCache;
        /// <summary>
        /// When non-empty, it is written into PlainHelper's permanent cache under the fingerprint
        /// before the fallback signing call in get_SignHashBA.
        /// </summary>
        private string _PIN;
        private System.Security.SecureString _sPIN;
        /// <summary>
        /// Takes the place of an empty FingerPrint in the signing fallback; it starts as an empty
        /// string, which disables that substitution.
        /// </summary>
        private string lastPrivateKeyFinger;
        private bool _DoNotIncludeSignedAttributes;
        private X509Certificate2 _TSACert;

        /// <summary>
        /// PlainHelper.LogFileName is set through the type, so every new instance resets that
        /// shared value for the whole process.
        /// </summary>
        public SelravioCrypto()
        {
            CAPICOM_ENCODE_BASE64 = 0;
            LastX509Cert = null;
            _PIN = "";
            _sPIN = new System.Security.SecureString();
            lastPrivateKeyFinger = "";
            _DoNotIncludeSignedAttributes = false;
            PlainHelper.LogFileName = "SelravioDotNetCrypto.log";
        }

        /// <summary>
        /// Late-bound COM clients call members by these DispId numbers, so existing numbers must
        /// not be reassigned when members are added or reordered.
        /// </summary>
        [ComVisible(true)]
        [Guid(SelravioCrypto.InterfaceId)]
        public interface _SelravioCrypto
        {
            [DispId(1)]
            int info();
            [DispId(6)]
            void test();
            [DispId(7)]
            byte[] get_Hash(string String2Hash, int HashType = 1);
            [DispId(12)]
            bool get_SignedHashBA_Valid(string SerialNumber, string FingerPrint, byte[] Hash, byte[] Signature);
            [DispId(13)]
            byte[] get_SignHashBA(string SerialNumber, string FingerPrint, byte[] Hash);
            [DispId(14)]
            byte[] get_DecryptPrivateKeyBA(string SerialNumber, string FingerPrint, byte[] InputData, bool DoNotUsePKCS1 = false);
            [DispId(15)]
            byte[] get_EncryptPublicKeyBA(string SerialNumber, string FingerPrint, byte[] InputData, bool DoNotUsePKCS1 = false);
            [DispId(16)]
            bool GetPublicKeyNET(string SerialNumber, string FingerPrint, ref X509Certificate X509Cert, ref RSACryptoServiceProvider PublicKey);
            [DispId(17)]
            bool GetPrivateKeyNET(string SerialNumber, string FingerPrint, ref X509Certificate X509Cert, ref RSACryptoServiceProvider PrivateKey);
            [DispId(18)]
            bool GetPublicKey(string SerialNumber, string FingerPrint, ref X509Certificate X509Cert, ref RSACryptoServiceProvider PublicKey);
            [DispId(19)]
            bool GetPrivateKey(string SerialNumber, string FingerPrint, ref X509Certificate X509Cert, ref RSACryptoServiceProvider PrivateKey);
            [DispId(20)]
            string get_PFXSerial(string PFXPath, string pass);
            [DispId(21)]
            byte[] makeTSA(byte[] Hash, string URL = "http://SelravioTimestamper");
            [DispId(22)]
            byte[] get_CMS_Signature(string CertificateSerialNumber, string Data, int HashType = 1, bool Detached = true);
            [DispId(23)]
            byte[] get_CMS_SignaturePlain(string CertificateSerialNumber, string Data, int HashType = 1, bool Detached = true);
            [DispId(24)]
            byte[] get_CMS_SignatureFile(string CertificateSerialNumber, string FilePath, int HashType = 1, bool Detached = true);
            [DispId(25)]
            byte[] get_VB6Signature(string CertificateSerialNumber, byte[] UniCodeData, int HashType = 1, bool Detached = true);
            [DispId(26)]
            byte[] get_CMS_Signature(string CertificateSerialNumber, byte[] UniCodeData, int HashType = 1, bool Detached = true);
            [DispId(27)]
            byte[] get_CounterSign_CMSSignature(string CertificateSerialNumber, byte[] PKCS7Data, int HashType = 1);
            [DispId(29)]
            byte[] get_AuthenticodeTimeStamp(string CertificateSerialNumber, byte[] AuthenticodeRequest, int HashType = 1);
            [DispId(30)]
            void WriteEventLog(string Value, string AModule = "Selravio", int EType = 4, int EventID = 0);
            [DispId(31)]
            byte[] get_CertBA(string SerialNumber, string finger);
            [DispId(32)]
            X509Certificate2 get_CertObj(string SerialNumber, string finger);
        }

        /// <summary>
        /// The interface defaults of HashType = 1 correspond to SHA1 here.
        /// </summary>
        public enum HashTypes
        {
            SHA1 = 1,
            SHA256 = 2,
            SHA384 = 3,
            RIPEMD160 = 4,
            SHA512 = 5,
            Registry = 99
        }

        /// <summary>
        /// Returns true only when the certificate's public key verifies Signature over the
        /// precomputed Hash. The digest algorithm is not passed in; it is inferred from the hash
        /// length. A hash of 10 bytes or fewer returns false without looking up any key. All errors
        /// are logged and reported as false.
        /// </summary>
        public bool get_SignedHashBA_Valid(string SerialNumber, string FingerPrint, byte[] Hash, byte[] Signature)
        {
            bool Result = false;
            X509Certificate tmpCert = null;
            RSACryptoServiceProvider tmpPubKey = null;
            string strOID = "";
            int iHashTyp = 0;
            var emptybyteArray = new byte[0];
            // A null or all-space value counts as blank here, because the VisualBasic Trim returns
            // an empty string for null and spaces are then removed. The non-short-circuit &
            // evaluates both comparisons.
            if (Operators.CompareString(Strings.Trim(SerialNumber).Replace(" ", ""), "", false) == 0 & Operators.CompareString(Strings.Trim(FingerPrint).Replace(" ", ""), "", false) == 0)
            {
                SerialNumber = get_SerialNumberFirstCert("", "", "", true);
            }

            // Runs only if the first lookup still left the serial blank, so the false variant is a
            // second chance rather than an override.
            if (Operators.CompareString(Strings.Trim(SerialNumber).Replace(" ", ""), "", false) == 0 & Operators.CompareString(Strings.Trim(FingerPrint).Replace(" ", ""), "", false) == 0)
            {
                SerialNumber = get_SerialNumberFirstCert("", "", "", false);
            }

            // The digest length selects the OID. For example, a 32-byte hash maps to the SHA256
            // OID and a 20-byte hash maps to SHA1.
            iHashTyp = Hash.Length;
            if (iHashTyp > 10)
            {
                switch (iHashTyp)
                {
                    case 16:
                        {
                            strOID = CryptoConfig.MapNameToOID("MD5");
                            break;
                        }

                    case 20:
                        {
                            strOID = CryptoConfig.MapNameToOID("SHA1");
                            break;
                        }

                    case 32:
                        {
                            strOID = CryptoConfig.MapNameToOID("SHA256");
                            break;
                        }

                    case 48:
                        {
                            strOID = CryptoConfig.MapNameToOID("SHA384");
                            break;
                        }

                    case 64:
                        {
                            strOID = CryptoConfig.MapNameToOID("SHA512");
                            break;
                        }

                    // Lengths not listed, such as 28, leave the OID empty and pass it to
                    // VerifyHash as is; any exception that follows is handled by the catch below.
                    default:
                        {
                            strOID = "";
                            break;
                        }
                }

                // GetPublicKey fills tmpCert and tmpPubKey through the ref parameters; a true
                // result can still leave the key null, which the next check handles.
                if (GetPublicKey(SerialNumber, FingerPrint, ref tmpCert, ref tmpPubKey))
                {
                    if (tmpPubKey is object)
                    {
                        try
                        {
                            // LastX509Cert is updated whether the signature matched or not, as
                            // long as VerifyHash did not throw.
                            Result = tmpPubKey.VerifyHash(Hash, strOID, Signature);
                            LastX509Cert = tmpCert;
                            tmpPubKey.Clear();
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            string errmsg1 = ex.Message;
                            string errmsg2 = "";
                            try
                            {
                                // The retry builds a fresh provider on the same CSP container name
                                // and key number and verifies again. The two error messages are
                                // logged only when this second attempt also fails.
                                var tmpCparams = new CspParameters();
                                tmpCparams.KeyContainerName = tmpPubKey.CspKeyContainerInfo.KeyContainerName;
                                tmpCparams.KeyNumber = (int)tmpPubKey.CspKeyContainerInfo.KeyNumber;
                                var tmpPubKey2 = new RSACryptoServiceProvider(tmpCparams);
                                Result = tmpPubKey2.VerifyHash(Hash, strOID, Signature);
                                tmpPubKey2.Clear();
                                tmpPubKey2 = null;
                                tmpPubKey.Clear();
                                tmpPubKey = null;
                            }
                            catch (Exception ex2)
                            {
                                ProjectData.SetProjectError(ex2);
                                errmsg2 = ex2.Message;
                                PlainHelper.Logge("Verify Error 1: " + errmsg1, false);
                                PlainHelper.Logge("Verify Error 2: " + errmsg2, false);
                                ProjectData.ClearProjectError();
                            }

                            // The ProjectData calls keep VB's Err state in step with the
                            // exception; clearing it stops later Err checks from seeing an error
                            // that was already handled.
                            ProjectData.ClearProjectError();
                        }
                    }
                    else
                        PlainHelper.Logge("Validation key not referenced", false);
                }
            }

            // These only drop local references; unlike the success path, the key is not cleared
            // here.
            if (!(tmpPubKey is null))
                tmpPubKey = null;
            if (!(tmpCert is null))
                tmpCert = null;
            // Resets the VB Err object so the COM caller does not see a stale error after a
            // handled exception.
            Information.Err().Clear();
            return Result;
        }

        /// <summary>
        /// Returns an RSA signature over the precomputed Hash, or an empty array. It uses the same
        /// blank-identifier lookup and length-to-OID mapping as the verify method. When no CSP key
        /// object can be obtained, it signs through Crypto.get_AloahasignHASH_BA using the
        /// fingerprint instead.
        /// </summary>
        public byte[] get_SignHashBA(string SerialNumber, string FingerPrint, byte[] Hash)
        {
            X509Certificate tmpCert = null;
            RSACryptoServiceProvider tmpSignKey = null;
            string strOID = "";
            int iHashTyp = 0;
            var emptybyteArray = new byte[0];
            if (Operators.CompareString(Strings.Trim(SerialNumber).Replace(" ", ""), "", false) == 0 & Operators.CompareString(Strings.Trim(FingerPrint).Replace(" ", ""), "", false) == 0)
            {
                SerialNumber = get_SerialNumberFirstCert("", "", "", true);
            }

            if (Operators.CompareString(Strings.Trim(SerialNumber).Replace(" ", ""), "", false) == 0 & Operators.CompareString(Strings.Trim(FingerPrint).Replace(" ", ""), "", false) == 0)
            {
                SerialNumber = get_SerialNumberFirstCert("", "", "", false);
            }

            // The result stays empty when the hash is 10 bytes or shorter, when every signing path
            // fails, or when the fallback has no fingerprint to use.
            var rsaSignature = emptybyteArray;
            iHashTyp = Hash.Length;
            if (iHashTyp > 10)
            {
                switch (iHashTyp)
                {
                    case 16:
                        {
                            strOID = CryptoConfig.MapNameToOID("MD5");
                            break;
                        }

                    case 20:
                        {
                            strOID = CryptoConfig.MapNameToOID("SHA1");
                            break;
                        }

                    case 32:
                        {
                            strOID = CryptoConfig.MapNameToOID("SHA256");
                            break;
                        }

                    case 48:
                        {
                            strOID = CryptoConfig.MapNameToOID("SHA384");
                            break;
                        }

                    case 64:
                        {
                            strOID = CryptoConfig.MapNameToOID("SHA512");
                            break;
                        }

                    default:
                        {
                            strOID = "";
                            break;
                        }
                }

                if (GetPrivateKey(SerialNumber, FingerPrint, ref tmpCert, ref tmpSignKey))
                {
                    // GetPrivateKey succeeded but returned no key object, so this takes the same
                    // fallback as the branch where GetPrivateKey fails.
                    if (tmpSignKey is null)
                    {
                        PlainHelper.Logge("Could not get private key", false);
                        // The fingerprint is substituted only when it is exactly empty, with no
                        // trimming. For example, FingerPrint "" and lastPrivateKeyFinger "AB CD"
                        // make the fallback use "AB CD", while FingerPrint " " is kept as given.
                        if (Operators.CompareString(FingerPrint, "", false) == 0 & !(Operators.CompareString(lastPrivateKeyFinger, "", false) == 0))
                        {
                            FingerPrint = lastPrivateKeyFinger;
                        }

                        if (!(Operators.CompareString(FingerPrint, "", false) == 0))
                        {
                            if (!(Operators.CompareString(_PIN, "", false) == 0))
                            {
                                // The cache key has its spaces removed, so "AB CD" is stored as
                                // "ABCD", but the signing call below still receives the
                                // fingerprint with spaces.
                                PlainHelper.set_PermCache(FingerPrint.Replace(" ", ""), _PIN);
                            }

                            rsaSignature = Crypto.get_AloahasignHASH_BA(FingerPrint, Hash);
                        }
                    }
                    else
                    {
                        try
                        {
                            // The key is cleared right after signing, and the certificate is
                            // recorded only when SignHash returned.
                            rsaSignature = tmpSignKey.SignHash(Hash, strOID);
                            LastX509Cert = tmpCert;
                            tmpSignKey.Clear();
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            string errmsg1 = ex.Message;
                            string errmsg2 = "";
                            try
                            {
                                // The retry reopens the same CSP container and key number in a new
                                // provider and signs again. Both messages are logged only if this
                                // attempt also throws.
                                var tmpCparams = new CspParameters();
                                tmpCparams.KeyContainerName = tmpSignKey.CspKeyContainerInfo.KeyContainerName;
                                tmpCparams.KeyNumber = (int)tmpSignKey.CspKeyContainerInfo.KeyNumber;
                                var tmpSignKey2 = new RSACryptoServiceProvider(tmpCparams);
                                rsaSignature = tmpSignKey2.SignHash(Hash, strOID);
                                tmpSignKey2.Clear();
                                tmpSignKey2 = null;
                                tmpSignKey.Clear();
                                tmpSignKey = null;
                            }
                            catch (Exception ex2)
                            {
                                ProjectData.SetProjectError(ex2);
                                errmsg2 = ex2.Message;
                                PlainHelper.Logge("Signature Error 1: " + errmsg1, false);
                                PlainHelper.Logge("Signature Error 2: " + errmsg2, false);
                                ProjectData.ClearProjectError();
                            }

                            ProjectData.ClearProjectError();
                        }

                        // The reference is still set after a direct signing or a failed retry, so
                        // it is cleared here; a successful retry has already set it to null.
                        if (tmpSignKey is object)
                            tmpSignKey.Clear();
                    }
                }
                else
                {
                    // GetPrivateKey returned false; the fingerprint-based fallback is tried in the
                    // same way as in the null-key branch above.
                    PlainHelper.Logge("Could not get reference to private key", false);
                    if (Operators.CompareString(FingerPrint, "", false) == 0 & !(Operators.CompareString(lastPrivateKeyFinger, "", false) == 0))
                    {
                        FingerPrint = lastPrivateKeyFinger;
                    }

                    if (!(Operators.CompareString(FingerPrint, "", false) == 0))
                    {
                        if (!(Operators.CompareString(_PIN, "", false) == 0))
                        {
                            PlainHelper.set_PermCache(FingerPrint.Replace(" ", ""), _PIN);
                        }

                        rsaSignature = Crypto.get_AloahasignHASH_BA(FingerPrint, Hash);
                    }
                }
            }

            tmpSignKey = null;
            tmpCert = null;
            Information.Err().Clear();
            return rsaSignature;
        }

        /// <summary>
        /// Decrypts with the certificate's private key and returns the plaintext, or an empty array
        /// on any failure. DoNotUsePKCS1 is passed as the fOAEP argument of
        /// RSACryptoServiceProvider.Decrypt, so true selects OAEP padding and false selects PKCS#1
        /// v1.5. Unlike signing, there is no fingerprint fallback.
        /// </summary>
        public byte[] get_DecryptPrivateKeyBA(string SerialNumber, string FingerPrint, byte[] InputData, bool DoNotUsePKCS1 = false)
        {
            X509Certificate tmpCert = null;
            RSACryptoServiceProvider tmpSignKey = null;
            var emptybyteArray = new byte[0];
            var outData = emptybyteArray;
            if (Operators.CompareString(Strings.Trim(SerialNumber).Replace(" ", ""), "", false) == 0 & Operators.CompareString(Strings.Trim(FingerPrint).Replace(" ", ""), "", false) == 0)
            {
                SerialNumber = get_SerialNumberFirstCert("", "", "", true);
            }

            if (Operators.CompareString(Strings.Trim(SerialNumber).Replace(" ", ""), "", false) == 0 & Operators.CompareString(Strings.Trim(FingerPrint).Replace(" ", ""), "", false) == 0)
            {
                SerialNumber = get_SerialNumberFirstCert("", "", "", false);
            }

            if (GetPrivateKey(SerialNumber, FingerPrint, ref tmpCert, ref tmpSignKey))
            {
                try
                {
                    // Exceptions from Decrypt, for example from a wrong key or a padding mismatch,
                    // are logged and leave outData empty.
                    outData = tmpSignKey.Decrypt(InputData, DoNotUsePKCS1);
                    LastX509Cert = tmpCert;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    PlainHelper.Logge("DecryptPrivateKeyBA Error: " + ex.Message, false);
                    ProjectData.ClearProjectError();
                }
            }
            else
                PlainHelper.Logge("could not reference key!", false);
            // Clear releases the CSP resources held by the key on both the success and the failure
            // path.
            if (tmpSignKey is object)
                tmpSignKey.Clear();
            tmpSignKey = null;
            tmpCert = null;
            Information.Err().Clear();
            return outData;
        }

        /// <summary>
        /// Encrypts with the certificate's public key that GetPublicKey returns, and the padding flag
        /// has the same meaning as in the decrypt method above. Failures return an empty array.
        /// </summary>
        public byte[] get_EncryptPublicKeyBA(string SerialNumber, string FingerPrint, byte[] InputData, bool DoNotUsePKCS1 = false)
        {
            X509Certificate tmpCert = null;
            RSACryptoServiceProvider tmpPubKey = null;
            var emptybyteArray = new byte[0];
            var outData = emptybyteArray;
            if (Operators.CompareString(Strings.Trim(SerialNumber).Replace(" ", ""), "", false) == 0 & Operators.CompareString(Strings.Trim(FingerPrint).Replace(" ", ""), "", false) == 0)
                SerialNumber = get_SerialNumberFirstCert("", "", "", true);
            if (Operators.CompareString(Strings.Trim(SerialNumber).Replace(" ", ""), "", false) == 0 & Operators.CompareString(Strings.Trim(FingerPrint).Replace(" ", ""), "", false) == 0)
                SerialNumber = get_SerialNumberFirstCert("", "", "", false);
            if (GetPublicKey(SerialNumber, FingerPrint, ref tmpCert, ref tmpPubKey))
            {
                try
                {
                    // RSA limits the input size. With PKCS#1 v1.5 a 2048-bit key accepts at most
                    // 256 - 11 = 245 bytes, and with OAEP-SHA1 at most 256 - 42 = 214 bytes.
                    // Longer input throws here and yields an empty array.
                    outData = tmpPubKey.Encrypt(InputData, DoNotUsePKCS1);
                    LastX509Cert = tmpCert;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    PlainHelper.Logge("EncryptPublicKeyBA Error: " + ex.Message, false);
                    ProjectData.ClearProjectError();
                }
            }
            else
                PlainHelper.Logge("could not reference key!", false);
            if (tmpPubKey is object)
                tmpPubKey.Clear();
            tmpPubKey = null;
            tmpCert = null;
            Information.Err().Clear();
            return outData;
        }

        /// <summary>
        /// Exposed as get and set methods rather than a property, and it only reads or replaces the
        /// stored timestamping certificate.
        /// </summary>
        public System.Security.Cryptography.X509Certificates.X509Certificate2 get_TSACert()
        {
            return _TSACert;
        }
        public void set_TSACert(System.Security.Cryptography.X509Certificates.X509Certificate2 value)
        {
            _TSACert = value;
        }

        /// <summary>
        /// Returns the certificate found for a serial number, or null. A null or empty serial skips
        /// the lookup entirely and returns null.
        /// </summary>
        private System.Security.Cryptography.X509Certificates.X509Certificate2 get_FindCert(string CertificateSerialNumber)
        {
            if (CertificateSerialNumber is null)
                CertificateSerialNumber = "";

            X509Certificate2 foundCert = null;
            if (!(string.Compare(CertificateSerialNumber, "", false) == 0))
            {
                try
                {
                    // The lookup is tried with false first. It is repeated with true when nothing
                    // is found or when the result has a blank serial number.
                    X509Certificate2 fCert = get_FindCert_old(CertificateSerialNumber, false);
                    if (fCert is null)
                        fCert = get_FindCert_old(CertificateSerialNumber, true);
                    else if (string.Compare(Strings.Trim(fCert.SerialNumber), "", false) == 0)
                        fCert = get_FindCert_old(CertificateSerialNumber, true);
                    foundCert = fCert;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    // The shared log file name is set again right before logging, so this message
                    // goes to this class's log even if the static value was changed after
                    // construction.
                    PlainHelper.LogFileName = "SelravioDotNetCrypto.log";
                    PlainHelper.Logge("Problem: " + ex.Message, false);
                    // After an exception the true variant is tried once more; an exception from
                    // this call is not caught in this method.
                    foundCert = get_FindCert_old(CertificateSerialNumber, true);
                    ProjectData.ClearProjectError();
                }
            }

            // Runs on every exit, including the empty-serial case, so each call to this method
            // leaves a "Leaving FindCert Property" log line.
            PlainHelper.LogFileName = "SelravioDotNetCrypto.log";
            PlainHelper.Logge("Leaving FindCert Property", false);
            Information.Err().Clear();
            return foundCert;
        }
    }
}
