/*
 * Declares the contract for building, reading, signing and packaging electronic invoice data,
 * along with the nested structs and enums that model the invoice as a tree. The ZUGFeRD struct is
 * the root of that tree, holding context, header, parties, supply chain, settlement and line
 * items; CreateInvoice and get_ZUGFeRDStructure return it. The void Add, Write and Set members
 * take no document argument, so they can only act on state kept by the implementing object, and
 * SaveXML and the PDF members are the ones that take output paths or streams. String fields are
 * marked for BSTR marshaling and arrays for SAFEARRAY marshaling, so the types can cross a COM
 * boundary. Amounts, percentages and dates travel as text, paired with a currency, unit or format
 * string.
 */
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using System;
using System.Security.Cryptography.X509Certificates;
namespace AlviNia
{
	/// <summary>
	/// The interface has no access modifier, so it is internal to its assembly. Its nested types
	/// are declared public, but outside code can reach them no further than the enclosing interface
	/// allows.
	/// </summary>
	interface iXML
	{

		int info();
		/// <summary>
		/// A C# ref parameter cannot take a default value, so the default of ZUGFeRDVersion.auto is
		/// recorded through the Optional and DefaultParameterValue attributes. LicenseKey uses the
		/// same attribute form. C# callers must still pass a variable for the ref argument, and the
		/// implementation is free to change that variable.
		/// </summary>
		bool SaveXML(string XMLPath, [Optional(), DefaultParameterValue("")] string LicenseKey, [Optional(), DefaultParameterValue(ZUGFeRDVersion.auto)] ref ZUGFeRDVersion ZUGFeRDInvoiceStandard);

		/// <summary>
		/// Unlike SaveXML, this method returns the loaded document as an XmlDocument instead of a
		/// success flag. Its license key default uses ordinary C# syntax because the parameter is
		/// not ref.
		/// </summary>
		XmlDocument LoadXML(string XMLPath, string LicenseKey = "");

		bool FillZUGFeRD_Structure(string XMLPath);
		/// <summary>
		/// The three parameters match the fields of DocumentNote, which HeaderExchangedDocument
		/// keeps as an array. SetIncludedNote takes the same three parameters.
		/// </summary>
		void AddDocumentNote(string Content, string SubjectCode = "", string ContentCode = "");
		/// <summary>
		/// FileName is passed by ref, so the implementation can write a different name back into
		/// the caller's variable.
		/// </summary>
		MemoryStream GetFileAsMemoryStream(ref string FileName);
		/// <summary>
		/// IDVal and IDType line up with the Value and Type fields of the GlobalID struct that
		/// Seller and Buyer both carry.
		/// </summary>
		void AddSellerGlobalID(string IDVal, string IDType);
		void AddBuyerGlobalID(string IDVal, string IDType);
		/// <summary>
		/// The stream is passed by ref, so after the call the caller's variable may refer to a
		/// different stream object than the one passed in.
		/// </summary>
		byte[] GetStreamAsByteArray(ref Stream InputStream);
		/// <summary>
		/// Because the parameter is typed object, the compiler accepts any argument, and any type
		/// check has to happen at run time inside the implementation.
		/// </summary>
		void setZUGFeRD_StructureOBJ(ref object ZugferdObj);

		/// <summary>
		/// TAXNumber and TAXType match the TAX struct, which Buyer and Seller each hold as an
		/// array.
		/// </summary>
		void AddBuyerTAX(string TAXNumber, string TAXType);
		void AddSellerTAX(string TAXNumber, string TAXType);
		/// <summary>
		/// The parameters are a subset of OrderReferencedDocument's fields; the date is split into
		/// a value and a format string, as it is in DocumentDate.
		/// </summary>
		void AddBuyerOrderReferencedDocument(string DocumentID, string DocumentDate, string DocumentDateFormat, string IssuerAssignedID = "", string LineID = "");
		void AddBuyerAssignedID(string BuyerAssignedID, string DocumentDate = "", string DocumentDateFormat = "");
		void AddSellerAssignedID(string SellerAssignedID, string DocumentDate = "", string DocumentDateFormat = "");
		void AddDeliveryNote(string DocumentID, string DocumentDate, string DocumentDateFormat, string LineID = "");
		/// <summary>
		/// The four TradeTax getter and setter pairs all take a long Index. They exchange plain
		/// strings even where the underlying TradeTax field, such as BasisAmount, is an Amount
		/// struct.
		/// </summary>
		string get_TradeTaxBasisAmount(long Index);
		void set_TradeTaxBasisAmount(long Index, string Value);
		string get_TradeTaxCategory(long Index);
		void set_TradeTaxCategory(long Index, string Value);
		string get_TradeTaxType(long Index);
		void set_TradeTaxType(long Index, string Value);
		string get_TradeTaxPercent(long Index);
		void set_TradeTaxPercent(long Index, string Value);
		/// <summary>
		/// Payment_Type is a string here, while PaymentMeans.TypeCode is the Payment_Means enum;
		/// get_PaymentMeansCode is the member that turns an enum value into a string. The bank
		/// parameters line up with FinancialAccount and FinancialInstitution, and isDirectDebit
		/// defaults to false.
		/// </summary>
		void AddPaymentMeans(string Payment_Type, string Comment, string FinancialAccount_IBANID, string AccountName = "", string FinancialAccount_ProprietaryID = "", string BICID = "", string GermanBankleitzahlID = "", string BankName = "", bool isDirectDebit = false, string DirectDebitID = "", string DirectDebitAgencyID = "");
		/// <summary>
		/// The card number and cardholder name correspond to the ID and CardholderName fields of
		/// FinancialCard.
		/// </summary>
		void AddPaymentMeansCard(string Payment_Type, string Comment, string CardBynber, string CardholderName);
		/// <summary>
		/// Every amount is a string with its own currency ID, so the calculated amount and the
		/// basis amount can carry separate currencies. The tax point date is paired with its
		/// format, like the other dates.
		/// </summary>
		void AddTradeTax(string CalculatedAmount, string CalculatedAmountCurrencyID, string BasisAmount, string BasisAmountCurrencyID, string TypeCode, string CategoryCode, string ApplicablePercent, string ExemptionReason = "", string TaxPointDate = "", string TaxPointDateFormat = "", string DueDateTypeCode = "");
		/// <summary>
		/// ChargeIndicator matches the bool of the same name on TradeAllowanceCharge. BasisAmount
		/// and ActualAmount each carry their own currency ID.
		/// </summary>
		void AddTradeAllowanceCharge(bool ChargeIndicator, string BasisAmount, string BasisAmountCurrencyID, string ActualAmount, string ActualAmountCurrencyID, string TypeCode, string CategoryCode, string ApplicablePercent, string Reason = "");

		/// <summary>
		/// These values populate a LogisticsServiceCharge. The type code, category code and percent
		/// match the fields of the Trade_Tax entries that struct holds in its AppliedTradeTax
		/// array.
		/// </summary>
		void AddLogisticsServiceCharge(string Description, string AppliedAmount, string AppliedAmountCurrencyID, string TypeCode, string CategoryCode, string ApplicablePercent);
		/// <summary>
		/// The payment terms accessors take an int Index, whereas the TradeTax accessors above take
		/// a long.
		/// </summary>
		string get_PaymentTermsDescription(int Index);
		void set_PaymentTermsDescription(int Index, string Value);
		string get_PaymentTermsDate(int Index);
		void set_PaymentTermsDate(int Index, string Value);
		/// <summary>
		/// Description, DueDate and DirectDebitMandateID correspond to fields of TradePaymentTerms,
		/// where the due date is held as a DocumentDate.
		/// </summary>
		void AddTradePaymentTerms(string Description, string DueDate = "", string DueDateFormat = "", string DirectDebitMandateID = "");
		/// <summary>
		/// SummationType picks which of the nine Amount fields of MonetarySummation the call
		/// targets. The amount is a string, while WriteTotals takes doubles.
		/// </summary>
		void AddMonetarySummation(string Amount, SummationType SummationType, string CurrencyID = "");
		string GetMonetarySummation(SummationType SummationType);
		/// <summary>
		/// All inputs are strings, including quantities and prices, so numeric formatting is left
		/// to the caller.
		/// </summary>
		int AddProduct_Basic(string BilledQuantity, string QuantityUnit, string ProductName, string ProductDescription = "", string GrossPrice = "", string NetPrice = "", string NetPriceBasisQuantity = "", string CurrencyID = "");
		/// <summary>
		/// The two AddProduct_Comfort overloads differ only in PositionID being an int or a string.
		/// A literal 1 binds to the int version, and "1" binds to the string version.
		/// </summary>
		int AddProduct_Comfort(int PositionID, string Note, string SellerAssignedID, string BilledQuantity, string QuantityUnit,
			string ProductName, string ProductDescription, string GrossPrice, string GrossPriceCurrency, string BasisQuantity, string BasisQuantityUnitCode,
			bool AllowanceChargeIndicator, string AllowanceAmount, string AllowanceAmountCurrencyID, string AllowanceReason, string NetPrice, string NetPriceCurrencyID,
			string NetPriceBasisQuantity, string NetPriceBasisQauntityUnit, string TaxTypeCode, string TAXCategoryCode, string TAXPercent,
			string TaxExemptionReason, string TotalAmount, string TotalAmountCurrencyID, string GlobalID = "", string GlobalIDScheme = "");
		int AddProduct_Comfort(string PositionID, string Note, string SellerAssignedID, string BilledQuantity, string QuantityUnit,
			string ProductName, string ProductDescription, string GrossPrice, string GrossPriceCurrency, string BasisQuantity, string BasisQuantityUnitCode,
			bool AllowanceChargeIndicator, string AllowanceAmount, string AllowanceAmountCurrencyID, string AllowanceReason, string NetPrice, string NetPriceCurrencyID,
			string NetPriceBasisQuantity, string NetPriceBasisQauntityUnit, string TaxTypeCode, string TAXCategoryCode, string TAXPercent,
			string TaxExemptionReason, string TotalAmount, string TotalAmountCurrencyID, string GlobalID = "", string GlobalIDScheme = "");

		int AddProduct_Comfort_Quick(string PositionID, string ProductName, string ProductDescription, string ProductCode,
			string ProductNote, double BilledQuantity, string QuantityUnit, double GrossPrice_Per_Unit, string CurrencyID, double Discount_per_Unit,
			string DiscountText, string TAXPercent = "", string TaxTypeCode = "VAT", string TaxExemptionReason = "",
			string TAXCategoryCode = "", string TotalAmount = "");

		int AddProduct_Comfort_Quick(string ProductName, string ProductDescription, string ProductCode,
			string ProductNote, double BilledQuantity, string QuantityUnit, double GrossPrice_Per_Unit, string CurrencyID, double Discount_per_Unit,
			string DiscountText, string TAXPercent = "", string TaxTypeCode = "VAT", string TaxExemptionReason = "",
			string TAXCategoryCode = "", string TotalAmount = "");


		/// <summary>
		/// Create_Invoice and CreateInvoice have identical parameters. Create_Invoice returns
		/// nothing, while CreateInvoice returns the ZUGFeRD struct.
		/// </summary>
		void Create_Invoice(string InvoiceID, string InvoiceNote = "", string InvoiceDate = "", string InvoiceDateFormat = "",
										string InvoiceName_FreeText = "", string InvoiceLanguageID_2Letter_ISO = "", string CurrencyID = "");
		ZUGFeRD CreateInvoice(string InvoiceID, string InvoiceNote = "", string InvoiceDate = "", string InvoiceDateFormat = "",
										string InvoiceName_FreeText = "", string InvoiceLanguageID_2Letter_ISO = "", string CurrencyID = "");
		/// <summary>
		/// The parameters map to Seller fields: three street lines, post code, city and country.
		/// VAT_No corresponds to an entry in the TAX array rather than to a Seller field of its
		/// own.
		/// </summary>
		void WriteSeller(string CompanyName, string PostCode, string City, string Streetline1, string Streetline2 = "", string CountryCode_2Letter_ISO = "", string VAT_No = "", string Streetline3 = "");
		/// <summary>
		/// This takes the same address fields as WriteSeller plus CustomerNo and Leitweg_ID, and
		/// the order of VAT_No and Streetline3 differs. Named arguments avoid mixing them up.
		/// </summary>
		void WriteBuyer(string CompanyName, string PostCode, string City, string Streetline1, string Streetline2 = "", string CountryCode_2Letter_ISO = "", string CustomerNo = "", string VAT_No = "", string Leitweg_ID = "", string Streetline3 = "");
		/// <summary>
		/// PersonName, Department, email, Telephone and FAX exist as fields on both Buyer and
		/// Seller, so the two contact-person writers share a signature.
		/// </summary>
		void WriteBuyerContactPerson(string Person_Name, string Department = "", string email = "", string Telephone = "", string FAX = "");
		void WriteSellerContactPerson(string Person_Name, string Department = "", string email = "", string Telephone = "", string FAX = "");
		/// <summary>
		/// Only the first three totals are required, and the rest default to 0.0. A caller that
		/// omits a value therefore passes zero, and the implementation cannot tell an omitted total
		/// from a real zero.
		/// </summary>
		void WriteTotals(double NettoTotal, double Total, double DuePayable, double TaxableTotal = 0.0, double TaxTotal = 0.0,
														double DiscountTotal = 0.0, double Prepaid = 0.0, double RoundingAmount = 0.0);

		/// <summary>
		/// The format code defaults to the string "102", the same default used by the billing
		/// period, delivery date and complete date members.
		/// </summary>
		string get_DateFormat(
							string DateSTR,
							string DateFormatSTR = "102");
		/// <summary>
		/// This takes only a date string and returns a DocumentDate, which pairs that date with a
		/// format string.
		/// </summary>
		DocumentDate get_MakeDocumentDate(string DateStr);
		string get_PaymentMeansCode(Payment_Means PaymentMeansType);
		string get_VatCategoryCode(VAT_Category VatType);
		/// <summary>
		/// The ref XmlElement defaults to null through the attribute form, because ref parameters
		/// cannot use C# default syntax. The result is returned as bytes rather than written to a
		/// path.
		/// </summary>
		byte[] SignXML(string XMLPath, string CertHash, [Optional(), DefaultParameterValue(null)] ref XmlElement XMLData, string Licensekey = "");
		/// <summary>
		/// This is the file-to-file counterpart of SignXML, reading from one path and writing to
		/// another. DoOverWrite defaults to false.
		/// </summary>
		bool Sign_XML(string XMLInputPath, string XMLOutPutPath, string CertHash, bool DoOverWrite = false, string Licensekey = "");
		/// <summary>
		/// The three extraction members read from a PDF path, from a Stream into bytes, or from a
		/// Stream into a Stream.
		/// </summary>
		byte[] GetZUGFeRD_XMLfromPDF(string InputPDF, string Licensekey = "");
		byte[] GetZUGFeRD_XMLfromPDFStream(Stream InputPDFStream, string Licensekey = "");
		Stream GetZUGFeRD_XMLStreamfromPDFStream(Stream InputPDFStream, string Licensekey = "");

		/// <summary>
		/// This returns the whole invoice tree as a ZUGFeRD struct. Because the result is a struct,
		/// the caller gets a copy, but its array fields still point to the same arrays.
		/// </summary>
		ZUGFeRD get_ZUGFeRDStructure(string InputFile);
		void AddFile2Attach(string FilePath);
		/// <summary>
		/// PDFOutputStream is ref, so the implementation can assign a new stream to the caller's
		/// variable instead of writing into the one passed in.
		/// </summary>
		bool MergeXMLStreamIntoPDFStream(Stream XMLData, Stream PDFInputStream, ref Stream PDFOutputStream, string AdditionalFile = "", string LicenseKey = "");
		/// <summary>
		/// DoOverWrite defaults to false here, whereas CreateDocFromXML and ConvertDOCX2PDF default
		/// it to true.
		/// </summary>
		bool MergeXMLIntoPDF(string XMLPath, string PDFInputPath, string PDFOutputPath, bool DoOverWrite = false, string AdditionalFile = "", string LicenseKey = "");
		/// <summary>
		/// The numeric options default to 0.0 and the string options to empty.
		/// LetterheadOnFirstPageOnly defaults to false.
		/// </summary>
		bool Ascii2PDF(string AsciiText, string OutputFile = "", string Font_name = "", double Font_Size = 0.0, double Line_Distance = 0.0, 
									string LetterHeadPath = "",bool LetterheadOnFirstPageOnly = false);
		bool get_Licensed(string LicenseKey = "");
		/// <summary>
		/// Every parameter is required here, including the overwrite flag and the license key.
		/// </summary>
		bool AddAttachments2PDF(string InputPDF, string[] AttachmentFileList, string OutPutPDF, bool DoOverWrite, string Licensekey);
		/// <summary>
		/// Each returned PDFAttachment pairs a file's bytes with its name.
		/// </summary>
		PDFAttachment[] get_PDFAttachments(string InputPDFPath, string OwnwerPass = "", string Licensekey = "");
		/// <summary>
		/// The PDF metadata is available as a string from this member or as an XmlDocument from
		/// get_PDFMetaData_XML.
		/// </summary>
		string get_PDFMetaData_STR(string InputPDF, string Licensekey = "");
		XmlDocument get_PDFMetaData_XML(string InputPDF, string Licensekey = "");
		/// <summary>
		/// DocxTemplatePath is ref with an empty default recorded through attributes, so the
		/// implementation can write a path back into the caller's variable.
		/// </summary>
		bool CreateDocFromXML(string XMLPath, string OutputDocPath, [Optional(), DefaultParameterValue("")] ref string DocxTemplatePath, string Licensekey = "", bool DoOverWrite = true, string AdditionalAttachment = "");
		/// <summary>
		/// Output_PDF_Path is ref, so a caller that passes an empty variable can read back whatever
		/// path the implementation stores in it.
		/// </summary>
		bool ConvertDOCX2PDF(string Input_DOCX_Path, [Optional(), DefaultParameterValue("")] ref string Output_PDF_Path, bool DoOverWrite = true, string Licensekey = "");
		bool ConvertPDF2PDFA(string InputPDF, string OutputPDF, string Licensekey);
		/// <summary>
		/// Only InputPDFPath and Licensekey are required; all other parameters carry attribute
		/// defaults. LastErrorSTR, CertificateEmailAddress and Usedx509 are ref, so C# callers must
		/// pass variables, and the method can hand values back through them. DoOverWrite and
		/// StichOnTopOfEachOther default to true, and the signature position and size parameters
		/// default to 0.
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
		/// <summary>
		/// The index-based attachment members that follow take no path. LoadPDF2Mem and
		/// get_AttachmentCount are the members in this group that accept a PDF path, so the
		/// index-based calls read from a PDF the implementing object already holds.
		/// </summary>
		bool LoadPDF2Mem(string PDFFilePath, string OwnwerPass = "", string LicenseKey = "");
		/// <summary>
		/// This takes no arguments and returns nothing, so it can only act on state held by the
		/// implementing object, such as the PDF loaded by LoadPDF2Mem.
		/// </summary>
		void CloseAll();
		int get_AttachmentCount(string InputPDF = "", string OwnwerPass = "", string LicenseKey = "");
		byte[] get_AttachmentBytes(int Index);
		string get_AttachmentName(int Index);
		/// <summary>
		/// DoOverWrite defaults to false, as it does for the other save and merge members.
		/// </summary>
		bool SaveAttachment(string TargetPath, int Index, bool DoOverWrite = false);
		/// <summary>
		/// TradeItem is a struct, so the getter returns a copy. Editing a field on that copy
		/// changes nothing stored until the copy is passed back through set_Trade_Item. Array
		/// fields such as Note are still shared references.
		/// </summary>
		TradeItem get_Trade_Item(int Index);
		void set_Trade_Item(int Index, TradeItem Value);
		/// <summary>
		/// This accessor pair uses a type from the XML.InvoiceTradeItems namespace rather than the
		/// nested TradeItem struct.
		/// </summary>
		XML.InvoiceTradeItems.InvoiceTradeItem get_Invoice_TradeItem(int Index);
		void set_Invoice_TradeItem(int Index, XML.InvoiceTradeItems.InvoiceTradeItem Value);
		/// <summary>
		/// This writes the extracted XML to a path, whereas the GetZUGFeRD members return it in
		/// memory. Overwriting is off by default.
		/// </summary>
		bool ExportZUGFeRDXML2Disk(string InputPDFPath, string OutputXMLPath, string Licensekey = "", bool DoOverwrite = false);
		/// <summary>
		/// ShipToTradeParty and InvoiceeTradeParty are both typed as Buyer, so their TAX entries
		/// have the same shape as a buyer's.
		/// </summary>
		void AddShipToTradePartyTAX(string TAXNumber, string TAXType);
		void AddInvoiceeTradePartyTAX(string TAXNumber, string TAXType);
		/// <summary>
		/// The parameters are identical to WriteBuyer, because the target field
		/// SupplyChain.ShipToTradeParty is a Buyer.
		/// </summary>
		void WriteShipToTradeParty(string CompanyName, string PostCode, string City, string Streetline1, string Streetline2 = "", 
																				string CountryCode_2Letter_ISO = "", string CustomerNo = "", string VAT_No = "", string Leitweg_ID = "", string Streetline3 = "");
		/// <summary>
		/// The parameters are identical to WriteBuyer, because the target field
		/// TradeSettlement.InvoiceeTradeParty is a Buyer.
		/// </summary>
		void WriteInvoiceeTradeParty(string CompanyName, string PostCode, string City, string Streetline1, string Streetline2 = "",
																string CountryCode_2Letter_ISO = "", string CustomerNo = "", string VAT_No = "", string Leitweg_ID = "", string Streetline3 = "");
		void AddAdditionalReferencedDocument(string ID, string ReferenceTypeCode,
			string IssueDateTime = "", string Document_DateFormat = "", string LineID = "");
		/// <summary>
		/// Both TradeSettlement and TradeItem have a BillingSpecifiedPeriod field. This method
		/// takes no item number, while ItemWriteBillingPeriod does.
		/// </summary>
		void WriteBillingPeriod(string StartDateTime, string EndDateTime, string DateFormat = "102");
		void ItemWriteBillingPeriod(int ItemNo, string StartDateTime, string EndDateTime, string DateFormat = "102");
		/// <summary>
		/// All three values come back through ref parameters. The format defaults to "102" through
		/// the attribute form because it is ref.
		/// </summary>
		void GetBillingPeriod(ref string StartDateTime, ref string EndDateTime, [Optional(), DefaultParameterValue("102")] ref string DateFormat);
		/// <summary>
		/// The date and format correspond to SupplyChain.ActualDeliveryDate, a DocumentDate, and
		/// GetActualDeliveryDate returns them through ref parameters.
		/// </summary>
		void SetActualDeliveryDate(string OccurrenceDateTime, string Format = "102");
		void GetActualDeliveryDate(ref string OccurrenceDateTime, [Optional(), DefaultParameterValue("102")] ref string Format);
		/// <summary>
		/// The values correspond to Complete_Date and Complete_DateFormat on
		/// HeaderExchangedDocument.
		/// </summary>
		void SetCompleteDate(string CompleteDateTime, string Format = "102");
		void GetCompleteDate(ref string CompleteDateTime, [Optional(), DefaultParameterValue("102")] ref string Format);
		/// <summary>
		/// The parameters match the three fields of the ContractReferencedDocument struct, the one
		/// held in TradeSettlement.
		/// </summary>
		void AddContractReferencedDocument(string IssuerAssignedID, string DocumentDate = "", string DocumentDateFormat = "");
		/// <summary>
		/// The two parameters match the ID and Name fields of SpecifiedProcuringProject.
		/// </summary>
		void AddSpecifiedProcuringProject(string ProjectID, string ProjectName = "");
		/// <summary>
		/// This has exactly the same parameter list as MergeXMLIntoPDF.
		/// </summary>
		bool MergeXMLIntoTargetPDF(string XMLPath, string PDFInputPath, string PDFOutputPath, bool DoOverWrite = false, string AdditionalFile = "", string LicenseKey = "");
		/// <summary>
		/// Unlike Add_AdditionalReferencedDocument, this takes a FilePath and returns a success
		/// flag. Only the first four parameters are required.
		/// </summary>
		bool Add_AdditionalReferencedFile(string FilePath, string IssuerAssignedID, string URIID, 
										string TypeCode,string Name="", string ReferenceTypeCode="",
			string IssueDateTime = "", string Document_DateFormat = "", string MimeType = "");
		void Add_AdditionalReferencedDocument(string IssuerAssignedID, string URIID, 
											string TypeCode = "916", string Name = "",
			string MimeCode = "", string FileName = "", string IssueDateTime = "", string Document_DateFormat = "",
			string ReferenceTypeCode = "", string MimeType = "");
		/// <summary>
		/// The parameters match DespatchAdviceReferenced, which SupplyChain holds as
		/// DespatchAdviceReferencedDocument.
		/// </summary>
		void SetDespatchAdviceReferencedDocument(string IssuerAssignedID, string FormattedIssueDateTime = "", string Format = "");
		/// <summary>
		/// Seller and Buyer both have a URIUniversalCommunication field. The getter returns the URI
		/// and passes schemeID back through ref, and both the getter and the setter take a
		/// UseSeller flag that defaults to true.
		/// </summary>
		string get_URIUniversalCommunication([Optional(), DefaultParameterValue(true)] bool UseSeller,
			[Optional(), DefaultParameterValue("")] ref string schemeID);
		void set_URIUniversalCommunication(string URI, string schemeID, bool UseSeller = true);
		/// <summary>
		/// Doctype chooses among WhichReferencedDocument values, and PositionNo is a long.
		/// </summary>
		bool Add_ReferencedDocument(WhichReferencedDocument Doctype, long PositionNo, string IssuerAssignedID, string ReferencedLineID, string IssueDateTime = "", string Document_DateFormat = "");
		/// <summary>
		/// This mirrors Add_ReferencedDocument parameter for parameter, but takes plain ints in
		/// place of the enum and the long, and has no defaults.
		/// </summary>
		bool Add_ReferencedDocumentVBA(int Doctype, int PositionNo, string IssuerAssignedID, string ReferencedLineID, string IssueDateTime, string Document_DateFormat);
		/// <summary>
		/// This takes a Trade_Item_ID, whereas get_Trade_Item takes an Index; both return a
		/// TradeItem copy.
		/// </summary>
		TradeItem get_SingleTradeItem(int Trade_Item_ID);
		bool Add_ReferencedFile(WhichReferencedFile ReferencedFileType, long PositionNO, string FilePath, string IssuerAssignedID,
			string URIID, string LineID, string TypeCode, string Name = "", string ReferenceTypeCode = "",
			string IssueDateTime = "", string Document_DateFormat = "", string MimeType = "");
		/// <summary>
		/// This mirrors Add_ReferencedFile with int in place of the enum and the long, and every
		/// parameter is required.
		/// </summary>
		bool Add_ReferencedFileVBA(int ReferencedFileType, int PositionNO, string FilePath, string IssuerAssignedID,
			string URIID, string LineID, string TypeCode, string Name, string ReferenceTypeCode,
			string IssueDateTime, string Document_DateFormat, string MimeType);
		/// <summary>
		/// The parameters are the same three as AddDocumentNote.
		/// </summary>
		void SetIncludedNote(string Content, string SubjectCode = "", string ContentCode = "");

		/// <summary>
		/// Value is text, not a number, so any parsing, rounding or decimal separator handling is
		/// left to whoever reads or writes it. The same struct carries every monetary amount in the
		/// tree.
		/// </summary>
		[Serializable]
		public struct Amount
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string Value;
			[MarshalAs(UnmanagedType.BStr)]
			public string CurrencyID;
		}

		/// <summary>
		/// This struct sits inside TradePaymentTerms. The percent and the discount amount are plain
		/// strings, and the base date is a DocumentDate.
		/// </summary>
		[Serializable]
		public struct ApplicableTradePaymentDiscountTerms
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string UnitCode;
			[MarshalAs(UnmanagedType.BStr)]
			public string BasisPeriod;
			public DocumentDate BasisDateTime;
			[MarshalAs(UnmanagedType.BStr)]
			public string CalculationPercent;
			[MarshalAs(UnmanagedType.BStr)]
			public string ActualDiscountAmount;
		}

		/// <summary>
		/// GrossPriceProductTradePrice holds an array of these. Unlike TradeAllowanceCharge, this
		/// struct has no tax array and no sequence number.
		/// </summary>
		[Serializable]
		public struct AppliedTradeAllowanceCharge
		{
			public bool ChargeIndicator;
			public Quantity BasisQuantity;
			public Amount ActualAmount;
			public Amount BasisAmount;
			[MarshalAs(UnmanagedType.BStr)]
			public string Reason;
			[MarshalAs(UnmanagedType.BStr)]
			public string ReasonCode;
			[MarshalAs(UnmanagedType.BStr)]
			public string CalculationPercent;
		}

		/// <summary>
		/// TradeAgreement.AdditionalReferencedDocument and TradeItem.ReferencedDocument both use
		/// this struct.
		/// </summary>
		[Serializable]
		public struct Attachment
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string IssuerAssignedID;
			[MarshalAs(UnmanagedType.BStr)]
			public string URIID;
			[MarshalAs(UnmanagedType.BStr)]
			public string LineID;
			[MarshalAs(UnmanagedType.BStr)]
			public string TypeCode;
			[MarshalAs(UnmanagedType.BStr)]
			public string ReferenceTypeCode;
			/// <summary>
			/// String arrays are marshaled as a SAFEARRAY of BSTRs, matching how the single string
			/// fields are marshaled.
			/// </summary>
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
			public string[] Names;
			public DocFile AttachmentBinaryObject;
			public DocumentDate FormattedIssueDateTime;
		}

		/// <summary>
		/// The same start and end pair is used at header level in TradeSettlement and per item in
		/// TradeItem.
		/// </summary>
		[Serializable]
		public struct BillingPeriod
		{
			public DocumentDate StartDateTime;
			public DocumentDate EndDateTime;
		}

		/// <summary>
		/// Besides the buyer, this struct is reused for SupplyChain.ShipToTradeParty and
		/// TradeSettlement.InvoiceeTradeParty, so a change to it affects all three parties.
		/// </summary>
		[Serializable]
		public struct Buyer
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string BuyerReference;
			[MarshalAs(UnmanagedType.BStr)]
			public string ID;
			public GlobalID GlobalID;
			[MarshalAs(UnmanagedType.BStr)]
			public string Name;
			[MarshalAs(UnmanagedType.BStr)]
			public string PersonName;
			[MarshalAs(UnmanagedType.BStr)]
			public string Department;
			[MarshalAs(UnmanagedType.BStr)]
			public string Telephone;
			[MarshalAs(UnmanagedType.BStr)]
			public string FAX;
			[MarshalAs(UnmanagedType.BStr)]
			public string email;
			[MarshalAs(UnmanagedType.BStr)]
			public string PostCode;
			[MarshalAs(UnmanagedType.BStr)]
			public string AddressLine1;
			[MarshalAs(UnmanagedType.BStr)]
			public string AddressLine2;
			[MarshalAs(UnmanagedType.BStr)]
			public string AddressLine3;
			[MarshalAs(UnmanagedType.BStr)]
			public string City;
			[MarshalAs(UnmanagedType.BStr)]
			public string Country;
			[MarshalAs(UnmanagedType.BStr)]
			public string CountrySubDivisionName;
			/// <summary>
			/// VT_EMPTY is the zero value of VarEnum, the same as leaving the subtype unset.
			/// </summary>
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
			public TAX[] TAX;
			public OrderReferencedDocument OrderReferencedDocument;
			/// <summary>
			/// Unlike TAX, these two arrays carry no MarshalAs attribute, so they get the default
			/// array marshaling.
			/// </summary>
			public OrderReferencedDocument[] AdditionalReferencedDocument;
			public OrderReferencedDocument[] UltimateCustomerOrderReferencedDocument;
			public URIUniversalCommunication URIUniversalCommunication;
		}

		/// <summary>
		/// TradeAgreement also has a field named ContractReferencedDocument, but that field is
		/// typed OrderReferencedDocument. This struct is the type used in TradeSettlement.
		/// </summary>
		[Serializable]
		public struct ContractReferencedDocument
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string IssuerAssignedID;
			[MarshalAs(UnmanagedType.BStr)]
			public string Document_Date;
			[MarshalAs(UnmanagedType.BStr)]
			public string Document_DateFormat;
		}

		[Serializable]
		public struct DespatchAdviceReferenced
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string IssuerAssignedID;
			[MarshalAs(UnmanagedType.BStr)]
			public string Document_Date;
			[MarshalAs(UnmanagedType.BStr)]
			public string Document_DateFormat;
		}

		/// <summary>
		/// The struct holds both mimeCode and MimeType as separate fields.
		/// </summary>
		[Serializable]
		public struct DocFile
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string mimeCode;
			[MarshalAs(UnmanagedType.BStr)]
			public string FileName;
			[MarshalAs(UnmanagedType.BStr)]
			public string MimeType;
		}

		/// <summary>
		/// The date and its format code always travel together. Callers set the format rather than
		/// relying on one fixed layout.
		/// </summary>
		[Serializable]
		public struct DocumentDate
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string Document_Date;
			[MarshalAs(UnmanagedType.BStr)]
			public string Document_DateFormat;
		}

		[Serializable]
		public struct DocumentNote
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string Content;
			[MarshalAs(UnmanagedType.BStr)]
			public string SubjectCode;
			[MarshalAs(UnmanagedType.BStr)]
			public string ContentCode;
		}

		/// <summary>
		/// The underlying ints are the codes themselves rather than a 0-based sequence:
		/// (int)DocumentType.Invoice is 380. A default-initialized header has Document_Type 0,
		/// which is NotDefined.
		/// </summary>
		public enum DocumentType : int
		{
			NotDefined = 0,
			SelfBilledCreditNote = 261,
			Quotation = 310,
			PartialInvoice = 326,
			Invoice = 380,
			CreditNote = 381,
			DebitNote = 383,
			CorrectedInvoice = 384,
			Prebilling = 386,
			SelfBilledInvoice = 389,
			PartialConstructionInvoice = 875,
			PartialFinalConstructionInvoice = 876,
			FinalConstructionInvoice = 877,
		}

		/// <summary>
		/// GuidelineSpecifiedDocumentContextParameter defaults to basic, the zero member of
		/// ZUGFeRDProfile.
		/// </summary>
		[Serializable]
		public struct ExchangedDocumentContext
		{
			public bool TestIndicator;
			public ZUGFeRDProfile GuidelineSpecifiedDocumentContextParameter;
			[MarshalAs(UnmanagedType.BStr)]
			public string BusinessProcessSpecifiedDocumentContextParameter;
		}

		[Serializable]
		public struct FinancialAccount
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string IBANID;
			[MarshalAs(UnmanagedType.BStr)]
			public string AccountName;
			[MarshalAs(UnmanagedType.BStr)]
			public string ProprietaryID;
			public FinancialInstitution FinancialInstitution;
		}

		[Serializable]
		public struct FinancialCard
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string ID;
			[MarshalAs(UnmanagedType.BStr)]
			public string CardholderName;
		}

		[Serializable]
		public struct FinancialInstitution
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string BICID;
			[MarshalAs(UnmanagedType.BStr)]
			public string GermanBankleitzahlID;
			[MarshalAs(UnmanagedType.BStr)]
			public string Name;
		}

		/// <summary>
		/// GlobalID (Value, Type) is the shape used by Seller and Buyer. Global_ID below is the
		/// shape used by TradeProduct.
		/// </summary>
		[Serializable]
		public struct GlobalID
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string Value;
			[MarshalAs(UnmanagedType.BStr)]
			public string Type;
		}

		[Serializable]
		public struct Global_ID
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string GlobalID;
			[MarshalAs(UnmanagedType.BStr)]
			public string GlobalID_schemeID;
		}

		[Serializable]
		public struct GrossPriceProductTradePrice
		{
			public Amount ChargeAmount;
			public AppliedTradeAllowanceCharge[] AppliedTradeAllowanceCharge;
		}

		/// <summary>
		/// The date is kept as two loose strings here rather than as a DocumentDate struct, and the
		/// completion date follows the same pattern.
		/// </summary>
		[Serializable]
		public struct HeaderExchangedDocument
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string Document_ID;
			[MarshalAs(UnmanagedType.BStr)]
			public string Document_Name;
			public DocumentType Document_Type;
			[MarshalAs(UnmanagedType.BStr)]
			public string Document_Date;
			[MarshalAs(UnmanagedType.BStr)]
			public string Document_DateFormat;
			public bool Document_IsCopy;
			[MarshalAs(UnmanagedType.BStr)]
			public string Document_Language;
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
			public DocumentNote[] Document_Note;
			[MarshalAs(UnmanagedType.BStr)]
			public string LP;
			[MarshalAs(UnmanagedType.BStr)]
			public string VIN;
			[MarshalAs(UnmanagedType.BStr)]
			public string Reference1;
			[MarshalAs(UnmanagedType.BStr)]
			public string Reference2;
			[MarshalAs(UnmanagedType.BStr)]
			public string Complete_Date;
			[MarshalAs(UnmanagedType.BStr)]
			public string Complete_DateFormat;
		}

		/// <summary>
		/// Charges are described by text, an amount and a list of Trade_Tax entries, so one charge
		/// can carry several tax entries.
		/// </summary>
		[Serializable]
		public struct LogisticsServiceCharge
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string Description;
			public Amount AppliedAmount;
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
			public Trade_Tax[] AppliedTradeTax;
		}

		/// <summary>
		/// The field order matches SummationType: LineTotalAmount is 1 and RoundingAmount is 9.
		/// </summary>
		[Serializable]
		public struct MonetarySummation
		{
			public Amount LineTotalAmount;
			public Amount ChargeTotalAmount;
			public Amount AllowanceTotalAmount;
			public Amount TaxBasisTotalAmount;
			public Amount TaxTotalAmount;
			public Amount GrandTotalAmount;
			public Amount TotalPrepaidAmount;
			public Amount DuePayableAmount;
			public Amount RoundingAmount;
		}

		/// <summary>
		/// Line items use this one-field version of MonetarySummation, which holds only a line
		/// total.
		/// </summary>
		[Serializable]
		public struct Monetary_Summation
		{
			public Amount LineTotalAmount;
		}

		[Serializable]
		public struct NetPriceProductTradePrice
		{
			public Amount ChargeAmount;
			public Quantity BasisQuantity;
		}

		/// <summary>
		/// Buyer, Seller, SupplyChain and TradeAgreement all reuse this general-purpose reference
		/// struct for several kinds of referenced documents.
		/// </summary>
		[Serializable]
		public struct OrderReferencedDocument
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string ID;
			[MarshalAs(UnmanagedType.BStr)]
			public string LineID;
			[MarshalAs(UnmanagedType.BStr)]
			public string IssuerAssignedID;
			[MarshalAs(UnmanagedType.BStr)]
			public string Name;
			[MarshalAs(UnmanagedType.BStr)]
			public string Document_Date;
			[MarshalAs(UnmanagedType.BStr)]
			public string Document_DateFormat;
			[MarshalAs(UnmanagedType.BStr)]
			public string TypeCode;
			public DocFile AttachmentBinaryObject;
			[MarshalAs(UnmanagedType.BStr)]
			public string ReferenceTypeCode;
		}

		/// <summary>
		/// FileBytes has no MarshalAs attribute, unlike the FileName string next to it.
		/// </summary>
		[Serializable]
		public struct PDFAttachment
		{
			public byte[] FileBytes;
			[MarshalAs(UnmanagedType.BStr)]
			public string FileName;
		}

		[Serializable]
		public struct PaymentMeans
		{
			/// <summary>
			/// In a default PaymentMeans, TypeCode is 0, and 0 matches no named Payment_Means
			/// member because NotDefined is 1.
			/// </summary>
			public Payment_Means TypeCode;
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
			public string[] Information;
			[MarshalAs(UnmanagedType.BStr)]
			public string DirectDebitID;
			public FinancialCard SettlementFinancialCard;
			[MarshalAs(UnmanagedType.BStr)]
			public string DirectDebitAgencyID;
			public FinancialAccount DebtorFinancialAccount;
			public FinancialAccount CreditorFinancialAccount;
		}

		/// <summary>
		/// The ints are used directly as codes, with gaps between them. For example,
		/// (int)Payment_Means.SEPA_credit_transfer is 58.
		/// </summary>
		public enum Payment_Means : int
		{
			NotDefined = 1,
			ClearingHouseCredit = 2,
			ClearingHouseDredit = 3,
			InCash = 10,
			Cheque = 20,
			BankersDraft = 21,
			BankersDraftCertified = 22,
			BankCheque = 23,
			BillOfExchange = 24,
			BankChequeCertified = 25,
			CreditTransfer = 30,
			DebitTransfer = 31,
			PaymentToBankAccount_national = 42,
			BankCard = 48,
			DirectDebit = 49,
			Standing_agreement = 57,
			SEPA_credit_transfer = 58,
			SEPA_direct_debit = 59,
			Online_payment_service = 68,
			ClearanceBetweenPartners = 97,
		}

		[Serializable]
		public struct Properties
		{
			public bool IsKosit;
			public bool IsXRechnung;
		}

		/// <summary>
		/// Despite its name, BasisQuantity here is the numeric part and UnitCode the unit. Both are
		/// strings.
		/// </summary>
		[Serializable]
		public struct Quantity
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string BasisQuantity;
			[MarshalAs(UnmanagedType.BStr)]
			public string UnitCode;
		}

		[Serializable]
		public struct ReceivableSpecifiedTradeAccountingAccount
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string ID;
			[MarshalAs(UnmanagedType.BStr)]
			public string TypeCode;
		}

		[Serializable]
		public struct ReferencedDocument
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string IssueDateTime;
			[MarshalAs(UnmanagedType.BStr)]
			public string ID;
			[MarshalAs(UnmanagedType.BStr)]
			public string TypeCode;
		}

		/// <summary>
		/// This has the same contact, address, tax and communication fields as Buyer, but lacks
		/// BuyerReference and the two referenced-document arrays.
		/// </summary>
		[Serializable]
		public struct Seller
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string ID;
			public GlobalID GlobalID;
			[MarshalAs(UnmanagedType.BStr)]
			public string Name;
			[MarshalAs(UnmanagedType.BStr)]
			public string PersonName;
			[MarshalAs(UnmanagedType.BStr)]
			public string Department;
			[MarshalAs(UnmanagedType.BStr)]
			public string Telephone;
			[MarshalAs(UnmanagedType.BStr)]
			public string FAX;
			[MarshalAs(UnmanagedType.BStr)]
			public string email;
			[MarshalAs(UnmanagedType.BStr)]
			public string PostCode;
			[MarshalAs(UnmanagedType.BStr)]
			public string AddressLine1;
			[MarshalAs(UnmanagedType.BStr)]
			public string AddressLine2;
			[MarshalAs(UnmanagedType.BStr)]
			public string AddressLine3;
			[MarshalAs(UnmanagedType.BStr)]
			public string City;
			[MarshalAs(UnmanagedType.BStr)]
			public string Country;
			[MarshalAs(UnmanagedType.BStr)]
			public string CountrySubDivisionName;
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
			public TAX[] TAX;
			public OrderReferencedDocument OrderReferencedDocument;
			public URIUniversalCommunication URIUniversalCommunication;
		}

		[Serializable]
		public struct SpecifiedProcuringProject
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string ID;
			[MarshalAs(UnmanagedType.BStr)]
			public string Name;
		}

		/// <summary>
		/// The numbering starts at 1, so a default SummationType of 0 matches no member.
		/// </summary>
		public enum SummationType : int
		{
			LineTotalAmount = 1,
			ChargeTotalAmount = 2,
			AllowanceTotalAmount = 3,
			TaxBasisTotalAmount = 4,
			TaxTotalAmount = 5,
			GrandTotalAmount = 6,
			TotalPrepaidAmount = 7,
			DuePayableAmount = 8,
			RoundingAmount = 9,
		}

		/// <summary>
		/// ShipToTradeParty reuses the Buyer struct.
		/// </summary>
		[Serializable]
		public struct SupplyChain
		{
			public Buyer ShipToTradeParty;
			public DocumentDate ActualDeliveryDate;
			public OrderReferencedDocument DeliveryNote;
			public DespatchAdviceReferenced DespatchAdviceReferencedDocument;
		}

		[Serializable]
		public struct TAX
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string TAXNumber;
			[MarshalAs(UnmanagedType.BStr)]
			public string TAXType;
		}

		/// <summary>
		/// The same agreement struct holds order, quotation, contract and customer-order references
		/// alongside the gross and net price blocks.
		/// </summary>
		[Serializable]
		public struct TradeAgreement
		{
			public OrderReferencedDocument BuyerOrderReferencedDocument;
			public OrderReferencedDocument QuotationReferencedDocument;
			public OrderReferencedDocument ContractReferencedDocument;
			public Attachment AdditionalReferencedDocument;
			public GrossPriceProductTradePrice GrossPriceProductTradePrice;
			public NetPriceProductTradePrice NetPriceProductTradePrice;
			public OrderReferencedDocument UltimateCustomerOrderReferencedDocument;
		}

		/// <summary>
		/// Unlike AppliedTradeAllowanceCharge, this struct carries a sequence number and a tax
		/// array.
		/// </summary>
		[Serializable]
		public struct TradeAllowanceCharge
		{
			public bool ChargeIndicator;
			[MarshalAs(UnmanagedType.BStr)]
			public string SequenceNumeric;
			[MarshalAs(UnmanagedType.BStr)]
			public string CalculationPercent;
			public Amount BasisAmount;
			public Quantity BasisQuantity;
			public Amount ActualAmount;
			[MarshalAs(UnmanagedType.BStr)]
			public string Reason;
			[MarshalAs(UnmanagedType.BStr)]
			public string ReasonCode;
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
			public Trade_Tax[] CategoryTradeTax;
		}

		[Serializable]
		public struct TradeDelivery
		{
			public Quantity BilledQuantity;
			public Quantity PackageQuantity;
		}

		/// <summary>
		/// A default-initialized item has null note and string fields, and every nested struct is
		/// zeroed.
		/// </summary>
		[Serializable]
		public struct TradeItem
		{
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
			public TradeItemNote[] Note;
			[MarshalAs(UnmanagedType.BStr)]
			public string PositionNumber_LineID;
			public TradeAgreement TradeAgreement;
			public TradeDelivery TradeDelivery;
			public TradeItemSettlement TradeSettlement;
			public TradeProduct TradeProduct;
			public Attachment ReferencedDocument;
			public BillingPeriod BillingSpecifiedPeriod;
		}

		/// <summary>
		/// Content is an array, so a single note can hold several text entries under one subject
		/// code.
		/// </summary>
		[Serializable]
		public struct TradeItemNote
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string ContentCode;
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
			public string[] Content;
			[MarshalAs(UnmanagedType.BStr)]
			public string SubjectCode;
		}

		/// <summary>
		/// Item settlement uses Trade_Tax and Monetary_Summation, not the header-level TradeTax and
		/// MonetarySummation.
		/// </summary>
		[Serializable]
		public struct TradeItemSettlement
		{
			public Trade_Tax TradeTax;
			public Monetary_Summation Monetary_Summation;
		}

		[Serializable]
		public struct TradePaymentTerms
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string Description;
			public DocumentDate DueDate;
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
			public Amount[] PartialPaymentAmount;
			[MarshalAs(UnmanagedType.BStr)]
			public string DirectDebitMandateID;
			public ApplicableTradePaymentDiscountTerms ApplicableTradePaymentDiscountTerms;
		}

		[Serializable]
		public struct TradeProduct
		{
			public Global_ID GlobalID;
			[MarshalAs(UnmanagedType.BStr)]
			public string SellerAssignedID;
			[MarshalAs(UnmanagedType.BStr)]
			public string BuyerAssignedID;
			public localizedString Name;
			public localizedString Description;
			public TradeProductCharacteristic ApplicableProductCharacteristics;
		}

		[Serializable]
		public struct TradeProductCharacteristic
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string TypeCode;
			[MarshalAs(UnmanagedType.BStr)]
			public string Description;
			[MarshalAs(UnmanagedType.BStr)]
			public string CharacteristicsValue;
		}

		/// <summary>
		/// Header-level settlement holds the invoicee party, the payment means, the taxes, the
		/// allowances and charges, the payment terms and the totals.
		/// </summary>
		[Serializable]
		public struct TradeSettlement
		{
			public Buyer InvoiceeTradeParty;
			[MarshalAs(UnmanagedType.BStr)]
			public string PaymentReference;
			[MarshalAs(UnmanagedType.BStr)]
			public string CreditorReferenceID;
			[MarshalAs(UnmanagedType.BStr)]
			public string InvoiceCurrencyCode;
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
			public PaymentMeans[] PaymentMeans;
			public BillingPeriod BillingSpecifiedPeriod;
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
			public TradeTax[] TradeTAX;
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
			public TradeAllowanceCharge[] TradeAllowanceCharge;
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
			public LogisticsServiceCharge[] LogisticsServiceCharge;
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
			public TradePaymentTerms[] TradePaymentTerms;
			public MonetarySummation MonetarySummation;
			public ContractReferencedDocument ContractReferencedDocument;
			public SpecifiedProcuringProject SpecifiedProcuringProject;
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
			public ReceivableSpecifiedTradeAccountingAccount[] ReceivedSpecifiedTradeAccountingAccount;
		}

		/// <summary>
		/// This header-level tax struct carries amounts and tax point data. The item-level
		/// Trade_Tax below carries only codes, percents and a reason.
		/// </summary>
		[Serializable]
		public struct TradeTax
		{
			public Amount CalculatedAmount;
			public Amount BasisAmount;
			public Amount LineTotalBasisAmount;
			public Amount AllowanceChargeBasisAmount;
			[MarshalAs(UnmanagedType.BStr)]
			public string CategoryCode;
			[MarshalAs(UnmanagedType.BStr)]
			public string ExemptionReason;
			[MarshalAs(UnmanagedType.BStr)]
			public string TypeCode;
			[MarshalAs(UnmanagedType.BStr)]
			public string ApplicablePercent;
			[MarshalAs(UnmanagedType.BStr)]
			public string RateApplicablePercent;
			[MarshalAs(UnmanagedType.BStr)]
			public string TaxPointDate;
			[MarshalAs(UnmanagedType.BStr)]
			public string TaxPointDateFormat;
			[MarshalAs(UnmanagedType.BStr)]
			public string DueDateTypeCode;
		}

		/// <summary>
		/// Line items, logistics charges and allowance charges use this lighter tax struct.
		/// </summary>
		[Serializable]
		public struct Trade_Tax
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string TypeCode;
			[MarshalAs(UnmanagedType.BStr)]
			public string CategoryCode;
			[MarshalAs(UnmanagedType.BStr)]
			public string ApplicablePercent;
			[MarshalAs(UnmanagedType.BStr)]
			public string RateApplicablePercent;
			[MarshalAs(UnmanagedType.BStr)]
			public string Reason;
		}

		[Serializable]
		public struct URIUniversalCommunication
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string URIID;
			[MarshalAs(UnmanagedType.BStr)]
			public string schemeID;
		}

		/// <summary>
		/// Unlike DocumentType, these values run as a plain 0 to 9 sequence. get_VatCategoryCode is
		/// the member that takes this enum and returns a string, and a default value is
		/// StandardRate.
		/// </summary>
		public enum VAT_Category : int
		{
			StandardRate = 0,
			VATReverseCharge = 1,
			ExemptFromTax = 2,
			ZeroRatedGoods = 3,
			OutsideScopeOfTax = 4,
			IntraCommunitySupply = 5,
			VATExempt = 6,
			FreeExportItem = 7,
			CanaryIslands = 8,
			CeutaMelilla = 9,
		}

		/// <summary>
		/// The values jump from 4 to 14 for the GLOBAL member. Add_ReferencedDocumentVBA takes
		/// these as plain ints.
		/// </summary>
		public enum WhichReferencedDocument : int
		{
			NotSpecified = 0,
			BuyerOrderReferencedDocument = 1,
			QuotationReferencedDocument = 2,
			ContractReferencedDocument = 3,
			UltimateCustomerOrderReferencedDocument = 4,
			GLOBAL_UltimateCustomerOrderReferencedDocument = 14,
		}

		public enum WhichReferencedFile : int
		{
			NotSpecified = 0,
			LineItem_AdditionalReferencedDocument = 1,
		}

		/// <summary>
		/// This is the root of the invoice tree. CreateInvoice and get_ZUGFeRDStructure return it
		/// by value.
		/// </summary>
		[Serializable]
		public struct ZUGFeRD
		{
			public ExchangedDocumentContext SpecifiedExchangedDocumentContext;
			public HeaderExchangedDocument HeaderExchangedDocument;
			public Buyer Buyer;
			public Seller Seller;
			public SupplyChain SupplyChain;
			public TradeSettlement TradeSettlement;
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_EMPTY)]
			public TradeItem[] TradeItems;
			public Properties VersionProperties;
		}

		/// <summary>
		/// Basic is 0, so it is what an unset profile defaults to.
		/// </summary>
		public enum ZUGFeRDProfile : int
		{
			basic = 0,
			comfort = 1,
			extended = 2,
		}

		/// <summary>
		/// Auto is 0, and SaveXML also uses it as the default for its ref version parameter.
		/// </summary>
		public enum ZUGFeRDVersion : int
		{
			auto = 0,
			ZUGFeRD = 1,
			xInvoice = 2,
		}

		/// <summary>
		/// Product Name and Description both use this struct, which pairs a text with its language
		/// ID.
		/// </summary>
		[Serializable]
		public struct localizedString
		{
			[MarshalAs(UnmanagedType.BStr)]
			public string Value;
			[MarshalAs(UnmanagedType.BStr)]
			public string LanguageID;
		}
	}
}
