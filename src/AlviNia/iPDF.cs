/*
 * Declares the contract of a PDF signer class: licence queries, batch signing that is started and
 * stopped with events, single-document signing, DOC-to-PDF/A conversion, and reading attachments
 * from a PDF held in memory. Callers bound to this interface get the default values written here,
 * because C# takes optional-parameter values from the type a call is compiled against.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace AlviNia
{
	/// <summary>
	/// The members of PDF._PDF and the folder-signing events, for callers that bind to the class
	/// through this interface.
	/// </summary>
	internal interface iPDF
	{
		/// <summary>
		/// The folder is passed by ref, so a handler can change the value the raiser sees after the
		/// call.
		/// </summary>
		delegate void SignFolderEventEventHandler(ref string PDFSignFolder);
		delegate void SigningStoppedEventHandler();
		event SignFolderEventEventHandler SignFolderEvent;
		event SigningStoppedEventHandler SigningStopped;
		/// <summary>
		/// Licensekey is passed by ref, so an implementation can hand a key back through it.
		/// </summary>
		bool IsAnyThing_Licensed([Optional(), DefaultParameterValue("")] ref string Licensekey);
		int Highest_UserCount();
		void StopSigning();
		/// <summary>
		/// LastErrorSTR is passed by ref so the reason for a failed start can reach the caller.
		/// </summary>
		void StartSigning([Optional(), DefaultParameterValue("")] ref string LastErrorSTR);
		bool ConvertDOC2PDFA(string InputDOC, string OutputPDF, string Licensekey, [Optional(), DefaultParameterValue("")] ref string FunctionError);
		X509Certificate2 GetDefaultCertificateStoredOnTheCard();
		/// <summary>
		/// These defaults match XML.SignPDF's parameter for parameter, so a call gets the same
		/// values whether it binds to that method or to this interface.
		/// </summary>
		bool SignPDF(string InputPDFPath,
				string Licensekey,
				[Optional(), DefaultParameterValue("")] string CertificateSerialNumber,
				[Optional(), DefaultParameterValue(2)] int SignatureHashtype,
				[Optional(), DefaultParameterValue("I have seen this document")] string SignReason,
				[Optional(), DefaultParameterValue("")] string SignContact,
				[Optional(), DefaultParameterValue("")] string SignLocation,
				[Optional(), DefaultParameterValue("")] string OutputPDFPath,
				[Optional(), DefaultParameterValue("")] string SignatureImagePath,
				[Optional(), DefaultParameterValue(0d)] double SignatureLeft,
				[Optional(), DefaultParameterValue(0d)] double SignatureTop,
				[Optional(), DefaultParameterValue(0d)] double SignatureWidth,
				[Optional(), DefaultParameterValue(0d)] double SignatureHeight,
				[Optional(), DefaultParameterValue(1)] int SignPage,
				[Optional(), DefaultParameterValue("")] string InputPDFPassword,
				[Optional(), DefaultParameterValue(true)] bool DoOverWrite,
				[Optional(), DefaultParameterValue("")] string TSAURL,
																[Optional(), DefaultParameterValue(30000)] int signatureLength,
																[Optional(), DefaultParameterValue(false)] bool SizeIsPercent,
																[Optional(), DefaultParameterValue(false)] bool ForceSettingsGUI,
																[Optional(), DefaultParameterValue(false)] bool StopIfCertNotFound,
																[Optional(), DefaultParameterValue("")] ref string LastErrorSTR,
																[Optional(), DefaultParameterValue(false)] bool DoCAdES,
																[Optional(), DefaultParameterValue(false)] bool IncludeCRL,
																[Optional(), DefaultParameterValue("")] string PIN,
																[Optional(), DefaultParameterValue("")] ref string CertificateEmailAddress,
																[Optional(), DefaultParameterValue("")] string RenderText,
																[Optional(), DefaultParameterValue(false)] bool RenderOnImage,
																[Optional(), DefaultParameterValue(true)] bool StichOnTopOfEachOther,
																[Optional(), DefaultParameterValue(null)] ref X509Certificate2 Usedx509
																										);
		bool LoadPDF2Mem(string PDFFilePath, string OwnwerPass = "", string LicenseKey = "");
		void CloseAll();
		/// <summary>
		/// Only this member and LoadPDF2Mem take a path. The Index-based members below take none,
		/// so they depend on a document chosen beforehand.
		/// </summary>
		int get_AttachmentCount(string InputPDF = "", string OwnwerPass = "", string LicenseKey = "");
		byte[] get_AttachmentBytes(int Index);
		string get_AttachmentName(int Index);
		bool SaveAttachment(string TargetPath, int Index, bool DoOverWrite = false);
	}
}
