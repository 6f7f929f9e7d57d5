/*
 * Saves a filled form and then signs the saved file in place through PDF.SignWith, so signing
 * follows the same certificate lookup, image building and engine call as PDF.SignPDF. SignAndSave
 * first runs Save, which fixes _OutPutPDF, and then uses that file as both input and output of the
 * signature. The certificate that was used is recorded on the instance. Sign_And_Save adapts typed
 * parameters to plain ints and objects, for callers that cannot pass HashTypes or X509Certificate2
 * directly.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using Microsoft.VisualBasic;

namespace AlviNia
{
	internal partial class PDFForms
	{
		/// <summary>
		/// Saves the loaded form as Save does, then signs the saved file in place as PDF.SignPDF signs:
		/// with Sign_x509 when given, else the certificate of CertificateSerialNumber (or the card's);
		/// UseExistingSignatureField names an empty signature field to sign into.
		/// </summary>
		public bool SignAndSave([Optional, DefaultParameterValue("")] string CertificateSerialNumber, [Optional, DefaultParameterValue("")] string OutputPDF, [Optional, DefaultParameterValue(false)] bool DoOverWrite, [Optional, DefaultParameterValue(1)] int SignPage, [Optional, DefaultParameterValue("I have seen this document")] string SignReason, [Optional, DefaultParameterValue("")] string SignContact, [Optional, DefaultParameterValue("")] string SignLocation, [Optional, DefaultParameterValue(EldeRia.EldeRia.JalroMexNewLib.HashTypes.SHA256)] EldeRia.EldeRia.JalroMexNewLib.HashTypes SignatureHashtype, [Optional, DefaultParameterValue("")] string SignatureImagePath, [Optional, DefaultParameterValue(0d)] double SignatureLeft, [Optional, DefaultParameterValue(0d)] double SignatureTop, [Optional, DefaultParameterValue(0d)] double SignatureWidth, [Optional, DefaultParameterValue(0d)] double SignatureHeight, [Optional, DefaultParameterValue("")] string InputPDFPassword, [Optional, DefaultParameterValue("")] string TSAURL, [Optional, DefaultParameterValue(30000)] int signatureLength, [Optional, DefaultParameterValue(false)] bool SizeIsPercent, [Optional, DefaultParameterValue(false)] bool ForceSettingsGUI, [Optional, DefaultParameterValue(false)] bool StopIfCertNotFound, [Optional, DefaultParameterValue(null)] ref X509Certificate2 Sign_x509, [Optional, DefaultParameterValue("")] ref string LastSignError, [Optional, DefaultParameterValue(false)] bool DoCAdES, [Optional, DefaultParameterValue(false)] bool IncludeCRL, [Optional, DefaultParameterValue("")] string PIN, [Optional, DefaultParameterValue("")] ref string CertficateEMailAddress, [Optional, DefaultParameterValue("")] string RenderText, [Optional, DefaultParameterValue(false)] bool RenderOnImage, [Optional, DefaultParameterValue(true)] bool StichOnTopOfEachOther, [Optional, DefaultParameterValue(null)] ref X509Certificate2 Usedx509, string LibraryLicense = "", bool CheckFormFieldFonts = false, string UseExistingSignatureField = "")
		{
			// Save chooses the target (OutputPDF, else the last output, else the input) and
			// records it in _OutPutPDF, which the signing below reads.
			if (!this.Save(OutputPDF, DoOverWrite, LibraryLicense, CheckFormFieldFonts))
			{
				// SetError keeps the first error, so this is the earliest error recorded, not
				// necessarily Save's own.
				LastSignError = this._LastErrorString;
				return false;
			}
			string error = "";
			// The saved file is both input and output, so it is signed in place. A non-empty
			// InputPDFPassword wins; otherwise the form's _Password is used, or "" when that is
			// null. LibraryLicense is the key handed to the engine, and Sign_x509, when not null,
			// skips the certificate lookup.
			bool result = new PDF().SignWith(Sign_x509, this._OutPutPDF, this._OutPutPDF, LibraryLicense, CertificateSerialNumber, (int)SignatureHashtype, SignReason, SignContact, SignLocation, SignatureImagePath, SignatureLeft, SignatureTop, SignatureWidth, SignatureHeight, SignPage, Strings.Len(InputPDFPassword) > 0 ? InputPDFPassword : this._Password ?? "", TSAURL, signatureLength, SizeIsPercent, ForceSettingsGUI, StopIfCertNotFound, DoCAdES, IncludeCRL, PIN, RenderText, RenderOnImage, StichOnTopOfEachOther, UseExistingSignatureField, ref error, ref CertficateEMailAddress, ref Usedx509);
			// LastSignError gets this call's error even when an earlier error is kept in
			// _LastErrorString.
			LastSignError = error;
			if (result)
			{
				this._lastSignCert = Usedx509;
				// The serial is read from the certificate SignWith reports, which may differ from
				// Sign_x509 if the engine replaced it.
				this._LastSignatureSerial = Usedx509.SerialNumber;
				this.uX509 = Usedx509;
			}
			else
			{
				// If an error was recorded before, _LastErrorString keeps that one; this error
				// then appears only in LastSignError.
				this.SetError(error);
			}
			return result;
		}

		/// <summary>
		/// SignAndSave for untyped callers: the hash type as HashTypes' number, the certificates as objects.
		/// </summary>
		public bool Sign_And_Save([Optional, DefaultParameterValue("")] string CertificateSerialNumber, [Optional, DefaultParameterValue("")] string OutputPDF, [Optional, DefaultParameterValue(false)] bool DoOverWrite, [Optional, DefaultParameterValue(1)] int SignPage, [Optional, DefaultParameterValue("")] string SignReason, [Optional, DefaultParameterValue("")] string SignContact, [Optional, DefaultParameterValue("")] string SignLocation, [Optional, DefaultParameterValue(2)] int SignatureHashtype, [Optional, DefaultParameterValue("")] string SignatureImagePath, [Optional, DefaultParameterValue(0d)] double SignatureLeft, [Optional, DefaultParameterValue(0d)] double SignatureTop, [Optional, DefaultParameterValue(0d)] double SignatureWidth, [Optional, DefaultParameterValue(0d)] double SignatureHeight, [Optional, DefaultParameterValue("")] string InputPDFPassword, [Optional, DefaultParameterValue("")] string TSAURL, [Optional, DefaultParameterValue(30000)] int signatureLength, [Optional, DefaultParameterValue(false)] bool SizeIsPercent, [Optional, DefaultParameterValue(false)] bool ForceSettingsGUI, [Optional, DefaultParameterValue(false)] bool StopIfCertNotFound, [Optional, DefaultParameterValue(null)] ref object Sign_x509, [Optional, DefaultParameterValue("")] ref string LastSignError, [Optional, DefaultParameterValue(false)] bool DoCAdES, [Optional, DefaultParameterValue(false)] bool IncludeCRL, [Optional, DefaultParameterValue("")] string PIN, [Optional, DefaultParameterValue("")] ref string CertficateEMailAddress, [Optional, DefaultParameterValue("")] string RenderText, [Optional, DefaultParameterValue(false)] bool RenderOnImage, [Optional, DefaultParameterValue(true)] bool StichOnTopOfEachOther, [Optional, DefaultParameterValue(null)] ref object Usedx509, string LibraryLicense = "", bool CheckFormFieldFonts = false, string UseExistingSignatureField = "")
		{
			// as gives null for any object that is not a certificate, so such a value makes
			// SignAndSave look one up.
			X509Certificate2 sign = Sign_x509 as X509Certificate2;
			// A ref object cannot be passed as ref X509Certificate2, so a typed local collects the
			// result and is copied out afterwards.
			X509Certificate2 used = null;
			// SignReason defaults to "" here and is passed on explicitly, so SignAndSave's own
			// default reason does not apply to callers of this wrapper.
			bool result = this.SignAndSave(CertificateSerialNumber, OutputPDF, DoOverWrite, SignPage, SignReason, SignContact, SignLocation, (EldeRia.EldeRia.JalroMexNewLib.HashTypes)SignatureHashtype, SignatureImagePath, SignatureLeft, SignatureTop, SignatureWidth, SignatureHeight, InputPDFPassword, TSAURL, signatureLength, SizeIsPercent, ForceSettingsGUI, StopIfCertNotFound, ref sign, ref LastSignError, DoCAdES, IncludeCRL, PIN, ref CertficateEMailAddress, RenderText, RenderOnImage, StichOnTopOfEachOther, ref used, LibraryLicense, CheckFormFieldFonts, UseExistingSignatureField);
			// Stays null when signing failed, because SignWith sets it only on success.
			Usedx509 = used;
			return result;
		}
	}
}
