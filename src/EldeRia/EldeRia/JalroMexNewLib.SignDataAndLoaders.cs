/*
 * Signs a byte array with an X509 certificate, and loads a late-bound PDF COM component and
 * unlocks it with a licence key. SignData takes one of two routes. When PAdES, CRL inclusion or a
 * non-blank PIN is requested, it calls Burg.CAdESSign and hands it the timestamp URL. Otherwise it
 * calls SignDataNew and, when a timestamp URL is given, takes the PKCS7 result apart with asn
 * helpers, sends a hash of the signature block to a timestamp server and rebuilds the structure
 * around the returned token. The nested PDFLibrary holds one COM object, its Type and a Licensed
 * flag, which LoadLib_newer and LoadPDFCOM both write while trying an older loader, the registered
 * ProgID for the process bitness and a DLL path in turn.
 */
using System;
using System.Runtime.InteropServices;
using EldeRia.QuavaVan.CAdES;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia.EldeRia
{
    partial class JalroMexNewLib
    {
        /// <summary>
        /// Returns the signature bytes, or an empty array on empty input or on any exception, so
        /// callers must test the length. CadesError is written only for empty input and on the
        /// CAdESSign route; otherwise it is left as passed in.
        /// </summary>
        byte[] SignData(ref byte[] Data, ref System.Security.Cryptography.X509Certificates.X509Certificate2 x509Cert, [Optional, DefaultParameterValue(HashTypes.SHA256)] HashTypes SignatureHashtype, [Optional, DefaultParameterValue("")] string TSAURL, [Optional, DefaultParameterValue(false)] bool DoPAdES, [Optional, DefaultParameterValue(false)] bool UseBouncyCastle, [Optional, DefaultParameterValue(false)] bool IncludeCRL, [Optional, DefaultParameterValue("")] ref string CadesError, [Optional, DefaultParameterValue("")] string PIN, [Optional, DefaultParameterValue(null)] ref QuavaVan.CAdES.CadesSignature cs)
        {
            // res starts empty so that every early exit and every failure yields a zero-length
            // array rather than null.
            byte[] res = new byte[] { };
            byte[] AllDataSignature = new byte[] { };
            byte[] TimeStampResponse = new byte[] { };
            byte[] TimeStampDataToBeSigned = new byte[] { };
            byte[] KeyEncryptionAlgorithm = new byte[] { };
            byte[] RSAEncryptionBytes = new byte[] { };
            // Becomes true only when all the PKCS7 parts needed to rebuild the structure after
            // timestamping were found; it gates the timestamp request.
            bool RSAEncryptionBlockExtracted = false;
            byte[] ContentInfoPDF_SignedData = new byte[] { };
            byte[] SignerInfosBytes_PDF = new byte[] { };
            // True only when the timestamp server answered and the token could be wrapped; it
            // alone decides whether the rebuilt structure replaces the plain signature.
            bool TimeStampGotten = false;

            bool pre_error = false;
            // Null and zero-length input are both rejected before any signing, with the same
            // message.
            if (Data == null)
            {
                pre_error = true;
            }
            else if (Data.Length < 1)
            {
                pre_error = true;
            }
            if (pre_error)
            {
                CadesError = "Empty bytes to be signed received";
                return res;
            }

            try
            {
                // PAdES or CRL inclusion both force the CAdESSign route with the advanced
                // standard, so asking for CRL alone also switches DoPAdES on.
                if (DoPAdES | IncludeCRL)
                {
                    UseBouncyCastle = true;
                    DoPAdES = true;
                }

                // A null URL is treated as no timestamp; from here on, the empty string means no
                // timestamp everywhere below.
                if (TSAURL == null)
                {
                    TSAURL = "";
                }
                // Any address naming SelravioTimestamper, in any letter case, is replaced by one
                // fixed address before the scheme check below runs.
                if (Strings.InStr(Strings.LCase(TSAURL), Strings.LCase("SelravioTimestamper"), Constants.vbBinaryCompare) > 0)
                {
                    TSAURL = "http://SelravioTimestamper";
                }
                if (string.Compare(TSAURL, "", false) != 0 && Strings.InStr(Strings.LCase(TSAURL), Strings.LCase("//"), Constants.vbBinaryCompare) == 0)
                {
                    TSAURL = "http://" + Strings.Trim(TSAURL);
                }
                Array.Resize<byte>(ref TimeStampResponse, 0);
                Array.Resize<byte>(ref TimeStampDataToBeSigned, 0);
                // A PIN that is blank after trimming does not count. Any other PIN forces the
                // CAdESSign route, because only that call receives the PIN.
                if (PIN != null && Strings.Trim(PIN).CompareTo("") != 0)
                {
                    UseBouncyCastle = true;
                }

                if (UseBouncyCastle)
                {
                    string ext_err = "";
                    QuavaVan.HashAlgorithm HashAlg = QuavaVan.HashAlgorithm.SHA256;
                    // Maps the caller's hash type onto the signing library's enum; an unknown
                    // value falls back to SHA256, which is also the parameter default.
                    switch (SignatureHashtype)
                    {
                        case HashTypes.SHA1:
                            {
                                HashAlg = QuavaVan.HashAlgorithm.SHA1;
                                break;
                            }

                        case HashTypes.SHA256:
                            {
                                HashAlg = QuavaVan.HashAlgorithm.SHA256;
                                break;
                            }

                        case HashTypes.SHA384:
                            {
                                HashAlg = QuavaVan.HashAlgorithm.SHA384;
                                break;
                            }

                        case HashTypes.SHA512:
                            {
                                HashAlg = QuavaVan.HashAlgorithm.SHA512;
                                break;
                            }

                        default:
                            {
                                HashAlg = QuavaVan.HashAlgorithm.SHA256;
                                break;
                            }
                    }

                    // Uses the advanced standard for PAdES and the basic one otherwise. Both
                    // branches retry CAdESSign once, with the same arguments, when the first call
                    // returns an empty array without throwing.
                    if (DoPAdES)
                    {
                        try
                        {
                            AllDataSignature = Burg.CAdESSign(ref x509Cert, Data, TSAURL, HashAlg, QuavaVan.SignatureStandard.AdvancedSignature, "", "", ref ext_err, IncludeCRL, false, PIN);
                            if (AllDataSignature.Length == 0)
                            {
                                AllDataSignature = Burg.CAdESSign(ref x509Cert, Data, TSAURL, HashAlg, QuavaVan.SignatureStandard.AdvancedSignature, "", "", ref ext_err, IncludeCRL, false, PIN);
                            }
                        }
                        catch (Exception e)
                        {
                            // SetProjectError copies the exception into the VB Err object. The
                            // result is emptied so that a failed call never leaves partial bytes
                            // behind.
                            ProjectData.SetProjectError(e);
                            Array.Resize<byte>(ref AllDataSignature, 0);
                            // When a PIN was given, the call is retried once with an empty PIN,
                            // but only if the array is still empty and Err reports number 0.
                            if (PIN != null && Strings.Trim(PIN).CompareTo("") != 0 && Information.UBound(AllDataSignature, 1) < 1 && Information.Err().Number == 0)
                            {
                                try
                                {
                                    AllDataSignature = Burg.CAdESSign(ref x509Cert, Data, TSAURL, HashAlg, QuavaVan.SignatureStandard.AdvancedSignature, "", "", ref ext_err, IncludeCRL, false, "");
                                }
                                catch (Exception ex2)
                                {
                                    ProjectData.SetProjectError(ex2);
                                    Array.Resize<byte>(ref AllDataSignature, 0);
                                    ProjectData.ClearProjectError();
                                }
                            }
                            // Clearing Err here keeps the Information.Err().Number checks further
                            // down from seeing this failure.
                            ProjectData.ClearProjectError();
                        }
                    }
                    else
                    {
                        try
                        {
                            // Same sequence as the PAdES branch, but with the basic signature
                            // standard.
                            AllDataSignature = Burg.CAdESSign(ref x509Cert, Data, TSAURL, HashAlg, QuavaVan.SignatureStandard.BasicSignature, "", "", ref ext_err, IncludeCRL, false, PIN);
                            if (AllDataSignature.Length == 0)
                            {
                                AllDataSignature = Burg.CAdESSign(ref x509Cert, Data, TSAURL, HashAlg, QuavaVan.SignatureStandard.BasicSignature, "", "", ref ext_err, IncludeCRL, false, PIN);
                            }
                        }
                        catch (Exception e2)
                        {
                            ProjectData.SetProjectError(e2);
                            Array.Resize<byte>(ref AllDataSignature, 0);
                            if (PIN != null && Strings.Trim(PIN).CompareTo("") != 0 && Information.UBound(AllDataSignature, 1) < 1 && Information.Err().Number == 0)
                            {
                                try
                                {
                                    AllDataSignature = Burg.CAdESSign(ref x509Cert, Data, TSAURL, HashAlg, QuavaVan.SignatureStandard.BasicSignature, "", "", ref ext_err, IncludeCRL, false, "");
                                }
                                catch (Exception ex2)
                                {
                                    ProjectData.SetProjectError(ex2);
                                    Array.Resize<byte>(ref AllDataSignature, 0);
                                    ProjectData.ClearProjectError();
                                }
                            }
                            ProjectData.ClearProjectError();
                        }
                    }
                    // ext_err carries whatever message CAdESSign wrote, and it replaces CadesError
                    // even when it is empty.
                    CadesError = ext_err;
                    res = AllDataSignature;
                }
                else
                {
                    // On this route SignDataNew produces the signature. The PIN, the CRL flag and
                    // the timestamp URL do not reach it, so any timestamp is added afterwards in
                    // this method.
                    AllDataSignature = SignDataNew(ref Data, ref x509Cert, SignatureHashtype);
                }
                res = AllDataSignature;
                // Err is cleared so that the Number checks below reflect only the steps that
                // follow.
                Information.Err().Clear();
                // Only SignDataNew output with a timestamp URL is taken apart; the CAdESSign route
                // never enters the timestamp code below.
                if (AllDataSignature.Length > 0 & string.Compare(TSAURL, "", false) != 0 & UseBouncyCastle == false && Information.Err().Number == 0)
                {
                    // Four StripOffCapsule calls peel, in order, a sequence, an objectIdentifier,
                    // a context and a sequence header. What remains is the inner content that
                    // holds the signer data.
                    ContentInfoPDF_SignedData = asn.StripOffCapsule(ref AllDataSignature, asn.Header_Byte.sequence, false);
                    ContentInfoPDF_SignedData = asn.StripOffCapsule(ref ContentInfoPDF_SignedData, asn.Header_Byte.objectIdentifier, false);
                    ContentInfoPDF_SignedData = asn.StripOffCapsule(ref ContentInfoPDF_SignedData, asn.Header_Byte.context, false);
                    ContentInfoPDF_SignedData = asn.StripOffCapsule(ref ContentInfoPDF_SignedData, asn.Header_Byte.sequence, false);
                    // Pulls out the signature value block. An empty result leaves
                    // RSAEncryptionBlockExtracted false, and the plain signature is returned.
                    RSAEncryptionBytes = asn.Get_RSAEncryptionBlock(ref ContentInfoPDF_SignedData);
                    Information.Err().Clear();
                    if (RSAEncryptionBytes.Length > 0 && Information.Err().Number == 0)
                    {
                        // SplitPKCS7 must also yield the algorithm part and the signer infos,
                        // because both are put back when the structure is rebuilt.
                        if (asn.SplitPKCS7(ref ContentInfoPDF_SignedData, ref KeyEncryptionAlgorithm, ref SignerInfosBytes_PDF))
                        {
                            // All is well, we have all the necessary bits of the PKCS7 signature now
                            RSAEncryptionBlockExtracted = true;
                        }
                    }
                }
                // Needs the same conditions as the extraction, plus the extraction's success.
                if (AllDataSignature.Length > 0 & RSAEncryptionBlockExtracted & string.Compare(TSAURL, "", false) != 0 & UseBouncyCastle == false && Information.Err().Number == 0)
                {
                    // Calculate hashing instance
                    System.Security.Cryptography.HashAlgorithm objHash;
                    System.Security.Cryptography.Oid oOid;
                    // The extracted signature block, not the original Data, is hashed with the
                    // chosen algorithm, and that digest is what gets sent for timestamping.
                    switch (SignatureHashtype)
                    {
                        case HashTypes.SHA1:
                            {
                                objHash = new System.Security.Cryptography.SHA1CryptoServiceProvider();
                                oOid = new System.Security.Cryptography.Oid("1.3.14.3.2.26");
                                TimeStampDataToBeSigned = objHash.ComputeHash(RSAEncryptionBytes);
                                break;
                            }

                        case HashTypes.SHA256:
                            {
                                objHash = new System.Security.Cryptography.SHA256CryptoServiceProvider();
                                oOid = new System.Security.Cryptography.Oid("2.16.840.1.101.3.4.2.1");
                                TimeStampDataToBeSigned = objHash.ComputeHash(RSAEncryptionBytes);
                                break;
                            }

                        case HashTypes.SHA384:
                            {
                                objHash = new System.Security.Cryptography.SHA384CryptoServiceProvider();
                                oOid = new System.Security.Cryptography.Oid("2.16.840.1.101.3.4.2.2");
                                TimeStampDataToBeSigned = objHash.ComputeHash(RSAEncryptionBytes);
                                break;
                            }

                        case HashTypes.SHA512:
                            {
                                objHash = new System.Security.Cryptography.SHA512CryptoServiceProvider();
                                oOid = new System.Security.Cryptography.Oid("2.16.840.1.101.3.4.2.3");
                                TimeStampDataToBeSigned = objHash.ComputeHash(RSAEncryptionBytes);
                                break;
                            }

                        default:
                            {
                                objHash = new System.Security.Cryptography.SHA1CryptoServiceProvider();
                                oOid = new System.Security.Cryptography.Oid("2.16.840.1.101.3.4.2.1");
                                TimeStampDataToBeSigned = objHash.ComputeHash(RSAEncryptionBytes);
                                break;
                            }
                    }

                    // An empty digest or a recorded Err skips the request, and the plain signature
                    // is returned.
                    if (TimeStampDataToBeSigned.Length > 0 && Information.Err().Number == 0)
                    {
                        TSA tsa = new TSA();
                        // A failed request leaves TimeStampGotten false, so the untimestamped
                        // signature is returned with no error message.
                        if (tsa.SendTsaWebRequest(TSAURL, TimeStampDataToBeSigned))
                        {
                            TimeStampResponse = tsa.rawTsaResponse;
                            TimeStampResponse = asn.StripOffCapsule(ref TimeStampResponse, asn.Header_Byte.sequence, false); // TimeStampToken
                            TimeStampResponse = asn.GetLastBlock(ref TimeStampResponse);
                            // An empty last block skips the wrapping and leaves TimeStampGotten
                            // false.
                            if (TimeStampResponse.Length > 0 && Information.Err().Number == 0)
                            {
                                asn.Encapsule(ref TimeStampResponse, asn.Header_Byte.set); // re-constructing back the rebuilt SetOf
                                asn.PreAddData(ref TimeStampResponse, asn.TimeStampTokenOID); // adding the Attribute  for OID
                                asn.Encapsule(ref TimeStampResponse, asn.Header_Byte.sequence);
                                // Tagging with contextoptional is the last wrap before the signer
                                // info bytes are put in front of it below.
                                asn.Encapsule(ref TimeStampResponse, asn.Header_Byte.contextoptional);
                                TimeStampGotten = true;
                            }
                        }
                        tsa = null;
                    }
                }

                //restoring signer info line
                if (TimeStampGotten & string.Compare(TSAURL, "", false) != 0 & UseBouncyCastle == false)
                {
                    // The structure is built inside out. Each PreAddData call puts bytes ahead of
                    // what already exists and each Encapsule wraps the whole, so the layers peeled
                    // before the request come back in reverse order, with the timestamp attribute
                    // after the signer info bytes.
                    asn.PreAddData(ref TimeStampResponse, SignerInfosBytes_PDF);
                    asn.Encapsule(ref TimeStampResponse, asn.Header_Byte.sequence);
                    asn.Encapsule(ref TimeStampResponse, asn.Header_Byte.set);
                    // Adding back Algorithm stuff
                    asn.PreAddData(ref TimeStampResponse, KeyEncryptionAlgorithm);
                    asn.Encapsule(ref TimeStampResponse, asn.Header_Byte.sequence);
                    asn.Encapsule(ref TimeStampResponse, asn.Header_Byte.context);
                    // SignedDataOID goes ahead of the context-tagged content, matching the
                    // objectIdentifier layer that was stripped before the request.
                    asn.PreAddData(ref TimeStampResponse, asn.SignedDataOID);
                    // Final sequence
                    asn.Encapsule(ref TimeStampResponse, asn.Header_Byte.sequence);
                    // Only here does res switch to the rebuilt, timestamped structure.
                    res = TimeStampResponse;
                }
            }
            catch (Exception e3)
            {
                // Any exception during signing or timestamping yields an empty array. CadesError
                // is not set here, so the caller sees only the empty result.
                ProjectData.SetProjectError(e3);
                {
                    string msg = e3.Message;
                    res = new byte[] { };
                    ProjectData.ClearProjectError();
                }
            }
            return res;
        }

        public string LastError
        {
            get
            {
                return Last_Error;
            }
            set
            {
                Last_Error = value;
            }
        }

        /// <summary>
        /// The product licence class LicKey (PDFLibrary's string field of that name is not in
        /// scope here).
        /// </summary>
        private string Calling_exe
        {
            get
            {
                // Reads LicKey.Calling_exe afresh each time; nothing is cached.
                return LicKey.Calling_exe;
            }
        }

        /// <summary>
        /// Matches the UnhandledExceptionEventHandler signature. Its only effect is clearing the VB
        /// Err object, which by itself does not stop the runtime from handling the exception.
        /// </summary>
        public void MyHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Information.Err().Clear();
        }

        private partial class PDFLibrary
        {

            /// <summary>
            /// The late-bound COM object that both loaders share; null means no library is loaded.
            /// </summary>
            private object comObject;
            /// <summary>
            /// The runtime Type of comObject, taken from its type handle. The catch path of
            /// LoadLib_newer treats a null here as a failed load.
            /// </summary>
            private Type comType;
            string Last_Error;
            /// <summary>
            /// The four parts, joined L1 through L4 in order, form the unlock key used when no key
            /// is passed or when the given key fails.
            /// </summary>
            const string L1 = "LICENSE_KEY_PART_1";
            const string L2 = "LICENSE_KEY_PART_2";
            const string L3 = "LICENSE_KEY_PART_3";
            const string L4 = "LICENSE_KEY_PART_4";

            public string LastError
            {
                get
                {
                    return Last_Error;
                }
                set
                {
                    Last_Error = value;
                }
            }

            /// <summary>
            /// Same as the outer handler: it only clears Err.
            /// </summary>
            public void MyHandler(object sender, UnhandledExceptionEventArgs args)
            {
                Information.Err().Clear();
            }

            private string LicKey;
            /// <summary>
            /// Set true by a successful unlock. An unlock result other than 1 in LoadLib_newer
            /// leaves it as it was, while the last failure path of LoadPDFCOM sets it false.
            /// </summary>
            private bool Licensed;
            private Object LoadDLLLock;

            /// <summary>
            /// Returns true when LoadLib_old succeeds, or when a COM object is created and
            /// UnlockKey returns 1. Creation by ProgID is tried in the try block and again in the
            /// catch block, and LoadPDFCOM is tried with DLLPath only if that second attempt
            /// throws. An exception from LoadLib_old also leads into the catch path.
            /// </summary>
            private bool LoadLib_newer(string DLLPath = "", string LicenseKey = "")
            {
                bool res = false;
                try
                {
                    if (!this.LoadLib_old(DLLPath, LicenseKey))
                    {
                        // The fields are cleared before a new attempt so that a previous object is
                        // not kept when creation returns null.
                        this.comObject = null;
                        this.comType = null;
                        // IntPtr.Size picks the ProgID that matches the process bitness, 4 for
                        // 32-bit and 8 for 64-bit, so at most one of the two branches runs.
                        if ((IntPtr.Size == 4))
                        {
                            this.comObject = Interaction.CreateObject("DebenuPDFLibraryAX1115.PDFLibrary");
                            if (this.comObject != null)
                            {
                                this.comType = Type.GetTypeFromHandle(Type.GetTypeHandle(this.comObject));
                            }
                        }
                        if ((IntPtr.Size == 8))
                        {
                            this.comObject = Interaction.CreateObject("DebenuPDFLibrary64AX1115.PDFLibrary");
                            if (this.comObject != null)
                            {
                                this.comType = Type.GetTypeFromHandle(Type.GetTypeHandle(this.comObject));
                            }
                        }

                        // A created object whose UnlockKey does not return 1 leaves res false and
                        // Licensed unchanged.
                        if (((this.comObject == null)))
                        {
                            this.Licensed = false;
                        }
                        else if ((this.UnlockKey(LicenseKey) == 1))
                        {
                            this.Licensed = true;
                            res = true;
                            this.Last_Error = "";
                        }
                    }
                    else
                    {
                        res = true;
                        this.Last_Error = "";
                    }
                    return res;

                }
                catch (Exception e)
                {
                    ProjectData.SetProjectError(e);
                    try
                    {
                        // Second attempt, reached whenever anything in the try block threw. It
                        // repeats the ProgID creation and also counts a null comType as failure.
                        if ((IntPtr.Size == 4))
                        {
                            this.comObject = Interaction.CreateObject("DebenuPDFLibraryAX1115.PDFLibrary");
                            if (this.comObject != null)
                            {
                                this.comType = Type.GetTypeFromHandle(Type.GetTypeHandle(this.comObject));
                            }
                        }
                        if ((IntPtr.Size == 8))
                        {
                            this.comObject = Interaction.CreateObject("DebenuPDFLibrary64AX1115.PDFLibrary");
                            if (this.comObject != null)
                            {
                                this.comType = Type.GetTypeFromHandle(Type.GetTypeHandle(this.comObject));
                            }
                        }

                        if (((this.comObject == null) | (this.comType == null)))
                        {
                            this.Licensed = false;
                        }
                        else if ((this.UnlockKey(LicenseKey) == 1))
                        {
                            this.Licensed = true;
                            res = true;
                            this.Last_Error = "";
                        }
                    }
                    catch (Exception e2)
                    {
                        ProjectData.SetProjectError(e2);
                        Exception ex2 = e2;
                        try
                        {
                            // Last resort, and only for a non-empty DLLPath. LoadPDFCOM is called
                            // without a key, so it uses the joined constants, and UnlockKey is
                            // then called again here with LicenseKey.
                            if (DLLPath == null)
                            {
                                DLLPath = "";
                            }
                            if (DLLPath.CompareTo("") != 0)
                            {
                                this.comObject = this.LoadPDFCOM(DLLPath);
                                if (this.comObject != null)
                                {
                                    this.comType = Type.GetTypeFromHandle(Type.GetTypeHandle(this.comObject));
                                }
                            }

                            if (((this.comObject == null)))
                            {
                                this.Licensed = false;
                            }
                            else if ((this.UnlockKey(LicenseKey) == 1))
                            {
                                this.Licensed = true;
                                res = true;
                                this.Last_Error = "";
                            }
                        }
                        catch (Exception e3)
                        {
                            ProjectData.SetProjectError(e3);
                            Exception ex3 = e3;
                            ProjectData.ClearProjectError();
                        }
                        ProjectData.ClearProjectError();

                    }
                    // All errors are cleared and res tells the caller the outcome. Last_Error is
                    // cleared only on success, so any message LoadPDFCOM left stays in place.
                    ProjectData.ClearProjectError();
                    return res;
                }
            }

            /// <summary>
            /// Registers the DLL at DLLPath, gets the COM object from it and unlocks it, returning
            /// the object or null. A missing or empty path returns null without touching Last_Error
            /// or Licensed. On an exception, the same unlock sequence runs on an object created
            /// from the registered ProgID; if that also fails, the loaded state is reset.
            /// </summary>
            internal object LoadPDFCOM(string DLLPath = "", string LicenseKey = "")
            {
                object res = null;
                object tim = null;
                try
                {
                    if (LicenseKey == null)
                    {
                        LicenseKey = "";
                    }

                    if (DLLPath == null)
                    {
                        DLLPath = "";
                    }

                    // Nothing is tried unless the file exists; when it does, the DLL is registered
                    // before the object is requested from it.
                    if (DLLPath.CompareTo("") != 0 && System.IO.File.Exists(DLLPath))
                    {
                        SelravioCreateCOMObject.ComLoader.DllRegister(DLLPath);
                        if ((IntPtr.Size == 4))
                        {
                            tim = SelravioCreateCOMObject.ComLoader.get_COMObject("DebenuPDFLibraryAX1115.PDFLibrary", DLLPath, "PDFLibrary", true);
                        }
                        if ((IntPtr.Size == 8))
                        {
                            tim = SelravioCreateCOMObject.ComLoader.get_COMObject("DebenuPDFLibrary64AX1115.PDFLibrary", DLLPath, "PDFLibrary", true);
                        }
                        // If the DLL yields no object, the object already held in comObject is
                        // unlocked instead.
                        if (tim == null)
                        {
                            tim = this.comObject;
                        }
                        if (tim != null)
                        {
                            // An empty key is replaced by the joined constants.
                            if (LicenseKey.CompareTo("") == 0)
                            {
                                LicenseKey = L1 + L2 + L3 + L4;
                            }
                            // argumentArray2 marks the key as passed by reference, so LateGet may
                            // write a changed value back into argumentArray, which is then copied
                            // into LicenseKey.
                            object[] argumentArray = new object[] { LicenseKey };
                            bool[] argumentArray2 = new bool[] { true };
                            object objectValue = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(tim, default, "UnlockKey", argumentArray, default, default, argumentArray2));
                            if (argumentArray2[0])
                            {
                                LicenseKey = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(argumentArray[0]), typeof(string));
                            }

                            // Only a result equal to 1 counts as unlocked. Otherwise the joined
                            // constants are tried once before giving up, so a wrong caller key
                            // still succeeds when the built-in key works.
                            if (Operators.ConditionalCompareObjectEqual(objectValue, 1, false))
                            {
                                Licensed = true;
                                res = RuntimeHelpers.GetObjectValue(tim);
                            }
                            else if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(tim, default, "UnlockKey", new object[] { L1 + L2 + L3 + L4 }, default, default, default), 1, false))
                            {
                                Licensed = true;
                                res = RuntimeHelpers.GetObjectValue(tim);
                            }
                            else
                            {
                                res = null;
                                tim = null;
                                // Last_Error keeps any earlier message; "license problem" is set
                                // only when it was null or empty.
                                if (Last_Error == null)
                                {
                                    Last_Error = "";
                                }
                                if (Last_Error.CompareTo("") == 0)
                                {
                                    Last_Error = "license problem";
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception above, including one from registration, leads to creation from
                    // the registered ProgID and the same two unlock attempts.
                    ProjectData.SetProjectError(e);

                    try
                    {
                        if ((IntPtr.Size == 4))
                        {
                            tim = Interaction.CreateObject("DebenuPDFLibraryAX1115.PDFLibrary");
                        }
                        if ((IntPtr.Size == 8))
                        {
                            tim = Interaction.CreateObject("DebenuPDFLibrary64AX1115.PDFLibrary");
                        }
                        if (tim != null)
                        {
                            if (LicenseKey.CompareTo("") == 0)
                            {
                                LicenseKey = L1 + L2 + L3 + L4;
                            }
                            object[] argumentArray = new object[] { LicenseKey };
                            bool[] argumentArray2 = new bool[] { true };
                            object objectValue = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(tim, default, "UnlockKey", argumentArray, default, default, argumentArray2));
                            if (argumentArray2[0])
                            {
                                LicenseKey = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(argumentArray[0]), typeof(string));
                            }

                            if (Operators.ConditionalCompareObjectEqual(objectValue, 1, false))
                            {
                                Licensed = true;
                                res = RuntimeHelpers.GetObjectValue(tim);
                            }
                            else if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(tim, default, "UnlockKey", new object[] { L1 + L2 + L3 + L4 }, default, default, default), 1, false))
                            {
                                Licensed = true;
                                res = RuntimeHelpers.GetObjectValue(tim);
                            }
                            else
                            {
                                res = null;
                                tim = null;
                                if (Last_Error == null)
                                {
                                    Last_Error = "";
                                }
                                if (Last_Error.CompareTo("") == 0)
                                {
                                    Last_Error = "license problem";
                                }
                            }
                        }
                    }
                    catch (Exception e2)
                    {
                        // When the fallback also throws, the exception message becomes Last_Error
                        // unless one is already set. Licensed, comObject and comType are then all
                        // reset, so later calls start from nothing.
                        ProjectData.SetProjectError(e2);
                        Exception ex2 = e2;
                        object msg = ex2.Message;
                        if (Last_Error == null)
                        {
                            Last_Error = "";
                        }
                        if (Last_Error.CompareTo("") == 0)
                        {
                            Last_Error = Conversions.ToString(Operators.AddObject("exception in LoadPDFCom (please try debugging in 32 bit): ", msg));
                            // Both replacements are case-sensitive (binary compare) and apply to
                            // every occurrence in the message.
                            Last_Error = Strings.Replace(Last_Error, "Debenu", "Selravio", 1, -1, Constants.vbBinaryCompare);
                            Last_Error = Strings.Replace(Last_Error, "1115", "", 1, -1, Constants.vbBinaryCompare);
                        }
                        Licensed = false;
                        comObject = null;
                        comType = null;
                        // GC.Collect runs after the COM references are dropped, so the released
                        // objects can be collected at once rather than later.
                        System.GC.Collect();
                        ProjectData.ClearProjectError();
                    }
                    ProjectData.ClearProjectError();
                }
                return res;
            }
        }
    }

}
