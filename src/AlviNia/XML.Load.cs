/*
 * Reads a CII invoice file into an iXML.ZUGFeRD value and accepts two roots: CrossIndustryDocument
 * in the 1.0 namespace, or CrossIndustryInvoice in the 2.x namespace. ReadIsV1 then picks the
 * element names for that dialect. Every entry point goes through ReadInvoice(path), which lets
 * only one read run at a time, loads the document, registers the namespaces and hands the root to
 * ReadInvoice(root). ReadInvoice(root) fills the struct section by section through small readers
 * that accept a null context node, so a missing section reads as empty strings and null arrays.
 * FillInvoice also stores the result, dialect and KoSIT flag on the object and rebuilds LineIDs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace AlviNia
{
    // Reads a CII invoice of either dialect (told by the root's namespace) back into iXML.ZUGFeRD.
    internal partial class XML
    {
        /// <summary>
        /// Replaced on every successful root check and used by every XPath call in NodeOf and All,
        /// so those readers only resolve names after ReadInvoice(path) has set it.
        /// </summary>
        private XmlNamespaceManager ReadNamespaces; // namespaces of the document being read
        /// <summary>
        /// Set before any reader runs; Item, RefDoc, Attached and the section lookups branch on it,
        /// so it must match the document currently being walked.
        /// </summary>
        private bool ReadIsV1;                      // true for ZUGFeRD 1.0 (CrossIndustryDocument), false for 2.x

        /// <summary>
        /// Returns null when CheckLicense rejects the key, otherwise FillInvoice's result: the
        /// loaded document with the object's invoice state replaced, or null with Last_Error set by
        /// the read.
        /// </summary>
        public XmlDocument LoadXML(string XMLPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey)
        {
            if (!CheckLicense(LicenseKey))
            {
                return null;
            }
            return FillInvoice(XMLPath);
        }

        /// <summary>
        /// Unlike LoadXML there is no license check here; true exactly when FillInvoice got a
        /// document back.
        /// </summary>
        public bool FillZUGFeRD_Structure(string XMLPath)
        {
            return FillInvoice(XMLPath) != null;
        }

        /// <summary>
        /// Reads into a local struct, so ZUGFeRDData, ZUGFeRD_Version and LineIDs stay untouched; a
        /// failed read returns default(iXML.ZUGFeRD) and leaves the reason in Last_Error when one
        /// was set.
        /// </summary>
        public iXML.ZUGFeRD get_ZUGFeRDStructure(string InputFile)
        {
            iXML.ZUGFeRD Z = default(iXML.ZUGFeRD);
            iXML.ZUGFeRDVersion V = iXML.ZUGFeRDVersion.auto;
            return ReadInvoice(InputFile, ref Z, ref V) == null ? default(iXML.ZUGFeRD) : Z;
        }

        // Fills the object's own invoice, dialect and KoSIT flag; the document, or null on failure.
        private XmlDocument FillInvoice(string XMLPath)
        {
            iXML.ZUGFeRD Z = default(iXML.ZUGFeRD);
            // Stays auto unless the root matches one of the two dialects, in which case
            // ReadInvoice overwrites it.
            iXML.ZUGFeRDVersion V = iXML.ZUGFeRDVersion.auto;
            XmlDocument doc = ReadInvoice(XMLPath, ref Z, ref V);
            if (doc != null)
            {
                // Object state changes only after a successful read; on failure the previous
                // invoice, version and LineIDs remain.
                ZUGFeRDData = Z;
                ZUGFeRD_Version = V;
                // True when the guideline ID contains either "kosit" or "xrechnung", as tested in
                // ReadInvoice(root).
                is_KOSIT = Z.VersionProperties.IsKosit | Z.VersionProperties.IsXRechnung;
                // A fresh keyed Collection: each non-empty line ID is added once under itself as
                // key, so lines "1", "2", "2" and "" give two entries and LineIDCounter 2.
                LineIDs = new Collection();
                // TradeItems is null when the invoice has no line items, because All returns null
                // for zero matches, hence the empty-array fallback.
                foreach (iXML.TradeItem item in Z.TradeItems ?? new iXML.TradeItem[0])
                {
                    if (Strings.Len(item.PositionNumber_LineID) > 0 && !LineIDs.Contains(item.PositionNumber_LineID))
                    {
                        LineIDs.Add(item.PositionNumber_LineID, item.PositionNumber_LineID);
                    }
                }
                LineIDCounter = LineIDs.Count;
            }
            return doc;
        }

        private XmlDocument ReadInvoice(string XMLPath, ref iXML.ZUGFeRD Z, ref iXML.ZUGFeRDVersion V)
        {
            // One document at a time: the reader keeps its namespaces in fields.
            if (Interlocked.Increment(ref XmlDocumentWalkerLocker) > 1)
            {
                // This early return is outside the try, so the finally does not run; the increment
                // must be undone here or every later read would be refused.
                Interlocked.Decrement(ref XmlDocumentWalkerLocker);
                Last_Error = "another XML document is being read";
                return null;
            }
            try
            {
                // A null path or a missing file fails before anything is parsed, with the path in
                // the message.
                if (XMLPath == null || !File.Exists(XMLPath))
                {
                    Last_Error = "XML file not found: " + XMLPath;
                    return null;
                }
                XmlDocument doc = new XmlDocument();
                // Malformed XML throws here; the catch turns it into a null result with the
                // exception's message.
                doc.Load(XMLPath);
                XmlElement root = doc.DocumentElement;
                // The dialect needs both the namespace and the local name; a 1.0 namespace with
                // another root name falls through to the 2.x test below.
                ReadIsV1 = Operators.CompareString(root.NamespaceURI, PrefixURI1, false) == 0 && Operators.CompareString(root.LocalName, "CrossIndustryDocument", false) == 0;
                // Anything that is neither exact pair, such as the 2.x namespace on a differently
                // named root, is rejected and the root's qualified name is reported.
                if (!ReadIsV1 && !(Operators.CompareString(root.NamespaceURI, PrefixURI2, false) == 0 && Operators.CompareString(root.LocalName, "CrossIndustryInvoice", false) == 0))
                {
                    Last_Error = "no ZUGFeRD invoice: " + root.Name;
                    return null;
                }
                // The paths in the readers use rsm, ram, udt and qdt prefixes; they resolve only
                // through the four prefixes registered here, each bound to the URI of the detected
                // dialect.
                ReadNamespaces = new XmlNamespaceManager(doc.NameTable);
                ReadNamespaces.AddNamespace(Prefix, ReadIsV1 ? PrefixURI1 : PrefixURI2);
                ReadNamespaces.AddNamespace(PrefixRAM, ReadIsV1 ? PrefixRAMURI1 : PrefixRAMURI2);
                ReadNamespaces.AddNamespace(PrefixUDT, ReadIsV1 ? PrefixUDTURI1 : PrefixUDTURI2);
                ReadNamespaces.AddNamespace(PrefixQDT, ReadIsV1 ? PrefixQDTURI1 : PrefixQDTURI2);
                // 1.0 documents report ZUGFeRD and 2.x documents report xInvoice; auto is never
                // returned from a successful read.
                V = ReadIsV1 ? iXML.ZUGFeRDVersion.ZUGFeRD : iXML.ZUGFeRDVersion.xInvoice;
                // Fills Z in place; an exception from any reader, for example invalid base64 in an
                // attachment, lands in the catch below.
                ReadInvoice(root, ref Z);
                return doc;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // A non-blank Last_Error set earlier is kept; only a blank one takes the exception
                // message.
                if (Operators.CompareString(Strings.Trim(Last_Error), "", false) == 0)
                {
                    Last_Error = ex.Message;
                }
                ProjectData.ClearProjectError();
                return null;
            }
            finally
            {
                // Runs on every path inside the try, including the early returns, and releases the
                // guard taken above.
                Interlocked.Decrement(ref XmlDocumentWalkerLocker);
            }
        }

        /// <summary>
        /// Maps each section of the document into Z, passed by reference, using the dialect's
        /// names. Section nodes may be null, and every reader then yields empty values.
        /// </summary>
        private void ReadInvoice(XmlElement root, ref iXML.ZUGFeRD Z)
        {
            // Header-level section names differ only in this word: with H = "Header" the agreement
            // is ram:ApplicableHeaderTradeAgreement, with "SupplyChain" it is
            // ram:ApplicableSupplyChainTradeAgreement.
            string H = ReadIsV1 ? "SupplyChain" : "Header";
            XmlNode ctx = NodeOf(root, ReadIsV1 ? "rsm:SpecifiedExchangedDocumentContext" : "rsm:ExchangedDocumentContext");
            XmlNode hdr = NodeOf(root, ReadIsV1 ? "rsm:HeaderExchangedDocument" : "rsm:ExchangedDocument");
            XmlNode trn = NodeOf(root, ReadIsV1 ? "rsm:SpecifiedSupplyChainTradeTransaction" : "rsm:SupplyChainTradeTransaction");
            XmlNode agr = NodeOf(trn, "ram:Applicable" + H + "TradeAgreement");
            XmlNode dlv = NodeOf(trn, "ram:Applicable" + H + "TradeDelivery");
            XmlNode stl = NodeOf(trn, "ram:Applicable" + H + "TradeSettlement");

            // Lowercased once, so the profile, KoSIT and XRechnung tests below ignore letter case.
            string guideline = TextOf(ctx, "ram:GuidelineSpecifiedDocumentContextParameter/ram:ID").ToLowerInvariant();
            Z.SpecifiedExchangedDocumentContext.TestIndicator = Bool(ctx, "ram:TestIndicator");
            // The checks run in order: an ID containing "extended" gives extended, one ending in
            // "basic" gives basic, and anything else gives comfort, including an empty ID and one
            // ending in "basicwl".
            Z.SpecifiedExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter = guideline.Contains("extended") ? iXML.ZUGFeRDProfile.extended : guideline.EndsWith("basic") ? iXML.ZUGFeRDProfile.basic : iXML.ZUGFeRDProfile.comfort;
            Z.SpecifiedExchangedDocumentContext.BusinessProcessSpecifiedDocumentContextParameter = TextOf(ctx, "ram:BusinessProcessSpecifiedDocumentContextParameter/ram:ID");
            Z.VersionProperties.IsKosit = guideline.Contains("kosit");
            Z.VersionProperties.IsXRechnung = guideline.Contains("xrechnung");

            Z.HeaderExchangedDocument.Document_ID = TextOf(hdr, "ram:ID");
            Z.HeaderExchangedDocument.Document_Name = TextOf(hdr, "ram:Name");
            // Conversion.Val reads the leading number, so "380" becomes 380 cast to DocumentType;
            // a missing or non-numeric code becomes 0.
            Z.HeaderExchangedDocument.Document_Type = (iXML.DocumentType)Conversion.Val(TextOf(hdr, "ram:TypeCode"));
            // DateOf reads udt:DateTimeString below IssueDateTime, and its format attribute goes
            // into Document_DateFormat on the next line.
            Z.HeaderExchangedDocument.Document_Date = DateOf(hdr, "ram:IssueDateTime").Document_Date;
            Z.HeaderExchangedDocument.Document_DateFormat = DateOf(hdr, "ram:IssueDateTime").Document_DateFormat;
            Z.HeaderExchangedDocument.Document_IsCopy = Bool(hdr, "ram:CopyIndicator");
            Z.HeaderExchangedDocument.Document_Language = TextOf(hdr, "ram:LanguageID");
            // Null when the header has no notes; otherwise one entry per ram:IncludedNote in
            // document order.
            Z.HeaderExchangedDocument.Document_Note = All(hdr, "ram:IncludedNote", n => new iXML.DocumentNote { Content = TextOf(n, "ram:Content"), SubjectCode = TextOf(n, "ram:SubjectCode"), ContentCode = TextOf(n, "ram:ContentCode") });

            // agreement: parties and references
            Z.Buyer = Party(NodeOf(agr, "ram:BuyerTradeParty"));
            // Party builds the address and contact data; the buyer-only references are added
            // afterwards from the agreement node.
            Z.Buyer.BuyerReference = TextOf(agr, "ram:BuyerReference");
            Z.Buyer.OrderReferencedDocument = RefDoc(NodeOf(agr, "ram:BuyerOrderReferencedDocument"));
            Z.Buyer.AdditionalReferencedDocument = All(agr, "ram:AdditionalReferencedDocument", RefDoc);
            Z.Buyer.UltimateCustomerOrderReferencedDocument = All(agr, ReadIsV1 ? "ram:CustomerOrderReferencedDocument" : "ram:UltimateCustomerOrderReferencedDocument", RefDoc);
            // Party returns a Buyer, so the seller's fields are copied one by one into a Seller; a
            // field added to Party reaches the seller only if it is also copied here.
            iXML.Buyer s = Party(NodeOf(agr, "ram:SellerTradeParty"));
            Z.Seller = new iXML.Seller { ID = s.ID, GlobalID = s.GlobalID, Name = s.Name, PersonName = s.PersonName, Department = s.Department, Telephone = s.Telephone, FAX = s.FAX, email = s.email, PostCode = s.PostCode, AddressLine1 = s.AddressLine1, AddressLine2 = s.AddressLine2, AddressLine3 = s.AddressLine3, City = s.City, Country = s.Country, CountrySubDivisionName = s.CountrySubDivisionName, TAX = s.TAX, URIUniversalCommunication = s.URIUniversalCommunication, OrderReferencedDocument = RefDoc(NodeOf(agr, "ram:SellerOrderReferencedDocument")) };
            // Only the ID and dates are kept, but RefDoc still runs in full, including writing any
            // embedded attachment to TempFolder.
            iXML.OrderReferencedDocument c = RefDoc(NodeOf(agr, "ram:ContractReferencedDocument"));
            Z.TradeSettlement.ContractReferencedDocument = new iXML.ContractReferencedDocument { IssuerAssignedID = c.IssuerAssignedID, Document_Date = c.Document_Date, Document_DateFormat = c.Document_DateFormat };
            Z.TradeSettlement.SpecifiedProcuringProject = new iXML.SpecifiedProcuringProject { ID = TextOf(agr, "ram:SpecifiedProcuringProject/ram:ID"), Name = TextOf(agr, "ram:SpecifiedProcuringProject/ram:Name") };

            // delivery
            Z.SupplyChain.ShipToTradeParty = Party(NodeOf(dlv, "ram:ShipToTradeParty"));
            // The whole DocumentDate is kept, date text and format attribute together.
            Z.SupplyChain.ActualDeliveryDate = DateOf(dlv, "ram:ActualDeliverySupplyChainEvent/ram:OccurrenceDateTime");
            // c is reused for the despatch advice, again keeping only the ID and dates.
            c = RefDoc(NodeOf(dlv, "ram:DespatchAdviceReferencedDocument"));
            Z.SupplyChain.DespatchAdviceReferencedDocument = new iXML.DespatchAdviceReferenced { IssuerAssignedID = c.IssuerAssignedID, Document_Date = c.Document_Date, Document_DateFormat = c.Document_DateFormat };
            Z.SupplyChain.DeliveryNote = RefDoc(NodeOf(dlv, "ram:DeliveryNoteReferencedDocument"));

            // settlement
            Z.TradeSettlement.CreditorReferenceID = TextOf(stl, "ram:CreditorReferenceID");
            Z.TradeSettlement.PaymentReference = TextOf(stl, "ram:PaymentReference");
            Z.TradeSettlement.InvoiceCurrencyCode = TextOf(stl, "ram:InvoiceCurrencyCode");
            Z.TradeSettlement.InvoiceeTradeParty = Party(NodeOf(stl, "ram:InvoiceeTradeParty"));
            // TypeCode goes through Conversion.Val as in the header. Account builds element names
            // from its parts, so ("Payer", "Debtor") reads ram:PayerPartyDebtorFinancialAccount
            // and ram:PayerSpecifiedDebtorFinancialInstitution.
            Z.TradeSettlement.PaymentMeans = All(stl, "ram:SpecifiedTradeSettlementPaymentMeans", n => new iXML.PaymentMeans
            {
                TypeCode = (iXML.Payment_Means)Conversion.Val(TextOf(n, "ram:TypeCode")),
                Information = All(n, "ram:Information", i => i.InnerText),
                DirectDebitID = TextOf(n, "ram:ID"),
                DirectDebitAgencyID = AttributeOf(n, "ram:ID", "schemeAgencyID"),
                SettlementFinancialCard = new iXML.FinancialCard { ID = TextOf(n, "ram:ApplicableTradeSettlementFinancialCard/ram:ID"), CardholderName = TextOf(n, "ram:ApplicableTradeSettlementFinancialCard/ram:CardholderName") },
                DebtorFinancialAccount = Account(n, "Payer", "Debtor"),
                CreditorFinancialAccount = Account(n, "Payee", "Creditor"),
            });
            // One entry per header tax breakdown; its TaxPointDate is read from udt:DateString
            // rather than the usual udt:DateTimeString.
            Z.TradeSettlement.TradeTAX = All(stl, "ram:ApplicableTradeTax", n => new iXML.TradeTax
            {
                CalculatedAmount = Amt(n, "ram:CalculatedAmount"),
                BasisAmount = Amt(n, "ram:BasisAmount"),
                LineTotalBasisAmount = Amt(n, "ram:LineTotalBasisAmount"),
                AllowanceChargeBasisAmount = Amt(n, "ram:AllowanceChargeBasisAmount"),
                CategoryCode = TextOf(n, "ram:CategoryCode"),
                ExemptionReason = TextOf(n, "ram:ExemptionReason"),
                TypeCode = TextOf(n, "ram:TypeCode"),
                ApplicablePercent = TextOf(n, "ram:ApplicablePercent"),
                RateApplicablePercent = TextOf(n, "ram:RateApplicablePercent"),
                TaxPointDate = DateOf(n, "ram:TaxPointDate", "udt:DateString").Document_Date,
                TaxPointDateFormat = DateOf(n, "ram:TaxPointDate", "udt:DateString").Document_DateFormat,
                DueDateTypeCode = TextOf(n, "ram:DueDateTypeCode"),
            });
            Z.TradeSettlement.BillingSpecifiedPeriod = Period(NodeOf(stl, "ram:BillingSpecifiedPeriod"));
            // Each document-level allowance or charge carries its own tax categories, mapped by
            // Tax; ChargeIndicator is true only for a literal "true" indicator.
            Z.TradeSettlement.TradeAllowanceCharge = All(stl, "ram:SpecifiedTradeAllowanceCharge", n => new iXML.TradeAllowanceCharge
            {
                ChargeIndicator = Bool(n, "ram:ChargeIndicator"),
                SequenceNumeric = TextOf(n, "ram:SequenceNumeric"),
                CalculationPercent = TextOf(n, "ram:CalculationPercent"),
                BasisAmount = Amt(n, "ram:BasisAmount"),
                BasisQuantity = Qty(n, "ram:BasisQuantity"),
                ActualAmount = Amt(n, "ram:ActualAmount"),
                Reason = TextOf(n, "ram:Reason"),
                ReasonCode = TextOf(n, "ram:ReasonCode"),
                CategoryTradeTax = All(n, "ram:CategoryTradeTax", Tax),
            });
            Z.TradeSettlement.LogisticsServiceCharge = All(stl, "ram:SpecifiedLogisticsServiceCharge", n => new iXML.LogisticsServiceCharge { Description = TextOf(n, "ram:Description"), AppliedAmount = Amt(n, "ram:AppliedAmount"), AppliedTradeTax = All(n, "ram:AppliedTradeTax", Tax) });
            // Partial payment amounts are read straight from each matched element, with the value
            // as text and the currencyID attribute beside it.
            Z.TradeSettlement.TradePaymentTerms = All(stl, "ram:SpecifiedTradePaymentTerms", n => new iXML.TradePaymentTerms
            {
                Description = TextOf(n, "ram:Description"),
                DueDate = DateOf(n, "ram:DueDateDateTime"),
                PartialPaymentAmount = All(n, "ram:PartialPaymentAmount", a => new iXML.Amount { Value = a.InnerText, CurrencyID = ((XmlElement)a).GetAttribute("currencyID") }),
                DirectDebitMandateID = TextOf(n, "ram:DirectDebitMandateID"),
                ApplicableTradePaymentDiscountTerms = new iXML.ApplicableTradePaymentDiscountTerms { BasisDateTime = DateOf(n, "ram:ApplicableTradePaymentDiscountTerms/ram:BasisDateTime"), BasisPeriod = TextOf(n, "ram:ApplicableTradePaymentDiscountTerms/ram:BasisPeriodMeasure"), UnitCode = AttributeOf(n, "ram:ApplicableTradePaymentDiscountTerms/ram:BasisPeriodMeasure", "unitCode"), CalculationPercent = TextOf(n, "ram:ApplicableTradePaymentDiscountTerms/ram:CalculationPercent"), ActualDiscountAmount = TextOf(n, "ram:ApplicableTradePaymentDiscountTerms/ram:ActualDiscountAmount") },
            });
            // The header totals element has a different name in each dialect; a missing one leaves
            // every amount below empty.
            XmlNode sum = NodeOf(stl, ReadIsV1 ? "ram:SpecifiedTradeSettlementMonetarySummation" : "ram:SpecifiedTradeSettlementHeaderMonetarySummation");
            Z.TradeSettlement.MonetarySummation = new iXML.MonetarySummation
            {
                LineTotalAmount = Amt(sum, "ram:LineTotalAmount"),
                ChargeTotalAmount = Amt(sum, "ram:ChargeTotalAmount"),
                AllowanceTotalAmount = Amt(sum, "ram:AllowanceTotalAmount"),
                TaxBasisTotalAmount = Amt(sum, "ram:TaxBasisTotalAmount"),
                TaxTotalAmount = Amt(sum, "ram:TaxTotalAmount"),
                GrandTotalAmount = Amt(sum, "ram:GrandTotalAmount"),
                TotalPrepaidAmount = Amt(sum, "ram:TotalPrepaidAmount"),
                DuePayableAmount = Amt(sum, "ram:DuePayableAmount"),
                RoundingAmount = Amt(sum, "ram:RoundingAmount"),
            };
            Z.TradeSettlement.ReceivedSpecifiedTradeAccountingAccount = All(stl, "ram:ReceivableSpecifiedTradeAccountingAccount", n => new iXML.ReceivableSpecifiedTradeAccountingAccount { ID = TextOf(n, "ram:ID"), TypeCode = TextOf(n, "ram:TypeCode") });

            // One TradeItem per line item, built by Item; null when the invoice has no lines.
            Z.TradeItems = All(trn, "ram:IncludedSupplyChainTradeLineItem", Item);
        }

        /// <summary>
        /// Builds one line item. The line-level section names use "SupplyChain" in 1.0 and "Line"
        /// in 2.x, so the agreement becomes ram:SpecifiedLineTradeAgreement in 2.x.
        /// </summary>
        private iXML.TradeItem Item(XmlNode li)
        {
            string L = ReadIsV1 ? "SupplyChain" : "Line";
            XmlNode agr = NodeOf(li, "ram:Specified" + L + "TradeAgreement");
            XmlNode stl = NodeOf(li, "ram:Specified" + L + "TradeSettlement");
            XmlNode prd = NodeOf(li, "ram:SpecifiedTradeProduct");
            // May be null; the allowance list and gross charge amount then read as null and empty.
            XmlNode gross = NodeOf(agr, "ram:GrossPriceProductTradePrice");
            iXML.AppliedTradeAllowanceCharge[] ac = All(gross, "ram:AppliedTradeAllowanceCharge", n => new iXML.AppliedTradeAllowanceCharge { ChargeIndicator = Bool(n, "ram:ChargeIndicator"), ActualAmount = Amt(n, "ram:ActualAmount"), BasisAmount = Amt(n, "ram:BasisAmount"), Reason = TextOf(n, "ram:Reason"), ReasonCode = TextOf(n, "ram:ReasonCode"), CalculationPercent = TextOf(n, "ram:CalculationPercent") });
            // ac is null when the gross price has no allowances or charges, so the gross basis
            // quantity is read only when at least one exists.
            if (ac != null)
            {
                // SaveXML writes the gross price's basis quantity from the first allowance's
                ac[0].BasisQuantity = Qty(gross, "ram:BasisQuantity");
            }
            iXML.TradeItem t = new iXML.TradeItem();
            t.PositionNumber_LineID = TextOf(li, "ram:AssociatedDocumentLineDocument/ram:LineID");
            // Each line note collects all its ram:Content texts into an array, while ContentCode
            // and SubjectCode take the first match.
            t.Note = All(li, "ram:AssociatedDocumentLineDocument/ram:IncludedNote", n => new iXML.TradeItemNote { ContentCode = TextOf(n, "ram:ContentCode"), Content = All(n, "ram:Content", x => x.InnerText), SubjectCode = TextOf(n, "ram:SubjectCode") });
            // SelectSingleNode returns the first match, so only the first product characteristic
            // is read even when there are several.
            t.TradeProduct = new iXML.TradeProduct
            {
                GlobalID = new iXML.Global_ID { GlobalID = TextOf(prd, "ram:GlobalID"), GlobalID_schemeID = AttributeOf(prd, "ram:GlobalID", "schemeID") },
                SellerAssignedID = TextOf(prd, "ram:SellerAssignedID"),
                BuyerAssignedID = TextOf(prd, "ram:BuyerAssignedID"),
                Name = new iXML.localizedString { Value = TextOf(prd, "ram:Name"), LanguageID = AttributeOf(prd, "ram:Name", "languageID") },
                Description = new iXML.localizedString { Value = TextOf(prd, "ram:Description"), LanguageID = AttributeOf(prd, "ram:Description", "languageID") },
                ApplicableProductCharacteristics = new iXML.TradeProductCharacteristic { TypeCode = TextOf(prd, "ram:ApplicableProductCharacteristic/ram:TypeCode"), Description = TextOf(prd, "ram:ApplicableProductCharacteristic/ram:Description"), CharacteristicsValue = TextOf(prd, "ram:ApplicableProductCharacteristic/ram:Value") },
            };
            // Line references reuse RefDoc, so embedded files here are also written to TempFolder;
            // the additional referenced document goes through Attached to keep all of its names.
            t.TradeAgreement = new iXML.TradeAgreement
            {
                BuyerOrderReferencedDocument = RefDoc(NodeOf(agr, "ram:BuyerOrderReferencedDocument")),
                QuotationReferencedDocument = RefDoc(NodeOf(agr, "ram:QuotationReferencedDocument")),
                ContractReferencedDocument = RefDoc(NodeOf(agr, "ram:ContractReferencedDocument")),
                UltimateCustomerOrderReferencedDocument = RefDoc(NodeOf(agr, ReadIsV1 ? "ram:CustomerOrderReferencedDocument" : "ram:UltimateCustomerOrderReferencedDocument")),
                AdditionalReferencedDocument = Attached(NodeOf(agr, "ram:AdditionalReferencedDocument")),
                GrossPriceProductTradePrice = new iXML.GrossPriceProductTradePrice { ChargeAmount = Amt(gross, "ram:ChargeAmount"), AppliedTradeAllowanceCharge = ac },
                NetPriceProductTradePrice = new iXML.NetPriceProductTradePrice { ChargeAmount = Amt(agr, "ram:NetPriceProductTradePrice/ram:ChargeAmount"), BasisQuantity = Qty(agr, "ram:NetPriceProductTradePrice/ram:BasisQuantity") },
            };
            // The path is built from L as well, giving
            // ram:SpecifiedLineTradeDelivery/ram:BilledQuantity in 2.x.
            t.TradeDelivery = new iXML.TradeDelivery { BilledQuantity = Qty(li, "ram:Specified" + L + "TradeDelivery/ram:BilledQuantity"), PackageQuantity = Qty(li, "ram:Specified" + L + "TradeDelivery/ram:PackageQuantity") };
            // Only the first tax element of the line is read.
            t.TradeSettlement.TradeTax = Tax(NodeOf(stl, "ram:ApplicableTradeTax"));
            // The line total sits under a summation element whose name differs per dialect; only
            // LineTotalAmount is read.
            t.TradeSettlement.Monetary_Summation.LineTotalAmount = Amt(stl, (ReadIsV1 ? "ram:SpecifiedTradeSettlementMonetarySummation" : "ram:SpecifiedTradeSettlementLineMonetarySummation") + "/ram:LineTotalAmount");
            t.BillingSpecifiedPeriod = Period(NodeOf(stl, "ram:BillingSpecifiedPeriod"));
            t.ReferencedDocument = Attached(NodeOf(stl, "ram:AdditionalReferencedDocument"));
            return t;
        }

        /// <summary>
        /// Shared by buyer, seller, ship-to and invoicee. A null node gives all fields "" and TAX
        /// null, and each tax registration ID becomes one entry with its schemeID.
        /// </summary>
        private iXML.Buyer Party(XmlNode p)
        {
            return new iXML.Buyer
            {
                ID = TextOf(p, "ram:ID"),
                GlobalID = new iXML.GlobalID { Value = TextOf(p, "ram:GlobalID"), Type = AttributeOf(p, "ram:GlobalID", "schemeID") },
                Name = TextOf(p, "ram:Name"),
                PersonName = TextOf(p, "ram:DefinedTradeContact/ram:PersonName"),
                Department = TextOf(p, "ram:DefinedTradeContact/ram:DepartmentName"),
                Telephone = TextOf(p, "ram:DefinedTradeContact/ram:TelephoneUniversalCommunication/ram:CompleteNumber"),
                FAX = TextOf(p, "ram:DefinedTradeContact/ram:FaxUniversalCommunication/ram:CompleteNumber"),
                email = TextOf(p, "ram:DefinedTradeContact/ram:EmailURIUniversalCommunication/ram:URIID"),
                PostCode = TextOf(p, "ram:PostalTradeAddress/ram:PostcodeCode"),
                AddressLine1 = TextOf(p, "ram:PostalTradeAddress/ram:LineOne"),
                AddressLine2 = TextOf(p, "ram:PostalTradeAddress/ram:LineTwo"),
                AddressLine3 = TextOf(p, "ram:PostalTradeAddress/ram:LineThree"),
                City = TextOf(p, "ram:PostalTradeAddress/ram:CityName"),
                Country = TextOf(p, "ram:PostalTradeAddress/ram:CountryID"),
                CountrySubDivisionName = TextOf(p, "ram:PostalTradeAddress/ram:CountrySubDivisionName"),
                URIUniversalCommunication = new iXML.URIUniversalCommunication { URIID = TextOf(p, "ram:URIUniversalCommunication/ram:URIID"), schemeID = AttributeOf(p, "ram:URIUniversalCommunication/ram:URIID", "schemeID") },
                TAX = All(p, "ram:SpecifiedTaxRegistration/ram:ID", n => new iXML.TAX { TAXNumber = n.InnerText, TAXType = ((XmlElement)n).GetAttribute("schemeID") }),
            };
        }

        // A referenced document. 1.0: ram:ID (the issuer's ID), ram:IssueDateTime as text; 2.x: ram:IssuerAssignedID,
        // ram:URIID (kept in ID), ram:FormattedIssueDateTime/qdt:DateTimeString; an embedded file goes to TempFolder.
        private iXML.OrderReferencedDocument RefDoc(XmlNode d)
        {
            // 1.0 keeps the IssueDateTime text with an empty format; 2.x reads the
            // qdt:DateTimeString and its format attribute.
            iXML.DocumentDate dt = ReadIsV1 ? new iXML.DocumentDate { Document_Date = TextOf(d, "ram:IssueDateTime"), Document_DateFormat = "" } : DateOf(d, "ram:FormattedIssueDateTime", "qdt:DateTimeString");
            XmlElement bin = NodeOf(d, "ram:AttachmentBinaryObject") as XmlElement;
            string file = "";
            // An attachment is written only when its element has a non-empty filename attribute;
            // without one, FileName stays "" and only mimeCode is kept.
            if (bin != null && Strings.Len(bin.GetAttribute("filename")) > 0)
            {
                // Each attachment goes into a new GUID-named folder under TempFolder, so equal
                // file names never overwrite each other; Path.GetFileName drops any directory part
                // of the attribute.
                file = Path.Combine(Directory.CreateDirectory(Path.Combine(TempFolder, Guid.NewGuid().ToString("N"))).FullName, Path.GetFileName(bin.GetAttribute("filename")));
                // The element text is decoded as base64; invalid content throws and fails the
                // whole read.
                File.WriteAllBytes(file, Convert.FromBase64String(bin.InnerText));
            }
            // In 1.0 both ID and IssuerAssignedID come from ram:ID; in 2.x ID holds ram:URIID and
            // IssuerAssignedID holds ram:IssuerAssignedID.
            return new iXML.OrderReferencedDocument
            {
                ID = TextOf(d, ReadIsV1 ? "ram:ID" : "ram:URIID"),
                IssuerAssignedID = TextOf(d, ReadIsV1 ? "ram:ID" : "ram:IssuerAssignedID"),
                LineID = TextOf(d, "ram:LineID"),
                Name = TextOf(d, "ram:Name"),
                TypeCode = TextOf(d, "ram:TypeCode"),
                ReferenceTypeCode = TextOf(d, "ram:ReferenceTypeCode"),
                Document_Date = dt.Document_Date,
                Document_DateFormat = dt.Document_DateFormat,
                AttachmentBinaryObject = new iXML.DocFile { mimeCode = AttributeOf(d, "ram:AttachmentBinaryObject", "mimeCode"), FileName = file },
            };
        }

        /// <summary>
        /// Wraps RefDoc's result. URIID is blank for 1.0, where ID only repeats the issuer's ID,
        /// and Names collects every ram:Name where RefDoc kept only the first.
        /// </summary>
        private iXML.Attachment Attached(XmlNode d)
        {
            iXML.OrderReferencedDocument r = RefDoc(d);
            return new iXML.Attachment { IssuerAssignedID = r.IssuerAssignedID, URIID = ReadIsV1 ? "" : r.ID, LineID = r.LineID, TypeCode = r.TypeCode, ReferenceTypeCode = r.ReferenceTypeCode, Names = All(d, "ram:Name", n => n.InnerText), AttachmentBinaryObject = r.AttachmentBinaryObject, FormattedIssueDateTime = new iXML.DocumentDate { Document_Date = r.Document_Date, Document_DateFormat = r.Document_DateFormat } };
        }

        /// <summary>
        /// Party and Role are spliced into the names of the account and institution elements under
        /// the payment means; either node may be absent and then reads as "".
        /// </summary>
        private iXML.FinancialAccount Account(XmlNode pm, string Party, string Role)
        {
            XmlNode a = NodeOf(pm, "ram:" + Party + "Party" + Role + "FinancialAccount");
            XmlNode i = NodeOf(pm, "ram:" + Party + "Specified" + Role + "FinancialInstitution");
            return new iXML.FinancialAccount { IBANID = TextOf(a, "ram:IBANID"), AccountName = TextOf(a, "ram:AccountName"), ProprietaryID = TextOf(a, "ram:ProprietaryID"), FinancialInstitution = new iXML.FinancialInstitution { BICID = TextOf(i, "ram:BICID"), GermanBankleitzahlID = TextOf(i, "ram:GermanBankleitzahlID"), Name = TextOf(i, "ram:Name") } };
        }

        /// <summary>
        /// ExemptionReason is stored as Reason; a null node gives every field "".
        /// </summary>
        private iXML.Trade_Tax Tax(XmlNode n)
        {
            return new iXML.Trade_Tax { TypeCode = TextOf(n, "ram:TypeCode"), CategoryCode = TextOf(n, "ram:CategoryCode"), ApplicablePercent = TextOf(n, "ram:ApplicablePercent"), RateApplicablePercent = TextOf(n, "ram:RateApplicablePercent"), Reason = TextOf(n, "ram:ExemptionReason") };
        }

        /// <summary>
        /// Both ends are read from udt:DateTimeString with their format attributes.
        /// </summary>
        private iXML.BillingPeriod Period(XmlNode p)
        {
            return new iXML.BillingPeriod { StartDateTime = DateOf(p, "ram:StartDateTime"), EndDateTime = DateOf(p, "ram:EndDateTime") };
        }

        // small readers relative to a context node; a missing node reads as "" (or nothing)
        private XmlNode NodeOf(XmlNode n, string path)
        {
            // A null context returns null, so chained lookups through a missing section never
            // throw.
            return n == null ? null : n.SelectSingleNode(path, ReadNamespaces);
        }

        private string TextOf(XmlNode n, string path)
        {
            XmlNode r = NodeOf(n, path);
            // InnerText joins all descendant text, so a path naming an element with children
            // returns their texts concatenated.
            return r == null ? "" : r.InnerText;
        }

        private string AttributeOf(XmlNode n, string path, string attr)
        {
            // "" when the node is missing or not an element; GetAttribute also gives "" for an
            // absent attribute.
            XmlElement r = NodeOf(n, path) as XmlElement;
            return r == null ? "" : r.GetAttribute(attr);
        }

        private bool Bool(XmlNode n, string path)
        {
            // Reads the udt:Indicator child, trimmed and lowercased; only "true" counts, so "1",
            // "TRUE " and a missing node give true, true and false? No: "TRUE " gives true, while
            // "1" and a missing node give false.
            return Operators.CompareString(Strings.LCase(Strings.Trim(TextOf(n, path + "/udt:Indicator"))), "true", false) == 0;
        }

        private iXML.Amount Amt(XmlNode n, string path)
        {
            // Value as text with the currencyID attribute; both are "" when the element is
            // missing.
            return new iXML.Amount { Value = TextOf(n, path), CurrencyID = AttributeOf(n, path, "currencyID") };
        }

        private iXML.Quantity Qty(XmlNode n, string path)
        {
            // The text goes into BasisQuantity together with the unitCode attribute, whatever the
            // element is called.
            return new iXML.Quantity { BasisQuantity = TextOf(n, path), UnitCode = AttributeOf(n, path, "unitCode") };
        }

        private iXML.DocumentDate DateOf(XmlNode n, string path, string child = "udt:DateTimeString")
        {
            // Date text and format from one child path; for example DateOf(n, "ram:TaxPointDate",
            // "udt:DateString") reads ram:TaxPointDate/udt:DateString and its format.
            return new iXML.DocumentDate { Document_Date = TextOf(n, path + "/" + child), Document_DateFormat = AttributeOf(n, path + "/" + child, "format") };
        }

        // every node on the path mapped, or null when there is none (as the struct's arrays start)
        private TItem[] All<TItem>(XmlNode n, string path, Func<XmlNode, TItem> map)
        {
            // A null context or zero matches yields null rather than an empty array; otherwise the
            // items are mapped in document order.
            XmlNodeList l = n == null ? null : n.SelectNodes(path, ReadNamespaces);
            return l == null || l.Count == 0 ? null : l.Cast<XmlNode>().Select(map).ToArray();
        }
    }
}
