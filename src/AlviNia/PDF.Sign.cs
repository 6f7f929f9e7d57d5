/*
 * Signs PDFs with a certificate, both on request and from a watched folder. SignPDF checks the
 * licence; SignLicensed works out the output path and the overwrite rule; SignWith finds the
 * certificate, builds the signature image and calls JalroMexNewLib.SignFile. SignCertificate finds
 * the certificate by serial or from the card, or lets the user pick one. SignatureImage may render
 * text into a temporary PNG, which SignWith deletes afterwards. The error text travels back
 * through ref strings into LastErrorSTR and _LastError. StartSigning and StopSigning run
 * SignFolderLoop on one background thread; each round it moves PDFs into TempSignFolder and signs
 * them through SignPDF with the stored licence key.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace AlviNia
{
	internal partial class PDF
	{
		/// <summary>
		/// Signs InputPDFPath into OutputPDFPath ("" = the input's name with "_signed.pdf") through
		/// JalroMexNewLib.SignFile. The certificate: CurrentUser\My's of that serial or thumbprint with
		/// a private key, for "" the card's; not found (unless StopIfCertNotFound), or always with
		/// ForceSettingsGUI, the user picks one. SignatureHashtype numbers as JalroMexNewLib.HashTypes.
		/// </summary>
		public bool SignPDF(string InputPDFPath, string Licensekey, [Optional, DefaultParameterValue("")] string CertificateSerialNumber, [Optional, DefaultParameterValue(2)] int SignatureHashtype, [Optional, DefaultParameterValue("I have seen this document")] string SignReason, [Optional, DefaultParameterValue("")] string SignContact, [Optional, DefaultParameterValue("")] string SignLocation, [Optional, DefaultParameterValue("")] string OutputPDFPath, [Optional, DefaultParameterValue("")] string SignatureImagePath, [Optional, DefaultParameterValue(0d)] double SignatureLeft, [Optional, DefaultParameterValue(0d)] double SignatureTop, [Optional, DefaultParameterValue(0d)] double SignatureWidth, [Optional, DefaultParameterValue(0d)] double SignatureHeight, [Optional, DefaultParameterValue(1)] int SignPage, [Optional, DefaultParameterValue("")] string InputPDFPassword, [Optional, DefaultParameterValue(true)] bool DoOverWrite, [Optional, DefaultParameterValue("")] string TSAURL, [Optional, DefaultParameterValue(30000)] int signatureLength, [Optional, DefaultParameterValue(false)] bool SizeIsPercent, [Optional, DefaultParameterValue(false)] bool ForceSettingsGUI, [Optional, DefaultParameterValue(false)] bool StopIfCertNotFound, [Optional, DefaultParameterValue("")] ref string LastErrorSTR, [Optional, DefaultParameterValue(false)] bool DoCAdES, [Optional, DefaultParameterValue(false)] bool IncludeCRL, [Optional, DefaultParameterValue("")] string PIN, [Optional, DefaultParameterValue("")] ref string CertificateEmailAddress, [Optional, DefaultParameterValue("")] string RenderText, [Optional, DefaultParameterValue(false)] bool RenderOnImage, [Optional, DefaultParameterValue(true)] bool StichOnTopOfEachOther, [Optional, DefaultParameterValue(null)] ref X509Certificate2 Usedx509)
		{
			// CheckLicense also passes when the engine accepts the stored key or when this
			// instance was licensed before, even if Licensekey itself is invalid.
			if (!this.CheckLicense(Licensekey))
			{
				LastErrorSTR = this._LastError;
				return false;
			}
			return this.SignLicensed(InputPDFPath, Licensekey, CertificateSerialNumber, SignatureHashtype, SignReason, SignContact, SignLocation, OutputPDFPath, SignatureImagePath, SignatureLeft, SignatureTop, SignatureWidth, SignatureHeight, SignPage, InputPDFPassword, DoOverWrite, TSAURL, signatureLength, SizeIsPercent, ForceSettingsGUI, StopIfCertNotFound, ref LastErrorSTR, DoCAdES, IncludeCRL, PIN, ref CertificateEmailAddress, RenderText, RenderOnImage, StichOnTopOfEachOther, ref Usedx509);
		}

		/// <summary>
		/// SignPDF after its licence check; AlviNia.XML.SignPDF calls it after its own.
		/// </summary>
		internal bool SignLicensed(string InputPDFPath, string Licensekey, string CertificateSerialNumber, int SignatureHashtype, string SignReason, string SignContact, string SignLocation, string OutputPDFPath, string SignatureImagePath, double SignatureLeft, double SignatureTop, double SignatureWidth, double SignatureHeight, int SignPage, string InputPDFPassword, bool DoOverWrite, string TSAURL, int signatureLength, bool SizeIsPercent, bool ForceSettingsGUI, bool StopIfCertNotFound, ref string LastErrorSTR, bool DoCAdES, bool IncludeCRL, string PIN, ref string CertificateEmailAddress, string RenderText, bool RenderOnImage, bool StichOnTopOfEachOther, ref X509Certificate2 Usedx509)
		{
			// result stays false unless SignWith succeeds, so every early exit below reports
			// failure with its error.
			bool result = false;
			string error = "";
			try
			{
				if (!File.Exists(InputPDFPath))
				{
					error = "file not found: " + InputPDFPath;
				}
				else
				{
					if (Operators.CompareString(OutputPDFPath, "", false) == 0)
					{
						// Drops the last four characters, taken as the extension, e.g.
						// C:\in\doc.pdf becomes C:\in\doc_signed.pdf.
						OutputPDFPath = Strings.Left(InputPDFPath, checked(Strings.Len(InputPDFPath) - 4)) + "_signed.pdf";
					}
					// DoOverWrite defaults to true in SignPDF, so an existing output is replaced
					// unless the caller passes false.
					if (File.Exists(OutputPDFPath) && !DoOverWrite)
					{
						error = "file exists: " + OutputPDFPath;
					}
					else
					{
						// A null certificate makes SignWith run its own lookup; the empty
						// SignatureField means no existing field is used.
						result = this.SignWith(null, InputPDFPath, OutputPDFPath, Licensekey, CertificateSerialNumber, SignatureHashtype, SignReason, SignContact, SignLocation, SignatureImagePath, SignatureLeft, SignatureTop, SignatureWidth, SignatureHeight, SignPage, InputPDFPassword, TSAURL, signatureLength, SizeIsPercent, ForceSettingsGUI, StopIfCertNotFound, DoCAdES, IncludeCRL, PIN, RenderText, RenderOnImage, StichOnTopOfEachOther, "", ref error, ref CertificateEmailAddress, ref Usedx509);
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				error = ex.Message;
				ProjectData.ClearProjectError();
			}
			// LastErrorSTR receives the error on every path. _LastError is overwritten only on
			// failure, so after a success it still holds an earlier failure's text.
			LastErrorSTR = error;
			if (!result)
			{
				this._LastError = error;
			}
			return result;
		}

		/// <summary>
		/// The signing after SignPDF's checks, also for PDFForms.SignAndSave: cert, else the one
		/// SignCertificate finds; the image SignatureImage makes; JalroMexNewLib.SignFile into
		/// OutputPDFPath (SignatureField: an empty signature field to sign).
		/// </summary>
		internal bool SignWith(X509Certificate2 cert, string InputPDFPath, string OutputPDFPath, string Licensekey, string CertificateSerialNumber, int SignatureHashtype, string SignReason, string SignContact, string SignLocation, string SignatureImagePath, double SignatureLeft, double SignatureTop, double SignatureWidth, double SignatureHeight, int SignPage, string InputPDFPassword, string TSAURL, int signatureLength, bool SizeIsPercent, bool ForceSettingsGUI, bool StopIfCertNotFound, bool DoCAdES, bool IncludeCRL, string PIN, string RenderText, bool RenderOnImage, bool StichOnTopOfEachOther, string SignatureField, ref string error, ref string CertificateEmailAddress, ref X509Certificate2 Usedx509)
		{
			bool result = false;
			string image = "";
			try
			{
				// PDFForms.SignAndSave can pass a certificate it already has, which skips the
				// lookup.
				if (cert == null)
				{
					cert = SignCertificate(CertificateSerialNumber, ForceSettingsGUI, StopIfCertNotFound, ref error);
				}
				// A null certificate means SignCertificate has already put the reason into error;
				// result stays false.
				if (cert != null)
				{
					image = SignatureImage(SignatureImagePath, RenderText, RenderOnImage, StichOnTopOfEachOther);
					// A new engine is made for each call, unlocked with the caller's licence key.
					EldeRia.EldeRia.JalroMexNewLib lib = new EldeRia.EldeRia.JalroMexNewLib(Licensekey, "", "", true, true);
					// The certificate goes by ref, so whatever instance SignFile leaves in cert is
					// the one reported back as Usedx509. The hash type is cast from the plain int
					// without a range check.
					if (lib.SignFile(InputPDFPath, OutputPDFPath, InputPDFPassword, ref cert, (EldeRia.EldeRia.JalroMexNewLib.HashTypes)SignatureHashtype, SignReason, SignContact, SignLocation, image, SignatureLeft, SignatureTop, SignatureWidth, SignatureHeight, SignPage, SizeIsPercent, TSAURL, signatureLength, DoCAdES, IncludeCRL, PIN, SignatureField))
					{
						result = true;
						Usedx509 = cert;
						// false selects the subject's name, not the issuer's.
						CertificateEmailAddress = cert.GetNameInfo(X509NameType.EmailName, false);
					}
					else
					{
						error = lib.LastError;
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				error = ex.Message;
				ProjectData.ClearProjectError();
			}
			finally
			{
				// Deletes the image only when SignatureImage made a temporary file. With no
				// RenderText, image equals the caller's path and is kept. If an exception came
				// before the image was made, image is "" and File.Exists("") is false.
				if (Operators.CompareString(image, SignatureImagePath, false) != 0 && File.Exists(image))
				{
					File.Delete(image);
				}
			}
			return result;
		}

		/// <summary>
		/// The certificate to sign with, null with the error when there is none.
		/// </summary>
		private X509Certificate2 SignCertificate(string CertificateSerialNumber, bool ForceSettingsGUI, bool StopIfCertNotFound, ref string error)
		{
			X509Certificate2 cert;
			if (Operators.CompareString(CertificateSerialNumber, "", false) != 0)
			{
				EldeRia.SelravioCrypto crypto = new EldeRia.SelravioCrypto();
				// The value is first given to get_CertObj as its first argument and, if that finds
				// nothing, as its second.
				cert = crypto.get_CertObj(CertificateSerialNumber, "") ?? crypto.get_CertObj("", CertificateSerialNumber);
			}
			else
			{
				// An empty serial selects the default certificate stored on the card.
				cert = GetDefaultCertificateStoredOnTheCard();
			}
			// A certificate without a private key cannot produce a signature, so it is treated as
			// not found.
			if (cert != null && !cert.HasPrivateKey)
			{
				cert = null;
			}
			// The error is set now so that a return without the picker still carries it.
			error = cert == null ? "certificate not found: " + CertificateSerialNumber : "";
			// The picker appears when nothing was found and StopIfCertNotFound is false, or always
			// when ForceSettingsGUI is true; in that case the user's choice replaces a certificate
			// that was found.
			if ((cert == null & !StopIfCertNotFound) | ForceSettingsGUI)
			{
				try
				{
					X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
					store.Open(OpenFlags.ReadOnly);
					// Only certificates with a private key are offered in the picker.
					X509Certificate2Collection withKey = new X509Certificate2Collection(store.Certificates.Cast<X509Certificate2>().Where(c => c.HasPrivateKey).ToArray());
					store.Close();
					X509Certificate2Collection picked = X509Certificate2UI.SelectFromCollection(withKey, "SignPDF", "Certificate to sign with", X509SelectionFlag.SingleSelection);
					// A cancelled dialog returns an empty collection, which gives null and "no
					// certificate picked".
					cert = picked.Count > 0 ? picked[0] : null;
					error = cert == null ? "no certificate picked" : "";
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					cert = null;
					error = "certificate selection: " + ex.Message;
					ProjectData.ClearProjectError();
				}
			}
			return cert;
		}

		/// <summary>
		/// The image for the signature field: ImagePath as it is without RenderText; else one PNG of
		/// a temporary file, the text drawn onto the image (RenderOnImage), beside it, or below it
		/// (StichOnTopOfEachOther), or the text alone without an image.
		/// </summary>
		private string SignatureImage(string ImagePath, string RenderText, bool RenderOnImage, bool StichOnTopOfEachOther)
		{
			if (Operators.CompareString(RenderText, "", false) == 0)
			{
				// Without text the caller's path is returned unchanged, possibly "", and no
				// temporary file is made.
				return ImagePath;
			}
			// Image.FromFile throws for a missing or unreadable file; SignWith's catch turns that
			// into the error.
			Image picture = Operators.CompareString(ImagePath, "", false) == 0 ? null : Image.FromFile(ImagePath);
			// The font is 32 px for text alone, else a fifth of the image height and at least 12
			// px: a 300 px high image gives 60 px, a 40 px one gives 12.
			using (Font font = new Font(FontFamily.GenericSansSerif, picture == null ? 32f : Math.Max(12f, picture.Height / 5f), GraphicsUnit.Pixel))
			{
				SizeF textSize;
				// MeasureString needs a Graphics, so a 1×1 bitmap is used only to measure the
				// text.
				using (Bitmap probe = new Bitmap(1, 1))
				using (Graphics g = Graphics.FromImage(probe))
				{
					textSize = g.MeasureString(RenderText, font);
				}
				int pw = picture == null ? 0 : picture.Width, ph = picture == null ? 0 : picture.Height;
				// Rounded up so that the canvas never cuts off the measured text.
				int tw = (int)Math.Ceiling(textSize.Width), th = (int)Math.Ceiling(textSize.Height);
				PointF at = new PointF(0, 0);
				Size size;
				if (picture == null)
				{
					size = new Size(tw, th);
				}
				else if (RenderOnImage)
				{
					size = new Size(pw, ph);
				}
				else if (StichOnTopOfEachOther)
				{
					// For an image of 200×100 and text of 150×60: stacked gives a 200×160 canvas
					// with the text at (0,100), and beside gives 350×100 with the text at (200,0).
					size = new Size(Math.Max(pw, tw), ph + th);
					at = new PointF(0, ph);
				}
				else
				{
					size = new Size(pw + tw, Math.Max(ph, th));
					at = new PointF(pw, 0);
				}
				// A GUID name keeps concurrent calls apart; SignWith deletes the file after
				// signing.
				string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
				using (Bitmap bitmap = new Bitmap(size.Width, size.Height))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
					{
						// A new bitmap starts transparent, so it is filled with white where
						// neither the image nor the text covers it.
						g.Clear(Color.White);
						if (picture != null)
						{
							g.DrawImage(picture, 0, 0, pw, ph);
						}
						// The text is laid out in the rectangle from its start point to the canvas
						// edge, so on the image it may wrap or be clipped.
						g.DrawString(RenderText, font, Brushes.Black, new RectangleF(at, new SizeF(size.Width - at.X, size.Height - at.Y)));
					}
					bitmap.Save(path, ImageFormat.Png);
				}
				// Image.FromFile keeps the source file locked until the image is disposed.
				picture?.Dispose();
				return path;
			}
		}

		/// <summary>
		/// Starts the folder-signing thread unless it runs already.
		/// </summary>
		public void StartSigning([Optional, DefaultParameterValue("")] ref string LastErrorSTR)
		{
			// The flag is set here and cleared only by StopSigning, so a second start is refused
			// until then.
			if (this._CurrentlySigning)
			{
				LastErrorSTR = "already signing";
				return;
			}
			// Cleared before the thread starts; otherwise a flag left set by StopSigning would end
			// the new loop at once.
			this.StopLoops = false;
			this._CurrentlySigning = true;
			// A background thread does not keep the process alive when the host exits.
			this.SignThreads = new Thread[] { new Thread(SignFolderLoop) { IsBackground = true } };
			foreach (Thread thread in this.SignThreads)
			{
				thread.Start();
			}
		}

		/// <summary>
		/// Ends the rounds, waits for the threads and raises SigningStopped.
		/// </summary>
		public void StopSigning()
		{
			this.StopLoops = true;
			if (this.SignThreads != null)
			{
				foreach (Thread thread in this.SignThreads)
				{
					// Join waits until the loop sees StopLoops. The loop checks it between files
					// and every 100 ms of its pause, but a file being signed is finished first.
					thread.Join();
				}
			}
			this.SignThreads = null;
			this._CurrentlySigning = false;
			// Raised only after every thread has ended, so the host can rely on no signing still
			// running.
			SigningStoppedEvent?.Invoke();
		}

		/// <summary>
		/// One round a second until StopLoops: SignFolderEvent lets the host set the folder, then up
		/// to _MaxSignFiles of its PDFs (not the *_signed.pdf results) are moved into TempSignFolder
		/// and signed into the folder as name_signed.pdf. A file that fails stays in TempSignFolder,
		/// its error logged.
		/// </summary>
		private void SignFolderLoop()
		{
			while (!this.StopLoops)
			{
				try
				{
					// LockSignFolderGet guards reading the folder, LockSignFolderSet writing it
					while (this.LockSignFolderSet)
					{
						// Waits while a write of PDF_SignFolder is in progress before reading it.
						Thread.Sleep(10);
					}
					this.LockSignFolderGet = true;
					string folder = this.PDF_SignFolder;
					this.LockSignFolderGet = false;
					// The host may change the folder through the ref argument; the result is
					// stored back below for the next round.
					SignFolderEventEvent?.Invoke(ref folder);
					while (this.LockSignFolderGet)
					{
						Thread.Sleep(10);
					}
					this.LockSignFolderSet = true;
					this.PDF_SignFolder = folder;
					this.LockSignFolderSet = false;
					// An empty or missing folder makes this round do nothing except wait.
					if (Operators.CompareString(folder, "", false) != 0 && Directory.Exists(folder))
					{
						Directory.CreateDirectory(this.TempSignFolder);
						// Outputs end in _signed.pdf (compared without case) and are skipped, so
						// results are never signed again. Take limits a round to _MaxSignFiles
						// files, 10 by default.
						foreach (string file in Directory.GetFiles(folder, "*.pdf").Where(f => !f.EndsWith("_signed.pdf", StringComparison.OrdinalIgnoreCase)).Take(this._MaxSignFiles))
						{
							// Checked before each file so StopSigning does not wait for the rest
							// of the batch.
							if (this.StopLoops)
							{
								break;
							}
							string temp = Path.Combine(this.TempSignFolder, Path.GetFileName(file));
							string error = "";
							string mail = "";
							X509Certificate2 used = null;
							if (File.Exists(temp))
							{
								// A copy left by an earlier failed attempt with the same name is
								// replaced.
								File.Delete(temp);
							}
							// Moving the file out of the folder means the next round does not pick
							// it up again.
							File.Move(file, temp);
							// The other SignPDF defaults apply: the card's certificate, with the
							// picker when none is found, and overwriting. For example, in\inv.pdf
							// is moved to TempSignFolder\inv.pdf and signed into
							// in\inv_signed.pdf.
							if (this.SignPDF(temp, this._LicenseKey, OutputPDFPath: Path.Combine(folder, Path.GetFileNameWithoutExtension(file) + "_signed.pdf"), LastErrorSTR: ref error, CertificateEmailAddress: ref mail, Usedx509: ref used))
							{
								File.Delete(temp);
							}
							else
							{
								// The failed file stays in TempSignFolder and is not put back into
								// the folder.
								PlainHelper.Logge("SignFolder " + temp + ": " + error, false);
							}
						}
					}
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					// An exception ends only this round; the loop carries on after the pause.
					PlainHelper.Logge("SignFolder: " + ex.Message, false);
					ProjectData.ClearProjectError();
				}
				// A pause of about a second, in 100 ms steps, so a stop request is noticed within
				// one step.
				for (int i = 0; i < 10 && !this.StopLoops; i++)
				{
					Thread.Sleep(100);
				}
			}
		}
	}
}
