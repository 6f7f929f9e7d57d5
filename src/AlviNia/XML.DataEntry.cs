/*
 * Fills the in-memory invoice held in ZUGFeRDData through setters and adders that tidy their input
 * first: null text becomes "", a blank date format falls back to "102", and list parts grow by one
 * element per call through AppendEntry. Create_Invoice starts a fresh invoice by replacing
 * ZUGFeRDData and resetting the position-number collection, the counter and the last-added item.
 * Trade items go in through AddProduct_Comfort, which the Quick and Basic variants feed with
 * ready-made strings. The index it returns is the key that the per-item methods take. Bad indexes,
 * duplicate position numbers, missing files and unknown reference kinds are reported through
 * SetError with a false, empty or -1 result instead of an exception. The numeric overloads switch
 * the thread to the invariant culture while they format numbers.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace AlviNia
{
    // Data entry: builds the invoice in ZUGFeRDData. Texts are stored with null as "",
    // dates as text beside a format code ("102" when none is given), and the ID of a trade item
    // is its index in ZUGFeRDData.TradeItems, as AddProduct_* return it.
    internal partial class XML
    {
        #region Helpers

        // VB's ReDim Preserve: grows the array by one, a null array included.
        private static void AppendEntry<T>(ref T[] Items, T Item)
        {
            // A null array becomes a one-element array. Any other array is resized to one more
            // element, so the caller's field ends up pointing at the new array through the ref
            // parameter.
            if (Items == null)
            {
                Items = new T[1];
            }
            else
            {
                // Array.Resize allocates a new array and copies the old elements into it, so
                // another variable still holding the old array does not see the new item.
                Array.Resize(ref Items, Items.Length + 1);
            }
            // The new item always lands at the last index, Length - 1. AddProduct_Comfort reads
            // that same index back as the item's ID.
            Items[Items.Length - 1] = Item;
        }

        /// <summary>
        /// Only null is changed. Empty text and text of spaces pass through untouched, so every
        /// field stored through this helper is non-null.
        /// </summary>
        private static string EntryText(string Value)
        {
            return Value == null ? "" : Value;
        }

        /// <summary>
        /// Strings.Trim turns null into "", so null, "" and text made only of spaces all count as
        /// blank. The false argument selects a binary, case-sensitive comparison.
        /// </summary>
        private static bool EntryBlank(string Value)
        {
            return Operators.CompareString(Strings.Trim(Value), "", false) == 0;
        }

        /// <summary>
        /// The first non-blank value wins, in the order Format, Fallback, "102". For example, ("",
        /// "610") gives "610" and (" ", "") gives "102". The chosen value is returned untrimmed.
        /// </summary>
        private static string EntryFormat(string Format, string Fallback = "")
        {
            return !EntryBlank(Format) ? Format : (!EntryBlank(Fallback) ? Fallback : "102");
        }

        /// <summary>
        /// The date text is stored as given. It is neither parsed nor checked against the format
        /// code, and a blank date still gets a format code.
        /// </summary>
        private static iXML.DocumentDate EntryDate(string DateText, string Format)
        {
            iXML.DocumentDate D;
            D.Document_Date = EntryText(DateText);
            D.Document_DateFormat = EntryFormat(Format);
            return D;
        }

        /// <summary>
        /// Both the amount and the currency stay as text. No number parsing or rounding happens
        /// here, so callers must pass the final formatted value.
        /// </summary>
        private static iXML.Amount EntryAmount(string Value, string CurrencyID)
        {
            return new iXML.Amount { Value = EntryText(Value), CurrencyID = EntryText(CurrencyID) };
        }

        /// <summary>
        /// The one percent value goes into both ApplicablePercent and RateApplicablePercent, so the
        /// two fields always agree for taxes built here.
        /// </summary>
        private static iXML.Trade_Tax EntryTax(string TypeCode, string CategoryCode, string Percent, string Reason = "")
        {
            return new iXML.Trade_Tax { TypeCode = EntryText(TypeCode), CategoryCode = EntryText(CategoryCode), ApplicablePercent = EntryText(Percent), RateApplicablePercent = EntryText(Percent), Reason = EntryText(Reason) };
        }

        // IssuerAssignedID falls back to the document ID, so both dialects find the number.
        private static iXML.OrderReferencedDocument EntryDoc(string ID, string DateText, string Format, string IssuerAssignedID = "", string LineID = "", string ReferenceTypeCode = "")
        {
            // The format falls back to "102" when it is blank, exactly as in EntryDate.
            iXML.DocumentDate D = EntryDate(DateText, Format);
            // For example, ID "A7" with a blank IssuerAssignedID stores "A7" in both ID and
            // IssuerAssignedID. Name and TypeCode always start as "", and callers that need them
            // set them afterwards.
            return new iXML.OrderReferencedDocument { ID = EntryText(ID), IssuerAssignedID = EntryBlank(IssuerAssignedID) ? EntryText(ID) : IssuerAssignedID, LineID = EntryText(LineID), Name = "", TypeCode = "", ReferenceTypeCode = EntryText(ReferenceTypeCode), Document_Date = D.Document_Date, Document_DateFormat = D.Document_DateFormat };
        }

        /// <summary>
        /// Valid indexes run from 0 to Length - 1, and a null array accepts none. For example, with
        /// three items, index 3 fails and records "Index 3 is out of range". Callers then skip the
        /// write or return an empty value.
        /// </summary>
        private bool EntryInRange(Array Items, long Index)
        {
            if (Items != null && Index >= 0 && Index < Items.Length)
            {
                return true;
            }
            SetError("Index " + Conversions.ToString(Index) + " is out of range");
            return false;
        }

        // Numbers are formatted in the invariant culture; the caller's culture comes back after.
        private void EntryLocale(bool Invariant)
        {
            // LocaleSet guards the saved culture. A second EntryLocale(true) keeps the first
            // backup instead of saving the invariant culture over it, and an EntryLocale(false)
            // without a matching true does nothing.
            if (Invariant && !LocaleSet)
            {
                // The caller's culture is saved on the instance so the matching EntryLocale(false)
                // can put it back.
                LocaleBackup = Thread.CurrentThread.CurrentCulture;
                LocaleSet = true;
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            }
            else if (!Invariant && LocaleSet)
            {
                // Restores the saved culture and clears the flag, so the next EntryLocale(true)
                // takes a fresh backup.
                Thread.CurrentThread.CurrentCulture = LocaleBackup;
                LocaleSet = false;
            }
        }

        // Fills one of the buyer-shaped parties (buyer, ship-to, invoicee; the seller through a copy).
        private static void EntryParty(ref iXML.Buyer Party, string CompanyName, string PostCode, string City, string Streetline1, string Streetline2, string CountryCode, string CustomerNo, string VAT_No, string Leitweg_ID, string Streetline3)
        {
            // Every address field is overwritten on each call. A later call that leaves an
            // argument out therefore clears the earlier value to "".
            Party.Name = EntryText(CompanyName);
            Party.PostCode = EntryText(PostCode);
            Party.City = EntryText(City);
            Party.AddressLine1 = EntryText(Streetline1);
            Party.AddressLine2 = EntryText(Streetline2);
            Party.AddressLine3 = EntryText(Streetline3);
            Party.Country = EntryText(CountryCode);
            Party.ID = EntryText(CustomerNo);
            Party.BuyerReference = EntryText(Leitweg_ID);
            // The VAT number is appended with type "VA" only when it is non-blank. Existing TAX
            // entries are kept, so two calls with a VAT number leave two entries.
            if (!EntryBlank(VAT_No))
            {
                AppendEntry(ref Party.TAX, new iXML.TAX { TAXNumber = VAT_No, TAXType = "VA" });
            }
        }

        #endregion

        #region Header

        public void Create_Invoice(string InvoiceID, [Optional, DefaultParameterValue("")] string InvoiceNote, [Optional, DefaultParameterValue("")] string InvoiceDate, [Optional, DefaultParameterValue("")] string InvoiceDateFormat, [Optional, DefaultParameterValue("")] string InvoiceName_FreeText, [Optional, DefaultParameterValue("")] string InvoiceLanguageID_2Letter_ISO, [Optional, DefaultParameterValue("")] string CurrencyID)
        {
            // The new container drops everything entered before, including trade items, parties
            // and totals.
            ZUGFeRDData = new iXML.ZUGFeRD();
            // Clears the used position numbers and restarts automatic numbering at 1, so numbers
            // from a previous invoice no longer count as taken.
            LineIDs = new Collection();
            LineIDCounter = 0;
            LastAddedTradeItem = new iXML.TradeItem();
            LastAddedTradeItemID = 0;
            // Empties the list of extra files alongside the rest of the invoice state.
            AdditionalFiles = new string[0];

            set_Document_ID(InvoiceID);
            set_Document_Name(InvoiceName_FreeText);
            // get_MakeDocumentDate supplies both the date text and a format. Its format is used
            // only when InvoiceDateFormat is blank.
            iXML.DocumentDate D = get_MakeDocumentDate(InvoiceDate);
            set_Document_Date(D.Document_Date);
            // An explicit InvoiceDateFormat wins. Otherwise the format from get_MakeDocumentDate
            // is used, and "102" applies when both are blank.
            set_Document_DateFormat(EntryFormat(InvoiceDateFormat, D.Document_DateFormat));
            set_Document_Language(InvoiceLanguageID_2Letter_ISO);
            set_Document_Type(iXML.DocumentType.Invoice);
            SetIncludedNote(InvoiceNote);
            // The currency is trimmed, and null becomes "". AddMonetarySummation falls back to
            // this code for totals given without a currency, so it must be set before the totals
            // are written.
            ZUGFeRDData.TradeSettlement.InvoiceCurrencyCode = Strings.Trim(CurrencyID);
        }

        public iXML.ZUGFeRD CreateInvoice(string InvoiceID, [Optional, DefaultParameterValue("")] string InvoiceNote, [Optional, DefaultParameterValue("")] string InvoiceDate, [Optional, DefaultParameterValue("")] string InvoiceDateFormat, [Optional, DefaultParameterValue("")] string InvoiceName_FreeText, [Optional, DefaultParameterValue("")] string InvoiceLanguageID_2Letter_ISO, [Optional, DefaultParameterValue("")] string CurrencyID)
        {
            // Does the same work as Create_Invoice and then hands the new container back to the
            // caller.
            Create_Invoice(InvoiceID, InvoiceNote, InvoiceDate, InvoiceDateFormat, InvoiceName_FreeText, InvoiceLanguageID_2Letter_ISO, CurrencyID);
            return ZUGFeRDData;
        }

        public void AddDocumentNote(string Content, [Optional, DefaultParameterValue("")] string SubjectCode, [Optional, DefaultParameterValue("")] string ContentCode)
        {
            // Every call appends another note and never replaces an earlier one. Missing parts are
            // stored as "".
            AppendEntry(ref ZUGFeRDData.HeaderExchangedDocument.Document_Note, new iXML.DocumentNote { Content = EntryText(Content), SubjectCode = EntryText(SubjectCode), ContentCode = EntryText(ContentCode) });
        }

        public void SetCompleteDate(string CompleteDateTime, [Optional, DefaultParameterValue("102")] string Format)
        {
            // The date text is stored as given. A blank Format still becomes "102" through
            // EntryFormat.
            ZUGFeRDData.HeaderExchangedDocument.Complete_Date = EntryText(CompleteDateTime);
            ZUGFeRDData.HeaderExchangedDocument.Complete_DateFormat = EntryFormat(Format);
        }

        public void GetCompleteDate(ref string CompleteDateTime, [Optional, DefaultParameterValue("102")] ref string Format)
        {
            // For a date that was never set, this returns "" as the date and "102" as the format.
            // The default of the ref parameter has no effect, because the format is always
            // overwritten.
            CompleteDateTime = EntryText(ZUGFeRDData.HeaderExchangedDocument.Complete_Date);
            Format = EntryFormat(ZUGFeRDData.HeaderExchangedDocument.Complete_DateFormat);
        }

        public void setZUGFeRD_StructureOBJ(ref object ZugferdObj)
        {
            try
            {
                // An object of any other type throws inside the cast. The catch reports the
                // message through SetError, and ZUGFeRDData keeps its previous content. LineIDs,
                // LineIDCounter and LastAddedTradeItem are not touched here, so the duplicate
                // check in AddProduct_Comfort still sees the numbers used before.
                ZUGFeRDData = (iXML.ZUGFeRD)ZugferdObj;
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                SetError(exc.Message);
                ProjectData.ClearProjectError();
            }
        }

        #endregion

        #region Parties

        public void WriteSeller(string CompanyName, string PostCode, string City, string Streetline1, [Optional, DefaultParameterValue("")] string Streetline2, [Optional, DefaultParameterValue("")] string CountryCode_2Letter_ISO, [Optional, DefaultParameterValue("")] string VAT_No, [Optional, DefaultParameterValue("")] string Streetline3)
        {
            // The seller has its own type, so the shared party filler works on a temporary Buyer.
            // That Buyer is seeded with the seller's current TAX array, so a VAT number is added
            // to the existing entries instead of replacing them.
            iXML.Buyer P = new iXML.Buyer { TAX = ZUGFeRDData.Seller.TAX };
            EntryParty(ref P, CompanyName, PostCode, City, Streetline1, Streetline2, CountryCode_2Letter_ISO, "", VAT_No, "", Streetline3);
            // Only the address fields and TAX are copied back. The blanks passed as customer
            // number and Leitweg-ID therefore never reach the seller.
            ZUGFeRDData.Seller.Name = P.Name;
            ZUGFeRDData.Seller.PostCode = P.PostCode;
            ZUGFeRDData.Seller.City = P.City;
            ZUGFeRDData.Seller.AddressLine1 = P.AddressLine1;
            ZUGFeRDData.Seller.AddressLine2 = P.AddressLine2;
            ZUGFeRDData.Seller.AddressLine3 = P.AddressLine3;
            ZUGFeRDData.Seller.Country = P.Country;
            // AppendEntry replaced the temporary's array, so this copy-back is what keeps a newly
            // added "VA" entry.
            ZUGFeRDData.Seller.TAX = P.TAX;
        }

        public void WriteBuyer(string CompanyName, string PostCode, string City, string Streetline1, [Optional, DefaultParameterValue("")] string Streetline2, [Optional, DefaultParameterValue("")] string CountryCode_2Letter_ISO, [Optional, DefaultParameterValue("")] string CustomerNo, [Optional, DefaultParameterValue("")] string VAT_No, [Optional, DefaultParameterValue("")] string Leitweg_ID, [Optional, DefaultParameterValue("")] string Streetline3)
        {
            // The party is passed by ref, so EntryParty writes straight into ZUGFeRDData.Buyer.
            EntryParty(ref ZUGFeRDData.Buyer, CompanyName, PostCode, City, Streetline1, Streetline2, CountryCode_2Letter_ISO, CustomerNo, VAT_No, Leitweg_ID, Streetline3);
        }

        public void WriteShipToTradeParty(string CompanyName, string PostCode, string City, string Streetline1, [Optional, DefaultParameterValue("")] string Streetline2, [Optional, DefaultParameterValue("")] string CountryCode_2Letter_ISO, [Optional, DefaultParameterValue("")] string CustomerNo, [Optional, DefaultParameterValue("")] string VAT_No, [Optional, DefaultParameterValue("")] string Leitweg_ID, [Optional, DefaultParameterValue("")] string Streetline3)
        {
            // Follows the same rules as WriteBuyer, including Leitweg_ID going into this party's
            // BuyerReference.
            EntryParty(ref ZUGFeRDData.SupplyChain.ShipToTradeParty, CompanyName, PostCode, City, Streetline1, Streetline2, CountryCode_2Letter_ISO, CustomerNo, VAT_No, Leitweg_ID, Streetline3);
        }

        public void WriteInvoiceeTradeParty(string CompanyName, string PostCode, string City, string Streetline1, [Optional, DefaultParameterValue("")] string Streetline2, [Optional, DefaultParameterValue("")] string CountryCode_2Letter_ISO, [Optional, DefaultParameterValue("")] string CustomerNo, [Optional, DefaultParameterValue("")] string VAT_No, [Optional, DefaultParameterValue("")] string Leitweg_ID, [Optional, DefaultParameterValue("")] string Streetline3)
        {
            // Works like WriteShipToTradeParty, but on the invoicee party under TradeSettlement.
            EntryParty(ref ZUGFeRDData.TradeSettlement.InvoiceeTradeParty, CompanyName, PostCode, City, Streetline1, Streetline2, CountryCode_2Letter_ISO, CustomerNo, VAT_No, Leitweg_ID, Streetline3);
        }

        public void WriteSellerContactPerson(string Person_Name, [Optional, DefaultParameterValue("")] string Department, [Optional, DefaultParameterValue("")] string email, [Optional, DefaultParameterValue("")] string Telephone, [Optional, DefaultParameterValue("")] string FAX)
        {
            // All five contact fields are overwritten together, so arguments left out clear
            // earlier values to "".
            ZUGFeRDData.Seller.PersonName = EntryText(Person_Name);
            ZUGFeRDData.Seller.Department = EntryText(Department);
            ZUGFeRDData.Seller.email = EntryText(email);
            ZUGFeRDData.Seller.Telephone = EntryText(Telephone);
            ZUGFeRDData.Seller.FAX = EntryText(FAX);
        }

        public void WriteBuyerContactPerson(string Person_Name, [Optional, DefaultParameterValue("")] string Department, [Optional, DefaultParameterValue("")] string email, [Optional, DefaultParameterValue("")] string Telephone, [Optional, DefaultParameterValue("")] string FAX)
        {
            // Writes the buyer's contact fields by the same rule as the seller's.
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
                // Returns "" when no ship-to name has been set.
                return EntryText(ZUGFeRDData.SupplyChain.ShipToTradeParty.Name);
            }
            set
            {
                // Replaces only the name and leaves the other ship-to fields as they were.
                ZUGFeRDData.SupplyChain.ShipToTradeParty.Name = EntryText(value);
            }
        }

        public void AddSellerGlobalID(string IDVal, string IDType)
        {
            // A second call overwrites the single GlobalID instead of adding another.
            ZUGFeRDData.Seller.GlobalID = new iXML.GlobalID { Value = EntryText(IDVal), Type = EntryText(IDType) };
        }

        public void AddBuyerGlobalID(string IDVal, string IDType)
        {
            // The buyer's GlobalID is also replaced on every call.
            ZUGFeRDData.Buyer.GlobalID = new iXML.GlobalID { Value = EntryText(IDVal), Type = EntryText(IDType) };
        }

        public void AddSellerTAX(string TAXNumber, string TAXType)
        {
            // Entries are appended without any duplicate check. This is the same array that
            // WriteSeller adds its "VA" entry to.
            AppendEntry(ref ZUGFeRDData.Seller.TAX, new iXML.TAX { TAXNumber = EntryText(TAXNumber), TAXType = EntryText(TAXType) });
        }

        public void AddBuyerTAX(string TAXNumber, string TAXType)
        {
            // Appends to the buyer's TAX array, which WriteBuyer also extends.
            AppendEntry(ref ZUGFeRDData.Buyer.TAX, new iXML.TAX { TAXNumber = EntryText(TAXNumber), TAXType = EntryText(TAXType) });
        }

        public void AddShipToTradePartyTAX(string TAXNumber, string TAXType)
        {
            // Appends to the ship-to party's TAX array.
            AppendEntry(ref ZUGFeRDData.SupplyChain.ShipToTradeParty.TAX, new iXML.TAX { TAXNumber = EntryText(TAXNumber), TAXType = EntryText(TAXType) });
        }

        public void AddInvoiceeTradePartyTAX(string TAXNumber, string TAXType)
        {
            // Appends to the invoicee party's TAX array.
            AppendEntry(ref ZUGFeRDData.TradeSettlement.InvoiceeTradeParty.TAX, new iXML.TAX { TAXNumber = EntryText(TAXNumber), TAXType = EntryText(TAXType) });
        }

        public string get_URIUniversalCommunication([Optional, DefaultParameterValue(true)] bool UseSeller, [Optional, DefaultParameterValue("")] ref string schemeID)
        {
            // UseSeller picks the seller's value and false picks the buyer's. Fields that were
            // never set come back as "".
            iXML.URIUniversalCommunication U = UseSeller ? ZUGFeRDData.Seller.URIUniversalCommunication : ZUGFeRDData.Buyer.URIUniversalCommunication;
            schemeID = EntryText(U.schemeID);
            return EntryText(U.URIID);
        }

        public void set_URIUniversalCommunication(string URI, string schemeID, [Optional, DefaultParameterValue(true)] bool UseSeller)
        {
            // The URI and scheme are stored together, so the whole value of the chosen party is
            // replaced at once.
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
            // Through EntryDoc, the value lands in both ID and IssuerAssignedID of the seller's
            // OrderReferencedDocument, replacing any earlier one.
            ZUGFeRDData.Seller.OrderReferencedDocument = EntryDoc(SellerAssignedID, DocumentDate, DocumentDateFormat);
        }

        public void AddBuyerAssignedID(string BuyerAssignedID, [Optional, DefaultParameterValue("")] string DocumentDate, [Optional, DefaultParameterValue("")] string DocumentDateFormat)
        {
            // Writes the same Buyer.OrderReferencedDocument field as
            // AddBuyerOrderReferencedDocument, so whichever of the two runs last wins.
            ZUGFeRDData.Buyer.OrderReferencedDocument = EntryDoc(BuyerAssignedID, DocumentDate, DocumentDateFormat);
        }

        #endregion

        #region Trade items

        public int AddProduct_Comfort(int PositionID, string Note, string SellerAssignedID, string BilledQuantity, string QuantityUnit, string ProductName, string ProductDescription, string GrossPrice, string GrossPriceCurrency, string BasisQuantity, string BasisQuantityUnitCode, bool AllowanceChargeIndicator, string AllowanceAmount, string AllowanceAmountCurrencyID, string AllowanceReason, string NetPrice, string NetPriceCurrencyID, string NetPriceBasisQuantity, string NetPriceBasisQauntityUnit, string TaxTypeCode, string TAXCategoryCode, string TAXPercent, string TaxExemptionReason, string TotalAmount, string TotalAmountCurrencyID, [Optional, DefaultParameterValue("")] string GlobalID, [Optional, DefaultParameterValue("")] string GlobalIDScheme)
        {
            // The number is turned into text. Zero becomes "0", which is not blank, so this
            // overload never asks for automatic numbering.
            return AddProduct_Comfort(Conversions.ToString(PositionID), Note, SellerAssignedID, BilledQuantity, QuantityUnit, ProductName, ProductDescription, GrossPrice, GrossPriceCurrency, BasisQuantity, BasisQuantityUnitCode, AllowanceChargeIndicator, AllowanceAmount, AllowanceAmountCurrencyID, AllowanceReason, NetPrice, NetPriceCurrencyID, NetPriceBasisQuantity, NetPriceBasisQauntityUnit, TaxTypeCode, TAXCategoryCode, TAXPercent, TaxExemptionReason, TotalAmount, TotalAmountCurrencyID, GlobalID, GlobalIDScheme);
        }

        /// <summary>
        /// Returns the item's ID (its index), or -1 when the position number is taken. A blank position
        /// number is given the next free one from LineIDCounter.
        /// </summary>
        public int AddProduct_Comfort(string PositionID, string Note, string SellerAssignedID, string BilledQuantity, string QuantityUnit, string ProductName, string ProductDescription, string GrossPrice, string GrossPriceCurrency, string BasisQuantity, string BasisQuantityUnitCode, bool AllowanceChargeIndicator, string AllowanceAmount, string AllowanceAmountCurrencyID, string AllowanceReason, string NetPrice, string NetPriceCurrencyID, string NetPriceBasisQuantity, string NetPriceBasisQauntityUnit, string TaxTypeCode, string TAXCategoryCode, string TAXPercent, string TaxExemptionReason, string TotalAmount, string TotalAmountCurrencyID, [Optional, DefaultParameterValue("")] string GlobalID, [Optional, DefaultParameterValue("")] string GlobalIDScheme)
        {
            // The collection is created on demand, so adding works even when Create_Invoice has
            // not set it up.
            if (LineIDs == null)
            {
                LineIDs = new Collection();
            }
            // Trimming makes " 5 " and "5" the same number. Null becomes "", which selects
            // automatic numbering.
            PositionID = Strings.Trim(PositionID);
            if (Operators.CompareString(PositionID, "", false) == 0)
            {
                // The counter is advanced until it names an unused number. For example, with "1"
                // and "2" already added by hand and the counter at 0, it tries "1" and "2", then
                // takes "3" and leaves the counter at 3.
                do
                {
                    PositionID = Conversions.ToString(++LineIDCounter);
                } while (LineIDs.Contains(PositionID));
            }
            // Microsoft.VisualBasic.Collection compares keys without regard to case, so "A1" and
            // "a1" count as the same number. On a clash nothing is appended and -1 is returned.
            if (LineIDs.Contains(PositionID))
            {
                SetError("LineID " + PositionID + " can only exist once per position");
                return -1;
            }

            iXML.TradeItem T = new iXML.TradeItem();
            T.PositionNumber_LineID = PositionID;
            // A note is added only for non-blank text. Otherwise Note keeps whatever the new
            // TradeItem starts with.
            if (!EntryBlank(Note))
            {
                T.Note = new[] { new iXML.TradeItemNote { Content = new[] { Note }, ContentCode = "", SubjectCode = "" } };
            }
            T.TradeProduct.SellerAssignedID = EntryText(SellerAssignedID);
            // The buyer's own item number is always empty on items built here.
            T.TradeProduct.BuyerAssignedID = "";
            T.TradeProduct.Name.Value = EntryText(ProductName);
            T.TradeProduct.Description.Value = EntryText(ProductDescription);
            // A GlobalID is stored even when both of its parts are blank.
            T.TradeProduct.GlobalID = new iXML.Global_ID { GlobalID = EntryText(GlobalID), GlobalID_schemeID = EntryText(GlobalIDScheme) };
            T.TradeDelivery.BilledQuantity = new iXML.Quantity { BasisQuantity = EntryText(BilledQuantity), UnitCode = EntryText(QuantityUnit) };
            T.TradeAgreement.GrossPriceProductTradePrice.ChargeAmount = EntryAmount(GrossPrice, GrossPriceCurrency);
            // Without an allowance amount, the whole allowance block is skipped, and BasisQuantity
            // and BasisQuantityUnitCode are then not stored anywhere.
            if (!EntryBlank(AllowanceAmount))
            {
                // the gross price's basis quantity has no slot of its own: it rides on the allowance
                T.TradeAgreement.GrossPriceProductTradePrice.AppliedTradeAllowanceCharge = new[] { new iXML.AppliedTradeAllowanceCharge { ChargeIndicator = AllowanceChargeIndicator, ActualAmount = EntryAmount(AllowanceAmount, AllowanceAmountCurrencyID), Reason = EntryText(AllowanceReason), ReasonCode = "", CalculationPercent = "", BasisQuantity = new iXML.Quantity { BasisQuantity = EntryText(BasisQuantity), UnitCode = EntryText(BasisQuantityUnitCode) } } };
            }
            // The net price and its basis quantity are kept apart from the gross price.
            T.TradeAgreement.NetPriceProductTradePrice.ChargeAmount = EntryAmount(NetPrice, NetPriceCurrencyID);
            T.TradeAgreement.NetPriceProductTradePrice.BasisQuantity = new iXML.Quantity { BasisQuantity = EntryText(NetPriceBasisQuantity), UnitCode = EntryText(NetPriceBasisQauntityUnit) };
            // The percent goes into both percent fields of the item tax.
            T.TradeSettlement.TradeTax = EntryTax(TaxTypeCode, TAXCategoryCode, TAXPercent, TaxExemptionReason);
            T.TradeSettlement.Monetary_Summation.LineTotalAmount = EntryAmount(TotalAmount, TotalAmountCurrencyID);

            // The item is appended first, and the position number is registered only after that,
            // keyed by itself.
            AppendEntry(ref ZUGFeRDData.TradeItems, T);
            LineIDs.Add(PositionID, PositionID);
            LastAddedTradeItem = T;
            // The ID is the new index: 0 for the first item and 2 for the third. Per-item methods
            // take this index, not the position number.
            LastAddedTradeItemID = ZUGFeRDData.TradeItems.Length - 1;
            return LastAddedTradeItemID;
        }

        public int AddProduct_Comfort_Quick(string PositionID, string ProductName, string ProductDescription, string ProductCode, string ProductNote, double BilledQuantity, string QuantityUnit, double GrossPrice_Per_Unit, string CurrencyID, double Discount_per_Unit, string DiscountText, [Optional, DefaultParameterValue("")] string TAXPercent, [Optional, DefaultParameterValue("VAT")] string TaxTypeCode, [Optional, DefaultParameterValue("")] string TaxExemptionReason, [Optional, DefaultParameterValue("")] string TAXCategoryCode, [Optional, DefaultParameterValue("")] string TotalAmount)
        {
            // ToString follows the current culture, so the culture is switched to invariant to get
            // "." as the decimal separator. The finally block restores the caller's culture even
            // when adding throws.
            EntryLocale(true);
            try
            {
                // For example, a gross price of 10.00 with a discount of 1.50 and a quantity of 3
                // gives a net of 8.50 and a total of "25.50".
                double Net = GrossPrice_Per_Unit - Discount_per_Unit;
                if (EntryBlank(TotalAmount))
                {
                    // The total is computed only when it is blank. A total the caller gives is
                    // passed on unchanged.
                    TotalAmount = (BilledQuantity * Net).ToString("0.00");
                }
                // The quantity keeps two to four decimals, so 2.5 becomes "2.50" and 1.23456
                // becomes "1.2346". A zero discount becomes "", which skips the allowance. A blank
                // tax type becomes "VAT". The one currency is used for every amount, the product
                // code becomes the seller's item ID, and the note becomes the item note.
                return AddProduct_Comfort(PositionID, ProductNote, ProductCode, BilledQuantity.ToString("0.00##"), QuantityUnit, ProductName, ProductDescription, GrossPrice_Per_Unit.ToString("0.00"), CurrencyID, "", "", false, Discount_per_Unit == 0 ? "" : Discount_per_Unit.ToString("0.00"), CurrencyID, DiscountText, Net.ToString("0.00"), CurrencyID, "", "", EntryBlank(TaxTypeCode) ? "VAT" : TaxTypeCode, TAXCategoryCode, TAXPercent, TaxExemptionReason, TotalAmount, CurrencyID);
            }
            finally
            {
                EntryLocale(false);
            }
        }

        public int AddProduct_Comfort_Quick(string ProductName, string ProductDescription, string ProductCode, string ProductNote, double BilledQuantity, string QuantityUnit, double GrossPrice_Per_Unit, string CurrencyID, double Discount_per_Unit, string DiscountText, [Optional, DefaultParameterValue("")] string TAXPercent, [Optional, DefaultParameterValue("VAT")] string TaxTypeCode, [Optional, DefaultParameterValue("")] string TaxExemptionReason, [Optional, DefaultParameterValue("")] string TAXCategoryCode, [Optional, DefaultParameterValue("")] string TotalAmount)
        {
            // The blank position number makes AddProduct_Comfort pick the next free number.
            return AddProduct_Comfort_Quick("", ProductName, ProductDescription, ProductCode, ProductNote, BilledQuantity, QuantityUnit, GrossPrice_Per_Unit, CurrencyID, Discount_per_Unit, DiscountText, TAXPercent, TaxTypeCode, TaxExemptionReason, TAXCategoryCode, TotalAmount);
        }

        public int AddProduct_Basic(string BilledQuantity, string QuantityUnit, string ProductName, [Optional, DefaultParameterValue("")] string ProductDescription, [Optional, DefaultParameterValue("")] string GrossPrice, [Optional, DefaultParameterValue("")] string NetPrice, [Optional, DefaultParameterValue("")] string NetPriceBasisQuantity, [Optional, DefaultParameterValue("")] string CurrencyID)
        {
            // The number, note, tax and line total are left blank. The net price's basis unit is
            // QuantityUnit, and it is filled only when a basis quantity is given. For example, a
            // basis quantity of "1" stores the pair ("1", QuantityUnit).
            return AddProduct_Comfort("", "", "", BilledQuantity, QuantityUnit, ProductName, ProductDescription, GrossPrice, CurrencyID, "", "", false, "", "", "", NetPrice, CurrencyID, NetPriceBasisQuantity, EntryBlank(NetPriceBasisQuantity) ? "" : QuantityUnit, "", "", "", "", "", "");
        }

        public iXML.TradeItem get_SingleTradeItem(int Trade_Item_ID)
        {
            // An index out of range yields a new, empty TradeItem and records an error. Only the
            // error tells that result apart from a real item.
            return EntryInRange(ZUGFeRDData.TradeItems, Trade_Item_ID) ? ZUGFeRDData.TradeItems[Trade_Item_ID] : new iXML.TradeItem();
        }

        public iXML.TradeItem get_Trade_Item(int Index)
        {
            // Uses the same rules as get_SingleTradeItem.
            return get_SingleTradeItem(Index);
        }

        public void set_Trade_Item(int Index, iXML.TradeItem value)
        {
            if (EntryInRange(ZUGFeRDData.TradeItems, Index))
            {
                // The whole element is replaced. LineIDs is not updated, so a changed
                // PositionNumber_LineID is not checked against other items.
                ZUGFeRDData.TradeItems[Index] = value;
            }
        }

        public void ItemWriteBillingPeriod(int ItemNo, string StartDateTime, string EndDateTime, [Optional, DefaultParameterValue("102")] string DateFormat)
        {
            if (EntryInRange(ZUGFeRDData.TradeItems, ItemNo))
            {
                // ItemNo is the index returned by AddProduct_*. Both dates share one format, "102"
                // when it is blank, and any earlier period is replaced.
                ZUGFeRDData.TradeItems[ItemNo].BillingSpecifiedPeriod = new iXML.BillingPeriod { StartDateTime = EntryDate(StartDateTime, DateFormat), EndDateTime = EntryDate(EndDateTime, DateFormat) };
            }
        }

        #endregion

        #region Totals

        public void WriteTotals(string NettoTotal, string Total, string DuePayable, [Optional, DefaultParameterValue("0.00")] string TaxableTotal, [Optional, DefaultParameterValue("0.00")] string TaxTotal, [Optional, DefaultParameterValue("0.00")] string DiscountTotal, [Optional, DefaultParameterValue("0.00")] string Prepaid, [Optional, DefaultParameterValue("0.00")] string RoundingAmount)
        {
            // Each of the eight amounts takes the invoice currency. ChargeTotalAmount is not among
            // them and keeps whatever value it had.
            AddMonetarySummation(NettoTotal, iXML.SummationType.LineTotalAmount);
            AddMonetarySummation(Total, iXML.SummationType.GrandTotalAmount);
            AddMonetarySummation(DuePayable, iXML.SummationType.DuePayableAmount);
            AddMonetarySummation(TaxableTotal, iXML.SummationType.TaxBasisTotalAmount);
            AddMonetarySummation(TaxTotal, iXML.SummationType.TaxTotalAmount);
            AddMonetarySummation(DiscountTotal, iXML.SummationType.AllowanceTotalAmount);
            AddMonetarySummation(Prepaid, iXML.SummationType.TotalPrepaidAmount);
            // Because the optional amounts default to "0.00", totals left out are written as zero
            // amounts rather than skipped.
            AddMonetarySummation(RoundingAmount, iXML.SummationType.RoundingAmount);
        }

        public void WriteTotals(double NettoTotal, double Total, double DuePayable, [Optional, DefaultParameterValue((double)0)] double TaxableTotal, [Optional, DefaultParameterValue((double)0)] double TaxTotal, [Optional, DefaultParameterValue((double)0)] double DiscountTotal, [Optional, DefaultParameterValue((double)0)] double Prepaid, [Optional, DefaultParameterValue((double)0)] double RoundingAmount)
        {
            // The invariant culture gives "." decimals with no group separators. For example,
            // 1234.5 becomes "1234.50", and the value is rounded to two places.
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
            // The ref local and the ref return point into ZUGFeRDData itself, so an assignment
            // through SummationEntry writes the field in place.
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
                // Any value not listed, RoundingAmount included, lands on RoundingAmount.
                default: return ref M.RoundingAmount;
            }
        }

        /// <summary>
        /// A blank currency is the invoice's currency.
        /// </summary>
        public void AddMonetarySummation(string Amount, iXML.SummationType SummationType, [Optional, DefaultParameterValue("")] string CurrencyID)
        {
            // The fallback currency is read at call time, so totals written before the invoice
            // currency is set get "" as their currency.
            SummationEntry(SummationType) = EntryAmount(Amount, EntryBlank(CurrencyID) ? ZUGFeRDData.TradeSettlement.InvoiceCurrencyCode : CurrencyID);
        }

        public string GetMonetarySummation(iXML.SummationType SummationType)
        {
            string Value = EntryText(SummationEntry(SummationType).Value);
            double Number;
            // Parseable text is rewritten with two decimals, so "7" comes back as "7.00". Text
            // that the invariant Float style rejects, such as "12,50" or "", is returned
            // unchanged.
            return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out Number) ? Number.ToString("0.00", CultureInfo.InvariantCulture) : Value;
        }

        #endregion

        #region Taxes, allowances and charges

        public void AddTradeTax(string CalculatedAmount, string CalculatedAmountCurrencyID, string BasisAmount, string BasisAmountCurrencyID, string TypeCode, string CategoryCode, string ApplicablePercent, [Optional, DefaultParameterValue("")] string ExemptionReason, [Optional, DefaultParameterValue("")] string TaxPointDate, [Optional, DefaultParameterValue("")] string TaxPointDateFormat, [Optional, DefaultParameterValue("")] string DueDateTypeCode)
        {
            // Even without a date, the tax point format is stored as "102".
            iXML.DocumentDate D = EntryDate(TaxPointDate, TaxPointDateFormat);
            // One entry is appended per call, typically one per tax rate. The percent is stored in
            // both percent fields.
            AppendEntry(ref ZUGFeRDData.TradeSettlement.TradeTAX, new iXML.TradeTax { CalculatedAmount = EntryAmount(CalculatedAmount, CalculatedAmountCurrencyID), BasisAmount = EntryAmount(BasisAmount, BasisAmountCurrencyID), TypeCode = EntryText(TypeCode), CategoryCode = EntryText(CategoryCode), ApplicablePercent = EntryText(ApplicablePercent), RateApplicablePercent = EntryText(ApplicablePercent), ExemptionReason = EntryText(ExemptionReason), TaxPointDate = D.Document_Date, TaxPointDateFormat = D.Document_DateFormat, DueDateTypeCode = EntryText(DueDateTypeCode) });
        }

        public string get_TradeTaxBasisAmount(long Index)
        {
            // Returns "" for an index out of range, with the error recorded.
            return EntryInRange(ZUGFeRDData.TradeSettlement.TradeTAX, Index) ? EntryText(ZUGFeRDData.TradeSettlement.TradeTAX[Index].BasisAmount.Value) : "";
        }

        public void set_TradeTaxBasisAmount(long Index, string value)
        {
            if (EntryInRange(ZUGFeRDData.TradeSettlement.TradeTAX, Index))
            {
                // Changes only the basis amount's value and keeps its currency.
                ZUGFeRDData.TradeSettlement.TradeTAX[Index].BasisAmount.Value = EntryText(value);
            }
        }

        public string get_TradeTaxPercent(long Index)
        {
            // Reads ApplicablePercent, which set_TradeTaxPercent keeps equal to
            // RateApplicablePercent.
            return EntryInRange(ZUGFeRDData.TradeSettlement.TradeTAX, Index) ? EntryText(ZUGFeRDData.TradeSettlement.TradeTAX[Index].ApplicablePercent) : "";
        }

        public void set_TradeTaxPercent(long Index, string value)
        {
            if (EntryInRange(ZUGFeRDData.TradeSettlement.TradeTAX, Index))
            {
                // Both percent fields are updated together, just as EntryTax fills them.
                ZUGFeRDData.TradeSettlement.TradeTAX[Index].ApplicablePercent = EntryText(value);
                ZUGFeRDData.TradeSettlement.TradeTAX[Index].RateApplicablePercent = EntryText(value);
            }
        }

        public string get_TradeTaxType(long Index)
        {
            // Returns "" for an index out of range.
            return EntryInRange(ZUGFeRDData.TradeSettlement.TradeTAX, Index) ? EntryText(ZUGFeRDData.TradeSettlement.TradeTAX[Index].TypeCode) : "";
        }

        public void set_TradeTaxType(long Index, string value)
        {
            if (EntryInRange(ZUGFeRDData.TradeSettlement.TradeTAX, Index))
            {
                // Replaces only the type code of the chosen tax entry.
                ZUGFeRDData.TradeSettlement.TradeTAX[Index].TypeCode = EntryText(value);
            }
        }

        public string get_TradeTaxCategory(long Index)
        {
            // Returns "" for an index out of range.
            return EntryInRange(ZUGFeRDData.TradeSettlement.TradeTAX, Index) ? EntryText(ZUGFeRDData.TradeSettlement.TradeTAX[Index].CategoryCode) : "";
        }

        public void set_TradeTaxCategory(long Index, string value)
        {
            if (EntryInRange(ZUGFeRDData.TradeSettlement.TradeTAX, Index))
            {
                // Replaces only the category code of the chosen tax entry.
                ZUGFeRDData.TradeSettlement.TradeTAX[Index].CategoryCode = EntryText(value);
            }
        }

        public void AddTradeAllowanceCharge(bool ChargeIndicator, string BasisAmount, string BasisAmountCurrencyID, string ActualAmount, string ActualAmountCurrencyID, string TypeCode, string CategoryCode, string ApplicablePercent, [Optional, DefaultParameterValue("")] string Reason)
        {
            // Each call appends one invoice-level entry with exactly one tax category. The
            // sequence number, calculation percent and reason code start empty.
            AppendEntry(ref ZUGFeRDData.TradeSettlement.TradeAllowanceCharge, new iXML.TradeAllowanceCharge { ChargeIndicator = ChargeIndicator, SequenceNumeric = "", CalculationPercent = "", ReasonCode = "", BasisAmount = EntryAmount(BasisAmount, BasisAmountCurrencyID), ActualAmount = EntryAmount(ActualAmount, ActualAmountCurrencyID), Reason = EntryText(Reason), CategoryTradeTax = new[] { EntryTax(TypeCode, CategoryCode, ApplicablePercent) } });
        }

        public void AddLogisticsServiceCharge(string Description, string AppliedAmount, string AppliedAmountCurrencyID, string TypeCode, string CategoryCode, string ApplicablePercent)
        {
            // Each call appends one service charge with exactly one applied tax.
            AppendEntry(ref ZUGFeRDData.TradeSettlement.LogisticsServiceCharge, new iXML.LogisticsServiceCharge { Description = EntryText(Description), AppliedAmount = EntryAmount(AppliedAmount, AppliedAmountCurrencyID), AppliedTradeTax = new[] { EntryTax(TypeCode, CategoryCode, ApplicablePercent) } });
        }

        #endregion

        #region Payment

        // A code ("58") or a name ("SEPA_credit_transfer"); anything else is NotDefined.
        private static iXML.Payment_Means EntryPaymentType(string Payment_Type)
        {
            iXML.Payment_Means Means;
            // Names match without regard to case, and a null input becomes "" and so NotDefined.
            // Enum.TryParse also accepts any integer text, so a number that names no member is
            // kept as that number. Only text that is neither a name nor an integer gives
            // NotDefined.
            return Enum.TryParse(Strings.Trim(Payment_Type), true, out Means) ? Means : iXML.Payment_Means.NotDefined;
        }

        private static iXML.PaymentMeans EntryPayment(iXML.Payment_Means Payment_Type, string Comment)
        {
            // A blank comment leaves Information null, so no empty entry is written. The
            // direct-debit fields start as "" and are filled in by AddPaymentMeans.
            return new iXML.PaymentMeans { TypeCode = Payment_Type, Information = EntryBlank(Comment) ? null : new[] { Comment }, DirectDebitID = "", DirectDebitAgencyID = "" };
        }

        /// <summary>
        /// The account is the payer's (debtor's) for a direct debit, else the payee's (creditor's).
        /// </summary>
        public void AddPaymentMeans(iXML.Payment_Means Payment_Type, string Comment, string FinancialAccount_IBANID, [Optional, DefaultParameterValue("")] string AccountName, [Optional, DefaultParameterValue("")] string FinancialAccount_ProprietaryID, [Optional, DefaultParameterValue("")] string BICID, [Optional, DefaultParameterValue("")] string GermanBankleitzahlID, [Optional, DefaultParameterValue("")] string BankName, [Optional, DefaultParameterValue(false)] bool isDirectDebit, [Optional, DefaultParameterValue("")] string DirectDebitID, [Optional, DefaultParameterValue("")] string DirectDebitAgencyID)
        {
            iXML.PaymentMeans P = EntryPayment(Payment_Type, Comment);
            // The account and bank details are built once and then placed on one side only.
            iXML.FinancialAccount A = new iXML.FinancialAccount { IBANID = EntryText(FinancialAccount_IBANID), AccountName = EntryText(AccountName), ProprietaryID = EntryText(FinancialAccount_ProprietaryID), FinancialInstitution = new iXML.FinancialInstitution { BICID = EntryText(BICID), GermanBankleitzahlID = EntryText(GermanBankleitzahlID), Name = EntryText(BankName) } };
            if (isDirectDebit)
            {
                // For a direct debit, a non-blank DirectDebitID also becomes the invoice-level
                // CreditorReferenceID, overwriting any earlier value.
                P.DebtorFinancialAccount = A;
                if (!EntryBlank(DirectDebitID))
                    ZUGFeRDData.TradeSettlement.CreditorReferenceID = EntryText(DirectDebitID);
            }
            else
            {
                P.CreditorFinancialAccount = A;
            }
            // These two IDs are stored on the entry whether or not it is a direct debit.
            P.DirectDebitID = EntryText(DirectDebitID);
            P.DirectDebitAgencyID = EntryText(DirectDebitAgencyID);
            // Every call appends another payment means.
            AppendEntry(ref ZUGFeRDData.TradeSettlement.PaymentMeans, P);
        }

        public void AddPaymentMeans(string Payment_Type, string Comment, string FinancialAccount_IBANID, [Optional, DefaultParameterValue("")] string AccountName, [Optional, DefaultParameterValue("")] string FinancialAccount_ProprietaryID, [Optional, DefaultParameterValue("")] string BICID, [Optional, DefaultParameterValue("")] string GermanBankleitzahlID, [Optional, DefaultParameterValue("")] string BankName, [Optional, DefaultParameterValue(false)] bool isDirectDebit, [Optional, DefaultParameterValue("")] string DirectDebitID, [Optional, DefaultParameterValue("")] string DirectDebitAgencyID)
        {
            // The text is mapped through EntryPaymentType, so an unknown name arrives as
            // NotDefined.
            AddPaymentMeans(EntryPaymentType(Payment_Type), Comment, FinancialAccount_IBANID, AccountName, FinancialAccount_ProprietaryID, BICID, GermanBankleitzahlID, BankName, isDirectDebit, DirectDebitID, DirectDebitAgencyID);
        }

        public void AddPaymentMeansCard(iXML.Payment_Means Payment_Type, string Comment, string CardNumber, string CardholderName)
        {
            iXML.PaymentMeans P = EntryPayment(Payment_Type, Comment);
            // Card entries carry no bank account. The card number is stored as given.
            P.SettlementFinancialCard = new iXML.FinancialCard { ID = EntryText(CardNumber), CardholderName = EntryText(CardholderName) };
            AppendEntry(ref ZUGFeRDData.TradeSettlement.PaymentMeans, P);
        }

        public void AddPaymentMeansCard(string Payment_Type, string Comment, string CardNumber, string CardholderName)
        {
            // Maps the type text the same way as the string overload of AddPaymentMeans.
            AddPaymentMeansCard(EntryPaymentType(Payment_Type), Comment, CardNumber, CardholderName);
        }

        public void AddTradePaymentTerms(string Description, [Optional, DefaultParameterValue("")] string DueDate, [Optional, DefaultParameterValue("")] string DueDateFormat, [Optional, DefaultParameterValue("")] string DirectDebitMandateID)
        {
            // Each call appends one term. The due date's format is "102" when it is blank, even if
            // no date is given.
            AppendEntry(ref ZUGFeRDData.TradeSettlement.TradePaymentTerms, new iXML.TradePaymentTerms { Description = EntryText(Description), DueDate = EntryDate(DueDate, DueDateFormat), DirectDebitMandateID = EntryText(DirectDebitMandateID) });
        }

        public string get_PaymentTermsDescription(int Index)
        {
            // Index is the term's position in order of adding. An out-of-range index returns "".
            return EntryInRange(ZUGFeRDData.TradeSettlement.TradePaymentTerms, Index) ? EntryText(ZUGFeRDData.TradeSettlement.TradePaymentTerms[Index].Description) : "";
        }

        public void set_PaymentTermsDescription(int Index, string value)
        {
            if (EntryInRange(ZUGFeRDData.TradeSettlement.TradePaymentTerms, Index))
            {
                // Replaces only the description of the chosen term.
                ZUGFeRDData.TradeSettlement.TradePaymentTerms[Index].Description = EntryText(value);
            }
        }

        public string get_PaymentTermsDate(int Index)
        {
            return EntryInRange(ZUGFeRDData.TradeSettlement.TradePaymentTerms, Index) ? EntryText(ZUGFeRDData.TradeSettlement.TradePaymentTerms[Index].DueDate.Document_Date) : "";
        }

        public void set_PaymentTermsDate(int Index, string value)
        {
            if (EntryInRange(ZUGFeRDData.TradeSettlement.TradePaymentTerms, Index))
            {
                // Keeps the term's stored format and falls back to "102" when it is blank.
                ZUGFeRDData.TradeSettlement.TradePaymentTerms[Index].DueDate = EntryDate(value, ZUGFeRDData.TradeSettlement.TradePaymentTerms[Index].DueDate.Document_DateFormat);
            }
        }

        public void WriteBillingPeriod(string StartDateTime, string EndDateTime, [Optional, DefaultParameterValue("102")] string DateFormat)
        {
            // This is the invoice-wide period, replaced on each call. Both dates share one format.
            ZUGFeRDData.TradeSettlement.BillingSpecifiedPeriod = new iXML.BillingPeriod { StartDateTime = EntryDate(StartDateTime, DateFormat), EndDateTime = EntryDate(EndDateTime, DateFormat) };
        }

        public void GetBillingPeriod(ref string StartDateTime, ref string EndDateTime, [Optional, DefaultParameterValue("102")] ref string DateFormat)
        {
            StartDateTime = EntryText(ZUGFeRDData.TradeSettlement.BillingSpecifiedPeriod.StartDateTime.Document_Date);
            EndDateTime = EntryText(ZUGFeRDData.TradeSettlement.BillingSpecifiedPeriod.EndDateTime.Document_Date);
            // The format is read from the start date only.
            DateFormat = EntryFormat(ZUGFeRDData.TradeSettlement.BillingSpecifiedPeriod.StartDateTime.Document_DateFormat);
        }

        public void AddReceivableSpecifiedTradeAccountingAccount(string ID, [Optional, DefaultParameterValue("")] string TypeCode)
        {
            // Accounts are appended, with a blank TypeCode kept as "".
            AppendEntry(ref ZUGFeRDData.TradeSettlement.ReceivedSpecifiedTradeAccountingAccount, new iXML.ReceivableSpecifiedTradeAccountingAccount { ID = EntryText(ID), TypeCode = EntryText(TypeCode) });
        }

        #endregion

        #region References and dates

        public void AddBuyerOrderReferencedDocument(string DocumentID, string DocumentDate, string DocumentDateFormat, [Optional, DefaultParameterValue("")] string IssuerAssignedID, [Optional, DefaultParameterValue("")] string LineID)
        {
            // Replaces the buyer's single order reference. A blank IssuerAssignedID takes
            // DocumentID.
            ZUGFeRDData.Buyer.OrderReferencedDocument = EntryDoc(DocumentID, DocumentDate, DocumentDateFormat, IssuerAssignedID, LineID);
        }

        public void AddContractReferencedDocument(string IssuerAssignedID, [Optional, DefaultParameterValue("")] string DocumentDate, [Optional, DefaultParameterValue("")] string DocumentDateFormat)
        {
            iXML.DocumentDate D = EntryDate(DocumentDate, DocumentDateFormat);
            // The contract reference sits at settlement level and is replaced on each call.
            ZUGFeRDData.TradeSettlement.ContractReferencedDocument = new iXML.ContractReferencedDocument { IssuerAssignedID = EntryText(IssuerAssignedID), Document_Date = D.Document_Date, Document_DateFormat = D.Document_DateFormat };
        }

        public void AddSpecifiedProcuringProject(string ProjectID, [Optional, DefaultParameterValue("")] string ProjectName)
        {
            // A second call replaces the project.
            ZUGFeRDData.TradeSettlement.SpecifiedProcuringProject = new iXML.SpecifiedProcuringProject { ID = EntryText(ProjectID), Name = EntryText(ProjectName) };
        }

        public void AddDeliveryNote(string DocumentID, string DocumentDate, string DocumentDateFormat, [Optional, DefaultParameterValue("")] string LineID)
        {
            // The empty IssuerAssignedID makes EntryDoc copy DocumentID into it.
            ZUGFeRDData.SupplyChain.DeliveryNote = EntryDoc(DocumentID, DocumentDate, DocumentDateFormat, "", LineID);
        }

        public void SetDespatchAdviceReferencedDocument(string IssuerAssignedID, [Optional, DefaultParameterValue("")] string FormattedIssueDateTime, [Optional, DefaultParameterValue("")] string Format)
        {
            iXML.DocumentDate D = EntryDate(FormattedIssueDateTime, Format);
            // The despatch advice is replaced on each call, with "102" as the format when it is
            // blank.
            ZUGFeRDData.SupplyChain.DespatchAdviceReferencedDocument = new iXML.DespatchAdviceReferenced { IssuerAssignedID = EntryText(IssuerAssignedID), Document_Date = D.Document_Date, Document_DateFormat = D.Document_DateFormat };
        }

        public void SetActualDeliveryDate(string OccurrenceDateTime, [Optional, DefaultParameterValue("102")] string Format)
        {
            // The date is stored as text. A blank Format becomes "102".
            ZUGFeRDData.SupplyChain.ActualDeliveryDate = EntryDate(OccurrenceDateTime, Format);
        }

        public void GetActualDeliveryDate(ref string OccurrenceDateTime, [Optional, DefaultParameterValue("102")] ref string Format)
        {
            OccurrenceDateTime = EntryText(ZUGFeRDData.SupplyChain.ActualDeliveryDate.Document_Date);
            // A date that was never set comes back as "" with "102".
            Format = EntryFormat(ZUGFeRDData.SupplyChain.ActualDeliveryDate.Document_DateFormat);
        }

        public void AddAdditionalReferencedDocument(string ID, string ReferenceTypeCode, [Optional, DefaultParameterValue("")] string IssueDateTime, [Optional, DefaultParameterValue("")] string Document_DateFormat, [Optional, DefaultParameterValue("")] string LineID)
        {
            // Appended to the buyer's list without an attachment. Name and TypeCode stay "" as
            // EntryDoc set them.
            AppendEntry(ref ZUGFeRDData.Buyer.AdditionalReferencedDocument, EntryDoc(ID, IssueDateTime, Document_DateFormat, "", LineID, ReferenceTypeCode));
        }

        /// <summary>
        /// OrderReferencedDocument has no URIID of its own: its ID carries the URIID here. FileName
        /// names the file whose content the XML is to carry.
        /// </summary>
        public void Add_AdditionalReferencedDocument(string IssuerAssignedID, string URIID, [Optional, DefaultParameterValue("916")] string TypeCode, [Optional, DefaultParameterValue("")] string Name, [Optional, DefaultParameterValue("")] string MimeCode, [Optional, DefaultParameterValue("")] string FileName, [Optional, DefaultParameterValue("")] string IssueDateTime, [Optional, DefaultParameterValue("")] string Document_DateFormat, [Optional, DefaultParameterValue("")] string ReferenceTypeCode, [Optional, DefaultParameterValue("")] string MimeType)
        {
            // URIID is passed as EntryDoc's ID, as the summary says. Its fallback would copy URIID
            // into IssuerAssignedID.
            iXML.OrderReferencedDocument D = EntryDoc(URIID, IssueDateTime, Document_DateFormat, IssuerAssignedID, "", ReferenceTypeCode);
            // Overwriting with the caller's own value undoes that fallback, so a blank
            // IssuerAssignedID stays "" here.
            D.IssuerAssignedID = EntryText(IssuerAssignedID);
            D.TypeCode = EntryText(TypeCode);
            D.Name = EntryText(Name);
            // Only the file name is stored. The file is neither read nor checked here.
            D.AttachmentBinaryObject = new iXML.DocFile { mimeCode = EntryText(MimeCode), FileName = EntryText(FileName), MimeType = EntryText(MimeType) };
            AppendEntry(ref ZUGFeRDData.Buyer.AdditionalReferencedDocument, D);
        }

        private bool EntryFileExists(string FilePath)
        {
            // File.Exists returns false, without throwing, for null, empty or invalid paths and
            // for files the caller may not read.
            if (File.Exists(FilePath))
            {
                return true;
            }
            SetError("File not found: " + EntryText(FilePath));
            return false;
        }

        public bool Add_AdditionalReferencedFile(string FilePath, string IssuerAssignedID, string URIID, string TypeCode, [Optional, DefaultParameterValue("")] string Name, [Optional, DefaultParameterValue("")] string ReferenceTypeCode, [Optional, DefaultParameterValue("")] string IssueDateTime, [Optional, DefaultParameterValue("")] string Document_DateFormat, [Optional, DefaultParameterValue("")] string MimeType)
        {
            // The file is checked first, and nothing is appended when it is missing.
            if (!EntryFileExists(FilePath))
            {
                return false;
            }
            // MimeType fills both the mime code and the mime type, and FilePath becomes the stored
            // file name.
            Add_AdditionalReferencedDocument(IssuerAssignedID, URIID, TypeCode, Name, MimeType, FilePath, IssueDateTime, Document_DateFormat, ReferenceTypeCode, MimeType);
            return true;
        }

        /// <summary>
        /// PositionNo is the item's ID as AddProduct_* returned it; the global ultimate customer order
        /// belongs to the invoice, not to an item.
        /// </summary>
        public bool Add_ReferencedDocument(iXML.WhichReferencedDocument Doctype, long PositionNo, string IssuerAssignedID, string ReferencedLineID, [Optional, DefaultParameterValue("")] string IssueDateTime, [Optional, DefaultParameterValue("")] string Document_DateFormat)
        {
            // IssuerAssignedID serves as both ID and IssuerAssignedID. The reference is built
            // before the kind is checked.
            iXML.OrderReferencedDocument D = EntryDoc(IssuerAssignedID, IssueDateTime, Document_DateFormat, IssuerAssignedID, ReferencedLineID);
            if (Doctype == iXML.WhichReferencedDocument.GLOBAL_UltimateCustomerOrderReferencedDocument)
            {
                // The invoice-wide kind is appended whatever PositionNo is, and it never fails.
                AppendEntry(ref ZUGFeRDData.Buyer.UltimateCustomerOrderReferencedDocument, D);
                return true;
            }
            // Checked against the index of TradeItems, not the position number. An unknown kind
            // with a bad index reports the index error first.
            if (!EntryInRange(ZUGFeRDData.TradeItems, PositionNo))
            {
                return false;
            }
            // The ref local makes the assignments below change the stored item itself rather than
            // a copy.
            ref iXML.TradeAgreement A = ref ZUGFeRDData.TradeItems[PositionNo].TradeAgreement;
            switch (Doctype)
            {
                case iXML.WhichReferencedDocument.BuyerOrderReferencedDocument: A.BuyerOrderReferencedDocument = D; break;
                case iXML.WhichReferencedDocument.QuotationReferencedDocument: A.QuotationReferencedDocument = D; break;
                case iXML.WhichReferencedDocument.ContractReferencedDocument: A.ContractReferencedDocument = D; break;
                case iXML.WhichReferencedDocument.UltimateCustomerOrderReferencedDocument: A.UltimateCustomerOrderReferencedDocument = D; break;
                // Each per-item kind replaces that item's earlier reference of the same kind. Any
                // other value records an error and returns false.
                default:
                    SetError("Referenced document type not specified");
                    return false;
            }
            return true;
        }

        public bool Add_ReferencedDocumentVBA(int Doctype, int PositionNo, string IssuerAssignedID, string ReferencedLineID, string IssueDateTime, string Document_DateFormat)
        {
            // Any integer is cast unchecked, and a value that names no kind ends in the default
            // branch.
            return Add_ReferencedDocument((iXML.WhichReferencedDocument)Doctype, PositionNo, IssuerAssignedID, ReferencedLineID, IssueDateTime, Document_DateFormat);
        }

        /// <summary>
        /// Attaches a file to the item whose ID is PositionNO (its line AdditionalReferencedDocument).
        /// </summary>
        public bool Add_ReferencedFile(iXML.WhichReferencedFile ReferencedFileType, long PositionNO, string FilePath, string IssuerAssignedID, string URIID, string LineID, string TypeCode, [Optional, DefaultParameterValue("")] string Name, [Optional, DefaultParameterValue("")] string ReferenceTypeCode, [Optional, DefaultParameterValue("")] string IssueDateTime, [Optional, DefaultParameterValue("")] string Document_DateFormat, [Optional, DefaultParameterValue("")] string MimeType)
        {
            // The file is checked before the index. A missing file returns false without checking
            // the index at all.
            if (!EntryFileExists(FilePath) || !EntryInRange(ZUGFeRDData.TradeItems, PositionNO))
            {
                return false;
            }
            if (ReferencedFileType != iXML.WhichReferencedFile.LineItem_AdditionalReferencedDocument)
            {
                // LineItem_AdditionalReferencedDocument is the only kind handled here.
                SetError("Referenced file type not specified");
                return false;
            }
            // A single Attachment replaces any earlier one on the item. Names stays null when Name
            // is blank, MimeType fills both mime fields, and the format falls back to "102".
            ZUGFeRDData.TradeItems[PositionNO].TradeAgreement.AdditionalReferencedDocument = new iXML.Attachment { IssuerAssignedID = EntryText(IssuerAssignedID), URIID = EntryText(URIID), LineID = EntryText(LineID), TypeCode = EntryText(TypeCode), ReferenceTypeCode = EntryText(ReferenceTypeCode), Names = EntryBlank(Name) ? null : new[] { Name }, AttachmentBinaryObject = new iXML.DocFile { mimeCode = EntryText(MimeType), FileName = FilePath, MimeType = EntryText(MimeType) }, FormattedIssueDateTime = EntryDate(IssueDateTime, Document_DateFormat) };
            return true;
        }

        public bool Add_ReferencedFileVBA(int ReferencedFileType, int PositionNO, string FilePath, string IssuerAssignedID, string URIID, string LineID, string TypeCode, string Name, string ReferenceTypeCode, string IssueDateTime, string Document_DateFormat, string MimeType)
        {
            // The integer is cast unchecked. A value other than the line-item kind fails with an
            // error, after the file and index checks.
            return Add_ReferencedFile((iXML.WhichReferencedFile)ReferencedFileType, PositionNO, FilePath, IssuerAssignedID, URIID, LineID, TypeCode, Name, ReferenceTypeCode, IssueDateTime, Document_DateFormat, MimeType);
        }

        #endregion
    }
}
