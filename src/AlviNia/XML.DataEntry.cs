using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace AlviNia
{
    // Data entry (issue 18): builds the invoice in ZUGFeRDData. Texts are stored with null as "",
    // dates as text beside a format code ("102" when none is given), and the ID of a trade item
    // is its index in ZUGFeRDData.TradeItems, as AddProduct_* return it.
    internal partial class XML
    {
        #region Helpers

        // VB's ReDim Preserve: grows the array by one, a null array included.
        private static void AppendEntry<T>(ref T[] Items, T Item)
        {
            if (Items == null)
            {
                Items = new T[1];
            }
            else
            {
                Array.Resize(ref Items, Items.Length + 1);
            }
            Items[Items.Length - 1] = Item;
        }

        private static string EntryText(string Value)
        {
            return Value == null ? "" : Value;
        }

        private static bool EntryBlank(string Value)
        {
            return Operators.CompareString(Strings.Trim(Value), "", false) == 0;
        }

        private static string EntryFormat(string Format, string Fallback = "")
        {
            return !EntryBlank(Format) ? Format : (!EntryBlank(Fallback) ? Fallback : "102");
        }

        private static iXML.DocumentDate EntryDate(string DateText, string Format)
        {
            iXML.DocumentDate D;
            D.Document_Date = EntryText(DateText);
            D.Document_DateFormat = EntryFormat(Format);
            return D;
        }

        private static iXML.Amount EntryAmount(string Value, string CurrencyID)
        {
            return new iXML.Amount { Value = EntryText(Value), CurrencyID = EntryText(CurrencyID) };
        }

        private static iXML.Trade_Tax EntryTax(string TypeCode, string CategoryCode, string Percent, string Reason = "")
        {
            return new iXML.Trade_Tax { TypeCode = EntryText(TypeCode), CategoryCode = EntryText(CategoryCode), ApplicablePercent = EntryText(Percent), RateApplicablePercent = EntryText(Percent), Reason = EntryText(Reason) };
        }

        // IssuerAssignedID falls back to the document ID, so both dialects find the number.
        private static iXML.OrderReferencedDocument EntryDoc(string ID, string DateText, string Format, string IssuerAssignedID = "", string LineID = "", string ReferenceTypeCode = "")
        {
            iXML.DocumentDate D = EntryDate(DateText, Format);
            return new iXML.OrderReferencedDocument { ID = EntryText(ID), IssuerAssignedID = EntryBlank(IssuerAssignedID) ? EntryText(ID) : IssuerAssignedID, LineID = EntryText(LineID), Name = "", TypeCode = "", ReferenceTypeCode = EntryText(ReferenceTypeCode), Document_Date = D.Document_Date, Document_DateFormat = D.Document_DateFormat };
        }

        // The first error is kept.
        private void EntryError(string Message)
        {
            if (EntryBlank(Last_Error))
            {
                Last_Error = Message;
            }
        }

        private bool EntryInRange(Array Items, long Index)
        {
            if (Items != null && Index >= 0 && Index < Items.Length)
            {
                return true;
            }
            EntryError("Index " + Conversions.ToString(Index) + " is out of range");
            return false;
        }

        // Numbers are formatted in the invariant culture; the caller's culture comes back after.
        private void EntryLocale(bool Invariant)
        {
            if (Invariant && !LocaleSet)
            {
                LocaleBackup = Thread.CurrentThread.CurrentCulture;
                LocaleSet = true;
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            }
            else if (!Invariant && LocaleSet)
            {
                Thread.CurrentThread.CurrentCulture = LocaleBackup;
                LocaleSet = false;
            }
        }

        // Fills one of the buyer-shaped parties (buyer, ship-to, invoicee; the seller through a copy).
        private static void EntryParty(ref iXML.Buyer Party, string CompanyName, string PostCode, string City, string Streetline1, string Streetline2, string CountryCode, string CustomerNo, string VAT_No, string Leitweg_ID, string Streetline3)
        {
            Party.Name = EntryText(CompanyName);
            Party.PostCode = EntryText(PostCode);
            Party.City = EntryText(City);
            Party.AddressLine1 = EntryText(Streetline1);
            Party.AddressLine2 = EntryText(Streetline2);
            Party.AddressLine3 = EntryText(Streetline3);
            Party.Country = EntryText(CountryCode);
            Party.ID = EntryText(CustomerNo);
            Party.BuyerReference = EntryText(Leitweg_ID);
            if (!EntryBlank(VAT_No))
            {
                AppendEntry(ref Party.TAX, new iXML.TAX { TAXNumber = VAT_No, TAXType = "VA" });
            }
        }

        #endregion

        #region Header

        public void Create_Invoice(string InvoiceID, [Optional, DefaultParameterValue("")] string InvoiceNote, [Optional, DefaultParameterValue("")] string InvoiceDate, [Optional, DefaultParameterValue("")] string InvoiceDateFormat, [Optional, DefaultParameterValue("")] string InvoiceName_FreeText, [Optional, DefaultParameterValue("")] string InvoiceLanguageID_2Letter_ISO, [Optional, DefaultParameterValue("")] string CurrencyID)
        {
            ZUGFeRDData = new iXML.ZUGFeRD();
            LineIDs = new Collection();
            LineIDCounter = 0;
            LastAddedTradeItem = new iXML.TradeItem();
            LastAddedTradeItemID = 0;
            AdditionalFiles = new string[0];

            set_Document_ID(InvoiceID);
            set_Document_Name(InvoiceName_FreeText);
            iXML.DocumentDate D = get_MakeDocumentDate(InvoiceDate);
            set_Document_Date(D.Document_Date);
            set_Document_DateFormat(EntryFormat(InvoiceDateFormat, D.Document_DateFormat));
            set_Document_Language(InvoiceLanguageID_2Letter_ISO);
            set_Document_Type(iXML.DocumentType.Invoice);
            SetIncludedNote(InvoiceNote);
            ZUGFeRDData.TradeSettlement.InvoiceCurrencyCode = Strings.Trim(CurrencyID);
        }

        public iXML.ZUGFeRD CreateInvoice(string InvoiceID, [Optional, DefaultParameterValue("")] string InvoiceNote, [Optional, DefaultParameterValue("")] string InvoiceDate, [Optional, DefaultParameterValue("")] string InvoiceDateFormat, [Optional, DefaultParameterValue("")] string InvoiceName_FreeText, [Optional, DefaultParameterValue("")] string InvoiceLanguageID_2Letter_ISO, [Optional, DefaultParameterValue("")] string CurrencyID)
        {
            Create_Invoice(InvoiceID, InvoiceNote, InvoiceDate, InvoiceDateFormat, InvoiceName_FreeText, InvoiceLanguageID_2Letter_ISO, CurrencyID);
            return ZUGFeRDData;
        }

        public void AddDocumentNote(string Content, [Optional, DefaultParameterValue("")] string SubjectCode, [Optional, DefaultParameterValue("")] string ContentCode)
        {
            AppendEntry(ref ZUGFeRDData.HeaderExchangedDocument.Document_Note, new iXML.DocumentNote { Content = EntryText(Content), SubjectCode = EntryText(SubjectCode), ContentCode = EntryText(ContentCode) });
        }

        public void SetCompleteDate(string CompleteDateTime, [Optional, DefaultParameterValue("102")] string Format)
        {
            ZUGFeRDData.HeaderExchangedDocument.Complete_Date = EntryText(CompleteDateTime);
            ZUGFeRDData.HeaderExchangedDocument.Complete_DateFormat = EntryFormat(Format);
        }

        public void GetCompleteDate(ref string CompleteDateTime, [Optional, DefaultParameterValue("102")] ref string Format)
        {
            CompleteDateTime = EntryText(ZUGFeRDData.HeaderExchangedDocument.Complete_Date);
            Format = EntryFormat(ZUGFeRDData.HeaderExchangedDocument.Complete_DateFormat);
        }

        public void setZUGFeRD_StructureOBJ(ref object ZugferdObj)
        {
            try
            {
                ZUGFeRDData = (iXML.ZUGFeRD)ZugferdObj;
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                EntryError(exc.Message);
                ProjectData.ClearProjectError();
            }
        }

        #endregion

        #region Parties

        public void WriteSeller(string CompanyName, string PostCode, string City, string Streetline1, [Optional, DefaultParameterValue("")] string Streetline2, [Optional, DefaultParameterValue("")] string CountryCode_2Letter_ISO, [Optional, DefaultParameterValue("")] string VAT_No, [Optional, DefaultParameterValue("")] string Streetline3)
        {
            iXML.Buyer P = new iXML.Buyer { TAX = ZUGFeRDData.Seller.TAX };
            EntryParty(ref P, CompanyName, PostCode, City, Streetline1, Streetline2, CountryCode_2Letter_ISO, "", VAT_No, "", Streetline3);
            ZUGFeRDData.Seller.Name = P.Name;
            ZUGFeRDData.Seller.PostCode = P.PostCode;
            ZUGFeRDData.Seller.City = P.City;
            ZUGFeRDData.Seller.AddressLine1 = P.AddressLine1;
            ZUGFeRDData.Seller.AddressLine2 = P.AddressLine2;
            ZUGFeRDData.Seller.AddressLine3 = P.AddressLine3;
            ZUGFeRDData.Seller.Country = P.Country;
            ZUGFeRDData.Seller.TAX = P.TAX;
        }

        public void WriteBuyer(string CompanyName, string PostCode, string City, string Streetline1, [Optional, DefaultParameterValue("")] string Streetline2, [Optional, DefaultParameterValue("")] string CountryCode_2Letter_ISO, [Optional, DefaultParameterValue("")] string CustomerNo, [Optional, DefaultParameterValue("")] string VAT_No, [Optional, DefaultParameterValue("")] string Leitweg_ID, [Optional, DefaultParameterValue("")] string Streetline3)
        {
            EntryParty(ref ZUGFeRDData.Buyer, CompanyName, PostCode, City, Streetline1, Streetline2, CountryCode_2Letter_ISO, CustomerNo, VAT_No, Leitweg_ID, Streetline3);
        }

        public void WriteShipToTradeParty(string CompanyName, string PostCode, string City, string Streetline1, [Optional, DefaultParameterValue("")] string Streetline2, [Optional, DefaultParameterValue("")] string CountryCode_2Letter_ISO, [Optional, DefaultParameterValue("")] string CustomerNo, [Optional, DefaultParameterValue("")] string VAT_No, [Optional, DefaultParameterValue("")] string Leitweg_ID, [Optional, DefaultParameterValue("")] string Streetline3)
        {
            EntryParty(ref ZUGFeRDData.SupplyChain.ShipToTradeParty, CompanyName, PostCode, City, Streetline1, Streetline2, CountryCode_2Letter_ISO, CustomerNo, VAT_No, Leitweg_ID, Streetline3);
        }

        public void WriteInvoiceeTradeParty(string CompanyName, string PostCode, string City, string Streetline1, [Optional, DefaultParameterValue("")] string Streetline2, [Optional, DefaultParameterValue("")] string CountryCode_2Letter_ISO, [Optional, DefaultParameterValue("")] string CustomerNo, [Optional, DefaultParameterValue("")] string VAT_No, [Optional, DefaultParameterValue("")] string Leitweg_ID, [Optional, DefaultParameterValue("")] string Streetline3)
        {
            EntryParty(ref ZUGFeRDData.TradeSettlement.InvoiceeTradeParty, CompanyName, PostCode, City, Streetline1, Streetline2, CountryCode_2Letter_ISO, CustomerNo, VAT_No, Leitweg_ID, Streetline3);
        }

        public void WriteSellerContactPerson(string Person_Name, [Optional, DefaultParameterValue("")] string Department, [Optional, DefaultParameterValue("")] string email, [Optional, DefaultParameterValue("")] string Telephone, [Optional, DefaultParameterValue("")] string FAX)
        {
            ZUGFeRDData.Seller.PersonName = EntryText(Person_Name);
            ZUGFeRDData.Seller.Department = EntryText(Department);
            ZUGFeRDData.Seller.email = EntryText(email);
            ZUGFeRDData.Seller.Telephone = EntryText(Telephone);
            ZUGFeRDData.Seller.FAX = EntryText(FAX);
        }

        public void WriteBuyerContactPerson(string Person_Name, [Optional, DefaultParameterValue("")] string Department, [Optional, DefaultParameterValue("")] string email, [Optional, DefaultParameterValue("")] string Telephone, [Optional, DefaultParameterValue("")] string FAX)
        {
            ZUGFeRDData.Buyer.PersonName = EntryText(Person_Name);
            ZUGFeRDData.Buyer.Department = EntryText(Department);
            ZUGFeRDData.Buyer.email = EntryText(email);
            ZUGFeRDData.Buyer.Telephone = EntryText(Telephone);
            ZUGFeRDData.Buyer.FAX = EntryText(FAX);
        }

        public string ShipToName
        {
            get
            {
                return EntryText(ZUGFeRDData.SupplyChain.ShipToTradeParty.Name);
            }
            set
            {
                ZUGFeRDData.SupplyChain.ShipToTradeParty.Name = EntryText(value);
            }
        }

        public void AddSellerGlobalID(string IDVal, string IDType)
        {
            ZUGFeRDData.Seller.GlobalID = new iXML.GlobalID { Value = EntryText(IDVal), Type = EntryText(IDType) };
        }

        public void AddBuyerGlobalID(string IDVal, string IDType)
        {
            ZUGFeRDData.Buyer.GlobalID = new iXML.GlobalID { Value = EntryText(IDVal), Type = EntryText(IDType) };
        }

        public void AddSellerTAX(string TAXNumber, string TAXType)
        {
            AppendEntry(ref ZUGFeRDData.Seller.TAX, new iXML.TAX { TAXNumber = EntryText(TAXNumber), TAXType = EntryText(TAXType) });
        }

        public void AddBuyerTAX(string TAXNumber, string TAXType)
        {
            AppendEntry(ref ZUGFeRDData.Buyer.TAX, new iXML.TAX { TAXNumber = EntryText(TAXNumber), TAXType = EntryText(TAXType) });
        }

        public void AddShipToTradePartyTAX(string TAXNumber, string TAXType)
        {
            AppendEntry(ref ZUGFeRDData.SupplyChain.ShipToTradeParty.TAX, new iXML.TAX { TAXNumber = EntryText(TAXNumber), TAXType = EntryText(TAXType) });
        }

        public void AddInvoiceeTradePartyTAX(string TAXNumber, string TAXType)
        {
            AppendEntry(ref ZUGFeRDData.TradeSettlement.InvoiceeTradeParty.TAX, new iXML.TAX { TAXNumber = EntryText(TAXNumber), TAXType = EntryText(TAXType) });
        }

        public string get_URIUniversalCommunication([Optional, DefaultParameterValue(true)] bool UseSeller, [Optional, DefaultParameterValue("")] ref string schemeID)
        {
            iXML.URIUniversalCommunication U = UseSeller ? ZUGFeRDData.Seller.URIUniversalCommunication : ZUGFeRDData.Buyer.URIUniversalCommunication;
            schemeID = EntryText(U.schemeID);
            return EntryText(U.URIID);
        }

        public void set_URIUniversalCommunication(string URI, string schemeID, [Optional, DefaultParameterValue(true)] bool UseSeller)
        {
            iXML.URIUniversalCommunication U = new iXML.URIUniversalCommunication { URIID = EntryText(URI), schemeID = EntryText(schemeID) };
            if (UseSeller)
            {
                ZUGFeRDData.Seller.URIUniversalCommunication = U;
            }
            else
            {
                ZUGFeRDData.Buyer.URIUniversalCommunication = U;
            }
        }

        public void AddSellerAssignedID(string SellerAssignedID, [Optional, DefaultParameterValue("")] string DocumentDate, [Optional, DefaultParameterValue("")] string DocumentDateFormat)
        {
            ZUGFeRDData.Seller.OrderReferencedDocument = EntryDoc(SellerAssignedID, DocumentDate, DocumentDateFormat);
        }

        public void AddBuyerAssignedID(string BuyerAssignedID, [Optional, DefaultParameterValue("")] string DocumentDate, [Optional, DefaultParameterValue("")] string DocumentDateFormat)
        {
            ZUGFeRDData.Buyer.OrderReferencedDocument = EntryDoc(BuyerAssignedID, DocumentDate, DocumentDateFormat);
        }

        #endregion

        #region Trade items

        public int AddProduct_Comfort(int PositionID, string Note, string SellerAssignedID, string BilledQuantity, string QuantityUnit, string ProductName, string ProductDescription, string GrossPrice, string GrossPriceCurrency, string BasisQuantity, string BasisQuantityUnitCode, bool AllowanceChargeIndicator, string AllowanceAmount, string AllowanceAmountCurrencyID, string AllowanceReason, string NetPrice, string NetPriceCurrencyID, string NetPriceBasisQuantity, string NetPriceBasisQauntityUnit, string TaxTypeCode, string TAXCategoryCode, string TAXPercent, string TaxExemptionReason, string TotalAmount, string TotalAmountCurrencyID, [Optional, DefaultParameterValue("")] string GlobalID, [Optional, DefaultParameterValue("")] string GlobalIDScheme)
        {
            return AddProduct_Comfort(Conversions.ToString(PositionID), Note, SellerAssignedID, BilledQuantity, QuantityUnit, ProductName, ProductDescription, GrossPrice, GrossPriceCurrency, BasisQuantity, BasisQuantityUnitCode, AllowanceChargeIndicator, AllowanceAmount, AllowanceAmountCurrencyID, AllowanceReason, NetPrice, NetPriceCurrencyID, NetPriceBasisQuantity, NetPriceBasisQauntityUnit, TaxTypeCode, TAXCategoryCode, TAXPercent, TaxExemptionReason, TotalAmount, TotalAmountCurrencyID, GlobalID, GlobalIDScheme);
        }

        /// <summary>
        /// Returns the item's ID (its index), or -1 when the position number is taken. A blank position
        /// number is given the next free one from LineIDCounter.
        /// </summary>
        public int AddProduct_Comfort(string PositionID, string Note, string SellerAssignedID, string BilledQuantity, string QuantityUnit, string ProductName, string ProductDescription, string GrossPrice, string GrossPriceCurrency, string BasisQuantity, string BasisQuantityUnitCode, bool AllowanceChargeIndicator, string AllowanceAmount, string AllowanceAmountCurrencyID, string AllowanceReason, string NetPrice, string NetPriceCurrencyID, string NetPriceBasisQuantity, string NetPriceBasisQauntityUnit, string TaxTypeCode, string TAXCategoryCode, string TAXPercent, string TaxExemptionReason, string TotalAmount, string TotalAmountCurrencyID, [Optional, DefaultParameterValue("")] string GlobalID, [Optional, DefaultParameterValue("")] string GlobalIDScheme)
        {
            if (LineIDs == null)
            {
                LineIDs = new Collection();
            }
            PositionID = Strings.Trim(PositionID);
            if (Operators.CompareString(PositionID, "", false) == 0)
            {
                do
                {
                    PositionID = Conversions.ToString(++LineIDCounter);
                } while (LineIDs.Contains(PositionID));
            }
            if (LineIDs.Contains(PositionID))
            {
                EntryError("LineID " + PositionID + " can only exist once per position");
                return -1;
            }

            iXML.TradeItem T = new iXML.TradeItem();
            T.PositionNumber_LineID = PositionID;
            if (!EntryBlank(Note))
            {
                T.Note = new[] { new iXML.TradeItemNote { Content = new[] { Note }, ContentCode = "", SubjectCode = "" } };
            }
            T.TradeProduct.SellerAssignedID = EntryText(SellerAssignedID);
            T.TradeProduct.BuyerAssignedID = "";
            T.TradeProduct.Name.Value = EntryText(ProductName);
            T.TradeProduct.Description.Value = EntryText(ProductDescription);
            T.TradeProduct.GlobalID = new iXML.Global_ID { GlobalID = EntryText(GlobalID), GlobalID_schemeID = EntryText(GlobalIDScheme) };
            T.TradeDelivery.BilledQuantity = new iXML.Quantity { BasisQuantity = EntryText(BilledQuantity), UnitCode = EntryText(QuantityUnit) };
            T.TradeAgreement.GrossPriceProductTradePrice.ChargeAmount = EntryAmount(GrossPrice, GrossPriceCurrency);
            if (!EntryBlank(AllowanceAmount))
            {
                // the gross price's basis quantity has no slot of its own: it rides on the allowance
                T.TradeAgreement.GrossPriceProductTradePrice.AppliedTradeAllowanceCharge = new[] { new iXML.AppliedTradeAllowanceCharge { ChargeIndicator = AllowanceChargeIndicator, ActualAmount = EntryAmount(AllowanceAmount, AllowanceAmountCurrencyID), Reason = EntryText(AllowanceReason), ReasonCode = "", CalculationPercent = "", BasisQuantity = new iXML.Quantity { BasisQuantity = EntryText(BasisQuantity), UnitCode = EntryText(BasisQuantityUnitCode) } } };
            }
            T.TradeAgreement.NetPriceProductTradePrice.ChargeAmount = EntryAmount(NetPrice, NetPriceCurrencyID);
            T.TradeAgreement.NetPriceProductTradePrice.BasisQuantity = new iXML.Quantity { BasisQuantity = EntryText(NetPriceBasisQuantity), UnitCode = EntryText(NetPriceBasisQauntityUnit) };
            T.TradeSettlement.TradeTax = EntryTax(TaxTypeCode, TAXCategoryCode, TAXPercent, TaxExemptionReason);
            T.TradeSettlement.Monetary_Summation.LineTotalAmount = EntryAmount(TotalAmount, TotalAmountCurrencyID);

            AppendEntry(ref ZUGFeRDData.TradeItems, T);
            LineIDs.Add(PositionID, PositionID);
            LastAddedTradeItem = T;
            LastAddedTradeItemID = ZUGFeRDData.TradeItems.Length - 1;
            return LastAddedTradeItemID;
        }

        public int AddProduct_Comfort_Quick(string PositionID, string ProductName, string ProductDescription, string ProductCode, string ProductNote, double BilledQuantity, string QuantityUnit, double GrossPrice_Per_Unit, string CurrencyID, double Discount_per_Unit, string DiscountText, [Optional, DefaultParameterValue("")] string TAXPercent, [Optional, DefaultParameterValue("VAT")] string TaxTypeCode, [Optional, DefaultParameterValue("")] string TaxExemptionReason, [Optional, DefaultParameterValue("")] string TAXCategoryCode, [Optional, DefaultParameterValue("")] string TotalAmount)
        {
            EntryLocale(true);
            try
            {
                double Net = GrossPrice_Per_Unit - Discount_per_Unit;
                if (EntryBlank(TotalAmount))
                {
                    TotalAmount = (BilledQuantity * Net).ToString("0.00");
                }
                return AddProduct_Comfort(PositionID, ProductNote, ProductCode, BilledQuantity.ToString("0.00##"), QuantityUnit, ProductName, ProductDescription, GrossPrice_Per_Unit.ToString("0.00"), CurrencyID, "", "", false, Discount_per_Unit == 0 ? "" : Discount_per_Unit.ToString("0.00"), CurrencyID, DiscountText, Net.ToString("0.00"), CurrencyID, "", "", EntryBlank(TaxTypeCode) ? "VAT" : TaxTypeCode, TAXCategoryCode, TAXPercent, TaxExemptionReason, TotalAmount, CurrencyID);
            }
            finally
            {
                EntryLocale(false);
            }
        }

        public int AddProduct_Comfort_Quick(string ProductName, string ProductDescription, string ProductCode, string ProductNote, double BilledQuantity, string QuantityUnit, double GrossPrice_Per_Unit, string CurrencyID, double Discount_per_Unit, string DiscountText, [Optional, DefaultParameterValue("")] string TAXPercent, [Optional, DefaultParameterValue("VAT")] string TaxTypeCode, [Optional, DefaultParameterValue("")] string TaxExemptionReason, [Optional, DefaultParameterValue("")] string TAXCategoryCode, [Optional, DefaultParameterValue("")] string TotalAmount)
        {
            return AddProduct_Comfort_Quick("", ProductName, ProductDescription, ProductCode, ProductNote, BilledQuantity, QuantityUnit, GrossPrice_Per_Unit, CurrencyID, Discount_per_Unit, DiscountText, TAXPercent, TaxTypeCode, TaxExemptionReason, TAXCategoryCode, TotalAmount);
        }

        public int AddProduct_Basic(string BilledQuantity, string QuantityUnit, string ProductName, [Optional, DefaultParameterValue("")] string ProductDescription, [Optional, DefaultParameterValue("")] string GrossPrice, [Optional, DefaultParameterValue("")] string NetPrice, [Optional, DefaultParameterValue("")] string NetPriceBasisQuantity, [Optional, DefaultParameterValue("")] string CurrencyID)
        {
            return AddProduct_Comfort("", "", "", BilledQuantity, QuantityUnit, ProductName, ProductDescription, GrossPrice, CurrencyID, "", "", false, "", "", "", NetPrice, CurrencyID, NetPriceBasisQuantity, EntryBlank(NetPriceBasisQuantity) ? "" : QuantityUnit, "", "", "", "", "", "");
        }

        public iXML.TradeItem get_SingleTradeItem(int Trade_Item_ID)
        {
            return EntryInRange(ZUGFeRDData.TradeItems, Trade_Item_ID) ? ZUGFeRDData.TradeItems[Trade_Item_ID] : new iXML.TradeItem();
        }

        public iXML.TradeItem get_Trade_Item(int Index)
        {
            return get_SingleTradeItem(Index);
        }

        public void set_Trade_Item(int Index, iXML.TradeItem value)
        {
            if (EntryInRange(ZUGFeRDData.TradeItems, Index))
            {
                ZUGFeRDData.TradeItems[Index] = value;
            }
        }

        public void ItemWriteBillingPeriod(int ItemNo, string StartDateTime, string EndDateTime, [Optional, DefaultParameterValue("102")] string DateFormat)
        {
            if (EntryInRange(ZUGFeRDData.TradeItems, ItemNo))
            {
                ZUGFeRDData.TradeItems[ItemNo].BillingSpecifiedPeriod = new iXML.BillingPeriod { StartDateTime = EntryDate(StartDateTime, DateFormat), EndDateTime = EntryDate(EndDateTime, DateFormat) };
            }
        }

        #endregion

        #region Totals

        public void WriteTotals(string NettoTotal, string Total, string DuePayable, [Optional, DefaultParameterValue("0.00")] string TaxableTotal, [Optional, DefaultParameterValue("0.00")] string TaxTotal, [Optional, DefaultParameterValue("0.00")] string DiscountTotal, [Optional, DefaultParameterValue("0.00")] string Prepaid, [Optional, DefaultParameterValue("0.00")] string RoundingAmount)
        {
            AddMonetarySummation(NettoTotal, iXML.SummationType.LineTotalAmount);
            AddMonetarySummation(Total, iXML.SummationType.GrandTotalAmount);
            AddMonetarySummation(DuePayable, iXML.SummationType.DuePayableAmount);
            AddMonetarySummation(TaxableTotal, iXML.SummationType.TaxBasisTotalAmount);
            AddMonetarySummation(TaxTotal, iXML.SummationType.TaxTotalAmount);
            AddMonetarySummation(DiscountTotal, iXML.SummationType.AllowanceTotalAmount);
            AddMonetarySummation(Prepaid, iXML.SummationType.TotalPrepaidAmount);
            AddMonetarySummation(RoundingAmount, iXML.SummationType.RoundingAmount);
        }

        public void WriteTotals(double NettoTotal, double Total, double DuePayable, [Optional, DefaultParameterValue((double)0)] double TaxableTotal, [Optional, DefaultParameterValue((double)0)] double TaxTotal, [Optional, DefaultParameterValue((double)0)] double DiscountTotal, [Optional, DefaultParameterValue((double)0)] double Prepaid, [Optional, DefaultParameterValue((double)0)] double RoundingAmount)
        {
            EntryLocale(true);
            try
            {
                WriteTotals(NettoTotal.ToString("0.00"), Total.ToString("0.00"), DuePayable.ToString("0.00"), TaxableTotal.ToString("0.00"), TaxTotal.ToString("0.00"), DiscountTotal.ToString("0.00"), Prepaid.ToString("0.00"), RoundingAmount.ToString("0.00"));
            }
            finally
            {
                EntryLocale(false);
            }
        }

        // The field of MonetarySummation that an iXML.SummationType names (same names, same order).
        private ref iXML.Amount SummationEntry(iXML.SummationType SummationType)
        {
            ref iXML.MonetarySummation M = ref ZUGFeRDData.TradeSettlement.MonetarySummation;
            switch (SummationType)
            {
                case iXML.SummationType.LineTotalAmount: return ref M.LineTotalAmount;
                case iXML.SummationType.ChargeTotalAmount: return ref M.ChargeTotalAmount;
                case iXML.SummationType.AllowanceTotalAmount: return ref M.AllowanceTotalAmount;
                case iXML.SummationType.TaxBasisTotalAmount: return ref M.TaxBasisTotalAmount;
                case iXML.SummationType.TaxTotalAmount: return ref M.TaxTotalAmount;
                case iXML.SummationType.GrandTotalAmount: return ref M.GrandTotalAmount;
                case iXML.SummationType.TotalPrepaidAmount: return ref M.TotalPrepaidAmount;
                case iXML.SummationType.DuePayableAmount: return ref M.DuePayableAmount;
                default: return ref M.RoundingAmount;
            }
        }

        /// <summary>
        /// A blank currency is the invoice's currency.
        /// </summary>
        public void AddMonetarySummation(string Amount, iXML.SummationType SummationType, [Optional, DefaultParameterValue("")] string CurrencyID)
        {
            SummationEntry(SummationType) = EntryAmount(Amount, EntryBlank(CurrencyID) ? ZUGFeRDData.TradeSettlement.InvoiceCurrencyCode : CurrencyID);
        }

        public string GetMonetarySummation(iXML.SummationType SummationType)
        {
            string Value = EntryText(SummationEntry(SummationType).Value);
            double Number;
            return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out Number) ? Number.ToString("0.00", CultureInfo.InvariantCulture) : Value;
        }

        #endregion
    }
}
