using System;
using System.Runtime.InteropServices;
using EldeRia.EldeRia.JalroMexNewLib;

namespace AlviNia
{
    /// <summary>
    /// Contract for loading, filling, signing, sealing and saving a single PDF held in memory.
    /// Members are declared with optional and defaulted ref parameters so callers can omit most
    /// arguments.
    /// </summary>
    internal interface iPDFForms
    {
        int info();
        void LoadPDF2Mem(string InputPDFPath = "", string LicenseKey = "");
        bool Save(String OutputPDF = "", bool DoOverWrite = false, String LibraryLicense = "", bool CheckFormFieldFonts = false);

       /// <summary>
       /// Untyped variant of SignAndSave: the hash type is an int and the certificate refs are
       /// Object, so callers without the certificate or HashTypes types can still sign. The default
       /// 2 is not shown to match HashTypes.SHA256.
       /// </summary>
       bool Sign_And_Save(String CertificateSerialNumber = "",
            String OutputPDF = "",
            bool DoOverWrite = false,
            int SignPage = 1,
            String SignReason = "",
            String SignContact = "",
            String SignLocation = "",
            int SignatureHashtype = 2,
            String SignatureImagePath = "",
            double SignatureLeft = 0,
            double SignatureTop = 0,
            double SignatureWidth = 0,
            double SignatureHeight = 0,
            String InputPDFPassword = "",
            String TSAURL = "",
            int signatureLength = 30000,
            bool SizeIsPercent = false,
            bool ForceSettingsGUI = false,
            bool StopIfCertNotFound = false,
            [Optional, DefaultParameterValue(null)] ref Object Sign_x509,
            [Optional, DefaultParameterValue("")] ref String LastSignError,
            bool DoCAdES = false,
            bool IncludeCRL = false,
            String PIN = "",
            [Optional, DefaultParameterValue("")] ref String CertficateEMailAddress,
            String RenderText = "",
            bool RenderOnImage = false,
            bool StichOnTopOfEachOther = true,
            [Optional, DefaultParameterValue(null)] ref object Usedx509,
            String LibraryLicense = "",
            bool CheckFormFieldFonts = false,
            String UseExistingSignatureField = "");

        /// <summary>
        /// Typed variant. A signatureLength of 30000 is the default size passed to the signing
        /// routine. Sign_x509 supplies a certificate to sign with. Usedx509, LastSignError and
        /// CertficateEMailAddress are ref parameters, so they can hand values back to the caller.
        /// </summary>
        bool SignAndSave(String CertificateSerialNumber = "",
            String OutputPDF = "",
            bool DoOverWrite = false,
            int SignPage = 1,
            String SignReason = "I have seen this document",
            String SignContact = "",
            String SignLocation = "",
            HashTypes SignatureHashtype = HashTypes.SHA256,
            String SignatureImagePath = "",
            double SignatureLeft = 0,
            double SignatureTop = 0,
            double SignatureWidth = 0,
            double SignatureHeight = 0,
            String InputPDFPassword = "",
            String TSAURL = "",
            int signatureLength = 30000,
            bool SizeIsPercent = false,
            bool ForceSettingsGUI = false,
            bool StopIfCertNotFound = false,
            [Optional, DefaultParameterValue(null)] ref System.Security.Cryptography.X509Certificates.X509Certificate2 Sign_x509,
            [Optional, DefaultParameterValue("")] ref String LastSignError,
            bool DoCAdES = false,
            bool IncludeCRL = false,
            String PIN = "",
            [Optional, DefaultParameterValue("")] ref String CertficateEMailAddress,
            String RenderText = "",
            bool RenderOnImage = false,
            bool StichOnTopOfEachOther = true,
            [Optional, DefaultParameterValue(null)] ref System.Security.Cryptography.X509Certificates.X509Certificate2 Usedx509,
            String LibraryLicense = "",
            bool CheckFormFieldFonts = false,
            String UseExistingSignatureField = "");
        String WriteData2XMPField(String XMLFieldName, String FormFieldData);
        String get_DataFromXMPField(String XMLFieldName);
        /// <summary>
        /// FontSize defaults to -1 and is passed by ref, as is IncludeFonts, so the call may change
        /// either value for the caller.
        /// </summary>
        String WriteData2FormField(String FormFieldName, String FormFieldData, bool SetFormFieldAsReadOnly = false, [Optional, DefaultParameterValue(-1d)] ref double FontSize, [Optional, DefaultParameterValue(true)] ref bool IncludeFonts, bool ReUseExistingFont = false);
        /// <summary>
        /// FormFieldType defaults to -1 and is passed by ref, so the field's type can be returned
        /// alongside its value.
        /// </summary>
        String ReadDataFromFormField(String FormFieldName, [Optional, DefaultParameterValue(-1)] ref int FormFieldType);

        /// <summary>
        /// Unlike Save, this method takes OutputPDF with no default, so a target path must always
        /// be given.
        /// </summary>
        bool SealAndFlatten(String OutputPDF, bool OverWriteTarget = false, String InputPDF = "", String LicenseKey = "");

    }

}
