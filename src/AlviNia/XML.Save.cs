/*
 * Writes the invoice held in ZUGFeRDData to an XML file, either in the 1.0 CrossIndustryDocument
 * layout or the 2.x CrossIndustryInvoice layout. SaveXML resolves the version, lets SetDialect set
 * the shared prefix and namespace fields that V1, Trade and El read, and then builds the document
 * section by section. The small helpers (Add, Amt, Date, Party, Ref, Tax and others) append child
 * elements. Prune then removes every child that ended up with no text and no children. The four
 * public get_ builders create the parts of one line item as detached elements, and LineItems
 * attaches them in the order that each layout needs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace AlviNia
{
    // SaveXML: ZUGFeRDData as CII XML, ZUGFeRD 1.0 (CrossIndustryDocument) or 2.x (CrossIndustryInvoice).
    internal partial class XML
    {
        /// <summary>
        /// Returns true once the file is written. On a failed license check, a blank path or any
        /// exception it returns false; the last two set Last_Error. The ref parameter receives the
        /// version actually used, so a caller passing auto can see what was chosen.
        /// </summary>
        public bool SaveXML(string XMLPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(iXML.ZUGFeRDVersion.auto)] ref iXML.ZUGFeRDVersion ZUGFeRDInvoiceStandard)
        {
            if (!CheckLicense(LicenseKey))
            {
                return false;
            }
            // The path is checked after the license, so an unlicensed call returns false even when
            // the path is blank.
            if (EntryBlank(XMLPath))
            {
                Last_Error = "no XML path given";
                return false;
            }
            // auto falls back to the instance's ZUGFeRD_Version, and if that is also auto, to
            // xInvoice (2.x).
            if (ZUGFeRDInvoiceStandard == iXML.ZUGFeRDVersion.auto)
            {
                ZUGFeRDInvoiceStandard = ZUGFeRD_Version == iXML.ZUGFeRDVersion.auto ? iXML.ZUGFeRDVersion.xInvoice : ZUGFeRD_Version;
            }
            // Must run before any element is built, because V1, Trade and El all read the prefix
            // fields it sets.
            SetDialect(ZUGFeRDInvoiceStandard);
            iXML.ZUGFeRD z = ZUGFeRDData;
            iXML.ExchangedDocumentContext c = z.SpecifiedExchangedDocumentContext;
            // The profile is the enum member's name, for example "basic", and it becomes the last
            // part of the guideline URN.
            string profile = c.GuidelineSpecifiedDocumentContextParameter.ToString();
            // Example for 2.x with no KOSIT or XRechnung flag: the comfort profile gives
            // "urn:cen.eu:en16931:2017", basic gives
            // "urn:cen.eu:en16931:2017#compliant#urn:factur-x.eu:1p0:basic", and any other profile
            // gets "conformant" with its own name. The result is also tested later to decide
            // whether RoundingAmount is written.
            if (V1)
                SpecifiedDocumentContextParameterSTR = "urn:ferd:CrossIndustryDocument:invoice:1p0:" + profile;
            else if (is_KOSIT | z.VersionProperties.IsKosit | z.VersionProperties.IsXRechnung)
                SpecifiedDocumentContextParameterSTR = "urn:cen.eu:en16931:2017#compliant#urn:xoev-de:kosit:standard:xrechnung_2.3";
            else if (c.GuidelineSpecifiedDocumentContextParameter == iXML.ZUGFeRDProfile.comfort)
                SpecifiedDocumentContextParameterSTR = "urn:cen.eu:en16931:2017";
            else
                SpecifiedDocumentContextParameterSTR = "urn:cen.eu:en16931:2017#" + (c.GuidelineSpecifiedDocumentContextParameter == iXML.ZUGFeRDProfile.basic ? "compliant" : "conformant") + "#urn:factur-x.eu:1p0:" + profile;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                // The root takes its prefix, local name and namespace from the fields SetDialect
                // just set.
                XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement(Prefix, DocType, PrefixURI));
                // Prefix and URI alternate in each array, so each array must keep an even length.
                // The 1.0 root declares four namespaces and the 2.x root six.
                string[] decl = V1 ? new[] { Prefixxs, PrefixxsURI, Prefix, PrefixURI, PrefixRAM, PrefixRAMURI, PrefixUDT, PrefixUDTURI }
                    : new[] { Prefix, PrefixURI, PrefixA, PrefixAURI2, PrefixQDT, PrefixQDTURI2, PrefixRAM, PrefixRAMURI, Prefixxs, PrefixxsURI, PrefixUDT, PrefixUDTURI };
                for (int i = 0; i < decl.Length; i += 2)
                {
                    root.SetAttribute("xmlns:" + decl[i], decl[i + 1]);
                }

                XmlElement e = Add(root, V1 ? "rsm:SpecifiedExchangedDocumentContext" : "rsm:ExchangedDocumentContext");
                // A false TestIndicator is written as empty text, so Prune drops the whole
                // TestIndicator element instead of writing "false".
                Add(Add(e, "TestIndicator"), "udt:Indicator", c.TestIndicator ? "true" : "");
                Add(Add(e, "BusinessProcessSpecifiedDocumentContextParameter"), "ID", c.BusinessProcessSpecifiedDocumentContextParameter);
                Add(Add(e, "GuidelineSpecifiedDocumentContextParameter"), "ID", SpecifiedDocumentContextParameterSTR);
                // Only children are pruned. The context section itself stays even if all of its
                // children were removed.
                Prune(e);

                iXML.HeaderExchangedDocument h = z.HeaderExchangedDocument;
                e = Add(root, V1 ? "rsm:HeaderExchangedDocument" : "rsm:ExchangedDocument");
                Add(e, "ID", h.Document_ID);
                Add(e, "Name", h.Document_Name);
                // NotDefined gives empty text and the element is pruned. Any other type is written
                // as the enum's integer value.
                Add(e, "TypeCode", h.Document_Type == iXML.DocumentType.NotDefined ? "" : ((int)h.Document_Type).ToString());
                Date(e, "IssueDateTime", h.Document_Date, h.Document_DateFormat);
                Add(Add(e, "CopyIndicator"), "udt:Indicator", h.Document_IsCopy ? "true" : "");
                Add(e, "LanguageID", h.Document_Language);
                foreach (iXML.DocumentNote n in OrEmpty(h.Document_Note))
                {
                    // A header note has a single content string, so it is wrapped in a one-element
                    // array for the shared Note helper.
                    Note(e, n.ContentCode, new[] { n.Content }, n.SubjectCode);
                }
                Prune(e);

                XmlElement tr = Add(root, V1 ? "rsm:SpecifiedSupplyChainTradeTransaction" : "rsm:SupplyChainTradeTransaction");
                // In 2.x the line items come before the header agreement inside the transaction;
                // in 1.0 they are appended after the settlement at the end.
                if (!V1)
                    LineItems(tr);
                e = Add(tr, Trade("Applicable", "Agreement"));
                Add(e, "BuyerReference", z.Buyer.BuyerReference);
                iXML.Seller s = z.Seller;
                // The seller's fields are copied into a new Buyer instance so that the same Party
                // writer serves both trade parties.
                Party(e, "SellerTradeParty", new iXML.Buyer { ID = s.ID, GlobalID = s.GlobalID, Name = s.Name, PersonName = s.PersonName, Department = s.Department, Telephone = s.Telephone, FAX = s.FAX, email = s.email, PostCode = s.PostCode, AddressLine1 = s.AddressLine1, AddressLine2 = s.AddressLine2, AddressLine3 = s.AddressLine3, City = s.City, Country = s.Country, CountrySubDivisionName = s.CountrySubDivisionName, TAX = s.TAX, URIUniversalCommunication = s.URIUniversalCommunication });
                Party(e, "BuyerTradeParty", z.Buyer);
                if (!V1)
                    Ref(e, "SellerOrderReferencedDocument", s.OrderReferencedDocument);
                Ref(e, "BuyerOrderReferencedDocument", z.Buyer.OrderReferencedDocument);
                iXML.ContractReferencedDocument cr = z.TradeSettlement.ContractReferencedDocument;
                // The contract reference has no line, type, name or attachment, so empty strings
                // and a default DocFile are passed. Only its ID and date can appear.
                Ref(e, "ContractReferencedDocument", cr.IssuerAssignedID, "", "", "", "", default, "", cr.Document_Date, cr.Document_DateFormat);
                foreach (iXML.OrderReferencedDocument d in OrEmpty(z.Buyer.AdditionalReferencedDocument))
                {
                    // Only additional referenced documents pass WithURIID, so only they can write
                    // an ID that differs from the IssuerAssignedID as URIID.
                    Ref(e, "AdditionalReferencedDocument", d, true);
                }
                if (!V1)
                {
                    // The procuring project block is written only in 2.x, and it is pruned when
                    // both ID and Name are empty.
                    XmlElement pp = Add(e, "SpecifiedProcuringProject");
                    Add(pp, "ID", z.TradeSettlement.SpecifiedProcuringProject.ID);
                    Add(pp, "Name", z.TradeSettlement.SpecifiedProcuringProject.Name);
                }
                foreach (iXML.OrderReferencedDocument d in OrEmpty(z.Buyer.UltimateCustomerOrderReferencedDocument))
                {
                    Ref(e, V1 ? "CustomerOrderReferencedDocument" : "UltimateCustomerOrderReferencedDocument", d);
                }
                Prune(e);

                e = Add(tr, Trade("Applicable", "Delivery"));
                Party(e, "ShipToTradeParty", z.SupplyChain.ShipToTradeParty);
                Date(Add(e, "ActualDeliverySupplyChainEvent"), "OccurrenceDateTime", z.SupplyChain.ActualDeliveryDate.Document_Date, z.SupplyChain.ActualDeliveryDate.Document_DateFormat);
                iXML.DespatchAdviceReferenced da = z.SupplyChain.DespatchAdviceReferencedDocument;
                Ref(e, "DespatchAdviceReferencedDocument", da.IssuerAssignedID, "", "", "", "", default, "", da.Document_Date, da.Document_DateFormat);
                Ref(e, "DeliveryNoteReferencedDocument", z.SupplyChain.DeliveryNote);
                Prune(e);

                iXML.TradeSettlement t = z.TradeSettlement;
                e = Add(tr, Trade("Applicable", "Settlement"));
                // CreditorReferenceID is not part of the 1.0 output.
                if (!V1)
                    Add(e, "CreditorReferenceID", t.CreditorReferenceID);
                Add(e, "PaymentReference", t.PaymentReference);
                Add(e, "InvoiceCurrencyCode", t.InvoiceCurrencyCode);
                Party(e, "InvoiceeTradeParty", t.InvoiceeTradeParty);
                foreach (iXML.PaymentMeans m in OrEmpty(t.PaymentMeans))
                {
                    XmlElement pm = Add(e, "SpecifiedTradeSettlementPaymentMeans");
                    // The payment means code is the enum's integer value and is never empty, so
                    // each payment means element survives Prune.
                    Add(pm, "TypeCode", ((int)m.TypeCode).ToString());
                    foreach (string info in OrEmpty(m.Information))
                        Add(pm, "Information", info);
                    // In 1.0 the direct debit ID carries a schemeAgencyID attribute; 2.x writes a
                    // financial card block in its place.
                    if (V1)
                        Add(pm, "ID", m.DirectDebitID, "schemeAgencyID", m.DirectDebitAgencyID);
                    else
                    {
                        XmlElement card = Add(pm, "ApplicableTradeSettlementFinancialCard");
                        Add(card, "ID", m.SettlementFinancialCard.ID);
                        Add(card, "CardholderName", m.SettlementFinancialCard.CardholderName);
                    }
                    // In 2.x only the debtor's IBAN is passed on, so its account name and
                    // proprietary ID are left out.
                    Account(pm, "PayerPartyDebtorFinancialAccount", V1 ? m.DebtorFinancialAccount : new iXML.FinancialAccount { IBANID = m.DebtorFinancialAccount.IBANID });
                    Account(pm, "PayeePartyCreditorFinancialAccount", m.CreditorFinancialAccount);
                    // The debtor's bank is written only in 1.0. The creditor's bank follows in
                    // both layouts.
                    if (V1)
                        Institution(pm, "PayerSpecifiedDebtorFinancialInstitution", m.DebtorFinancialAccount.FinancialInstitution);
                    Institution(pm, "PayeeSpecifiedCreditorFinancialInstitution", m.CreditorFinancialAccount.FinancialInstitution);
                }
                foreach (iXML.TradeTax x in OrEmpty(t.TradeTAX))
                {
                    XmlElement tx = Add(e, "ApplicableTradeTax");
                    Amt(tx, "CalculatedAmount", x.CalculatedAmount);
                    Add(tx, "TypeCode", x.TypeCode);
                    Add(tx, "ExemptionReason", x.ExemptionReason);
                    Amt(tx, "BasisAmount", x.BasisAmount);
                    Amt(tx, "LineTotalBasisAmount", x.LineTotalBasisAmount);
                    Amt(tx, "AllowanceChargeBasisAmount", x.AllowanceChargeBasisAmount);
                    Add(tx, "CategoryCode", x.CategoryCode);
                    if (!V1)
                    {
                        // The tax point date uses a udt:DateString child rather than the default
                        // udt:DateTimeString.
                        Date(tx, "TaxPointDate", x.TaxPointDate, x.TaxPointDateFormat, "udt:DateString");
                        Add(tx, "DueDateTypeCode", x.DueDateTypeCode);
                    }
                    // Each layout prefers its own percent field and falls back to the other one
                    // when its own is blank.
                    Add(tx, V1 ? "ApplicablePercent" : "RateApplicablePercent", V1 ? Nz(x.ApplicablePercent, x.RateApplicablePercent) : Nz(x.RateApplicablePercent, x.ApplicablePercent));
                }
                Period(e, t.BillingSpecifiedPeriod);
                foreach (iXML.TradeAllowanceCharge a in OrEmpty(t.TradeAllowanceCharge))
                {
                    AllowanceCharge(e, "SpecifiedTradeAllowanceCharge", a.ChargeIndicator, a.SequenceNumeric, a.CalculationPercent, a.BasisAmount, a.BasisQuantity, a.ActualAmount, a.ReasonCode, a.Reason, a.CategoryTradeTax);
                }
                foreach (iXML.LogisticsServiceCharge l in OrEmpty(t.LogisticsServiceCharge))
                {
                    XmlElement lc = Add(e, "SpecifiedLogisticsServiceCharge");
                    Add(lc, "Description", l.Description);
                    Amt(lc, "AppliedAmount", l.AppliedAmount);
                    foreach (iXML.Trade_Tax x in OrEmpty(l.AppliedTradeTax))
                        Tax(lc, "AppliedTradeTax", x);
                }
                foreach (iXML.TradePaymentTerms p in OrEmpty(t.TradePaymentTerms))
                {
                    XmlElement pt = Add(e, "SpecifiedTradePaymentTerms");
                    Add(pt, "Description", p.Description);
                    Date(pt, "DueDateDateTime", p.DueDate.Document_Date, p.DueDate.Document_DateFormat);
                    if (!V1)
                        Add(pt, "DirectDebitMandateID", p.DirectDebitMandateID);
                    foreach (iXML.Amount pa in OrEmpty(p.PartialPaymentAmount))
                        Amt(pt, "PartialPaymentAmount", pa);
                    iXML.ApplicableTradePaymentDiscountTerms dt = p.ApplicableTradePaymentDiscountTerms;
                    XmlElement de = Add(pt, "ApplicableTradePaymentDiscountTerms");
                    Date(de, "BasisDateTime", dt.BasisDateTime.Document_Date, dt.BasisDateTime.Document_DateFormat);
                    Add(de, "BasisPeriodMeasure", dt.BasisPeriod, "unitCode", dt.UnitCode);
                    Add(de, "CalculationPercent", dt.CalculationPercent);
                    // An empty currency is passed here, so 1.0 falls back to the invoice currency
                    // and 2.x writes no currencyID.
                    Amt(de, "ActualDiscountAmount", dt.ActualDiscountAmount, "");
                }
                iXML.MonetarySummation ms = t.MonetarySummation;
                XmlElement su = Add(e, V1 ? "SpecifiedTradeSettlementMonetarySummation" : "SpecifiedTradeSettlementHeaderMonetarySummation");
                Amt(su, "LineTotalAmount", ms.LineTotalAmount);
                Amt(su, "ChargeTotalAmount", ms.ChargeTotalAmount);
                Amt(su, "AllowanceTotalAmount", ms.AllowanceTotalAmount);
                Amt(su, "TaxBasisTotalAmount", ms.TaxBasisTotalAmount);
                // Always is set, so TaxTotalAmount carries a currencyID in 2.x too, taken from the
                // amount or else from the invoice currency.
                Amt(su, "TaxTotalAmount", ms.TaxTotalAmount.Value, ms.TaxTotalAmount.CurrencyID, true);
                // RoundingAmount is skipped for 2.x basic, which is detected by the URN suffix
                // built above. It is also skipped in all of 1.0.
                if (!V1 && !SpecifiedDocumentContextParameterSTR.EndsWith(":factur-x.eu:1p0:basic"))
                    Amt(su, "RoundingAmount", ms.RoundingAmount);
                Amt(su, "GrandTotalAmount", ms.GrandTotalAmount);
                Amt(su, "TotalPrepaidAmount", ms.TotalPrepaidAmount);
                Amt(su, "DuePayableAmount", ms.DuePayableAmount);
                foreach (iXML.ReceivableSpecifiedTradeAccountingAccount r in OrEmpty(t.ReceivedSpecifiedTradeAccountingAccount))
                {
                    XmlElement ra = Add(e, "ReceivableSpecifiedTradeAccountingAccount");
                    Add(ra, "ID", r.ID);
                    if (!V1)
                        Add(ra, "TypeCode", r.TypeCode);
                }
                Prune(e);
                // The 1.0 layout places the line items last in the transaction.
                if (V1)
                    LineItems(tr);

                // The debug string is the unindented OuterXml, captured before the file is
                // written.
                if (DoSaveDebug)
                    SaveDebugStr = doc.OuterXml;
                // Output is ASCII when ASCIIOnSave or NoUTF8 is set; otherwise it is UTF-8 without
                // a byte order mark, with indentation in both cases.
                XmlWriterSettings ws = new XmlWriterSettings { Indent = true, Encoding = ASCIIOnSave | NoUTF8 ? (Encoding)Encoding.ASCII : new UTF8Encoding(false) };
                using (XmlWriter w = XmlWriter.Create(XMLPath, ws))
                {
                    doc.Save(w);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure while building or writing, including reading attachment files, ends
                // here. The message goes to Last_Error and the exception is not rethrown.
                ProjectData.SetProjectError(ex);
                Last_Error = ex.Message;
                ProjectData.ClearProjectError();
                return false;
            }
        }

        /// <summary>
        /// Builds a detached product element that the caller must append. It has room for only one
        /// product characteristic, and its empty children are pruned before it is returned.
        /// </summary>
        public XmlElement get_SpecifiedTradeProduct(XmlDocument xmlDoc, iXML.TradeItem TradeItem)
        {
            iXML.TradeProduct p = TradeItem.TradeProduct;
            XmlElement e = El(xmlDoc, "SpecifiedTradeProduct");
            Add(e, "GlobalID", p.GlobalID.GlobalID, "schemeID", p.GlobalID.GlobalID_schemeID);
            Add(e, "SellerAssignedID", p.SellerAssignedID);
            Add(e, "BuyerAssignedID", p.BuyerAssignedID);
            Add(e, "Name", p.Name.Value);
            Add(e, "Description", p.Description.Value);
            XmlElement ch = Add(e, "ApplicableProductCharacteristic");
            Add(ch, "TypeCode", p.ApplicableProductCharacteristics.TypeCode);
            Add(ch, "Description", p.ApplicableProductCharacteristics.Description);
            Add(ch, "Value", p.ApplicableProductCharacteristics.CharacteristicsValue);
            return Prune(e);
        }

        /// <summary>
        /// Uses the dialect's line settlement element name. The 1.0 summation element name matches
        /// the header one, while 2.x uses a Line-specific name; the line's referenced document is
        /// written only in 2.x.
        /// </summary>
        public XmlElement get_SpecifiedSupplyChainTradeSettlement(XmlDocument xmlDoc, iXML.TradeItem TradeItem)
        {
            XmlElement e = El(xmlDoc, Trade("Specified", "Settlement"));
            Tax(e, "ApplicableTradeTax", TradeItem.TradeSettlement.TradeTax);
            Period(e, TradeItem.BillingSpecifiedPeriod);
            Amt(Add(e, V1 ? "SpecifiedTradeSettlementMonetarySummation" : "SpecifiedTradeSettlementLineMonetarySummation"), "LineTotalAmount", TradeItem.TradeSettlement.Monetary_Summation.LineTotalAmount);
            if (!V1)
                Ref(e, "AdditionalReferencedDocument", TradeItem.ReferencedDocument);
            return Prune(e);
        }

        /// <summary>
        /// Both quantities carry their unitCode only when the quantity text is not blank, because
        /// El sets an attribute only together with text.
        /// </summary>
        public XmlElement get_SpecifiedSupplyChainTradeDelivery(XmlDocument xmlDoc, iXML.TradeItem TradeItem)
        {
            XmlElement e = El(xmlDoc, Trade("Specified", "Delivery"));
            Add(e, "BilledQuantity", TradeItem.TradeDelivery.BilledQuantity.BasisQuantity, "unitCode", TradeItem.TradeDelivery.BilledQuantity.UnitCode);
            Add(e, "PackageQuantity", TradeItem.TradeDelivery.PackageQuantity.BasisQuantity, "unitCode", TradeItem.TradeDelivery.PackageQuantity.UnitCode);
            return Prune(e);
        }

        /// <summary>
        /// Builds the line agreement with gross and net price. The gross allowances are written
        /// with no sequence, no basis quantity and no category tax.
        /// </summary>
        public XmlElement get_SpecifiedSupplyChainTradeAgreement(XmlDocument xmlDoc, iXML.TradeItem TradeItem, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((long)-1)] long ItemNo)
        {
            iXML.TradeAgreement a = TradeItem.TradeAgreement;
            XmlElement e = El(xmlDoc, Trade("Specified", "Agreement"));
            Ref(e, "BuyerOrderReferencedDocument", a.BuyerOrderReferencedDocument);
            if (!V1)
                Ref(e, "QuotationReferencedDocument", a.QuotationReferencedDocument);
            Ref(e, "ContractReferencedDocument", a.ContractReferencedDocument);
            Ref(e, "AdditionalReferencedDocument", a.AdditionalReferencedDocument);
            XmlElement g = Add(e, "GrossPriceProductTradePrice");
            Amt(g, "ChargeAmount", a.GrossPriceProductTradePrice.ChargeAmount);
            // the gross price's basis quantity rides on its first allowance (no slot of its own)
            iXML.AppliedTradeAllowanceCharge[] ac = OrEmpty(a.GrossPriceProductTradePrice.AppliedTradeAllowanceCharge);
            // Without any allowance a default quantity is used, which leaves the gross
            // BasisQuantity to be pruned.
            iXML.Quantity q = ac.Length > 0 ? ac[0].BasisQuantity : default;
            Add(g, "BasisQuantity", q.BasisQuantity, "unitCode", q.UnitCode);
            foreach (iXML.AppliedTradeAllowanceCharge c in ac)
            {
                AllowanceCharge(g, "AppliedTradeAllowanceCharge", c.ChargeIndicator, "", c.CalculationPercent, c.BasisAmount, default, c.ActualAmount, c.ReasonCode, c.Reason, null);
            }
            XmlElement n = Add(e, "NetPriceProductTradePrice");
            Amt(n, "ChargeAmount", a.NetPriceProductTradePrice.ChargeAmount);
            Add(n, "BasisQuantity", a.NetPriceProductTradePrice.BasisQuantity.BasisQuantity, "unitCode", a.NetPriceProductTradePrice.BasisQuantity.UnitCode);
            Ref(e, V1 ? "CustomerOrderReferencedDocument" : "UltimateCustomerOrderReferencedDocument", a.UltimateCustomerOrderReferencedDocument);
            return Prune(e);
        }

        /// <summary>
        /// Each line note may hold several content strings, and a null Content array writes none.
        /// </summary>
        public XmlElement get_AssociatedDocumentLineDocument(XmlDocument xmlDoc, iXML.TradeItem TradeItem)
        {
            XmlElement e = El(xmlDoc, "AssociatedDocumentLineDocument");
            Add(e, "LineID", TradeItem.PositionNumber_LineID);
            foreach (iXML.TradeItemNote n in OrEmpty(TradeItem.Note))
            {
                Note(e, n.ContentCode, OrEmpty(n.Content), n.SubjectCode);
            }
            return Prune(e);
        }

        // The line items in each dialect's child order, built by the five builders.
        private void LineItems(XmlElement tr)
        {
            // A null TradeItems array yields no line items rather than an exception.
            iXML.TradeItem[] items = OrEmpty(ZUGFeRDData.TradeItems);
            for (int i = 0; i < items.Length; i++)
            {
                XmlElement li = Add(tr, "IncludedSupplyChainTradeLineItem");
                li.AppendChild(get_AssociatedDocumentLineDocument(tr.OwnerDocument, items[i]));
                // The product is built here but attached at different positions: second in 2.x,
                // last in 1.0.
                XmlElement product = get_SpecifiedTradeProduct(tr.OwnerDocument, items[i]);
                if (!V1)
                    li.AppendChild(product);
                // The loop index is passed as ItemNo.
                li.AppendChild(get_SpecifiedSupplyChainTradeAgreement(tr.OwnerDocument, items[i], i));
                li.AppendChild(get_SpecifiedSupplyChainTradeDelivery(tr.OwnerDocument, items[i]));
                li.AppendChild(get_SpecifiedSupplyChainTradeSettlement(tr.OwnerDocument, items[i]));
                if (V1)
                    li.AppendChild(product);
            }
        }

        /// <summary>
        /// Only the dialect-dependent URIs, the xs prefix and the root name switch here. The QDT
        /// URI is picked per element in El.
        /// </summary>
        private void SetDialect(iXML.ZUGFeRDVersion Standard)
        {
            bool v1 = Standard == iXML.ZUGFeRDVersion.ZUGFeRD;
            PrefixURI = v1 ? PrefixURI1 : PrefixURI2;
            Prefixxs = v1 ? Prefixxs1 : Prefixxs2;
            PrefixxsURI = v1 ? PrefixxsURI1 : PrefixxsURI2;
            PrefixRAMURI = v1 ? PrefixRAMURI1 : PrefixRAMURI2;
            PrefixUDTURI = v1 ? PrefixUDTURI1 : PrefixUDTURI2;
            DocType = v1 ? "CrossIndustryDocument" : "CrossIndustryInvoice";
        }

        private bool V1
        {
            // A binary, case-sensitive comparison, so the layout is 1.0 only while PrefixURI is
            // exactly PrefixURI1. The state lives in instance fields, so it persists across calls.
            get { return Operators.CompareString(PrefixURI, PrefixURI1, false) == 0; }
        }

        // 1.0 SpecifiedSupplyChainTradeAgreement / ApplicableSupplyChainTradeAgreement; 2.x SpecifiedLineTrade… / ApplicableHeaderTrade…
        private string Trade(string Lead, string Part)
        {
            // Any Lead other than "Applicable" maps to LineTrade in 2.x.
            return Lead + (V1 ? "SupplyChainTrade" : Lead == "Applicable" ? "HeaderTrade" : "LineTrade") + Part;
        }

        private static string Nz(string Value, string Other)
        {
            // Blankness is decided by EntryBlank, so a value that counts as blank yields Other.
            return !EntryBlank(Value) ? Value : Other;
        }

        private static T[] OrEmpty<T>(T[] Values)
        {
            // Lets every foreach over optional model arrays run zero times on null.
            return Values ?? new T[0];
        }

        // An element "prefix:name" (ram when no prefix) in the dialect's namespaces; the text and the
        // attribute only when not empty. Prune removes the elements below a section that stayed empty
        // (the sections themselves are required).
        private XmlElement El(XmlDocument Doc, string Name, string Value = null, string Attr = "", string AttrValue = "")
        {
            // Lets the public get_ builders run before any SaveXML call; they then default to the
            // 2.x namespaces.
            if (PrefixURI == null)
                SetDialect(iXML.ZUGFeRDVersion.xInvoice);
            // With more than one colon the first part is the prefix and the last part the local
            // name. Any prefix that matches none of the Prefix, PrefixUDT or PrefixQDT fields, or
            // no prefix at all (giving PrefixRAM), falls through to PrefixRAMURI.
            string[] n = Name.Split(':');
            string pre = n.Length > 1 ? n[0] : PrefixRAM;
            XmlElement e = Doc.CreateElement(pre, n[n.Length - 1], pre == Prefix ? PrefixURI : pre == PrefixUDT ? PrefixUDTURI : pre == PrefixQDT ? (V1 ? PrefixQDTURI1 : PrefixQDTURI2) : PrefixRAMURI);
            if (!EntryBlank(Value))
            {
                e.InnerText = Value;
                // The attribute is set only inside the text branch, so an element with a blank
                // value never carries an attribute either.
                if (!EntryBlank(AttrValue))
                    e.SetAttribute(Attr, AttrValue);
            }
            return e;
        }

        private XmlElement Add(XmlNode Parent, string Name, string Value = null, string Attr = "", string AttrValue = "")
        {
            return (XmlElement)Parent.AppendChild(El(Parent.OwnerDocument, Name, Value, Attr, AttrValue));
        }

        private static XmlElement Prune(XmlElement e)
        {
            // The children are copied to a list first because removing nodes while enumerating the
            // live ChildNodes collection would disturb the iteration. Children are pruned depth
            // first, so a parent whose descendants were all empty is itself removed. Attributes
            // are not child nodes, so an element with attributes but no text is removed too.
            foreach (XmlElement c in e.ChildNodes.OfType<XmlElement>().ToList())
            {
                if (!Prune(c).HasChildNodes)
                    e.RemoveChild(c);
            }
            return e;
        }

        // 1.0 writes currencyID on every amount, 2.x only where Always is set (TaxTotalAmount).
        private void Amt(XmlNode Parent, string Name, string Value, string CurrencyID, bool Always = false)
        {
            // Example: in 2.x with Always set, a blank CurrencyID and an invoice currency of "EUR"
            // give currencyID="EUR". Without Always, 2.x passes "" and no attribute is written.
            Add(Parent, Name, Value, "currencyID", V1 | Always ? Nz(CurrencyID, ZUGFeRDData.TradeSettlement.InvoiceCurrencyCode) : "");
        }

        private void Amt(XmlNode Parent, string Name, iXML.Amount Value)
        {
            Amt(Parent, Name, Value.Value, Value.CurrencyID);
        }

        private void Date(XmlNode Parent, string Name, string Value, string Format, string Child = "udt:DateTimeString")
        {
            // The value goes into a child element under Name. A blank format falls back to "102",
            // and a blank date leaves both elements to Prune.
            Add(Add(Parent, Name), Child, Value, "format", Nz(Format, "102"));
        }

        private void Period(XmlNode Parent, iXML.BillingPeriod P)
        {
            // The period element is always appended; if both dates are blank it is pruned along
            // with its parent's other empty children.
            XmlElement e = Add(Parent, "BillingSpecifiedPeriod");
            Date(e, "StartDateTime", P.StartDateTime.Document_Date, P.StartDateTime.Document_DateFormat);
            Date(e, "EndDateTime", P.EndDateTime.Document_Date, P.EndDateTime.Document_DateFormat);
        }

        private void Note(XmlNode Parent, string ContentCode, string[] Content, string SubjectCode)
        {
            XmlElement e = Add(Parent, "IncludedNote");
            // ContentCode exists only in 2.x, so it is dropped for 1.0 even when set.
            if (!V1)
                Add(e, "ContentCode", ContentCode);
            foreach (string s in Content)
                Add(e, "Content", s);
            Add(e, "SubjectCode", SubjectCode);
        }

        private void Party(XmlNode Parent, string Name, iXML.Buyer B)
        {
            XmlElement e = Add(Parent, Name);
            Add(e, "ID", B.ID);
            // The GlobalID's Type becomes its schemeID attribute, written only when the value is
            // present.
            Add(e, "GlobalID", B.GlobalID.Value, "schemeID", B.GlobalID.Type);
            Add(e, "Name", B.Name);
            XmlElement c = Add(e, "DefinedTradeContact");
            Add(c, "PersonName", B.PersonName);
            Add(c, "DepartmentName", B.Department);
            Add(Add(c, "TelephoneUniversalCommunication"), "CompleteNumber", B.Telephone);
            Add(Add(c, "FaxUniversalCommunication"), "CompleteNumber", B.FAX);
            Add(Add(c, "EmailURIUniversalCommunication"), "URIID", B.email);
            XmlElement a = Add(e, "PostalTradeAddress");
            Add(a, "PostcodeCode", B.PostCode);
            Add(a, "LineOne", B.AddressLine1);
            Add(a, "LineTwo", B.AddressLine2);
            // LineThree, the country subdivision and the party's URI communication are written
            // only in 2.x.
            if (!V1)
                Add(a, "LineThree", B.AddressLine3);
            Add(a, "CityName", B.City);
            Add(a, "CountryID", B.Country);
            if (!V1)
            {
                Add(a, "CountrySubDivisionName", B.CountrySubDivisionName);
                Add(Add(e, "URIUniversalCommunication"), "URIID", B.URIUniversalCommunication.URIID, "schemeID", B.URIUniversalCommunication.schemeID);
            }
            // Each tax registration gets its own SpecifiedTaxRegistration element, with the tax
            // type as schemeID.
            foreach (iXML.TAX t in OrEmpty(B.TAX))
                Add(Add(e, "SpecifiedTaxRegistration"), "ID", t.TAXNumber, "schemeID", t.TAXType);
        }

        private void Account(XmlNode Parent, string Name, iXML.FinancialAccount F)
        {
            XmlElement e = Add(Parent, Name);
            Add(e, "IBANID", F.IBANID);
            Add(e, "AccountName", F.AccountName);
            Add(e, "ProprietaryID", F.ProprietaryID);
        }

        private void Institution(XmlNode Parent, string Name, iXML.FinancialInstitution F)
        {
            XmlElement e = Add(Parent, Name);
            Add(e, "BICID", F.BICID);
            // In 2.x an institution holds only the BIC. The German bank code and the bank name are
            // written only in 1.0.
            if (V1)
            {
                Add(e, "GermanBankleitzahlID", F.GermanBankleitzahlID);
                Add(e, "Name", F.Name);
            }
        }

        // Line tax (with its exemption reason), category tax of allowances/charges, logistics tax.
        private void Tax(XmlNode Parent, string Name, iXML.Trade_Tax T)
        {
            XmlElement e = Add(Parent, Name);
            Add(e, "TypeCode", T.TypeCode);
            Add(e, "ExemptionReason", T.Reason);
            Add(e, "CategoryCode", T.CategoryCode);
            // Same percent preference as the header taxes: the layout's own field first, the other
            // one as the fallback.
            Add(e, V1 ? "ApplicablePercent" : "RateApplicablePercent", V1 ? Nz(T.ApplicablePercent, T.RateApplicablePercent) : Nz(T.RateApplicablePercent, T.ApplicablePercent));
        }

        private void AllowanceCharge(XmlNode Parent, string Name, bool ChargeIndicator, string Sequence, string Percent, iXML.Amount Basis, iXML.Quantity BasisQuantity, iXML.Amount Actual, string ReasonCode, string Reason, iXML.Trade_Tax[] Taxes)
        {
            XmlElement e = Add(Parent, Name);
            // Unlike TestIndicator or CopyIndicator, false is written as "false" here, so the
            // indicator is never pruned.
            Add(Add(e, "ChargeIndicator"), "udt:Indicator", ChargeIndicator ? "true" : "false");
            Add(e, "SequenceNumeric", Sequence);
            Add(e, "CalculationPercent", Percent);
            Amt(e, "BasisAmount", Basis);
            Add(e, "BasisQuantity", BasisQuantity.BasisQuantity, "unitCode", BasisQuantity.UnitCode);
            Amt(e, "ActualAmount", Actual);
            Add(e, "ReasonCode", ReasonCode);
            Add(e, "Reason", Reason);
            foreach (iXML.Trade_Tax t in OrEmpty(Taxes))
                Tax(e, "CategoryTradeTax", t);
        }

        // An ID other than the IssuerAssignedID is the URIID (Add_AdditionalReferencedDocument keeps it there).
        private void Ref(XmlNode Parent, string Name, iXML.OrderReferencedDocument D, bool WithURIID = false)
        {
            // IssuerAssignedID falls back to ID when blank. Example with WithURIID:
            // IssuerAssignedID "A1" and ID "X" give IssuerAssignedID A1 and URIID X; if both are
            // "A1", no URIID is written.
            Ref(Parent, Name, Nz(D.IssuerAssignedID, D.ID), WithURIID && Operators.CompareString(D.ID, D.IssuerAssignedID, false) != 0 ? D.ID : "", D.LineID, D.TypeCode, D.Name, D.AttachmentBinaryObject, D.ReferenceTypeCode, D.Document_Date, D.Document_DateFormat);
        }

        private void Ref(XmlNode Parent, string Name, iXML.Attachment D)
        {
            // Only the first of the attachment's names is used, and a null Names array gives no
            // Name element.
            Ref(Parent, Name, D.IssuerAssignedID, D.URIID, D.LineID, D.TypeCode, OrEmpty(D.Names).FirstOrDefault(), D.AttachmentBinaryObject, D.ReferenceTypeCode, D.FormattedIssueDateTime.Document_Date, D.FormattedIssueDateTime.Document_DateFormat);
        }

        // 1.0: IssueDateTime (text), LineID, TypeCode, ID; 2.x: IssuerAssignedID … FormattedIssueDateTime/qdt:DateTimeString.
        // A DocFile naming an existing file is embedded as base64.
        private void Ref(XmlNode Parent, string Name, string ID, string URIID, string LineID, string TypeCode, string DocName, iXML.DocFile Bin, string ReferenceTypeCode, string DocDate, string DocDateFormat)
        {
            XmlElement e = Add(Parent, Name);
            if (V1)
            {
                // In 1.0 the date is plain text with no format child. The early return drops the
                // URIID, name, attachment and ReferenceTypeCode.
                Add(e, "IssueDateTime", DocDate);
                Add(e, "LineID", LineID);
                Add(e, "TypeCode", TypeCode);
                Add(e, "ID", ID);
                return;
            }
            Add(e, "IssuerAssignedID", ID);
            Add(e, "URIID", URIID);
            Add(e, "LineID", LineID);
            Add(e, "TypeCode", TypeCode);
            Add(e, "Name", DocName);
            // A file that is named but does not exist is skipped silently; reading errors reach
            // SaveXML's catch.
            if (!EntryBlank(Bin.FileName) && File.Exists(Bin.FileName))
            {
                // mimeCode prefers Bin.mimeCode and falls back to MimeType. An empty file gives
                // empty base64, so the element has no text and only the filename attribute, and
                // Prune removes it.
                XmlElement b = Add(e, "AttachmentBinaryObject", Convert.ToBase64String(File.ReadAllBytes(Bin.FileName)), "mimeCode", Nz(Bin.mimeCode, Bin.MimeType));
                b.SetAttribute("filename", Path.GetFileName(Bin.FileName));
            }
            Add(e, "ReferenceTypeCode", ReferenceTypeCode);
            Date(e, "FormattedIssueDateTime", DocDate, DocDateFormat, "qdt:DateTimeString");
        }
    }
}
