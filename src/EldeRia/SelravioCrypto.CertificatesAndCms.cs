using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Org.BouncyCastle.Asn1;
using EldeRia.QuavaVan.CAdES;

namespace EldeRia
{
    /// <summary>The public members of SelravioCrypto that are no COM calls.</summary>
    internal interface iSelravioCrypto
    {
        X509Certificate2 get_TSACert();
        void set_TSACert(X509Certificate2 value);
    }

    internal partial class SelravioCrypto
    {
        /// <summary>Lets a COM client see that the object answers.</summary>
        public int info()
        {
            return 1;
        }

        /// <summary>Signs and verifies a hash with the first certificate and logs the outcome.</summary>
        public void test()
        {
            byte[] Hash = get_Hash("test", (int)HashTypes.SHA256);
            PlainHelper.Logge("Selftest: " + get_SignedHashBA_Valid("", "", Hash, get_SignHashBA("", "", Hash)).ToString(), false);
        }

        /// <summary>
        /// The name of a HashType as CryptoConfig knows it; Registry (99) and numbers outside the enum
        /// stand for SHA256.
        /// </summary>
        private static string HashName(int HashType)
        {
            string sName = ((HashTypes)HashType).ToString();
            return CryptoConfig.MapNameToOID(sName) is null ? "SHA256" : sName;
        }

        /// <summary>Hashes the string's UTF-16LE bytes, as get_CMS_Signature signs them.</summary>
        public byte[] get_Hash(string String2Hash, int HashType = 1)
        {
            return System.Security.Cryptography.HashAlgorithm.Create(HashName(HashType)).ComputeHash(System.Text.Encoding.Unicode.GetBytes(String2Hash));
        }

        public bool GetPublicKeyNET(string SerialNumber, string FingerPrint, ref X509Certificate X509Cert, ref RSACryptoServiceProvider PublicKey)
        {
            return GetKeyNET(SerialNumber, FingerPrint, ref X509Cert, ref PublicKey, false);
        }

        /// <summary>
        /// True when the certificate is found; the key stays null when it is no .NET key object (a
        /// card key), and get_SignHashBA then signs through Crypto with lastPrivateKeyFinger.
        /// </summary>
        public bool GetPrivateKeyNET(string SerialNumber, string FingerPrint, ref X509Certificate X509Cert, ref RSACryptoServiceProvider PrivateKey)
        {
            return GetKeyNET(SerialNumber, FingerPrint, ref X509Cert, ref PrivateKey, true);
        }

        public bool GetPublicKey(string SerialNumber, string FingerPrint, ref X509Certificate X509Cert, ref RSACryptoServiceProvider PublicKey)
        {
            return GetPublicKeyNET(SerialNumber, FingerPrint, ref X509Cert, ref PublicKey);
        }

        public bool GetPrivateKey(string SerialNumber, string FingerPrint, ref X509Certificate X509Cert, ref RSACryptoServiceProvider PrivateKey)
        {
            return GetPrivateKeyNET(SerialNumber, FingerPrint, ref X509Cert, ref PrivateKey);
        }

        private bool GetKeyNET(string SerialNumber, string FingerPrint, ref X509Certificate X509Cert, ref RSACryptoServiceProvider Key, bool PrivateKey)
        {
            bool Result = false;
            try
            {
                X509Certificate2 cert = get_CertObj(SerialNumber, FingerPrint);
                if (cert is object)
                {
                    X509Cert = cert;
                    if (PrivateKey)
                    {
                        lastPrivateKeyFinger = cert.Thumbprint;
                        Key = cert.HasPrivateKey ? cert.PrivateKey as RSACryptoServiceProvider : null;
                    }
                    else
                        Key = cert.PublicKey.Key as RSACryptoServiceProvider;
                    Result = true;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                PlainHelper.Logge("GetKey Error: " + ex.Message, false);
                ProjectData.ClearProjectError();
            }

            Information.Err().Clear();
            return Result;
        }

        /// <summary>The serial number of the PFX's certificate that has the key, or "".</summary>
        public string get_PFXSerial(string PFXPath, string pass)
        {
            string Result = "";
            try
            {
                var pfx = new X509Certificate2Collection();
                pfx.Import(PFXPath, pass, X509KeyStorageFlags.DefaultKeySet);
                Result = pfx.Cast<X509Certificate2>().First(c => c.HasPrivateKey).SerialNumber;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                PlainHelper.Logge("PFXSerial Error: " + ex.Message, false);
                ProjectData.ClearProjectError();
            }

            Information.Err().Clear();
            return Result;
        }

        /// <summary>
        /// The RFC 3161 time-stamp token (DER) of a hash from the authority at URL, whose answer is
        /// checked against the request; empty on failure. The imprint's algorithm follows the hash
        /// length (20 SHA1, 32 SHA256, 48 SHA384, 64 SHA512).
        /// </summary>
        public byte[] makeTSA(byte[] Hash, string URL = "http://SelravioTimestamper")
        {
            var Result = new byte[0];
            try
            {
                var cs = new CadesSignature();
                cs.TimeStamping.ServerUrl = URL;
                cs.TimeStamping.HashAlgorithm = (global::EldeRia.QuavaVan.HashAlgorithm)Enum.Parse(typeof(global::EldeRia.QuavaVan.HashAlgorithm), "SHA" + (Hash.Length == 20 ? 1 : Hash.Length * 8));
                Result = cs.GetTimestampToken(Hash);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                PlainHelper.Logge("makeTSA Error: " + ex.Message, false);
                ProjectData.ClearProjectError();
            }

            Information.Err().Clear();
            return Result;
        }

        public byte[] get_CMS_Signature(string CertificateSerialNumber, string Data, int HashType = 1, bool Detached = true)
        {
            return get_CMS_Signature(CertificateSerialNumber, System.Text.Encoding.Unicode.GetBytes(Data), HashType, Detached);
        }

        /// <summary>Signs the text as a plain (UTF-8) text file holds it.</summary>
        public byte[] get_CMS_SignaturePlain(string CertificateSerialNumber, string Data, int HashType = 1, bool Detached = true)
        {
            return get_CMS_Signature(CertificateSerialNumber, System.Text.Encoding.UTF8.GetBytes(Data), HashType, Detached);
        }

        public byte[] get_CMS_SignatureFile(string CertificateSerialNumber, string FilePath, int HashType = 1, bool Detached = true)
        {
            try
            {
                return get_CMS_Signature(CertificateSerialNumber, System.IO.File.ReadAllBytes(FilePath), HashType, Detached);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                PlainHelper.Logge("CMS_SignatureFile Error: " + ex.Message, false);
                ProjectData.ClearProjectError();
            }

            Information.Err().Clear();
            return new byte[0];
        }

        /// <summary>
        /// The byte-array form under a name of its own: COM shows the overload of get_CMS_Signature to
        /// VB6 only under a made-up name.
        /// </summary>
        public byte[] get_VB6Signature(string CertificateSerialNumber, byte[] UniCodeData, int HashType = 1, bool Detached = true)
        {
            return get_CMS_Signature(CertificateSerialNumber, UniCodeData, HashType, Detached);
        }

        /// <summary>
        /// A CMS (PKCS#7) signature with signing time, made by CadesSignature's SignedCms path; a
        /// HashType it has no digest for (RIPEMD160, Registry) signs with its default SHA256. Empty
        /// when the certificate is not found or signing fails.
        /// </summary>
        public byte[] get_CMS_Signature(string CertificateSerialNumber, byte[] UniCodeData, int HashType = 1, bool Detached = true)
        {
            string LastError = "";
            var cs = new CadesSignature();
            cs.SignatureStandard = global::EldeRia.QuavaVan.SignatureStandard.BasicSignature;
            cs.DigitalSignatureCertificate = get_FindCert(CertificateSerialNumber);
            global::EldeRia.QuavaVan.HashAlgorithm hashAlgorithm;
            if (Enum.TryParse(HashName(HashType), out hashAlgorithm))
                cs.HashAlgorithm = hashAlgorithm;
            byte[] Result = cs.ApplyDigitalSignature(UniCodeData, "", "", ref LastError, false, !Detached);
            if (!(Operators.CompareString(LastError, "", false) == 0))
                PlainHelper.Logge("CMS_Signature Error: " + LastError, false);
            Information.Err().Clear();
            return Result;
        }

        /// <summary>Adds a countersignature to the first signer of a CMS signature.</summary>
        public byte[] get_CounterSign_CMSSignature(string CertificateSerialNumber, byte[] PKCS7Data, int HashType = 1)
        {
            var Result = new byte[0];
            try
            {
                var signedCms = new SignedCms();
                signedCms.Decode(PKCS7Data);
                var cmsSigner = new CmsSigner(get_FindCert(CertificateSerialNumber));
                cmsSigner.DigestAlgorithm = new Oid(CryptoConfig.MapNameToOID(HashName(HashType)));
                signedCms.SignerInfos[0].ComputeCounterSignature(cmsSigner);
                Result = signedCms.Encode();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                PlainHelper.Logge("CounterSign Error: " + ex.Message, false);
                ProjectData.ClearProjectError();
            }

            Information.Err().Clear();
            return Result;
        }

        /// <summary>
        /// Answers an Authenticode time-stamp request, DER SEQUENCE { 1.3.6.1.4.1.311.3.2.1,
        /// [attributes,] ContentInfo { data, [0] signature } }: the signature bytes signed as attached
        /// CMS content with signing time.
        /// </summary>
        public byte[] get_AuthenticodeTimeStamp(string CertificateSerialNumber, byte[] AuthenticodeRequest, int HashType = 1)
        {
            try
            {
                var request = Asn1Sequence.GetInstance(AuthenticodeRequest);
                var content = Org.BouncyCastle.Asn1.Cms.ContentInfo.GetInstance(request[request.Count - 1]);
                return get_CMS_Signature(CertificateSerialNumber, Asn1OctetString.GetInstance(content.Content).GetOctets(), HashType, false);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                PlainHelper.Logge("AuthenticodeTimeStamp Error: " + ex.Message, false);
                ProjectData.ClearProjectError();
            }

            Information.Err().Clear();
            return new byte[0];
        }

        /// <summary>EType as EventLogEntryType (4 = Information).</summary>
        public void WriteEventLog(string Value, string AModule = "Selravio", int EType = 4, int EventID = 0)
        {
            PlainHelperThreadSafe.WriteEventLog(Value, AModule, (EventLogEntryType)EType, EventID);
        }

        public byte[] get_CertBA(string SerialNumber, string finger)
        {
            X509Certificate2 cert = get_CertObj(SerialNumber, finger);
            return cert is null ? new byte[0] : cert.RawData;
        }

        /// <summary>The certificate of a thumbprint (spaces and case as typed), else of a serial number.</summary>
        public X509Certificate2 get_CertObj(string SerialNumber, string finger)
        {
            string sFinger = Strings.Trim(finger).Replace(" ", "");
            if (Operators.CompareString(sFinger, "", false) == 0)
                return get_FindCert(SerialNumber);
            return FindInMy(StoreLocation.CurrentUser, c => Operators.CompareString(c.Thumbprint, sFinger, true) == 0) ?? FindInMy(StoreLocation.LocalMachine, c => Operators.CompareString(c.Thumbprint, sFinger, true) == 0);
        }

        /// <summary>The first certificate of a My store that matches, or null.</summary>
        private static X509Certificate2 FindInMy(StoreLocation Location, Func<X509Certificate2, bool> Match)
        {
            X509Certificate2 Result = null;
            try
            {
                var store = new X509Store(StoreName.My, Location);
                store.Open(OpenFlags.ReadOnly);
                Result = store.Certificates.Cast<X509Certificate2>().FirstOrDefault(Match);
                store.Close();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                PlainHelper.Logge("Store Error: " + ex.Message, false);
                ProjectData.ClearProjectError();
            }

            return Result;
        }

        /// <summary>
        /// Serial of the first certificate in the user's My store whose subject, issuer and friendly
        /// name contain the given parts (blank = any); ValidWithKey asks for a currently valid one with
        /// private key. "" when none.
        /// </summary>
        private string get_SerialNumberFirstCert(string Subject, string Issuer, string FriendlyName, bool ValidWithKey)
        {
            X509Certificate2 cert = FindInMy(StoreLocation.CurrentUser, c => c.Subject.Contains(Subject) & c.Issuer.Contains(Issuer) & c.FriendlyName.Contains(FriendlyName) & (!ValidWithKey || c.HasPrivateKey & c.NotBefore <= DateTime.Now & DateTime.Now <= c.NotAfter));
            return cert is null ? "" : cert.SerialNumber;
        }

        /// <summary>
        /// A serial number as callers type it: spaces, any case, with or without leading zeros (the
        /// store's own FindBySerialNumber takes neither spaces nor a dropped 00 on Mono). False looks in
        /// the user's My store, true in the machine's.
        /// </summary>
        private X509Certificate2 get_FindCert_old(string CertificateSerialNumber, bool LocalMachine)
        {
            string sSerial = Strings.UCase(CertificateSerialNumber.Replace(" ", "")).TrimStart('0');
            return FindInMy(LocalMachine ? StoreLocation.LocalMachine : StoreLocation.CurrentUser, c => Operators.CompareString(c.SerialNumber.TrimStart('0'), sSerial, true) == 0);
        }
    }
}
