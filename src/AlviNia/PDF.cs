/*
 * Declares COM-visible classes that wrap external PDF library objects, plus a static holder for
 * process-wide state. PDF counts a document's file attachments: it loads the document if given a
 * path, passes any owner password on, and asks its library object for the attachment list once any
 * of three license checks passes. It can also find the certificate in the current user's personal
 * store whose public key matches the key held by the smart card provider. Each class nests its COM
 * dispatch interface, and PDF nests its event-source interface too, all with fixed DispIds and
 * GUIDs. PDFForms keeps form and XMP state that its accessors return only while PDFLoaded reports
 * a document.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Web.UI;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Xml;
using System.Xml.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using JalroMex.NET;
using SD = System.Drawing;
using System.Windows.Forms;

namespace AlviNia
{
	/// <summary>
	/// Has no members and holds no state.
	/// </summary>
	internal class Simple
	{
	}


	/// <summary>
	/// Static fields here are shared by every instance and thread in the application domain, and
	/// nothing guards them with a lock.
	/// </summary>
	internal static class ZUGFeRDCache
	{
		/// <summary>
		/// Starts at zero until some code assigns it.
		/// </summary>
		public static int HighestUserCount = 0;

		/// <summary>
		/// Starts false, so nothing counts as licensed until some code sets it.
		/// </summary>
		public static bool SomethingIsLicensed = false;
	}

	[Guid("0ecc45d8-92cc-4067-a86a-a7b586d13edf"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("AlviNia.PDF+__PDF"), Microsoft.VisualBasic.ComClass("0ecc45d8-92cc-4067-a86a-a7b586d13edf", "34662085-f178-4a0f-ab5c-a8efb104c336", "03C040BC-FE37-4fee-A950-B88B0F31D5BF")]
	[Serializable]
	internal partial class PDF : PDF._PDF, iPDF, ISerializable
	{
		/// <summary>
		/// These three GUIDs repeat those in the ComClass attribute and the nested interfaces' Guid
		/// attributes; all copies must stay equal, since COM registration and clients bind to these
		/// values.
		/// </summary>
		public const string ClassId = "0ecc45d8-92cc-4067-a86a-a7b586d13edf";
		public const string InterfaceId = "34662085-f178-4a0f-ab5c-a8efb104c336";
		public const string EventsId = "03C040BC-FE37-4fee-A950-B88B0F31D5BF";
		/// <summary>
		/// Kept across calls: get_AttachmentCount replaces it only when given a non-empty password,
		/// so a later call without one reuses the earlier password.
		/// </summary>
		private string _OwnerPass;
		/// <summary>
		/// Passed to pdf.get_Licensed as the first of the three license checks.
		/// </summary>
		private string _LicenseKey;
		private bool _Licensed;
		/// <summary>
		/// Set to "Not Licensed" when get_AttachmentCount fails its license checks.
		/// </summary>
		private string _LastError;
		public string TempSignFolder;
		private int _MaxSignFiles;
		private bool _CurrentlySigning;
		private bool StopLoops;
		public string PDF_SignFolder;
		private bool LockSignFolderGet;
		private bool LockSignFolderSet;
		private Thread[] SignThreads;
		/// <summary>
		/// A blank value means no document is loaded, and get_AttachmentCount then returns 0
		/// without touching the library.
		/// </summary>
		private string PDFFileName;
		private JalroMex.NET.PDF pdf;
		/// <summary>
		/// Holds the last attachment list read by get_AttachmentCount; it may be null when the
		/// library returns none.
		/// </summary>
		private JalroMex.NET.PDF.File_Attachment[] FileAttachments;
		private int KeyCountBackup;

		/// <summary>
		/// Parameterless, matching __PDF.LicenseProblem so COM sinks can receive the event.
		/// </summary>
		public delegate void LicenseProblemEventHandler();

		/// <summary>
		/// Matches the UnhandledExceptionEventHandler signature but ignores its arguments; it only
		/// resets the Visual Basic Err object.
		/// </summary>
		public void MyHandler(object sender, UnhandledExceptionEventArgs args)
		{
			Information.Err().Clear();
		}

		/// <summary>
		/// Backing delegate for SignFolderEvent; it is null while no handler is attached, so code
		/// raising the event must check for null.
		/// </summary>
		private iPDF.SignFolderEventEventHandler SignFolderEventEvent;
		public event iPDF.SignFolderEventEventHandler SignFolderEvent
		{
			// Synchronized accessors lock on this instance, so concurrent add and remove calls
			// can't lose handlers; Combine with a null field yields just the new handler, and
			// removing the last handler sets the field back to null.
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode]
			add
			{
				SignFolderEventEvent = (iPDF.SignFolderEventEventHandler)Delegate.Combine(SignFolderEventEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode]
			remove
			{
				SignFolderEventEvent = (iPDF.SignFolderEventEventHandler)Delegate.Remove(SignFolderEventEvent, value);
			}
		}
		/// <summary>
		/// Backing delegate for SigningStopped, null while nothing is subscribed.
		/// </summary>
		private iPDF.SigningStoppedEventHandler SigningStoppedEvent;
		public event iPDF.SigningStoppedEventHandler SigningStopped
		{
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode]
			add
			{
				SigningStoppedEvent = (iPDF.SigningStoppedEventHandler)Delegate.Combine(SigningStoppedEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode]
			remove
			{
				SigningStoppedEvent = (iPDF.SigningStoppedEventHandler)Delegate.Remove(SigningStoppedEvent, value);
			}
		}
		/// <summary>
		/// Backing delegate for LicenseProblem, null while nothing is subscribed.
		/// </summary>
		private LicenseProblemEventHandler LicenseProblemEvent;
		public event LicenseProblemEventHandler LicenseProblem
		{
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode]
			add
			{
				LicenseProblemEvent = (LicenseProblemEventHandler)Delegate.Combine(LicenseProblemEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode]
			remove
			{
				LicenseProblemEvent = (LicenseProblemEventHandler)Delegate.Remove(LicenseProblemEvent, value);
			}
		}
		/// <summary>
		/// Returns 0 when no document is loaded, the license checks fail, or the library returns no
		/// list. Example: get_AttachmentCount("a.pdf", "", key) loads a.pdf, keeps the earlier
		/// owner password, and returns 3 if the library yields three attachments.
		/// </summary>
		public int get_AttachmentCount(string InputPDF = "", string OwnwerPass = "", string LicenseKey = "")
		{
			int result = 0;
			// Null becomes empty so the Trim and compare below treat it as "no path".
			if (InputPDF == null)
			{
				InputPDF = "";
			}
			// Only a non-blank path reloads; a blank one reuses the document already loaded. The
			// load gets an empty password and key, and this method's own password is applied
			// afterwards.
			if (Operators.CompareString(Strings.Trim(InputPDF), "", false) != 0)
			{
				this.LoadPDF2Mem(InputPDF, "", "");
			}
			if (Operators.CompareString(Strings.Trim(this.PDFFileName), "", false) != 0)
			{
				if (OwnwerPass != null && Operators.CompareString(OwnwerPass, "", false) != 0)
				{
					this._OwnerPass = OwnwerPass;
				}
				// Uses the non-short-circuit |, so all three checks run on every call; any one
				// being true is enough.
				if (this.pdf.get_Licensed(this._LicenseKey) | this.get_Licensed(LicenseKey) | this._Licensed)
				{
					// Uses this call's LicenseKey argument, not the stored key, and replaces the
					// cached list on every successful check.
					this.FileAttachments = this.pdf.FileAttachments(this.PDFFileName, this._OwnerPass, false, LicenseKey, true);
					if (this.FileAttachments == null)
					{
						result = 0;
					}
					else
					{
						result = this.FileAttachments.Length;
					}
				}
				else
				{
					// The result stays 0, so a caller must read the last error to tell an
					// unlicensed call from a document with no attachments.
					this._LastError = "Not Licensed";
				}
			}
			return result;
		}

		/// <summary>
		/// Opens the key container of the smart card crypto provider, exports its public key as
		/// XML, then scans the current user's personal store for the first certificate with an
		/// identical public key. Returns null when nothing matches or when any exception occurs.
		/// </summary>
		public virtual X509Certificate2 GetDefaultCertificateStoredOnTheCard()
		{
			try
			{
				CspParameters param = new CspParameters(1, "Microsoft Base Smart Card Crypto Provider");
				RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(param);
				string xmlString = rsa.ToXmlString(false);
				X509Store x509Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
				// OpenExistingOnly throws if the store does not exist; the catch blocks below turn
				// that into a null result.
				x509Store.Open(OpenFlags.OpenExistingOnly);
				foreach (X509Certificate2 x509Certificate in x509Store.Certificates)
				{
					// A match needs an RSA key (the card's is one; reading another kind of key
					// throws), the same public key and an associated private key, so
					// certificates that only carry the public half are skipped.
					if (Operators.CompareString(x509Certificate.PublicKey.Oid.Value, "1.2.840.113549.1.1.1", false) == 0 && Operators.CompareString(x509Certificate.PublicKey.Key.ToXmlString(false), xmlString, false) == 0 && x509Certificate.HasPrivateKey)
					{
						return x509Certificate;
					}
				}
			}
			catch (CryptographicException projectError)
			{
				// Setting and then clearing the project error records and discards it, so callers
				// only ever see the null return.
				ProjectData.SetProjectError(projectError);
				ProjectData.ClearProjectError();
			}
			catch (Exception projectError2)
			{
				ProjectData.SetProjectError(projectError2);
				ProjectData.ClearProjectError();
			}
			// Reached after a full scan with no match, or after any caught exception.
			return null;
		}

		/// <summary>
		/// Both explicit implementations forward to the virtual public method, so an override also
		/// applies to calls made through either interface.
		/// </summary>
		X509Certificate2 iPDF.GetDefaultCertificateStoredOnTheCard() => GetDefaultCertificateStoredOnTheCard();

		X509Certificate2 _PDF.GetDefaultCertificateStoredOnTheCard() => GetDefaultCertificateStoredOnTheCard();

		/// <summary>
		/// COM clients bind to these DispIds, so renumbering breaks them; no member here uses
		/// DispIds 3 to 5.
		/// </summary>
		[Guid("34662085-f178-4a0f-ab5c-a8efb104c336"), ComVisible(true)]
		public interface _PDF
		{
			[DispId(1)]
			void GetObjectData(SerializationInfo Info, StreamingContext Context);

			[DispId(2)]
			void MyHandler(object sender, UnhandledExceptionEventArgs args);

			[DispId(6)]
			bool IsAnyThing_Licensed([Optional, DefaultParameterValue("")] ref string Licensekey);

			[DispId(7)]
			int Highest_UserCount();

			[DispId(8)]
			bool LoadPDF2Mem(string PDFFilePath, string OwnwerPass = "", string LicenseKey = "");

			[DispId(9)]
			void CloseAll();

			[DispId(10)]
			int get_AttachmentCount(string InputPDF = "", string OwnwerPass = "", string LicenseKey = "");

			[DispId(11)]
			Byte[] get_AttachmentBytes(int Index);

			[DispId(12)]
			string get_AttachmentName(int Index);

			[DispId(13)]
			bool SaveAttachment(string TargetPath, int Index, bool DoOverWrite = false);

			[DispId(14)]
			void StopSigning();

			[DispId(15)]
			void StartSigning([Optional, DefaultParameterValue("")] ref string LastErrorSTR);

			/// <summary>
			/// The ref parameters hand results back to the caller: error text, certificate email
			/// address and the certificate used. Unsupplied arguments take the listed defaults,
			/// such as SignPage 1 and signatureLength 30000.
			/// </summary>
			[DispId(16)]
			bool SignPDF(string InputPDFPath, string Licensekey, [Optional, DefaultParameterValue("")] string CertificateSerialNumber, [Optional, DefaultParameterValue(2)] int SignatureHashtype, [Optional, DefaultParameterValue("I have seen this document")] string SignReason, [Optional, DefaultParameterValue("")] string SignContact, [Optional, DefaultParameterValue("")] string SignLocation, [Optional, DefaultParameterValue("")] string OutputPDFPath, [Optional, DefaultParameterValue("")] string SignatureImagePath, [Optional, DefaultParameterValue(0d)] double SignatureLeft, [Optional, DefaultParameterValue(0d)] double SignatureTop, [Optional, DefaultParameterValue(0d)] double SignatureWidth, [Optional, DefaultParameterValue(0d)] double SignatureHeight, [Optional, DefaultParameterValue(1)] int SignPage, [Optional, DefaultParameterValue("")] string InputPDFPassword, [Optional, DefaultParameterValue(true)] bool DoOverWrite, [Optional, DefaultParameterValue("")] string TSAURL, [Optional, DefaultParameterValue(30000)] int signatureLength, [Optional, DefaultParameterValue(false)] bool SizeIsPercent, [Optional, DefaultParameterValue(false)] bool ForceSettingsGUI, [Optional, DefaultParameterValue(false)] bool StopIfCertNotFound, [Optional, DefaultParameterValue("")] ref string LastErrorSTR, [Optional, DefaultParameterValue(false)] bool DoCAdES, [Optional, DefaultParameterValue(false)] bool IncludeCRL, [Optional, DefaultParameterValue("")] string PIN, [Optional, DefaultParameterValue("")] ref string CertificateEmailAddress, [Optional, DefaultParameterValue("")] string RenderText, [Optional, DefaultParameterValue(false)] bool RenderOnImage, [Optional, DefaultParameterValue(true)] bool StichOnTopOfEachOther, [Optional, DefaultParameterValue(null)] ref X509Certificate2 Usedx509);

			[DispId(17)]
			bool ConvertDOC2PDFA(string InputDOC, string OutputPDF, string Licensekey, [Optional, DefaultParameterValue("")] ref string FunctionError);

			[DispId(18)]
			X509Certificate2 GetDefaultCertificateStoredOnTheCard();
		}

		/// <summary>
		/// Event-source interface named in ComSourceInterfaces; its method names match PDF's
		/// events, so IDispatch sinks receive SignFolderEvent, SigningStopped and LicenseProblem
		/// under DispIds 1 to 3.
		/// </summary>
		[Guid("03C040BC-FE37-4fee-A950-B88B0F31D5BF"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
		public interface __PDF
		{
			[DispId(1)]
			void SignFolderEvent(ref string PDFSignFolder);

			[DispId(2)]
			void SigningStopped();

			[DispId(3)]
			void LicenseProblem();
		}
	}

	[Guid("7044ada6-6a06-40d7-b57b-a1691f4375a9"), ClassInterface(ClassInterfaceType.None), Microsoft.VisualBasic.ComClass("7044ada6-6a06-40d7-b57b-a1691f4375a9", "c8186d03-a333-41ae-a16a-d71494aaa82e", "b3c1c495-17db-4227-97e0-2aca8743c3da")]
	[Serializable]
	internal partial class PDFForms : PDFForms._PDFForms, iPDFForms, ISerializable
	{
		/// <summary>
		/// Must match the GUIDs in this class's ComClass attribute and in the _PDFForms Guid
		/// attribute.
		/// </summary>
		public const string ClassId = "7044ada6-6a06-40d7-b57b-a1691f4375a9";
		public const string InterfaceId = "c8186d03-a333-41ae-a16a-d71494aaa82e";
		public const string EventsId = "b3c1c495-17db-4227-97e0-2aca8743c3da";
		private X509Certificate2 _lastSignCert;
		private bool _XMPEdited;
		private string[] _FieldNames;
		/// <summary>
		/// Raw XMP text, exposed through XMP only while PDFLoaded("") is true.
		/// </summary>
		private string _XMP;
		private XmlNode _ControlDataNode;
		private XmlNodeList _ControlData;
		/// <summary>
		/// Parsed XMP document, returned by get_XMPXML only while a document is loaded.
		/// </summary>
		private XmlDocument _XMPXML;
		private string _LicenseKey;
		private bool _Licensed;
		private string _InputPDF;
		private string _OutPutPDF;
		private bool _ForcePDFA;
		private bool _UpdateAppearanceStreams;
		private string _Password;
		private string _LastErrorString;
		private bool _CheckBoxAsBox;
		/// <summary>
		/// A different library type from the one PDF.pdf uses.
		/// </summary>
		private EldeRia.EldeRia.JalroMexNewLib pdf;
		private object uX509;
		private string _LastSignatureSerial;

		/// <summary>
		/// Returns an empty string rather than null when PDFLoaded("") is false.
		/// </summary>
		private string XMP
		{
			get
			{
				if (this.PDFLoaded(""))
				{
					return this._XMP;
				}
				return "";
			}
		}

		/// <summary>
		/// Unlike XMP, this returns null when no document is loaded, so callers must check for null
		/// before using the XmlDocument.
		/// </summary>
		[SpecialName]
		public XmlDocument get_XMPXML()
		{
			if (this.PDFLoaded(""))
			{
				return this._XMPXML;
			}
			return null;
		}

		/// <summary>
		/// Clears only the Visual Basic Err object and ignores the event arguments.
		/// </summary>
		public void MyHandler(object sender, UnhandledExceptionEventArgs args)
		{
			Information.Err().Clear();
		}

		/// <summary>
		/// DispIds start at 7 and skip 11 and 13 to 15; existing numbers must not change, since COM
		/// clients bind to them.
		/// </summary>
		[Guid("c8186d03-a333-41ae-a16a-d71494aaa82e"), ComVisible(true)]
		public interface _PDFForms
		{
			[DispId(7)]
			int info();


			[DispId(8)]
			void GetObjectData(SerializationInfo info, StreamingContext context);

			[DispId(9)]
			bool SealAndFlatten(string OutputPDF, bool OverWriteTarget = false, string InputPDF = "", string LicenseKey = "");

			[DispId(10)]
			void MyHandler(object sender, UnhandledExceptionEventArgs args);

			[DispId(12)]
			void LoadPDF2Mem(string InputPDFPath = "", string LicenseKey = "");

			[DispId(16)]
			string WriteData2XMPField(string XMLFieldName, string FormFieldData);

			[DispId(17)]
			string get_DataFromXMPField(string XMLFieldName);

			[DispId(18)]
			string ReadDataFromFormField(string FormFieldName, [Optional, DefaultParameterValue(-1)] ref int FormFieldType);

			[DispId(19)]
			string WriteData2FormField(string FormFieldName, string FormFieldData, [Optional, DefaultParameterValue(false)] bool SetFormFieldAsReadOnly, [Optional, DefaultParameterValue(-1d)] ref double FontSize, [Optional, DefaultParameterValue(true)] ref bool IncludeFonts, bool ReUseExistingFont = false);

			[DispId(20)]
			bool Save(string OutputPDF = "", bool DoOverWrite = false, string LibraryLicense = "", bool CheckFormFieldFonts = false);

			/// <summary>
			/// Takes the certificate arguments as object and the hash type as int, and SignReason
			/// defaults to an empty string.
			/// </summary>
			[DispId(21)]
			bool Sign_And_Save([Optional, DefaultParameterValue("")] string CertificateSerialNumber, [Optional, DefaultParameterValue("")] string OutputPDF, [Optional, DefaultParameterValue(false)] bool DoOverWrite, [Optional, DefaultParameterValue(1)] int SignPage, [Optional, DefaultParameterValue("")] string SignReason, [Optional, DefaultParameterValue("")] string SignContact, [Optional, DefaultParameterValue("")] string SignLocation, [Optional, DefaultParameterValue(2)] int SignatureHashtype, [Optional, DefaultParameterValue("")] string SignatureImagePath, [Optional, DefaultParameterValue(0d)] double SignatureLeft, [Optional, DefaultParameterValue(0d)] double SignatureTop, [Optional, DefaultParameterValue(0d)] double SignatureWidth, [Optional, DefaultParameterValue(0d)] double SignatureHeight, [Optional, DefaultParameterValue("")] string InputPDFPassword, [Optional, DefaultParameterValue("")] string TSAURL, [Optional, DefaultParameterValue(30000)] int signatureLength, [Optional, DefaultParameterValue(false)] bool SizeIsPercent, [Optional, DefaultParameterValue(false)] bool ForceSettingsGUI, [Optional, DefaultParameterValue(false)] bool StopIfCertNotFound, [Optional, DefaultParameterValue(null)] ref object Sign_x509, [Optional, DefaultParameterValue("")] ref string LastSignError, [Optional, DefaultParameterValue(false)] bool DoCAdES, [Optional, DefaultParameterValue(false)] bool IncludeCRL, [Optional, DefaultParameterValue("")] string PIN, [Optional, DefaultParameterValue("")] ref string CertficateEMailAddress, [Optional, DefaultParameterValue("")] string RenderText, [Optional, DefaultParameterValue(false)] bool RenderOnImage, [Optional, DefaultParameterValue(true)] bool StichOnTopOfEachOther, [Optional, DefaultParameterValue(null)] ref object Usedx509, string LibraryLicense = "", bool CheckFormFieldFonts = false, string UseExistingSignatureField = "");

			[DispId(22)]
			bool SignAndSave([Optional, DefaultParameterValue("")] string CertificateSerialNumber, [Optional, DefaultParameterValue("")] string OutputPDF, [Optional, DefaultParameterValue(false)] bool DoOverWrite, [Optional, DefaultParameterValue(1)] int SignPage, [Optional, DefaultParameterValue("I have seen this document")] string SignReason, [Optional, DefaultParameterValue("")] string SignContact, [Optional, DefaultParameterValue("")] string SignLocation, [Optional, DefaultParameterValue(EldeRia.EldeRia.JalroMexNewLib.HashTypes.SHA256)] EldeRia.EldeRia.JalroMexNewLib.HashTypes SignatureHashtype, [Optional, DefaultParameterValue("")] string SignatureImagePath, [Optional, DefaultParameterValue(0d)] double SignatureLeft, [Optional, DefaultParameterValue(0d)] double SignatureTop, [Optional, DefaultParameterValue(0d)] double SignatureWidth, [Optional, DefaultParameterValue(0d)] double SignatureHeight, [Optional, DefaultParameterValue("")] string InputPDFPassword, [Optional, DefaultParameterValue("")] string TSAURL, [Optional, DefaultParameterValue(30000)] int signatureLength, [Optional, DefaultParameterValue(false)] bool SizeIsPercent, [Optional, DefaultParameterValue(false)] bool ForceSettingsGUI, [Optional, DefaultParameterValue(false)] bool StopIfCertNotFound, [Optional, DefaultParameterValue(null)] ref X509Certificate2 Sign_x509, [Optional, DefaultParameterValue("")] ref string LastSignError, [Optional, DefaultParameterValue(false)] bool DoCAdES, [Optional, DefaultParameterValue(false)] bool IncludeCRL, [Optional, DefaultParameterValue("")] string PIN, [Optional, DefaultParameterValue("")] ref string CertficateEMailAddress, [Optional, DefaultParameterValue("")] string RenderText, [Optional, DefaultParameterValue(false)] bool RenderOnImage, [Optional, DefaultParameterValue(true)] bool StichOnTopOfEachOther, [Optional, DefaultParameterValue(null)] ref X509Certificate2 Usedx509, string LibraryLicense = "", bool CheckFormFieldFonts = false, string UseExistingSignatureField = "");
		}
	}
}
