using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;

namespace AlviNia
{
	// Placeholders for members that open issues fill; each answers its neutral result.
	internal partial class PDF
	{
		public void StopSigning()
		{
			this._LastError = "not available yet";
		}
		public void StartSigning([Optional, DefaultParameterValue("")] ref string LastErrorSTR)
		{
			this._LastError = "not available yet";
		}
		public bool SignPDF(string InputPDFPath, string Licensekey, [Optional, DefaultParameterValue("")] string CertificateSerialNumber, [Optional, DefaultParameterValue(2)] int SignatureHashtype, [Optional, DefaultParameterValue("I have seen this document")] string SignReason, [Optional, DefaultParameterValue("")] string SignContact, [Optional, DefaultParameterValue("")] string SignLocation, [Optional, DefaultParameterValue("")] string OutputPDFPath, [Optional, DefaultParameterValue("")] string SignatureImagePath, [Optional, DefaultParameterValue(0d)] double SignatureLeft, [Optional, DefaultParameterValue(0d)] double SignatureTop, [Optional, DefaultParameterValue(0d)] double SignatureWidth, [Optional, DefaultParameterValue(0d)] double SignatureHeight, [Optional, DefaultParameterValue(1)] int SignPage, [Optional, DefaultParameterValue("")] string InputPDFPassword, [Optional, DefaultParameterValue(true)] bool DoOverWrite, [Optional, DefaultParameterValue("")] string TSAURL, [Optional, DefaultParameterValue(30000)] int signatureLength, [Optional, DefaultParameterValue(false)] bool SizeIsPercent, [Optional, DefaultParameterValue(false)] bool ForceSettingsGUI, [Optional, DefaultParameterValue(false)] bool StopIfCertNotFound, [Optional, DefaultParameterValue("")] ref string LastErrorSTR, [Optional, DefaultParameterValue(false)] bool DoCAdES, [Optional, DefaultParameterValue(false)] bool IncludeCRL, [Optional, DefaultParameterValue("")] string PIN, [Optional, DefaultParameterValue("")] ref string CertificateEmailAddress, [Optional, DefaultParameterValue("")] string RenderText, [Optional, DefaultParameterValue(false)] bool RenderOnImage, [Optional, DefaultParameterValue(true)] bool StichOnTopOfEachOther, [Optional, DefaultParameterValue(null)] ref X509Certificate2 Usedx509)
		{
			this._LastError = "not available yet";
			return false;
		}
	}

	internal partial class PDFForms
	{
		public bool Sign_And_Save([Optional, DefaultParameterValue("")] string CertificateSerialNumber, [Optional, DefaultParameterValue("")] string OutputPDF, [Optional, DefaultParameterValue(false)] bool DoOverWrite, [Optional, DefaultParameterValue(1)] int SignPage, [Optional, DefaultParameterValue("")] string SignReason, [Optional, DefaultParameterValue("")] string SignContact, [Optional, DefaultParameterValue("")] string SignLocation, [Optional, DefaultParameterValue(2)] int SignatureHashtype, [Optional, DefaultParameterValue("")] string SignatureImagePath, [Optional, DefaultParameterValue(0d)] double SignatureLeft, [Optional, DefaultParameterValue(0d)] double SignatureTop, [Optional, DefaultParameterValue(0d)] double SignatureWidth, [Optional, DefaultParameterValue(0d)] double SignatureHeight, [Optional, DefaultParameterValue("")] string InputPDFPassword, [Optional, DefaultParameterValue("")] string TSAURL, [Optional, DefaultParameterValue(30000)] int signatureLength, [Optional, DefaultParameterValue(false)] bool SizeIsPercent, [Optional, DefaultParameterValue(false)] bool ForceSettingsGUI, [Optional, DefaultParameterValue(false)] bool StopIfCertNotFound, [Optional, DefaultParameterValue(null)] ref object Sign_x509, [Optional, DefaultParameterValue("")] ref string LastSignError, [Optional, DefaultParameterValue(false)] bool DoCAdES, [Optional, DefaultParameterValue(false)] bool IncludeCRL, [Optional, DefaultParameterValue("")] string PIN, [Optional, DefaultParameterValue("")] ref string CertficateEMailAddress, [Optional, DefaultParameterValue("")] string RenderText, [Optional, DefaultParameterValue(false)] bool RenderOnImage, [Optional, DefaultParameterValue(true)] bool StichOnTopOfEachOther, [Optional, DefaultParameterValue(null)] ref object Usedx509, string LibraryLicense = "", bool CheckFormFieldFonts = false, string UseExistingSignatureField = "")
		{
			this._LastErrorString = "not available yet";
			return false;
		}
		public bool SignAndSave([Optional, DefaultParameterValue("")] string CertificateSerialNumber, [Optional, DefaultParameterValue("")] string OutputPDF, [Optional, DefaultParameterValue(false)] bool DoOverWrite, [Optional, DefaultParameterValue(1)] int SignPage, [Optional, DefaultParameterValue("I have seen this document")] string SignReason, [Optional, DefaultParameterValue("")] string SignContact, [Optional, DefaultParameterValue("")] string SignLocation, [Optional, DefaultParameterValue(EldeRia.EldeRia.JalroMexNewLib.HashTypes.SHA256)] EldeRia.EldeRia.JalroMexNewLib.HashTypes SignatureHashtype, [Optional, DefaultParameterValue("")] string SignatureImagePath, [Optional, DefaultParameterValue(0d)] double SignatureLeft, [Optional, DefaultParameterValue(0d)] double SignatureTop, [Optional, DefaultParameterValue(0d)] double SignatureWidth, [Optional, DefaultParameterValue(0d)] double SignatureHeight, [Optional, DefaultParameterValue("")] string InputPDFPassword, [Optional, DefaultParameterValue("")] string TSAURL, [Optional, DefaultParameterValue(30000)] int signatureLength, [Optional, DefaultParameterValue(false)] bool SizeIsPercent, [Optional, DefaultParameterValue(false)] bool ForceSettingsGUI, [Optional, DefaultParameterValue(false)] bool StopIfCertNotFound, [Optional, DefaultParameterValue(null)] ref X509Certificate2 Sign_x509, [Optional, DefaultParameterValue("")] ref string LastSignError, [Optional, DefaultParameterValue(false)] bool DoCAdES, [Optional, DefaultParameterValue(false)] bool IncludeCRL, [Optional, DefaultParameterValue("")] string PIN, [Optional, DefaultParameterValue("")] ref string CertficateEMailAddress, [Optional, DefaultParameterValue("")] string RenderText, [Optional, DefaultParameterValue(false)] bool RenderOnImage, [Optional, DefaultParameterValue(true)] bool StichOnTopOfEachOther, [Optional, DefaultParameterValue(null)] ref X509Certificate2 Usedx509, string LibraryLicense = "", bool CheckFormFieldFonts = false, string UseExistingSignatureField = "")
		{
			this._LastErrorString = "not available yet";
			return false;
		}
	}
}
