/*
 * Edits a PDF form held in a JalroMexNewLib engine. LoadPDF2Mem opens the file with _Password,
 * then reads the field names and parses the XMP into _XMPXML. Field reads and writes go straight
 * to the engine, while XMP edits change _XMPXML and set _XMPEdited. Save writes edited XMP back,
 * re-applies the PDF/A part the XMP claims, and saves to the chosen target, recording it as
 * _OutPutPDF for later saves and for SignAndSave. Every failure goes through SetError, which keeps
 * only the first message. The licence is checked in LoadPDF2Mem and SealAndFlatten; the other
 * members only require a loaded document.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace AlviNia
{
	internal partial class PDFForms
	{
		public PDFForms()
		{
			// Each instance adds the handler again, so it is attached once per object created.
			AppDomain.CurrentDomain.UnhandledException += MyHandler;
		}

		/// <summary>
		/// Only settings and paths are restored; pdf stays null, so PDFLoaded is false until a load
		/// runs again.
		/// </summary>
		protected PDFForms(SerializationInfo Info, StreamingContext Context) : this()
		{
			this._LicenseKey = Info.GetString("LicenseKey");
			this._InputPDF = Info.GetString("InputPDF");
			this._OutPutPDF = Info.GetString("OutPutPDF");
			this._Password = Info.GetString("Password");
			this._ForcePDFA = Info.GetBoolean("ForcePDFA");
			this._UpdateAppearanceStreams = Info.GetBoolean("UpdateAppearanceStreams");
			this._CheckBoxAsBox = Info.GetBoolean("CheckBoxAsBox");
		}

		/// <summary>
		/// The keys must match those the deserialising constructor reads.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("LicenseKey", this._LicenseKey);
			info.AddValue("InputPDF", this._InputPDF);
			info.AddValue("OutPutPDF", this._OutPutPDF);
			info.AddValue("Password", this._Password);
			info.AddValue("ForcePDFA", this._ForcePDFA);
			info.AddValue("UpdateAppearanceStreams", this._UpdateAppearanceStreams);
			info.AddValue("CheckBoxAsBox", this._CheckBoxAsBox);
		}

		public int info()
		{
			return 1;
		}

		/// <summary>
		/// The first error is kept.
		/// </summary>
		private void SetError(string Message)
		{
			// Nothing here clears the text: after "Not Licensed" and then "no PDF loaded",
			// _LastErrorString still reads "Not Licensed".
			if (Strings.Len(this._LastErrorString) == 0)
			{
				this._LastErrorString = Message;
			}
		}

		/// <summary>
		/// LicenseValid for the key, or licensed before; else "Not Licensed".
		/// </summary>
		private bool Licensed(string LicenseKey)
		{
			// A valid key marks the instance as licensed for good, so later calls with an empty or
			// invalid key still pass.
			if (new LicKey().get_LicenseValid(LicenseKey))
			{
				this._Licensed = true;
				this._LicenseKey = LicenseKey;
			}
			if (!this._Licensed)
			{
				this.SetError("Not Licensed");
			}
			return this._Licensed;
		}

		/// <summary>
		/// True when a document is loaded; a non-empty path is loaded first.
		/// </summary>
		private bool PDFLoaded(string InputPDF)
		{
			// A blank or whitespace-only path means no load, only the check.
			if (Operators.CompareString(Strings.Trim(InputPDF), "", false) != 0)
			{
				// The stored key is used; a failed load leaves _InputPDF empty, so the result
				// below is false.
				this.LoadPDF2Mem(InputPDF, this._LicenseKey);
			}
			return this.pdf != null && Strings.Len(this._InputPDF) > 0;
		}

		/// <summary>
		/// Loads the PDF (with the password kept in _Password) in place of the one loaded before and
		/// reads its field names and XMP; _ForcePDFA tells whether the XMP claims PDF/A.
		/// </summary>
		public void LoadPDF2Mem(string InputPDFPath = "", string LicenseKey = "")
		{
			if (!this.Licensed(LicenseKey))
			{
				return;
			}
			try
			{
				// The engine is created once and reused for later loads.
				if (this.pdf == null)
				{
					this.pdf = new EldeRia.EldeRia.JalroMexNewLib(LicenseKey, "", "", true, true);
				}
				this.pdf.Close();
				// Cleared before loading so that a failure leaves the instance with no document
				// instead of the previous file's name.
				this._InputPDF = "";
				if (!this.pdf.LoadPDF(InputPDFPath, this._Password ?? ""))
				{
					this.SetError(this.pdf.Last_Error);
					return;
				}
				this._FieldNames = this.pdf.GetFormFieldNames();
				this._XMP = this.pdf.GetXMP();
				// A fresh document for each load; with no XMP it stays empty, PDFAPart gives 0 and
				// new XMP fields cannot be added.
				this._XMPXML = new XmlDocument();
				if (Strings.Len(this._XMP) > 0)
				{
					// Malformed XMP throws here; the catch records it and _InputPDF stays empty.
					this._XMPXML.LoadXml(this._XMP);
				}
				this._XMPEdited = false;
				this._ForcePDFA = this.PDFAPart() > 0;
				// Set last, so only a load that got this far counts as loaded.
				this._InputPDF = InputPDFPath;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				this.SetError(ex.Message);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// The PDF/A part the XMP claims (pdfaid:part, element or attribute), 0 when none.
		/// </summary>
		private int PDFAPart()
		{
			XmlNamespaceManager ns = new XmlNamespaceManager(this._XMPXML.NameTable);
			ns.AddNamespace("pdfaid", "http://www.aiim.org/pdfa/ns/id/");
			// Matches both <pdfaid:part>2</pdfaid:part> and pdfaid:part="2" on an rdf:Description.
			XmlNode part = this._XMPXML.SelectSingleNode("//pdfaid:part | //@pdfaid:part", ns);
			// Val reads the leading number, so "2" gives 2 and text that is not a number gives 0,
			// which means no PDF/A.
			return part == null ? 0 : (int)Conversion.Val(part.InnerText);
		}

		public string ReadDataFromFormField(string FormFieldName, [Optional, DefaultParameterValue(-1)] ref int FormFieldType)
		{
			if (!this.PDFLoaded(""))
			{
				this.SetError("no PDF loaded");
				return "";
			}
			// Reset first so that only an error from this call is picked up below.
			this.pdf.Last_Error = "";
			string value = this.pdf.GetFormFieldValue(FormFieldName, ref FormFieldType);
			if (Strings.Len(this.pdf.Last_Error) > 0)
			{
				this.SetError(this.pdf.Last_Error);
			}
			return value;
		}

		public string WriteData2FormField(string FormFieldName, string FormFieldData, [Optional, DefaultParameterValue(false)] bool SetFormFieldAsReadOnly, [Optional, DefaultParameterValue(-1d)] ref double FontSize, [Optional, DefaultParameterValue(true)] ref bool IncludeFonts, bool ReUseExistingFont = false)
		{
			if (!this.PDFLoaded(""))
			{
				this.SetError("no PDF loaded");
				return "";
			}
			try
			{
				this.pdf.Last_Error = "";
				// The instance's check-box and appearance-stream settings go with every write.
				string value = this.pdf.SetFormFieldValue(FormFieldName, FormFieldData, SetFormFieldAsReadOnly, ref FontSize, ref IncludeFonts, ReUseExistingFont, this._CheckBoxAsBox, this._UpdateAppearanceStreams);
				if (Strings.Len(this.pdf.Last_Error) > 0)
				{
					this.SetError(this.pdf.Last_Error);
				}
				return value;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				this.SetError(ex.Message);
				ProjectData.ClearProjectError();
				return "";
			}
		}

		/// <summary>
		/// The first XMP element of that name (qualified or local).
		/// </summary>
		private XmlElement XMPField(string XMLFieldName)
		{
			// Elements come in document order, so the first match wins; "dc:title" matches by
			// qualified name, and "title" matches a title element of any namespace.
			foreach (XmlElement element in this._XMPXML.GetElementsByTagName("*"))
			{
				if (Operators.CompareString(element.Name, XMLFieldName, false) == 0 || Operators.CompareString(element.LocalName, XMLFieldName, false) == 0)
				{
					return element;
				}
			}
			return null;
		}

		public string WriteData2XMPField(string XMLFieldName, string FormFieldData)
		{
			if (!this.PDFLoaded(""))
			{
				this.SetError("no PDF loaded");
				return "";
			}
			try
			{
				XmlElement field = this.XMPField(XMLFieldName);
				if (field == null)
				{
					// New elements go into the first rdf:Description.
					XmlNode description = this._XMPXML.GetElementsByTagName("Description", "http://www.w3.org/1999/02/22-rdf-syntax-ns#")[0];
					if (description == null)
					{
						this.SetError("no XMP description");
						return "";
					}
					// For "pdf:Producer" the prefix is "pdf"; a name without a colon gives "",
					// which looks up the default namespace.
					string prefix = XMLFieldName.Contains(":") ? Strings.Left(XMLFieldName, XMLFieldName.IndexOf(':')) : "";
					// The namespace is the one declared for that prefix where the Description is;
					// an undeclared prefix gives an empty namespace.
					field = (XmlElement)description.AppendChild(this._XMPXML.CreateElement(XMLFieldName, description.GetNamespaceOfPrefix(prefix)));
				}
				// A container (rdf:Alt, rdf:Seq, rdf:Bag) keeps its structure: the value goes into its first rdf:li.
				XmlNode value = field.GetElementsByTagName("li", "http://www.w3.org/1999/02/22-rdf-syntax-ns#")[0] ?? field;
				value.InnerText = FormFieldData;
				// Only the in-memory XMP has changed; Save writes it into the PDF.
				this._XMPEdited = true;
				return value.InnerText;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				this.SetError(ex.Message);
				ProjectData.ClearProjectError();
				return "";
			}
		}

		public string get_DataFromXMPField(string XMLFieldName)
		{
			if (!this.PDFLoaded(""))
			{
				this.SetError("no PDF loaded");
				return "";
			}
			XmlElement field = this.XMPField(XMLFieldName);
			if (field == null)
			{
				this.SetError("no XMP field " + XMLFieldName);
				return "";
			}
			// InnerText joins all descendant text, so an rdf:Alt with two rdf:li entries returns
			// both values run together.
			return field.InnerText;
		}

		/// <summary>
		/// Writes the edited XMP back and saves to OutputPDF (else the last output, else the input
		/// file); an existing target is replaced only with DoOverWrite. LibraryLicense unlocks the
		/// engine.
		/// </summary>
		public bool Save(string OutputPDF = "", bool DoOverWrite = false, string LibraryLicense = "", bool CheckFormFieldFonts = false)
		{
			if (!this.PDFLoaded(""))
			{
				this.SetError("no PDF loaded");
				return false;
			}
			try
			{
				if (Strings.Len(Strings.Trim(OutputPDF)) == 0)
				{
					// A previous Save's target comes before the input, so a second Save without a
					// path goes to the same file. The input or an earlier output already exists,
					// so overwriting it needs DoOverWrite.
					OutputPDF = Strings.Len(this._OutPutPDF) > 0 ? this._OutPutPDF : this._InputPDF;
				}
				if (File.Exists(OutputPDF) && !DoOverWrite)
				{
					this.SetError("file exists: " + OutputPDF);
					return false;
				}
				if (Strings.Len(LibraryLicense) > 0)
				{
					this.pdf.UnlockLibrary(LibraryLicense);
				}
				if (this._XMPEdited)
				{
					// The flag is cleared only after the engine accepts the XMP, so a failed write
					// is tried again on the next Save.
					if (!this.pdf.SetXMP(this._XMPXML.OuterXml))
					{
						this.SetError("could not write the XMP");
						return false;
					}
					this._XMPEdited = false;
				}
				if (this._ForcePDFA)
				{
					// The part is read from the current XMP, so an edited pdfaid:part is what gets
					// applied.
					this.pdf.SetPDFA(this.PDFAPart());
				}
				if (!this.pdf.SaveDocument(OutputPDF))
				{
					this.SetError(this.pdf.Last_Error);
					return false;
				}
				// Recorded only on success; SignAndSave signs this file.
				this._OutPutPDF = OutputPDF;
				return true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				this.SetError(ex.Message);
				ProjectData.ClearProjectError();
				return false;
			}
		}

		/// <summary>
		/// Flattens every form field of InputPDF (else of the loaded form) into the page content and
		/// saves to OutputPDF, which must be given.
		/// </summary>
		public bool SealAndFlatten(string OutputPDF, bool OverWriteTarget = false, string InputPDF = "", string LicenseKey = "")
		{
			if (!this.Licensed(LicenseKey))
			{
				return false;
			}
			if (Strings.Len(Strings.Trim(OutputPDF)) == 0)
			{
				this.SetError("no output file");
				return false;
			}
			// A non-empty InputPDF is loaded here, replacing the form that was loaded before.
			if (!this.PDFLoaded(InputPDF))
			{
				this.SetError("no PDF loaded");
				return false;
			}
			if (!this.pdf.FlattenAllFields())
			{
				this.SetError(this.pdf.Last_Error);
				return false;
			}
			// Save runs without a library licence; edited XMP is written as well.
			return this.Save(OutputPDF, OverWriteTarget);
		}
	}
}
