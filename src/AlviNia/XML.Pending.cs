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
        // issue 18
        public void GetBillingPeriod(ref string StartDateTime, ref string EndDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("102")] ref string DateFormat)
        {
            Last_Error = "not available yet";
        }

        public void WriteBillingPeriod(string StartDateTime, string EndDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("102")] string DateFormat)
        {
            Last_Error = "not available yet";
        }

        public string get_PaymentTermsDescription(int Index)
        {
            Last_Error = "not available yet";
                return "";
        }

        public void set_PaymentTermsDescription(int Index, string value)
        {
            Last_Error = "not available yet";
        }

        public string get_PaymentTermsDate(int Index)
        {
            Last_Error = "not available yet";
                return "";
        }

        public void set_PaymentTermsDate(int Index, string value)
        {
            Last_Error = "not available yet";
        }

        public void AddTradePaymentTerms(string Description, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DueDate, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DueDateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DirectDebitMandateID)
        {
            Last_Error = "not available yet";
        }

        public void AddLogisticsServiceCharge(string Description, string AppliedAmount, string AppliedAmountCurrencyID, string TypeCode, string CategoryCode, string ApplicablePercent)
        {
            Last_Error = "not available yet";
        }

        public void AddTradeAllowanceCharge(bool ChargeIndicator, string BasisAmount, string BasisAmountCurrencyID, string ActualAmount, string ActualAmountCurrencyID, string TypeCode, string CategoryCode, string ApplicablePercent, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Reason)
        {
            Last_Error = "not available yet";
        }

        public string get_TradeTaxBasisAmount(long Index)
        {
            Last_Error = "not available yet";
                return "";
        }

        public void set_TradeTaxBasisAmount(long Index, string value)
        {
            Last_Error = "not available yet";
        }

        public string get_TradeTaxPercent(long Index)
        {
            Last_Error = "not available yet";
                return "";
        }

        public void set_TradeTaxPercent(long Index, string value)
        {
            Last_Error = "not available yet";
        }

        public string get_TradeTaxType(long Index)
        {
            Last_Error = "not available yet";
                return "";
        }

        public void set_TradeTaxType(long Index, string value)
        {
            Last_Error = "not available yet";
        }

        public string get_TradeTaxCategory(long Index)
        {
            Last_Error = "not available yet";
                return "";
        }

        public void set_TradeTaxCategory(long Index, string value)
        {
            Last_Error = "not available yet";
        }

        public void AddTradeTax(string CalculatedAmount, string CalculatedAmountCurrencyID, string BasisAmount, string BasisAmountCurrencyID, string TypeCode, string CategoryCode, string ApplicablePercent, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string ExemptionReason, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TaxPointDate, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TaxPointDateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DueDateTypeCode)
        {
            Last_Error = "not available yet";
        }

        public void AddPaymentMeans(iXML.Payment_Means Payment_Type, string Comment, string FinancialAccount_IBANID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string AccountName, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string FinancialAccount_ProprietaryID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string BICID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string GermanBankleitzahlID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string BankName, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool isDirectDebit, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DirectDebitID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DirectDebitAgencyID)
        {
            Last_Error = "not available yet";
        }

        public void AddPaymentMeans(string Payment_Type, string Comment, string FinancialAccount_IBANID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string AccountName, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string FinancialAccount_ProprietaryID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string BICID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string GermanBankleitzahlID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string BankName, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool isDirectDebit, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DirectDebitID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DirectDebitAgencyID)
        {
            Last_Error = "not available yet";
        }

        public void AddPaymentMeansCard(iXML.Payment_Means Payment_Type, string Comment, string CardNumber, string CardholderName)
        {
            Last_Error = "not available yet";
        }

        public void AddPaymentMeansCard(string Payment_Type, string Comment, string CardNumber, string CardholderName)
        {
            Last_Error = "not available yet";
        }

        public void AddDeliveryNote(string DocumentID, string DocumentDate, string DocumentDateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LineID)
        {
            Last_Error = "not available yet";
        }

        public void AddContractReferencedDocument(string IssuerAssignedID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DocumentDate, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DocumentDateFormat)
        {
            Last_Error = "not available yet";
        }

        public void AddSpecifiedProcuringProject(string ProjectID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string ProjectName)
        {
            Last_Error = "not available yet";
        }

        public void AddReceivableSpecifiedTradeAccountingAccount(string ID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TypeCode)
        {
            Last_Error = "not available yet";
        }

        public void AddBuyerOrderReferencedDocument(string DocumentID, string DocumentDate, string DocumentDateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string IssuerAssignedID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LineID)
        {
            Last_Error = "not available yet";
        }

        public bool Add_ReferencedFileVBA(int ReferencedFileType, int PositionNO, string FilePath, string IssuerAssignedID, string URIID, string LineID, string TypeCode, string Name, string ReferenceTypeCode, string IssueDateTime, string Document_DateFormat, string MimeType)
        {
            Last_Error = "not available yet";
                return false;
        }

        public bool Add_ReferencedFile(iXML.WhichReferencedFile ReferencedFileType, long PositionNO, string FilePath, string IssuerAssignedID, string URIID, string LineID, string TypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Name, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string ReferenceTypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string IssueDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Document_DateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string MimeType)
        {
            Last_Error = "not available yet";
                return false;
        }

        public bool Add_AdditionalReferencedFile(string FilePath, string IssuerAssignedID, string URIID, string TypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Name, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string ReferenceTypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string IssueDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Document_DateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string MimeType)
        {
            Last_Error = "not available yet";
                return false;
        }

        public bool Add_ReferencedDocumentVBA(int Doctype, int PositionNo, string IssuerAssignedID, string ReferencedLineID, string IssueDateTime, string Document_DateFormat)
        {
            Last_Error = "not available yet";
                return false;
        }

        public bool Add_ReferencedDocument(iXML.WhichReferencedDocument Doctype, long PositionNo, string IssuerAssignedID, string ReferencedLineID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string IssueDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Document_DateFormat)
        {
            Last_Error = "not available yet";
                return false;
        }

        public void Add_AdditionalReferencedDocument(string IssuerAssignedID, string URIID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("916")] string TypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Name, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string MimeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string FileName, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string IssueDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Document_DateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string ReferenceTypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string MimeType)
        {
            Last_Error = "not available yet";
        }

        public void AddAdditionalReferencedDocument(string ID, string ReferenceTypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string IssueDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Document_DateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LineID)
        {
            Last_Error = "not available yet";
        }

        public void SetDespatchAdviceReferencedDocument(string IssuerAssignedID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string FormattedIssueDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Format)
        {
            Last_Error = "not available yet";
        }

        public void SetActualDeliveryDate(string OccurrenceDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("102")] string Format)
        {
            Last_Error = "not available yet";
        }

        public void GetActualDeliveryDate(ref string OccurrenceDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("102")] ref string Format)
        {
            Last_Error = "not available yet";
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

        // issue 22


        public bool SignPDF(string InputPDFPath, string Licensekey, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CertificateSerialNumber, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(2)] int SignatureHashtype, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("I have seen this document")] string SignReason, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string SignContact, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string SignLocation, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string OutputPDFPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string SignatureImagePath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureLeft, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureTop, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureWidth, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureHeight, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(1)] int SignPage, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InputPDFPassword, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(true)] bool DoOverWrite, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TSAURL, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(30000)] int signatureLength, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool SizeIsPercent, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool ForceSettingsGUI, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool StopIfCertNotFound, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string LastErrorSTR, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool DoCAdES, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool IncludeCRL, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string PIN, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string CertificateEmailAddress, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string RenderText, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool RenderOnImage, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(true)] bool StichOnTopOfEachOther, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] ref X509Certificate2 Usedx509)
        {
            Last_Error = "not available yet";
                return false;
        }

    }
}
