using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace AlviNia
{
    // Placeholders for members that open issues fill; each answers its neutral result.
    internal partial class XML
    {
        // issue 19
        public bool SaveXML(string XMLPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(iXML.ZUGFeRDVersion.auto)] ref iXML.ZUGFeRDVersion ZUGFeRDInvoiceStandard)
        {
            Last_Error = "not available yet";
                return false;
        }

        public XmlElement get_SpecifiedTradeProduct(XmlDocument xmlDoc, iXML.TradeItem TradeItem)
        {
            Last_Error = "not available yet";
                return null;
        }

        public XmlElement get_SpecifiedSupplyChainTradeSettlement(XmlDocument xmlDoc, iXML.TradeItem TradeItem)
        {
            Last_Error = "not available yet";
                return null;
        }

        public XmlElement get_SpecifiedSupplyChainTradeDelivery(XmlDocument xmlDoc, iXML.TradeItem TradeItem)
        {
            Last_Error = "not available yet";
                return null;
        }

        public XmlElement get_SpecifiedSupplyChainTradeAgreement(XmlDocument xmlDoc, iXML.TradeItem TradeItem, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((long)-1)] long ItemNo)
        {
            Last_Error = "not available yet";
                return null;
        }

        public XmlElement get_AssociatedDocumentLineDocument(XmlDocument xmlDoc, iXML.TradeItem TradeItem)
        {
            Last_Error = "not available yet";
                return null;
        }

        // issue 20
        public XmlDocument LoadXML(string XMLPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey)
        {
            Last_Error = "not available yet";
                return null;
        }

        public iXML.ZUGFeRD get_ZUGFeRDStructure(string InputFile)
        {
            Last_Error = "not available yet";
                return default(iXML.ZUGFeRD);
        }

        public bool FillZUGFeRD_Structure(string XMLPath)
        {
            Last_Error = "not available yet";
                return false;
        }

        // issue 21
        public void AddFile2Attach(string FilePath)
        {
            Last_Error = "not available yet";
        }

        public iXML.PDFAttachment[] get_PDFAttachments(string InputPDFPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string OwnwerPass, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey)
        {
            Last_Error = "not available yet";
                return null;
        }

        public string get_PDFMetaData_STR(string InputPDF, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey)
        {
            Last_Error = "not available yet";
                return "";
        }

        public bool PDFAMetaProperties(string InputPDF, ref string ZUGFeRD_Version, ref string ZUGFeRD_Level, ref string ZUGFeRD_FileName, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string ZUGFeRD_DocumentType, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string XMLMetaDataSTR)
        {
            Last_Error = "not available yet";
                return false;
        }

        public XmlDocument get_PDFMetaData_XML(string InputPDF, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey)
        {
            Last_Error = "not available yet";
                return null;
        }

        public JalroMex.NET.PDF.File_Attachment[] FileAttachments(string InputPDF, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string OwnwerPass, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool ForceLiveCycleMode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey)
        {
            Last_Error = "not available yet";
                return null;
        }

        public bool ExportZUGFeRDXML2Disk(string InputPDFPath, string OutputXMLPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool DoOverwrite)
        {
            Last_Error = "not available yet";
                return false;
        }

        public byte[] GetZUGFeRD_XMLfromPDF(string InputPDF, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey)
        {
            Last_Error = "not available yet";
                return null;
        }

        public bool ConvertPDF2PDFA(string InputPDF, string OutputPDF, string Licensekey)
        {
            Last_Error = "not available yet";
                return false;
        }

        public bool AddAttachments2PDF(string InputPDF, string[] AttachmentFileList, string OutPutPDF, bool DoOverWrite, string Licensekey)
        {
            Last_Error = "not available yet";
                return false;
        }

        public byte[] GetZUGFeRD_XMLfromPDFStream(Stream InputPDFStream, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey)
        {
            Last_Error = "not available yet";
                return null;
        }

        public Stream GetZUGFeRD_XMLStreamfromPDFStream(Stream InputPDFStream, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey)
        {
            Last_Error = "not available yet";
                return null;
        }

        public bool MergeXMLStreamIntoPDFStream(Stream XMLData, Stream PDFInputStream, ref Stream PDFOutputStream, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string AdditionalFile, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey)
        {
            Last_Error = "not available yet";
                return false;
        }

        public bool MergeXMLIntoPDF(string XMLPath, string PDFInputPath, string PDFOutputPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool DoOverWrite, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string AdditionalFile, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey)
        {
            Last_Error = "not available yet";
                return false;
        }

        public byte[] ChangePDF_hashFingerPrint(byte[] InputBytes, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string PDFPassword, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey)
        {
            Last_Error = "not available yet";
                return null;
        }

        // issue 22


        public bool SignPDF(string InputPDFPath, string Licensekey, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CertificateSerialNumber, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(2)] int SignatureHashtype, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("I have seen this document")] string SignReason, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string SignContact, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string SignLocation, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string OutputPDFPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string SignatureImagePath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureLeft, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureTop, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureWidth, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureHeight, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(1)] int SignPage, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InputPDFPassword, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(true)] bool DoOverWrite, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TSAURL, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(30000)] int signatureLength, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool SizeIsPercent, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool ForceSettingsGUI, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool StopIfCertNotFound, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string LastErrorSTR, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool DoCAdES, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool IncludeCRL, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string PIN, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string CertificateEmailAddress, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string RenderText, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool RenderOnImage, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(true)] bool StichOnTopOfEachOther, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] ref X509Certificate2 Usedx509)
        {
            Last_Error = "not available yet";
                return false;
        }

    }
}
