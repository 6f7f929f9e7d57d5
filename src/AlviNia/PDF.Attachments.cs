using System;
using System.IO;
using System.Runtime.Serialization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace AlviNia
{
	internal partial class PDF
	{
		public PDF()
		{
			AppDomain.CurrentDomain.UnhandledException += MyHandler;
			this.pdf = new JalroMex.NET.PDF();
			this._MaxSignFiles = 10;
			this.TempSignFolder = Path.Combine(Path.GetTempPath(), "PDFSign");
		}

		protected PDF(SerializationInfo Info, StreamingContext Context) : this()
		{
			this._LicenseKey = Info.GetString("LicenseKey");
			this.PDFFileName = Info.GetString("PDFFileName");
			this._OwnerPass = Info.GetString("OwnerPass");
			this.PDF_SignFolder = Info.GetString("SignFolder");
			this.TempSignFolder = Info.GetString("TempSignFolder");
			this._MaxSignFiles = Info.GetInt32("MaxSignFiles");
		}

		public void GetObjectData(SerializationInfo Info, StreamingContext Context)
		{
			Info.AddValue("LicenseKey", this._LicenseKey);
			Info.AddValue("PDFFileName", this.PDFFileName);
			Info.AddValue("OwnerPass", this._OwnerPass);
			Info.AddValue("SignFolder", this.PDF_SignFolder);
			Info.AddValue("TempSignFolder", this.TempSignFolder);
			Info.AddValue("MaxSignFiles", this._MaxSignFiles);
		}

		/// <summary>
		/// LicenseValid for the key; a valid key is kept and marks the process as licensed, an
		/// invalid one raises LicenseProblem.
		/// </summary>
		public bool get_Licensed(string LicenseKey)
		{
			if (new LicKey().get_LicenseValid(LicenseKey))
			{
				this._Licensed = true;
				this._LicenseKey = LicenseKey;
				ZUGFeRDCache.SomethingIsLicensed = true;
				return true;
			}
			LicenseProblemEvent?.Invoke();
			return false;
		}

		public bool IsAnyThing_Licensed([System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue("")] ref string Licensekey)
		{
			return ZUGFeRDCache.SomethingIsLicensed || new LicKey().get_LicenseValid(Licensekey);
		}

		public int Highest_UserCount()
		{
			return ZUGFeRDCache.HighestUserCount;
		}

		/// <summary>
		/// The gate of get_AttachmentCount; "Not Licensed" in _LastError when it fails.
		/// </summary>
		private bool CheckLicense(string LicenseKey)
		{
			if (this.pdf.get_Licensed(this._LicenseKey) | this.get_Licensed(LicenseKey) | this._Licensed)
			{
				return true;
			}
			this._LastError = "Not Licensed";
			return false;
		}

		/// <summary>
		/// Opens the PDF through the engine with the owner password; the path and the password are
		/// kept for the attachment members even when it does not open, so a later owner password
		/// reads it and a failed load never leaves an earlier PDF's files.
		/// </summary>
		public bool LoadPDF2Mem(string PDFFilePath, string OwnwerPass = "", string LicenseKey = "")
		{
			if (!this.CheckLicense(LicenseKey))
			{
				return false;
			}
			this.PDFFileName = PDFFilePath;
			this._OwnerPass = OwnwerPass;
			return Opens(PDFFilePath, OwnwerPass, LicenseKey, ref this._LastError);
		}

		public void CloseAll()
		{
			this.PDFFileName = "";
			this._OwnerPass = "";
			this.FileAttachments = null;
			GC.Collect();
		}

		public byte[] get_AttachmentBytes(int Index)
		{
			return AttachmentIndexValid(this.FileAttachments, Index, ref this._LastError) ? this.FileAttachments[Index].FileBytes : null;
		}

		public string get_AttachmentName(int Index)
		{
			return AttachmentIndexValid(this.FileAttachments, Index, ref this._LastError) ? this.FileAttachments[Index].FileName : "";
		}

		public bool SaveAttachment(string TargetPath, int Index, bool DoOverWrite = false)
		{
			return SaveAttachment(this.FileAttachments, TargetPath, Index, DoOverWrite, ref this._LastError);
		}

		/// <summary>
		/// True when the PDF opens in the engine with the owner password (the file is released
		/// again); else false and the reason in LastError. AlviNia.XML loads the same way.
		/// </summary>
		internal static bool Opens(string PDFFilePath, string OwnerPass, string LicenseKey, ref string LastError)
		{
			if (PDFFilePath == null || !File.Exists(PDFFilePath))
			{
				LastError = "file not found: " + PDFFilePath;
				return false;
			}
			EldeRia.EldeRia.JalroMexNewLib pdfLib = new EldeRia.EldeRia.JalroMexNewLib(LicenseKey, "", "", true, true);
			if (!pdfLib.LoadPDF(PDFFilePath, OwnerPass))
			{
				LastError = pdfLib.LastError;
				return false;
			}
			pdfLib.Close();
			return true;
		}

		/// <summary>
		/// Writes an attachment's bytes to TargetPath; an existing file is replaced only with
		/// DoOverWrite.
		/// </summary>
		internal static bool SaveAttachment(JalroMex.NET.PDF.File_Attachment[] Files, string TargetPath, int Index, bool DoOverWrite, ref string LastError)
		{
			if (!AttachmentIndexValid(Files, Index, ref LastError))
			{
				return false;
			}
			try
			{
				if (File.Exists(TargetPath) && !DoOverWrite)
				{
					LastError = "file exists: " + TargetPath;
					return false;
				}
				File.WriteAllBytes(TargetPath, Files[Index].FileBytes);
				return true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				LastError = ex.Message;
				ProjectData.ClearProjectError();
				return false;
			}
		}

		/// <summary>
		/// An index into the array get_AttachmentCount cached (0-based, as VB arrays).
		/// </summary>
		internal static bool AttachmentIndexValid(JalroMex.NET.PDF.File_Attachment[] Files, int Index, ref string LastError)
		{
			if (Files == null || Index < 0 || Index >= Files.Length)
			{
				LastError = "no attachment " + Index.ToString();
				return false;
			}
			return true;
		}
	}
}
