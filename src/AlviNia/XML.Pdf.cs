/*
 * Moves invoices into and out of PDFs through JalroMexNewLib. Merging opens or loads a PDF, embeds
 * supplements, switches to PDF/A-3, embeds the invoice as the alternative representation, writes
 * the ZUGFeRD XMP extension and saves. Extraction lists attachments through pdf.FileAttachments
 * and picks the invoice by file name, and the stream variants go through byte arrays or a
 * temporary file. The remaining methods read document information and XMP metadata, convert to
 * PDF/A, add attachments or change the document ID. Failures are reported through SetError and a
 * false, null or "" result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using EldeRia.EldeRia;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace AlviNia
{
    // The invoice and PDFs: embedding it into a PDF/A-3, extracting it, attachments, metadata.
    internal partial class XML
    {
        /// <summary>
        /// Used both as the 2.x embedded name and as the name extraction looks for.
        /// </summary>
        private const string InvoiceFileName = "zugferd-invoice.xml";
        private const string XMPZUGFeRD1 = "urn:ferd:pdfa:CrossIndustryDocument:invoice:1p0#";
        private const string XMPZUGFeRD2 = "urn:zugferd:pdfa:CrossIndustryDocument:invoice:2p0#";
        private const string RDFURI = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";

        /// <summary>
        /// Returns a loaded library object, which the caller must Close, or null with the library's
        /// error already set.
        /// </summary>
        private JalroMexNewLib OpenPDF(string InputPDF, string LicenseKey)
        {
            JalroMexNewLib lib = new JalroMexNewLib(LicenseKey, "", "", true, true);
            if (lib.LoadPDF(InputPDF, ""))
            {
                return lib;
            }
            SetError(lib.Last_Error);
            return null;
        }

        // Embeds each file under its own name; a missing one → false before anything is embedded.
        private bool EmbedFiles(JalroMexNewLib lib, IEnumerable<string> Files, string AFRelationship)
        {
            // Null and blank entries are dropped, and the list becomes an array so the existence
            // check and the embedding see the same items.
            Files = Files.Where(f => Operators.CompareString(Strings.Trim(f ?? ""), "", false) != 0).ToArray();
            // Every file is checked before any is embedded, so one missing file leaves the PDF
            // without supplements.
            foreach (string f in Files)
            {
                if (!File.Exists(f))
                {
                    SetError("file not found: " + f);
                    return false;
                }
            }
            // All stops at the first EmbedFile that returns false; files embedded before it stay
            // in lib. Each is stored under its bare file name as application/octet-stream.
            return Files.All(f => lib.EmbedFile(Path.GetFileName(f), File.ReadAllBytes(f), "application/octet-stream", AFRelationship));
        }

        // The invoice under its standard name (1.0: ZUGFeRD-invoice.xml) as the PDF's alternative
        // representation, the additional files, PDF/A-3b and the ZUGFeRD XMP extension schema with
        // version and conformance level taken from the XML's namespace and guideline ID.
        private bool EmbedInvoice(JalroMexNewLib lib, byte[] XMLData, string AdditionalFile)
        {
            // The XML is parsed only to pick dialect and level; the original bytes are embedded
            // unchanged.
            XmlDocument invoice = new XmlDocument();
            invoice.Load(new MemoryStream(XMLData));
            bool v1 = Operators.CompareString(invoice.DocumentElement.NamespaceURI, PrefixURI1, false) == 0;
            string ns = v1 ? XMPZUGFeRD1 : XMPZUGFeRD2;
            string prefix = v1 ? "zf" : "fx";
            // Matching by local-name finds the guideline ID in either dialect's namespace; a
            // missing one gives "".
            string guideline = invoice.SelectSingleNode("//*[local-name()='GuidelineSpecifiedDocumentContextParameter']/*[local-name()='ID']")?.InnerText ?? "";
            // The text after the last colon, uppercased: an ID ending in ":extended" gives
            // "EXTENDED", one ending in ":2017" gives "2017", mapped below to "EN 16931", and one
            // without a colon is used whole.
            string level = Strings.UCase(guideline.Substring(guideline.LastIndexOf(':') + 1));
            level = level.StartsWith("XRECHNUNG") ? "XRECHNUNG" : Operators.CompareString(level, "2017", false) == 0 ? "EN 16931" : level;
            // The order matters: props[1, 1] is the embedded file name used below, and the loop
            // writes exactly these four rows.
            string[,] props = { { "DocumentType", "INVOICE" }, { "DocumentFileName", v1 ? "ZUGFeRD-invoice.xml" : InvoiceFileName }, { "Version", v1 ? "1.0" : "2p0" }, { "ConformanceLevel", level } };

            // Supplements come first (the stored AdditionalFiles, then this call's AdditionalFile,
            // with blanks dropped), then PDF/A-3, then the invoice; the first failure stops the
            // chain.
            if (!EmbedFiles(lib, (AdditionalFiles ?? new string[0]).Concat(new[] { AdditionalFile }), "Supplement")
                || !lib.SetPDFA(3) || !lib.EmbedFile(props[1, 1], XMLData, "text/xml", "Alternative"))
            {
                return false;
            }
            StringBuilder values = new StringBuilder(), schema = new StringBuilder();
            for (int i = 0; i < 4; i++)
            {
                values.Append("<" + prefix + ":" + props[i, 0] + ">" + props[i, 1] + "</" + prefix + ":" + props[i, 0] + ">");
                schema.Append("<rdf:li rdf:parseType=\"Resource\"><pdfaProperty:name>" + props[i, 0] + "</pdfaProperty:name><pdfaProperty:valueType>Text</pdfaProperty:valueType><pdfaProperty:category>external</pdfaProperty:category><pdfaProperty:description>" + props[i, 0] + "</pdfaProperty:description></rdf:li>");
            }
            XmlDocument xmp = new XmlDocument();
            xmp.LoadXml(lib.GetXMP());
            XmlDocumentFragment add = xmp.CreateDocumentFragment();
            // Two descriptions are added: one holds the four values in the ZUGFeRD namespace, and
            // the other declares the PDF/A extension schema listing the same four properties as
            // external text.
            add.InnerXml = "<rdf:Description rdf:about=\"\" xmlns:rdf=\"" + RDFURI + "\" xmlns:" + prefix + "=\"" + ns + "\">" + values + "</rdf:Description>"
                + "<rdf:Description rdf:about=\"\" xmlns:rdf=\"" + RDFURI + "\" xmlns:pdfaExtension=\"http://www.aiim.org/pdfa/ns/extension/\" xmlns:pdfaSchema=\"http://www.aiim.org/pdfa/ns/schema#\" xmlns:pdfaProperty=\"http://www.aiim.org/pdfa/ns/property#\">"
                + "<pdfaExtension:schemas><rdf:Bag><rdf:li rdf:parseType=\"Resource\"><pdfaSchema:schema>ZUGFeRD PDFA Extension Schema</pdfaSchema:schema><pdfaSchema:namespaceURI>" + ns + "</pdfaSchema:namespaceURI><pdfaSchema:prefix>" + prefix + "</pdfaSchema:prefix>"
                + "<pdfaSchema:property><rdf:Seq>" + schema + "</rdf:Seq></pdfaSchema:property></rdf:li></rdf:Bag></pdfaExtension:schemas></rdf:Description>";
            // The fragment is appended under the first rdf:RDF element of the PDF's existing XMP.
            xmp.GetElementsByTagName("RDF", RDFURI)[0].AppendChild(add);
            return lib.SetXMP(xmp.OuterXml);
        }

        public bool MergeXMLIntoPDF(string XMLPath, string PDFInputPath, string PDFOutputPath, [Optional][DefaultParameterValue(false)] bool DoOverWrite, [Optional][DefaultParameterValue("")] string AdditionalFile, [Optional][DefaultParameterValue("")] string LicenseKey)
        {
            if (!CheckLicense(LicenseKey))
            {
                return false;
            }
            if (!File.Exists(XMLPath) || !File.Exists(PDFInputPath))
            {
                SetError("file not found: " + (File.Exists(XMLPath) ? PDFInputPath : XMLPath));
                return false;
            }
            if (File.Exists(PDFOutputPath) && !DoOverWrite)
            {
                SetError("file exists: " + PDFOutputPath);
                return false;
            }
            JalroMexNewLib lib = OpenPDF(PDFInputPath, LicenseKey);
            if (lib == null)
            {
                return false;
            }
            // Saving happens only when embedding succeeded; Close runs in both cases.
            bool ok = EmbedInvoice(lib, File.ReadAllBytes(XMLPath), AdditionalFile) && lib.SaveDocument(PDFOutputPath);
            lib.Close();
            return ok;
        }

        /// <summary>
        /// Works on byte arrays read from both streams. PDFOutputStream is replaced with a new
        /// MemoryStream only on success and is left as passed on failure.
        /// </summary>
        public bool MergeXMLStreamIntoPDFStream(Stream XMLData, Stream PDFInputStream, ref Stream PDFOutputStream, [Optional][DefaultParameterValue("")] string AdditionalFile, [Optional][DefaultParameterValue("")] string LicenseKey)
        {
            if (!CheckLicense(LicenseKey))
            {
                return false;
            }
            byte[] result = null;
            try
            {
                JalroMexNewLib lib = new JalroMexNewLib(LicenseKey, "", "", true, true);
                // The XML stream is read only when the PDF bytes loaded, because of the
                // short-circuit &&.
                if (lib.LoadPDFFromBytes(GetStreamAsByteArray(ref PDFInputStream), "") && EmbedInvoice(lib, GetStreamAsByteArray(ref XMLData), AdditionalFile))
                {
                    result = lib.SaveToBytes();
                }
                if (result == null)
                {
                    SetError(lib.Last_Error);
                }
                lib.Close();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                SetError(ex.Message);
                ProjectData.ClearProjectError();
            }
            if (result == null)
            {
                return false;
            }
            PDFOutputStream = new MemoryStream(result);
            return true;
        }

        /// <summary>
        /// Queues a path for every later merge, where EmbedInvoice embeds it as a supplement; blank
        /// paths are ignored, and existence is checked only at merge time.
        /// </summary>
        public void AddFile2Attach(string FilePath)
        {
            if (Operators.CompareString(Strings.Trim(FilePath ?? ""), "", false) != 0)
            {
                AdditionalFiles = (AdditionalFiles ?? new string[0]).Concat(new[] { FilePath }).ToArray();
            }
        }

        /// <summary>
        /// The result is also kept in PDFFileAttachments; null when the license check fails.
        /// </summary>
        public JalroMex.NET.PDF.File_Attachment[] FileAttachments(string InputPDF, [Optional][DefaultParameterValue("")] string OwnwerPass, [Optional][DefaultParameterValue(false)] bool ForceLiveCycleMode, [Optional][DefaultParameterValue("")] string Licensekey)
        {
            if (!CheckLicense(Licensekey))
            {
                return null;
            }
            PDFFileAttachments = pdf.FileAttachments(InputPDF, OwnwerPass, ForceLiveCycleMode, Licensekey, true);
            return PDFFileAttachments;
        }

        /// <summary>
        /// Null when the attachment list is null; otherwise each attachment's name and bytes are
        /// copied into an iXML.PDFAttachment.
        /// </summary>
        public iXML.PDFAttachment[] get_PDFAttachments(string InputPDFPath, [Optional][DefaultParameterValue("")] string OwnwerPass, [Optional][DefaultParameterValue("")] string Licensekey)
        {
            return FileAttachments(InputPDFPath, OwnwerPass, false, Licensekey)?.Select(a => new iXML.PDFAttachment { FileBytes = a.FileBytes, FileName = a.FileName }).ToArray();
        }

        public bool AddAttachments2PDF(string InputPDF, string[] AttachmentFileList, string OutPutPDF, bool DoOverWrite, string Licensekey)
        {
            if (!CheckLicense(Licensekey))
            {
                return false;
            }
            if (File.Exists(OutPutPDF) && !DoOverWrite)
            {
                SetError("file exists: " + OutPutPDF);
                return false;
            }
            JalroMexNewLib lib = OpenPDF(InputPDF, Licensekey);
            // A null AttachmentFileList embeds nothing but still saves the output; Close runs only
            // when the PDF was opened.
            bool ok = lib != null && EmbedFiles(lib, AttachmentFileList ?? new string[0], "Unspecified") && lib.SaveDocument(OutPutPDF);
            lib?.Close();
            return ok;
        }

        // The embedded file named zugferd-invoice.xml, letter case ignored.
        public byte[] GetZUGFeRD_XMLfromPDF(string InputPDF, [Optional][DefaultParameterValue("")] string Licensekey)
        {
            foreach (JalroMex.NET.PDF.File_Attachment a in FileAttachments(InputPDF, "", false, Licensekey) ?? new JalroMex.NET.PDF.File_Attachment[0])
            {
                // The first match wins; a 1.0 PDF's "ZUGFeRD-invoice.xml" lowercases to the same
                // name and is found as well.
                if (Operators.CompareString(Strings.LCase(a.FileName), InvoiceFileName, false) == 0)
                {
                    return a.FileBytes;
                }
            }
            SetError("no " + InvoiceFileName + " in " + InputPDF);
            return null;
        }

        public byte[] GetZUGFeRD_XMLfromPDFStream(Stream InputPDFStream, [Optional][DefaultParameterValue("")] string Licensekey)
        {
            // Extraction works on a path, so the stream is written to a GUID-named file in
            // TempFolder and deleted after the lookup.
            string path = Path.Combine(TempFolder, Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(path, GetStreamAsByteArray(ref InputPDFStream));
            byte[] result = GetZUGFeRD_XMLfromPDF(path, Licensekey);
            File.Delete(path);
            return result;
        }

        public Stream GetZUGFeRD_XMLStreamfromPDFStream(Stream InputPDFStream, [Optional][DefaultParameterValue("")] string Licensekey)
        {
            byte[] result = GetZUGFeRD_XMLfromPDFStream(InputPDFStream, Licensekey);
            return result == null ? null : new MemoryStream(result);
        }

        /// <summary>
        /// The overwrite check comes before extraction; the license is checked later inside
        /// FileAttachments.
        /// </summary>
        public bool ExportZUGFeRDXML2Disk(string InputPDFPath, string OutputXMLPath, [Optional][DefaultParameterValue("")] string Licensekey, [Optional][DefaultParameterValue(false)] bool DoOverwrite)
        {
            if (File.Exists(OutputXMLPath) && !DoOverwrite)
            {
                SetError("file exists: " + OutputXMLPath);
                return false;
            }
            byte[] result = GetZUGFeRD_XMLfromPDF(InputPDFPath, Licensekey);
            if (result == null)
            {
                return false;
            }
            File.WriteAllBytes(OutputXMLPath, result);
            return true;
        }

        // The document information, one "key: value" line each.
        public string get_PDFMetaData_STR(string InputPDF, [Optional][DefaultParameterValue("")] string Licensekey)
        {
            // "" when the license check or the load fails.
            JalroMexNewLib lib = CheckLicense(Licensekey) ? OpenPDF(InputPDF, Licensekey) : null;
            if (lib == null)
            {
                return "";
            }
            string[] keys = { "Author", "Title", "Subject", "Keywords", "Creator", "Producer", "CreationDate", "ModDate" };
            // Information keys are numbered from 1 in the order of keys, so Author is 1 and
            // ModDate is 8; each line ends with CRLF.
            string result = string.Concat(keys.Select((k, i) => k + ": " + lib.GetInformation(i + 1) + Constants.vbCrLf));
            lib.Close();
            return result;
        }

        public XmlDocument get_PDFMetaData_XML(string InputPDF, [Optional][DefaultParameterValue("")] string Licensekey)
        {
            JalroMexNewLib lib = CheckLicense(Licensekey) ? OpenPDF(InputPDF, Licensekey) : null;
            // "" when the license check or the load failed or the PDF has no XMP, and all three
            // report the same error.
            string xmp = lib?.GetXMP() ?? "";
            lib?.Close();
            if (Operators.CompareString(xmp, "", false) == 0)
            {
                SetError("no XMP metadata in " + InputPDF);
                return null;
            }
            XmlDocument result = new XmlDocument();
            // Malformed XMP throws here.
            result.LoadXml(xmp);
            return result;
        }

        /// <summary>
        /// Tries the 1.0 namespace, then the 2.x namespace, and the first with a DocumentFileName
        /// wins. XMLMetaDataSTR is set even when no ZUGFeRD data is found, and absent properties
        /// read as "".
        /// </summary>
        public bool PDFAMetaProperties(string InputPDF, ref string ZUGFeRD_Version, ref string ZUGFeRD_Level, ref string ZUGFeRD_FileName, [Optional][DefaultParameterValue("")] string Licensekey, [Optional][DefaultParameterValue("")] ref string ZUGFeRD_DocumentType, [Optional][DefaultParameterValue("")] ref string XMLMetaDataSTR)
        {
            XmlDocument xmp = get_PDFMetaData_XML(InputPDF, Licensekey);
            if (xmp == null)
            {
                return false;
            }
            XMLMetaDataSTR = xmp.OuterXml;
            foreach (string ns in new[] { XMPZUGFeRD1, XMPZUGFeRD2 })
            {
                if (xmp.GetElementsByTagName("DocumentFileName", ns).Count > 0)
                {
                    ZUGFeRD_FileName = xmp.GetElementsByTagName("DocumentFileName", ns)[0].InnerText;
                    ZUGFeRD_Version = xmp.GetElementsByTagName("Version", ns).Item(0)?.InnerText ?? "";
                    ZUGFeRD_Level = xmp.GetElementsByTagName("ConformanceLevel", ns).Item(0)?.InnerText ?? "";
                    ZUGFeRD_DocumentType = xmp.GetElementsByTagName("DocumentType", ns).Item(0)?.InnerText ?? "";
                    return true;
                }
            }
            SetError("no ZUGFeRD metadata in " + InputPDF);
            return false;
        }

        // The engine's PDF/A mode (PDF/A-3b), saved to OutputPDF.
        public bool ConvertPDF2PDFA(string InputPDF, string OutputPDF, string Licensekey)
        {
            JalroMexNewLib lib = CheckLicense(Licensekey) ? OpenPDF(InputPDF, Licensekey) : null;
            bool ok = lib != null && lib.SetPDFA(3) && lib.SaveDocument(OutputPDF);
            lib?.Close();
            return ok;
        }

        // The same document with a new changing part of its /ID: other bytes, the same content.
        public byte[] ChangePDF_hashFingerPrint(byte[] InputBytes, [Optional][DefaultParameterValue("")] string PDFPassword, [Optional][DefaultParameterValue("")] string Licensekey)
        {
            if (!CheckLicense(Licensekey))
            {
                return null;
            }
            JalroMexNewLib lib = new JalroMexNewLib(Licensekey, "", "", true, true);
            // Null when the load or the ID change fails; the library's error is then reported and
            // the object is closed either way.
            byte[] result = lib.LoadPDFFromBytes(InputBytes, PDFPassword) && lib.NewChangeID() ? lib.SaveToBytes() : null;
            if (result == null)
            {
                SetError(lib.Last_Error);
            }
            lib.Close();
            return result;
        }
    }
}
