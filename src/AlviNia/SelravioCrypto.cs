/*
 * Exposes RSA hash signing, signature verification and raw public- and private-key encryption and
 * decryption to COM clients through the _SelravioCrypto dispatch interface. The certificate is
 * chosen by serial number or fingerprint. Each byte-array operation first fetches a serial number
 * when both identifiers are blank. It then asks GetPublicKey or GetPrivateKey for the certificate
 * and RSACryptoServiceProvider, runs the key operation, and stores the certificate in LastX509Cert
 * when the first attempt succeeds. Errors inside the key operations are logged through PlainHelper
 * and become false or an empty array. Those paths include a retry on a freshly opened key
 * container and, for signing, a fallback to Crypto.get_AloahasignHASH_BA.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using System.Dynamic;

namespace AlviNia
{
    [Guid("f5759185-7a19-47b5-b4b7-37443c59baac")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComClass("f5759185-7a19-47b5-b4b7-37443c59baac", "d5a87e3b-40a6-45dc-9640-a6f00afa4a15", "b82ac673-49d6-45ae-a07c-ae70fc62f522")]
    internal partial class SelravioCrypto : SelravioCrypto._SelravioCrypto, iSelravioCrypto
    {
        /// <summary>
        /// These three constants repeat the GUIDs in the Guid and ComClass attributes above, and
        /// COM clients locate the class, its interface and its events by them, so every copy must
        /// change together; ClassInterfaceType.None means only the explicitly declared interface is
        /// exposed.
        /// </summary>
        public const string ClassId = "f5759185-7a19-47b5-b4b7-37443c59baac";
        public const string InterfaceId = "d5a87e3b-40a6-45dc-9640-a6f00afa4a15";
        public const string EventsId = "b82ac673-49d6-45ae-a07c-ae70fc62f522";
        private const int CAPICOM_LOCAL_MACHINE_STORE = 1;
        private const int CAPICOM_CURRENT_USER_STORE = 2;
        private const int CAPICOM_STORE_OPEN_READ_ONLY = 0;
        private const int CAPICOM_STORE_OPEN_READ_WRITE = 1;
        private const int CAPICOM_KEY_SPEC_KEYEXCHANGE = 1;
        private const int CAPICOM_KEY_SPEC_SIGNATURE = 2;
        private object CAPICOM_ENCODE_BASE64;
        private RSAParameters rsaPubParams;
        private RSAParameters rsaPrivateParams;
        private string LastPublicKey;
        /// <summary>
        /// Set by the verify, sign, decrypt and encrypt methods after their first key operation
        /// returns without throwing; starts null.
        /// </summary>
        private X509Certificate LastX509Cert;
        private string LastCertString;
        private string LastSearchCert;
        private string RSAAESexistsCache;
        /// <summary>
        /// When nonempty, get_SignHashBA passes it to PlainHelper.set_PermCache before calling the
        /// fallback signer.
        /// </summary>
        private string _PIN;
        private SecureString _sPIN;
        /// <summary>
        /// Substituted for an exactly empty fingerprint on get_SignHashBA's fallback paths; starts
        /// empty.
        /// </summary>
        private string lastPrivateKeyFinger;
        private bool _DoNotIncludeSignedAttributes;
        /// <summary>
        /// Backing field for get_TSACert and set_TSACert; starts null.
        /// </summary>
        private X509Certificate2 _TSACert;


        /// <summary>
        /// Starts with no cached certificate, an empty PIN, an empty SecureString and no remembered
        /// fingerprint, and points PlainHelper's log at SelravioDotNetCrypto.log before any method
        /// logs.
        /// </summary>
        public SelravioCrypto()
        {
            CAPICOM_ENCODE_BASE64 = 0;
            LastX509Cert = null;
            _PIN = "";
            _sPIN = new SecureString();
            lastPrivateKeyFinger = "";
            _DoNotIncludeSignedAttributes = false;
            PlainHelper.LogFileName = "SelravioDotNetCrypto.log";
        }

        /// <summary>
        /// Verifies an RSA signature over a precomputed hash using the chosen certificate's public
        /// key, inferring the hash algorithm from the hash length. It returns false when the hash
        /// is 10 bytes or shorter, when the key lookup fails or yields no provider, or when both
        /// verification attempts throw.
        /// </summary>
        public bool get_SignedHashBA_Valid(string SerialNumber, string FingerPrint, byte[] Hash, byte[] Signature)
        {
            bool Result = false;
            X509Certificate Cert = null;
            RSACryptoServiceProvider RSA = null;
            string strOID = "";
            int length = 0;
            byte[] emptybyteArray = new byte[0];
            // Blank means empty after trimming and removing inner spaces; when both identifiers
            // are blank a serial number is fetched with the last argument true, and the next check
            // repeats the fetch with false only if both are still blank.
            if (Operators.CompareString(Strings.Replace(Strings.Trim(SerialNumber), " ", ""), "", false) == 0 & Operators.CompareString(Strings.Replace(Strings.Trim(FingerPrint), " ", ""), "", false) == 0)
                SerialNumber = get_SerialNumberFirstCert("", "", "", true);
            if (Operators.CompareString(Strings.Replace(Strings.Trim(SerialNumber), " ", ""), "", false) == 0 & Operators.CompareString(Strings.Replace(Strings.Trim(FingerPrint), " ", ""), "", false) == 0)
                SerialNumber = get_SerialNumberFirstCert("", "", "", false);
            length = Hash.Length;
            // Hashes of 10 bytes or fewer skip the key lookup entirely, so an 8-byte input returns
            // false at once.
            if (length > 10)
            {
                // The byte length picks the algorithm OID: 16 bytes is MD5, 20 is SHA1, 32 is
                // SHA256, 48 is SHA384 and 64 is SHA512, so a 32-byte hash is checked as SHA256;
                // any other length above 10, such as 28, leaves the OID empty.
                switch (length)
                {
                    case 16:
                        strOID = CryptoConfig.MapNameToOID("MD5");
                        break;
                    case 20:
                        strOID = CryptoConfig.MapNameToOID("SHA1");
                        break;
                    case 32:
                        strOID = CryptoConfig.MapNameToOID("SHA256");
                        break;
                    case 48:
                        strOID = CryptoConfig.MapNameToOID("SHA384");
                        break;
                    case 64:
                        strOID = CryptoConfig.MapNameToOID("SHA512");
                        break;
                    default:
                        strOID = "";
                        break;
                }
                if (GetPublicKey(SerialNumber, FingerPrint, ref Cert, ref RSA))
                {
                    if (RSA != null)
                    {
                        try
                        {
                            // The certificate is cached whenever VerifyHash returns without
                            // throwing, even when it returns false.
                            Result = RSA.VerifyHash(Hash, strOID, Signature);
                            LastX509Cert = Cert;
                            RSA.Clear();
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            string message1 = ex.Message;
                            string message2 = "";
                            try
                            {
                                // Retry path: opens a new provider on the same key container name
                                // and key number as RSA and verifies again; a result from this
                                // retry does not update LastX509Cert.
                                CspParameters cspParameters = new CspParameters();
                                cspParameters.KeyContainerName = RSA.CspKeyContainerInfo.KeyContainerName;
                                cspParameters.KeyNumber = (int)RSA.CspKeyContainerInfo.KeyNumber;
                                RSACryptoServiceProvider cryptoServiceProvider = new RSACryptoServiceProvider(cspParameters);
                                Result = cryptoServiceProvider.VerifyHash(Hash, strOID, Signature);
                                cryptoServiceProvider.Clear();
                                cryptoServiceProvider = null;
                                RSA.Clear();
                                RSA = null;
                            }
                            catch (Exception ex2)
                            {
                                ProjectData.SetProjectError(ex2);
                                message2 = ex2.Message;
                                // Both messages are logged only when the retry also throws, so a
                                // single logged pair means two failed attempts.
                                PlainHelper.Logge("Verify Error 1: " + message1, false, "");
                                PlainHelper.Logge("Verify Error 2: " + message2, false, "");
                                ProjectData.ClearProjectError();
                            }

                            ProjectData.ClearProjectError();
                        }
                    }
                    else
                        PlainHelper.Logge("Validation key not referenced", false, "");
                }
            }
            if (RSA != null)
                RSA = null;
            if (Cert != null)
                Cert = null;
            // Clears the Visual Basic Err state left by any caught exception before returning.
            Information.Err().Clear();
            return Result;
        }

        /// <summary>
        /// Signs a precomputed hash with the chosen certificate's private key, using the same
        /// blank-identifier fetch and length-to-algorithm mapping as verification. It returns an
        /// empty array when the hash is 10 bytes or shorter or when every signing route fails.
        /// </summary>
        public byte[] get_SignHashBA(string SerialNumber, string FingerPrint, byte[] Hash)
        {
            X509Certificate Cert = null;
            RSACryptoServiceProvider RSA = null;
            string strOID = "";
            int length = 0;
            byte[] emptybyteArray = new byte[0];
            if (Operators.CompareString(Strings.Replace(Strings.Trim(SerialNumber), " ", ""), "", false) == 0 & Operators.CompareString(Strings.Replace(Strings.Trim(FingerPrint), " ", ""), "", false) == 0)
                SerialNumber = get_SerialNumberFirstCert("", "", "", true);
            if (Operators.CompareString(Strings.Replace(Strings.Trim(SerialNumber), " ", ""), "", false) == 0 & Operators.CompareString(Strings.Replace(Strings.Trim(FingerPrint), " ", ""), "", false) == 0)
                SerialNumber = get_SerialNumberFirstCert("", "", "", false);
            byte[] rsaSignature = emptybyteArray;
            length = Hash.Length;
            if (length > 10)
            {
                switch (length)
                {
                    case 16:
                        strOID = CryptoConfig.MapNameToOID("MD5");
                        break;
                    case 20:
                        strOID = CryptoConfig.MapNameToOID("SHA1");
                        break;
                    case 32:
                        strOID = CryptoConfig.MapNameToOID("SHA256");
                        break;
                    case 48:
                        strOID = CryptoConfig.MapNameToOID("SHA384");
                        break;
                    case 64:
                        strOID = CryptoConfig.MapNameToOID("SHA512");
                        break;
                    default:
                        strOID = "";
                        break;
                }
                if (GetPrivateKey(SerialNumber, FingerPrint, ref Cert, ref RSA))
                {
                    // A lookup can report success yet leave RSA null; this branch and the
                    // failed-lookup branch below both turn to Crypto.get_AloahasignHASH_BA, which
                    // is called only with a nonempty fingerprint.
                    if (RSA == null)
                    {
                        PlainHelper.Logge("Could not get private key", false, "");
                        // Only an exactly empty fingerprint is replaced by lastPrivateKeyFinger; a
                        // fingerprint made of spaces passes both tests as given.
                        if (Operators.CompareString(FingerPrint, "", false) == 0 && Operators.CompareString(lastPrivateKeyFinger, "", false) != 0)
                            FingerPrint = lastPrivateKeyFinger;
                        if (Operators.CompareString(FingerPrint, "", false) != 0)
                        {
                            // The PIN is stored under the fingerprint with spaces removed, so "AB
                            // CD" is keyed as "ABCD", and this happens before the fallback signer
                            // runs.
                            if (Operators.CompareString(_PIN, "", false) != 0)
                            {
                                PlainHelper.set_PermCache(Strings.Replace(FingerPrint, " ", ""), _PIN);
                            }
                            rsaSignature = Crypto.get_AloahasignHASH_BA(FingerPrint, Hash);
                        }
                    }
                    else
                    {
                        try
                        {
                            // LastX509Cert is updated only when this first SignHash succeeds; a
                            // signature from the retry below leaves it unchanged.
                            rsaSignature = RSA.SignHash(Hash, strOID);
                            LastX509Cert = Cert;
                            RSA.Clear();
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            string message1 = ex.Message;
                            string message2 = "";
                            try
                            {
                                // Retry path: signs again through a new provider opened on RSA's
                                // key container name and key number, then clears both providers
                                // and sets RSA to null.
                                CspParameters cspParameters = new CspParameters();
                                cspParameters.KeyContainerName = RSA.CspKeyContainerInfo.KeyContainerName;
                                cspParameters.KeyNumber = (int)RSA.CspKeyContainerInfo.KeyNumber;
                                RSACryptoServiceProvider cryptoServiceProvider = new RSACryptoServiceProvider(cspParameters);
                                rsaSignature = cryptoServiceProvider.SignHash(Hash, strOID);
                                cryptoServiceProvider.Clear();
                                cryptoServiceProvider = null;
                                RSA.Clear();
                                RSA = null;
                            }
                            catch (Exception ex2)
                            {
                                ProjectData.SetProjectError(ex2);
                                message2 = ex2.Message;
                                PlainHelper.Logge("Signature Error 1: " + message1, false, "");
                                PlainHelper.Logge("Signature Error 2: " + message2, false, "");
                                ProjectData.ClearProjectError();
                            }

                            ProjectData.ClearProjectError();
                        }
                        // Reached with RSA still set only when the retry threw; after either
                        // success the provider was already cleared or nulled.
                        if (RSA != null)
                            RSA.Clear();
                    }
                }
                else
                {
                    // The lookup failed outright, so the same fingerprint substitution, PIN
                    // caching and fallback signer as the null-provider branch apply.
                    PlainHelper.Logge("Could not get reference to private key", false, "");
                    if (Operators.CompareString(FingerPrint, "", false) == 0 && Operators.CompareString(lastPrivateKeyFinger, "", false) != 0)
                        FingerPrint = lastPrivateKeyFinger;
                    if (Operators.CompareString(FingerPrint, "", false) != 0)
                    {
                        if (Operators.CompareString(_PIN, "", false) != 0)
                        {
                            PlainHelper.set_PermCache(Strings.Replace(FingerPrint, " ", ""), _PIN);
                        }
                        rsaSignature = Crypto.get_AloahasignHASH_BA(FingerPrint, Hash);
                    }
                }
            }
            RSA = null;
            Cert = null;
            Information.Err().Clear();
            return rsaSignature;
        }

        /// <summary>
        /// Decrypts with the chosen certificate's private key, with OAEP padding when DoNotUsePKCS1
        /// is true. There is no length check and no fallback signer here. Any failure, including a
        /// lookup that returns true with a null provider, is caught and logged and yields an empty
        /// array.
        /// </summary>
        public byte[] get_DecryptPrivateKeyBA(string SerialNumber, string FingerPrint, byte[] InputData, [Optional][DefaultParameterValue(false)] bool DoNotUsePKCS1)
        {
            X509Certificate Cert = null;
            RSACryptoServiceProvider RSA = null;
            byte[] emptybyteArray = new byte[0];
            byte[] outData = emptybyteArray;
            // Same two-step serial-number fetch as signing when both identifiers are blank.
            if (Operators.CompareString(Strings.Replace(Strings.Trim(SerialNumber), " ", ""), "", false) == 0 & Operators.CompareString(Strings.Replace(Strings.Trim(FingerPrint), " ", ""), "", false) == 0)
                SerialNumber = get_SerialNumberFirstCert("", "", "", true);
            if (Operators.CompareString(Strings.Replace(Strings.Trim(SerialNumber), " ", ""), "", false) == 0 & Operators.CompareString(Strings.Replace(Strings.Trim(FingerPrint), " ", ""), "", false) == 0)
                SerialNumber = get_SerialNumberFirstCert("", "", "", false);
            if (GetPrivateKey(SerialNumber, FingerPrint, ref Cert, ref RSA))
            {
                try
                {
                    outData = RSA.Decrypt(InputData, DoNotUsePKCS1);
                    // Cached only after Decrypt returns, so a failed decrypt leaves the previous
                    // certificate in LastX509Cert.
                    LastX509Cert = Cert;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    PlainHelper.Logge("DecryptPrivateKeyBA Error: " + ex.Message, false, "");
                    ProjectData.ClearProjectError();
                }
            }
            else
                PlainHelper.Logge("could not reference key!", false, "");
            // Clears the provider on every path that obtained one, including after a caught
            // decrypt error.
            if (RSA != null)
                RSA.Clear();
            RSA = null;
            Cert = null;
            Information.Err().Clear();
            return outData;
        }

        /// <summary>
        /// Encrypts with the certificate's public key, after the same first-certificate fallback
        /// as for decryption. DoNotUsePKCS1 selects OAEP padding when true.
        /// </summary>
        public byte[] get_EncryptPublicKeyBA(string SerialNumber, string FingerPrint, byte[] InputData, [Optional][DefaultParameterValue(false)] bool DoNotUsePKCS1)
        {
            X509Certificate Cert = null;
            RSACryptoServiceProvider RSA = null;
            byte[] emptybyteArray = new byte[0];
            byte[] outData = emptybyteArray;
            if (Operators.CompareString(Strings.Replace(Strings.Trim(SerialNumber), " ", ""), "", false) == 0 & Operators.CompareString(Strings.Replace(Strings.Trim(FingerPrint), " ", ""), "", false) == 0)
                SerialNumber = get_SerialNumberFirstCert("", "", "", true);
            if (Operators.CompareString(Strings.Replace(Strings.Trim(SerialNumber), " ", ""), "", false) == 0 & Operators.CompareString(Strings.Replace(Strings.Trim(FingerPrint), " ", ""), "", false) == 0)
                SerialNumber = get_SerialNumberFirstCert("", "", "", false);
            // Only the public key is needed, and an empty array comes back when the lookup fails
            // or Encrypt throws, for example when the input is longer than the key size and
            // padding allow.
            if (GetPublicKey(SerialNumber, FingerPrint, ref Cert, ref RSA))
            {
                try
                {
                    outData = RSA.Encrypt(InputData, DoNotUsePKCS1);
                    LastX509Cert = Cert;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    PlainHelper.Logge("EncryptPublicKeyBA Error: " + ex.Message, false, "");
                    ProjectData.ClearProjectError();
                }
            }
            else
                PlainHelper.Logge("could not reference key!", false, "");
            if (RSA != null)
                RSA.Clear();
            RSA = null;
            Cert = null;
            Information.Err().Clear();
            return outData;
        }

        /// <summary>
        /// Returns the certificate last passed to set_TSACert, or null if none was set on this
        /// instance.
        /// </summary>
        public X509Certificate2 get_TSACert()
        {
            return _TSACert;
        }

        public void set_TSACert(X509Certificate2 value)
        {
            _TSACert = value;
        }

        /// <summary>
        /// Looks up a certificate by serial number through get_FindCert_old with false first. It
        /// repeats the lookup with true when the first result is null, has a blank serial number,
        /// or throws. Null or empty input returns null without any lookup.
        /// </summary>
        private X509Certificate2 get_FindCert(string CertificateSerialNumber)
        {
            X509Certificate2 x509Certificate2;
            if (CertificateSerialNumber == null)
                CertificateSerialNumber = "";
            if (Operators.CompareString(CertificateSerialNumber, "", false) != 0)
            {
                try
                {
                    X509Certificate2 cert = get_FindCert_old(CertificateSerialNumber, false);
                    // For example, a first result whose SerialNumber trims to empty is discarded
                    // in favor of the lookup with true.
                    x509Certificate2 = cert == null ? get_FindCert_old(CertificateSerialNumber, true) : (Operators.CompareString(Strings.Trim(cert.SerialNumber), "", false) != 0 ? cert : get_FindCert_old(CertificateSerialNumber, true));
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    // The log file name is set again before each write here so these entries go to
                    // SelravioDotNetCrypto.log.
                    PlainHelper.LogFileName = "SelravioDotNetCrypto.log";
                    PlainHelper.Logge("Problem: " + ex.Message, false, "");
                    x509Certificate2 = this.get_FindCert_old(CertificateSerialNumber, true);
                    ProjectData.ClearProjectError();
                }
            }
            else
                x509Certificate2 = null;
            PlainHelper.LogFileName = "SelravioDotNetCrypto.log";
            PlainHelper.Logge("Leaving FindCert Property", false, "");
            Information.Err().Clear();
            return x509Certificate2;
        }

        /// <summary>
        /// Numeric hash choices; the HashType parameters of the interface default to 1, which is
        /// SHA1 in this enum, while Registry stands apart at 99.
        /// </summary>
        public enum HashTypes
        {
            SHA1 = 1,
            SHA256 = 2,
            SHA384 = 3,
            RIPEMD160 = 4,
            SHA512 = 5,
            Registry = 99,
        }

        /// <summary>
        /// Dispatch interface seen by COM clients under the InterfaceId GUID; late-bound callers
        /// invoke members by these DispId numbers, so an existing number must not be reassigned.
        /// </summary>
        [ComVisible(true)]
        [Guid("d5a87e3b-40a6-45dc-9640-a6f00afa4a15")]
        public interface _SelravioCrypto
        {
            [DispId(1)]
            int info();

            [DispId(6)]
            void test();

            [DispId(7)]
            byte[] get_Hash(string String2Hash, [Optional, DefaultParameterValue(1)] int HashType);

            [DispId(12)]
            bool get_SignedHashBA_Valid(string SerialNumber, string FingerPrint, byte[] Hash, byte[] Signature);

            [DispId(13)]
            byte[] get_SignHashBA(string SerialNumber, string FingerPrint, byte[] Hash);

            [DispId(14)]
            byte[] get_DecryptPrivateKeyBA(string SerialNumber, string FingerPrint, byte[] InputData, [Optional, DefaultParameterValue(false)] bool DoNotUsePKCS1);

            [DispId(15)]
            byte[] get_EncryptPublicKeyBA(string SerialNumber, string FingerPrint, byte[] InputData, [Optional, DefaultParameterValue(false)] bool DoNotUsePKCS1);
            
            [DispId(16)]
            bool GetPublicKeyNET(string SerialNumber, string FingerPrint, ref X509Certificate X509Cert, ref RSACryptoServiceProvider PublicKey);

            [DispId(17)]
            bool GetPrivateKeyNET(string SerialNumber, string FingerPrint, ref X509Certificate X509Cert, ref RSACryptoServiceProvider PrivateKey);

            /// <summary>
            /// The byte-array operations treat a true result as success and read the certificate
            /// and provider from the two ref parameters.
            /// </summary>
            [DispId(18)]
            bool GetPublicKey(string SerialNumber, string FingerPrint, ref X509Certificate X509Cert, ref RSACryptoServiceProvider PublicKey);

            [DispId(19)]
            bool GetPrivateKey(string SerialNumber, string FingerPrint, ref X509Certificate X509Cert, ref RSACryptoServiceProvider PrivateKey);


            [DispId(20)]
            string get_PFXSerial(string PFXPath, [In] string pass);

            [DispId(21)]
            byte[] makeTSA(byte[] Hash, [Optional, DefaultParameterValue("http://SelravioTimestamper")] string URL);

            [DispId(22)]
            byte[] get_CMS_Signature([In] string CertificateSerialNumber, string Data, [Optional, DefaultParameterValue(1)] int HashType, [Optional, DefaultParameterValue(true)] bool Detached);

            [DispId(23)]
            byte[] get_CMS_SignaturePlain([In] string CertificateSerialNumber, [In] string Data, [Optional, DefaultParameterValue(1)] int HashType, [Optional, DefaultParameterValue(true)] bool Detached);

            [DispId(24)]
            byte[] get_CMS_SignatureFile([In] string CertificateSerialNumber, [In] string FilePath, [Optional, DefaultParameterValue(1)] int HashType, [Optional, DefaultParameterValue(true)] bool Detached);

            /// <summary>
            /// SafeArray marshaling lets COM callers pass the byte array as a SAFEARRAY.
            /// </summary>
            [DispId(25)]
            byte[] get_VB6Signature([In] string CertificateSerialNumber, [MarshalAs(UnmanagedType.SafeArray), In] byte[] UniCodeData, [Optional, DefaultParameterValue(1)] int HashType, [Optional, DefaultParameterValue(true)] bool Detached);

            /// <summary>
            /// Shares the get_CMS_Signature name with DispId 22 but takes a byte array instead of a
            /// string, so each overload needs its own DispId.
            /// </summary>
            [DispId(26)]
            byte[] get_CMS_Signature([In] string CertificateSerialNumber, [MarshalAs(UnmanagedType.SafeArray), In] byte[] UniCodeData, [Optional, DefaultParameterValue(1)] int HashType, [Optional, DefaultParameterValue(true)] bool Detached);

            [DispId(27)]
            byte[] get_CounterSign_CMSSignature(string CertificateSerialNumber, [MarshalAs(UnmanagedType.SafeArray)] byte[] PKCS7Data, [Optional, DefaultParameterValue(1)] int HashType);

            [DispId(29)]
            byte[] get_AuthenticodeTimeStamp(string CertificateSerialNumber, byte[] AuthenticodeRequest, [Optional, DefaultParameterValue(1)] int HashType);

            [DispId(30)]
            void WriteEventLog([In] string Value, [Optional, In, DefaultParameterValue("Selravio")] string AModule, [Optional, In, DefaultParameterValue(4)] int EType, [Optional, In, DefaultParameterValue(0)] int EventID);

            [DispId(31)]
            byte[] get_CertBA([In] string SerialNumber, [In] string finger);

            [DispId(32)]
            X509Certificate2 get_CertObj([In] string SerialNumber, [In] string finger);
        }
    }
}
