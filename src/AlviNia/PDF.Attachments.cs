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
		/// Opens the PDF through the engine with the owner password; on success the path and the
		/// password are kept for the attachment members.
		/// </summary>
		public bool LoadPDF2Mem(string PDFFilePath, string OwnwerPass = "", string LicenseKey = "")
		{
			if (!(this.pdf.get_Licensed(this._LicenseKey) | this.get_Licensed(LicenseKey) | this._Licensed))
			{
				this._LastError = "Not Licensed";
				return false;
			}
			if (PDFFilePath == null || !File.Exists(PDFFilePath))
			{
				this._LastError = "file not found: " + PDFFilePath;
				return false;
			}
			EldeRia.EldeRia.JalroMexNewLib pdfLib = new EldeRia.EldeRia.JalroMexNewLib(LicenseKey, "", "", true, true);
			if (!pdfLib.LoadPDF(PDFFilePath, OwnwerPass))
			{
				this._LastError = pdfLib.LastError;
				return false;
			}
			pdfLib.Close();
			this.PDFFileName = PDFFilePath;
			this._OwnerPass = OwnwerPass;
			return true;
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
			if (!AttachmentIndexValid(Index))
			{
				return null;
			}
			return this.FileAttachments[Index].FileBytes;
		}

		public string get_AttachmentName(int Index)
		{
			if (!AttachmentIndexValid(Index))
			{
				return "";
			}
			return this.FileAttachments[Index].FileName;
		}

		/// <summary>
		/// Writes the attachment's bytes to TargetPath; an existing file is replaced only with
		/// DoOverWrite.
		/// </summary>
		public bool SaveAttachment(string TargetPath, int Index, bool DoOverWrite = false)
		{
			if (!AttachmentIndexValid(Index))
			{
				return false;
			}
			try
			{
				if (File.Exists(TargetPath) && !DoOverWrite)
				{
					this._LastError = "file exists: " + TargetPath;
					return false;
				}
				File.WriteAllBytes(TargetPath, this.FileAttachments[Index].FileBytes);
				return true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				this._LastError = ex.Message;
				ProjectData.ClearProjectError();
				return false;
			}
		}

		/// <summary>
		/// The index into the array get_AttachmentCount cached (0-based, as VB arrays).
		/// </summary>
		private bool AttachmentIndexValid(int Index)
		{
			if (this.FileAttachments == null || Index < 0 || Index >= this.FileAttachments.Length)
			{
				this._LastError = "no attachment " + Index.ToString();
				return false;
			}
			return true;
		}
	}
}
