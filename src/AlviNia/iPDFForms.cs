/*
 * Declares the operations of a PDF form document object: loading a PDF into memory, reading and
 * writing form fields and XMP metadata fields, saving, signing while saving, and sealing with
 * flattening. Only signatures are given here, so this code fixes no shared state or call order.
 * The two signing methods take the same parameters in the same order. They differ in the hash
 * type's type (int versus HashTypes), the certificate refs' type (Object versus X509Certificate2)
 * and the default SignReason. Most optional parameters use the Optional and DefaultParameterValue
 * attributes, while a few trailing ones use plain C# defaults.
 */
using System;
using System.Runtime.InteropServices;
using static EldeRia.EldeRia.JalroMexNewLib;

namespace AlviNia
{
    /// <summary>
    /// Internal, so code outside this assembly cannot name it. Parameter defaults declared here
    /// apply only to calls made through a reference of this interface type, because C# takes
    /// default values from the static type the call is made through.
    /// </summary>
    internal interface iPDFForms
    {
        int info();
        /// <summary>
        /// Both arguments default to empty strings; the declaration leaves the meaning of an empty
        /// path or key to the implementer.
        /// </summary>
        void LoadPDF2Mem(string InputPDFPath = "", string LicenseKey = "");
        /// <summary>
        /// Reports its outcome as a bool. The license parameter here is called LibraryLicense, as
        /// in both signing methods, while LoadPDF2Mem and SealAndFlatten call theirs LicenseKey.
        /// </summary>
        bool Save(String OutputPDF = "", bool DoOverWrite = false, String LibraryLicense = "", bool CheckFormFieldFonts = false);

       /// <summary>
       /// Untyped variant of SignAndSave: the hash type is an int and the certificate refs are
       /// Object, so callers without the certificate or HashTypes types can still sign. The default
       /// 2 is HashTypes.SHA256.
       /// </summary>
       bool Sign_And_Save([Optional, DefaultParameterValue("")] String CertificateSerialNumber,
            [Optional, DefaultParameterValue("")] String OutputPDF,
            [Optional, DefaultParameterValue(false)] bool DoOverWrite,
            [Optional, DefaultParameterValue(1)] int SignPage,
            [Optional, DefaultParameterValue("")] String SignReason,
            [Optional, DefaultParameterValue("")] String SignContact,
            [Optional, DefaultParameterValue("")] String SignLocation,
            [Optional, DefaultParameterValue(2)] int SignatureHashtype,
            [Optional, DefaultParameterValue("")] String SignatureImagePath,
            [Optional, DefaultParameterValue(0d)] double SignatureLeft,
            [Optional, DefaultParameterValue(0d)] double SignatureTop,
            [Optional, DefaultParameterValue(0d)] double SignatureWidth,
            [Optional, DefaultParameterValue(0d)] double SignatureHeight,
            [Optional, DefaultParameterValue("")] String InputPDFPassword,
            [Optional, DefaultParameterValue("")] String TSAURL,
            [Optional, DefaultParameterValue(30000)] int signatureLength,
            [Optional, DefaultParameterValue(false)] bool SizeIsPercent,
            [Optional, DefaultParameterValue(false)] bool ForceSettingsGUI,
            [Optional, DefaultParameterValue(false)] bool StopIfCertNotFound,
            [Optional, DefaultParameterValue(null)] ref Object Sign_x509,
            [Optional, DefaultParameterValue("")] ref String LastSignError,
            [Optional, DefaultParameterValue(false)] bool DoCAdES,
            [Optional, DefaultParameterValue(false)] bool IncludeCRL,
            [Optional, DefaultParameterValue("")] String PIN,
            [Optional, DefaultParameterValue("")] ref String CertficateEMailAddress,
            [Optional, DefaultParameterValue("")] String RenderText,
            [Optional, DefaultParameterValue(false)] bool RenderOnImage,
            [Optional, DefaultParameterValue(true)] bool StichOnTopOfEachOther,
            [Optional, DefaultParameterValue(null)] ref object Usedx509,
            String LibraryLicense = "",
            bool CheckFormFieldFonts = false,
            String UseExistingSignatureField = "");

        /// <summary>
        /// Typed signing entry point. Sign_x509, LastSignError, CertficateEMailAddress and Usedx509
        /// are ref parameters, so any argument given for them must be a variable, and whatever the
        /// implementation writes there is visible to the caller afterwards. SignPage defaults to 1,
        /// signatureLength to 30000 and the four position and size doubles to 0.
        /// </summary>
        bool SignAndSave([Optional, DefaultParameterValue("")] String CertificateSerialNumber,
            [Optional, DefaultParameterValue("")] String OutputPDF,
            [Optional, DefaultParameterValue(false)] bool DoOverWrite,
            [Optional, DefaultParameterValue(1)] int SignPage,
            [Optional, DefaultParameterValue("I have seen this document")] String SignReason,
            [Optional, DefaultParameterValue("")] String SignContact,
            [Optional, DefaultParameterValue("")] String SignLocation,
            [Optional, DefaultParameterValue(HashTypes.SHA256)] HashTypes SignatureHashtype,
            [Optional, DefaultParameterValue("")] String SignatureImagePath,
            [Optional, DefaultParameterValue(0d)] double SignatureLeft,
            [Optional, DefaultParameterValue(0d)] double SignatureTop,
            [Optional, DefaultParameterValue(0d)] double SignatureWidth,
            [Optional, DefaultParameterValue(0d)] double SignatureHeight,
            [Optional, DefaultParameterValue("")] String InputPDFPassword,
            [Optional, DefaultParameterValue("")] String TSAURL,
            [Optional, DefaultParameterValue(30000)] int signatureLength,
            [Optional, DefaultParameterValue(false)] bool SizeIsPercent,
            [Optional, DefaultParameterValue(false)] bool ForceSettingsGUI,
            [Optional, DefaultParameterValue(false)] bool StopIfCertNotFound,
            [Optional, DefaultParameterValue(null)] ref System.Security.Cryptography.X509Certificates.X509Certificate2 Sign_x509,
            [Optional, DefaultParameterValue("")] ref String LastSignError,
            [Optional, DefaultParameterValue(false)] bool DoCAdES,
            [Optional, DefaultParameterValue(false)] bool IncludeCRL,
            [Optional, DefaultParameterValue("")] String PIN,
            [Optional, DefaultParameterValue("")] ref String CertficateEMailAddress,
            [Optional, DefaultParameterValue("")] String RenderText,
            [Optional, DefaultParameterValue(false)] bool RenderOnImage,
            [Optional, DefaultParameterValue(true)] bool StichOnTopOfEachOther,
            [Optional, DefaultParameterValue(null)] ref System.Security.Cryptography.X509Certificates.X509Certificate2 Usedx509,
            String LibraryLicense = "",
            bool CheckFormFieldFonts = false,
            String UseExistingSignatureField = "");
        /// <summary>
        /// Returns a String rather than a success flag; get_DataFromXMPField below reads back by
        /// the same XMLFieldName key.
        /// </summary>
        String WriteData2XMPField(String XMLFieldName, String FormFieldData);
        String get_DataFromXMPField(String XMLFieldName);
        /// <summary>
        /// FontSize and IncludeFonts are ref parameters defaulting to -1 and true, so the
        /// implementation can write back the values it used. ReUseExistingFont is a plain C#
        /// optional parameter defaulting to false.
        /// </summary>
        String WriteData2FormField(String FormFieldName, String FormFieldData, [Optional, DefaultParameterValue(false)] bool SetFormFieldAsReadOnly, [Optional, DefaultParameterValue(-1d)] ref double FontSize, [Optional, DefaultParameterValue(true)] ref bool IncludeFonts, bool ReUseExistingFont = false);
        /// <summary>
        /// FormFieldType is ref with default -1, so the call can hand a field type back through the
        /// caller's variable alongside the returned text.
        /// </summary>
        String ReadDataFromFormField(String FormFieldName, [Optional, DefaultParameterValue(-1)] ref int FormFieldType);

        /// <summary>
        /// Unlike Save, the output path is required here. The input path is optional and defaults
        /// to empty, and OverWriteTarget defaults to false.
        /// </summary>
        bool SealAndFlatten(String OutputPDF, bool OverWriteTarget = false, String InputPDF = "", String LicenseKey = "");

    }

}
