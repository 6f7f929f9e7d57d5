using System;
using System.Linq;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using JalroMex.NET;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Xml.XPath;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml.Schema;

namespace AlviNia
{
    [System.Serializable]
    [System.Runtime.InteropServices.Guid("869696A9-48E1-4c45-B28F-2ECE68505B6A")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [Microsoft.VisualBasic.ComClass("869696A9-48E1-4c45-B28F-2ECE68505B6A", "06584123-BA3C-4513-81F9-EB61A50262A8", "03C040BC-FE37-4fee-A950-B88B0F31D5BF")]
    internal partial class XML : XML._XML, iXML, System.Runtime.Serialization.ISerializable
    {
        #region COM GUIDs
        /// <summary>
        /// These three values repeat the strings in the ComClass and Guid attributes above.
        /// Registered COM clients bind to them, so a change here or in the attributes must be made
        /// in both places.
        /// </summary>
        public const string ClassId = "869696A9-48E1-4c45-B28F-2ECE68505B6A";
        public const string InterfaceId = "06584123-BA3C-4513-81F9-EB61A50262A8";
        public const string EventsId = "03C040BC-FE37-4fee-A950-B88B0F31D5BF";
        #endregion

        #region Privates ()

        private iXML.ZUGFeRDVersion ZUGFeRD_Version;
        private bool is_KOSIT;
        private string PDFFileName;
        private JalroMex.NET.PDF pdf;
        private JalroMex.NET.PDF.File_Attachment[] PDFFileAttachments;
        private string _OwnerPass;
        private string[] AdditionalFiles;
        private LicKey LK;
        private bool _licensed;

        /// <summary>
        /// A compile-time constant, so any branch that tests it is fixed when the assembly is
        /// built.
        /// </summary>
        private const bool isRC = false;

        /// <summary>
        /// Each prefix below has a "1" and a "2" URI constant. They are alternative namespace URIs
        /// for the same prefix, and the matching non-constant field holds the one in use.
        /// </summary>
        private const string Prefix = "rsm";
        private string PrefixURI;
        /// <summary>
        /// Of this pair, the "1" URI is the older CrossIndustryDocument namespace and the "2" URI
        /// is the CrossIndustryInvoice namespace.
        /// </summary>
        private const string PrefixURI1 = "urn:ferd:CrossIndustryDocument:invoice:1p0";
        private const string PrefixURI2 = "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100";

        private const string PrefixA = "a";
        private const string PrefixAURI2 = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100";

        private const string PrefixQDT = "qdt";
        private const string PrefixQDTURI1 = "urn:un:unece:uncefact:data:standard:QualifiedDataType:10";
        private const string PrefixQDTURI2 = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100";


        /// <summary>
        /// Unlike the other prefixes, the schema prefix itself changes between the xsi and xs
        /// forms, not just its URI.
        /// </summary>
        private string Prefixxs;
        private const string Prefixxs1 = "xsi";
        private const string Prefixxs2 = "xs";
        private string PrefixxsURI;
        private const string PrefixxsURI1 = "http://www.w3.org/2001/XMLSchema-instance";
        private const string PrefixxsURI2 = "http://www.w3.org/2001/XMLSchema";

        private const string PrefixRAM = "ram";
        private string PrefixRAMURI;
        private const string PrefixRAMURI1 = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:12";
        private const string PrefixRAMURI2 = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100";
        private const string PrefixUDT = "udt";
        private string PrefixUDTURI;
        private const string PrefixUDTURI1 = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:15";
        private const string PrefixUDTURI2 = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100";

        private string SpecifiedDocumentContextParameterSTR;
        /// <summary>
        /// The ZUGFeRD Data
        /// </summary>
        public iXML.ZUGFeRD ZUGFeRDData;
        private string Version;

        public string Last_Error;
        //'Last Error Message
        public int Last_Error_Code;
        //'Last Error value

        private long XmlDocumentWalkerLocker;
        private string LicenseString;

        //for savedebug
        public string SaveDebugStr;
        private bool DoSaveDebug;

        private string IsBasicCompliantResult;

        private iXML.TradeItem LastAddedTradeItem;
        private int LastAddedTradeItemID;

        private Microsoft.VisualBasic.Collection LineIDs;
        private int LineIDCounter;
        private bool ASCIIOnSave;
        private bool NoUTF8;
        private string DocType;

        private System.Globalization.CultureInfo LocaleBackup;
        private bool LocaleSet;


        #endregion


        #region Privates Container Definitions


        /// <summary>
        /// all trade items
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.Guid("47917691-C8E3-45F1-8959-74BD19400BD0")]
        [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
        [Microsoft.VisualBasic.ComClass("47917691-C8E3-45F1-8959-74BD19400BD0", "43DBB408-837F-4EBA-89DA-7F13EDE42599", "4D250546-0022-406A-A676-8B1922B0D117")]
        public partial class InvoiceTradeItems : InvoiceTradeItems._InvoiceTradeItems, System.Runtime.Serialization.ISerializable
        {


            #region COM GUIDs
            /// <summary>
            /// Must stay identical to the Guid and ComClass attribute strings on InvoiceTradeItems.
            /// The interface GUID also appears on _InvoiceTradeItems.
            /// </summary>
            public const string ClassId = "47917691-C8E3-45F1-8959-74BD19400BD0";
            public const string InterfaceId = "43DBB408-837F-4EBA-89DA-7F13EDE42599";
            public const string EventsId = "4D250546-0022-406A-A676-8B1922B0D117";
            #endregion


            private iXML.TradeItem[] _TradeItems;

            private XML.InvoiceTradeItems.InvoiceTradeItem _WorkItem;

            /// <summary>
            /// Builds a fresh wrapper on every call and keeps only the latest one in _WorkItem. An
            /// index outside _TradeItems throws IndexOutOfRangeException.
            /// </summary>
            public XML.InvoiceTradeItems.InvoiceTradeItem get_Item(int Index)
            {
                _WorkItem = new XML.InvoiceTradeItems.InvoiceTradeItem(ref _TradeItems[Index]);
                return _WorkItem;
            }
            public void set_Item(int Index, XML.InvoiceTradeItems.InvoiceTradeItem value)
            {
                _WorkItem = value;


                // Only the underlying TradeItem of the wrapper is stored in the array. A null
                // value throws before anything is written.
                _TradeItems[Index] = value.Item;
            }





            /// <summary>
            /// a single trade item
            /// </summary>
            [System.Serializable]
            [Microsoft.VisualBasic.ComClass("B842D0CE-9998-473C-90FB-615341966032", "0E1625C3-C589-4833-8688-111BAE3D8574", "D939DA30-AE5E-48B3-8E69-EB539CA438C7")]
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            [System.Runtime.InteropServices.Guid("B842D0CE-9998-473C-90FB-615341966032")]
            public partial class InvoiceTradeItem : InvoiceTradeItem._InvoiceTradeItem, System.Runtime.Serialization.ISerializable
            {

                #region COM GUIDs
                /// <summary>
                /// Must stay identical to the Guid and ComClass attribute strings on
                /// InvoiceTradeItem. InterfaceId is repeated on _InvoiceTradeItem below.
                /// </summary>
                public const string ClassId = "B842D0CE-9998-473C-90FB-615341966032";
                public const string InterfaceId = "0E1625C3-C589-4833-8688-111BAE3D8574";
                public const string EventsId = "D939DA30-AE5E-48B3-8E69-EB539CA438C7";
                #endregion

                #region Item index level
                private iXML.TradeItem _T_Item;
                #endregion

                #region Convenience public properties (TradeItem substructures)

                /// <summary>
                /// a single TradeItemNote
                /// </summary>
                public iXML.TradeItemNote[] TradeItemNotes
                {
                    get
                    {
                        return _T_Item.Note;
                    }
                    set
                    {

                        _T_Item.Note = value;
                    }
                }
                /// <summary>
                /// get a single TradeItemNote
                /// </summary>
                /// <param name="Index"></param>
                public iXML.TradeItemNote get_TradeItemNote(int Index)
                {
                    return _T_Item.Note[Index];
                }
                /// <summary>
                /// set a single TradeItemNote
                /// </summary>
                /// <param name="Index"></param>
                public void set_TradeItemNote(int Index, iXML.TradeItemNote value)
                {

                    _T_Item.Note[Index] = value;
                }

                /// <summary>
                /// trade agreement info
                /// </summary>
                /// <returns></returns>
                public iXML.TradeAgreement TradeAgreement
                {
                    get
                    {
                        return _T_Item.TradeAgreement;
                    }
                    set 
                    {
                        _T_Item.TradeAgreement = value;
                    }
                }

                /// <summary>
                /// trade delivery data
                /// </summary>
                public iXML.TradeDelivery TradeDelivery
                {
                    get
                    {
                        return _T_Item.TradeDelivery;
                    }
                    set
                    {
                        _T_Item.TradeDelivery = value;
                    }
                }

                /// <summary>
                /// trade settlement data for current item
                /// </summary>
                public iXML.TradeItemSettlement TradeSettlement
                {
                    get
                    {
                        return _T_Item.TradeSettlement;
                    }
                    set
                    {
                        _T_Item.TradeSettlement = value;
                    }
                }

                /// <summary>
                /// information about the sold product
                /// </summary>
                public iXML.TradeProduct TradeProduct
                {
                    get
                    {
                        return _T_Item.TradeProduct;
                    }
                    set
                    {
                        _T_Item.TradeProduct = value;
                    }
                }
                /// <summary>
                /// product id from seller
                /// </summary>
                public string TradeProductSellerAssignedID
                {
                    get
                    {
                        return _T_Item.TradeProduct.SellerAssignedID;
                    }
                    set
                    {
                        _T_Item.TradeProduct.SellerAssignedID = value;
                    }
                }
                /// <summary>
                /// product id from buyer
                /// </summary>
                public string TradeProductBuyerAssignedID
                {
                    get
                    {
                        return _T_Item.TradeProduct.BuyerAssignedID;
                    }
                    set
                    {
                        _T_Item.TradeProduct.BuyerAssignedID = value;
                    }
                }
                /// <summary>
                /// for example product ean number = global id
                /// </summary>
                public string TradeProductGlobalID
                {
                    get
                    {
                        return _T_Item.TradeProduct.GlobalID.GlobalID;
                    }
                    set
                    {
                        _T_Item.TradeProduct.GlobalID.GlobalID = value;
                    }
                }
                /// <summary>
                /// meaning of global id, Ean numbers = 0160?
                /// should be = http://www.opentrans.de = 0009
                /// </summary>
                public string TradeProductGlobalIDschemeID
                {
                    get
                    {
                        return _T_Item.TradeProduct.GlobalID.GlobalID_schemeID;
                    }
                    set
                    {
                        _T_Item.TradeProduct.GlobalID.GlobalID_schemeID = value;
                    }
                }
                /// <summary>
                /// name of the product
                /// </summary>
                public string TradeProductName
                {
                    get
                    {
                        return _T_Item.TradeProduct.Name.Value;
                    }
                    set
                    {
                        _T_Item.TradeProduct.Name.Value = value;
                    }
                }
                /// <summary>
                /// language id of product name - obsolete
                /// </summary>
                public string TradeProductNameLanguageID
                {
                    get
                    {
                        return _T_Item.TradeProduct.Name.LanguageID;
                    }
                    set
                    {
                        _T_Item.TradeProduct.Name.LanguageID = value;
                    }
                }
                /// <summary>
                /// language id of the product description - obsolete
                /// </summary>
                public string TradeProductDescriptionLanguageID
                {
                    get
                    {
                        return _T_Item.TradeProduct.Description.LanguageID;
                    }
                    set
                    {
                        _T_Item.TradeProduct.Description.LanguageID = value;
                    }
                }

                #endregion

                #region INVOICE Item Interface
                /// <summary>
                /// This GUID equals InvoiceTradeItem.InterfaceId. COM clients reach the item
                /// through it, so both must change together or not at all.
                /// </summary>
                [System.Runtime.InteropServices.Guid("0E1625C3-C589-4833-8688-111BAE3D8574")]
                [System.Runtime.InteropServices.ComVisible(true)]
                public interface _InvoiceTradeItem
                {
                    /// <summary>
                    /// the single item of the container
                    /// </summary>
                    [System.Runtime.InteropServices.DispId(1)]
                    iXML.TradeItem Item { [System.Runtime.InteropServices.DispId(1)] get;}
                    /// <summary>
                    /// No summary is given for DispIds 2 and 8 to 16; their meaning follows the
                    /// matching properties on InvoiceTradeItem. DispId 3 is not assigned in this
                    /// interface.
                    /// </summary>
                    [System.Runtime.InteropServices.DispId(2)]
                    iXML.TradeItemNote[] TradeItemNotes { [System.Runtime.InteropServices.DispId(2)] get; [System.Runtime.InteropServices.DispId(2)] set; }

                    /// <summary>
                    /// trade agreement info
                    /// </summary>
                    /// <returns></returns>
                    [System.Runtime.InteropServices.DispId(4)]
                    iXML.TradeAgreement TradeAgreement { [System.Runtime.InteropServices.DispId(4)] get; [System.Runtime.InteropServices.DispId(4)] set; }
                    /// <summary>
                    /// trade delivery data
                    /// </summary>
                    [System.Runtime.InteropServices.DispId(5)]
                    iXML.TradeDelivery TradeDelivery { [System.Runtime.InteropServices.DispId(5)] get; [System.Runtime.InteropServices.DispId(5)] set; }
                    /// <summary>
                    /// general trade data for this item ( taxes, communication ids...)
                    /// </summary>
                    [System.Runtime.InteropServices.DispId(6)]
                    iXML.TradeItemSettlement TradeSettlement { [System.Runtime.InteropServices.DispId(6)] get; [System.Runtime.InteropServices.DispId(6)] set; }
                    /// <summary>
                    /// product data ( id, buyerid, description,name...)
                    /// </summary>
                    [System.Runtime.InteropServices.DispId(7)]
                    iXML.TradeProduct TradeProduct { [System.Runtime.InteropServices.DispId(7)] get; [System.Runtime.InteropServices.DispId(7)] set; }
                    [System.Runtime.InteropServices.DispId(8)]
                    string TradeProductSellerAssignedID { [System.Runtime.InteropServices.DispId(8)] get; [System.Runtime.InteropServices.DispId(8)] set; }
                    [System.Runtime.InteropServices.DispId(9)]
                    string TradeProductBuyerAssignedID { [System.Runtime.InteropServices.DispId(9)] get; [System.Runtime.InteropServices.DispId(9)] set; }
                    [System.Runtime.InteropServices.DispId(10)]
                    string TradeProductGlobalID { [System.Runtime.InteropServices.DispId(10)] get; [System.Runtime.InteropServices.DispId(10)] set; }
                    [System.Runtime.InteropServices.DispId(11)]
                    string TradeProductGlobalIDschemeID { [System.Runtime.InteropServices.DispId(11)] get; [System.Runtime.InteropServices.DispId(11)] set; }
                    [System.Runtime.InteropServices.DispId(12)]
                    string TradeProductName { [System.Runtime.InteropServices.DispId(12)] get; [System.Runtime.InteropServices.DispId(12)] set; }
                    [System.Runtime.InteropServices.DispId(13)]
                    string TradeProductNameLanguageID { [System.Runtime.InteropServices.DispId(13)] get; [System.Runtime.InteropServices.DispId(13)] set; }
                    [System.Runtime.InteropServices.DispId(14)]
                    string TradeProductDescriptionLanguageID { [System.Runtime.InteropServices.DispId(14)] get; [System.Runtime.InteropServices.DispId(14)] set; }
                    /// <summary>
                    /// positionnumber = LineID - OBSOLETE can only exist once per positon
                    /// </summary>
                    [System.Runtime.InteropServices.DispId(15)]
                    string PositionNumber_LineID { [System.Runtime.InteropServices.DispId(15)] get; [System.Runtime.InteropServices.DispId(15)] set; }
                    [System.Runtime.InteropServices.DispId(16)]
                    void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context);
                }
                #endregion
            }
            /// <summary>
            /// get/set a single trade item
            /// </summary>

            [System.Runtime.InteropServices.Guid("43DBB408-837F-4EBA-89DA-7F13EDE42599")]
            [System.Runtime.InteropServices.ComVisible(true)]
            public interface _InvoiceTradeItems
            {

                /// <summary>
                /// the entire collection behind the container
                /// </summary>
                [System.Runtime.InteropServices.DispId(1)]
                iXML.TradeItem[] Items { [System.Runtime.InteropServices.DispId(1)] get; }
                /// <summary>
                /// number of elements in the container
                /// </summary>

                [System.Runtime.InteropServices.DispId(2)]
                int ItemCount { [System.Runtime.InteropServices.DispId(2)] get; }
                /// <summary>
                /// DispId 3 is unused in this interface. New members can take free numbers, but
                /// existing numbers must not move because late-bound callers use them.
                /// </summary>
                [System.Runtime.InteropServices.DispId(4)]
                void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context);
            }

        }



        #region COM Interface - Interface iXML
        /// <summary>
        /// zugferd iXML class interface
        /// </summary>
        [System.Runtime.InteropServices.Guid("06584123-BA3C-4513-81F9-EB61A50262A8")]
        [System.Runtime.InteropServices.ComVisible(true)]
        public interface _XML
        {
            /// <summary>
            /// internal
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="args"></param>
            [System.Runtime.InteropServices.DispId(1)]
            void MyHandler(object sender, System.UnhandledExceptionEventArgs args);
            [System.Runtime.InteropServices.DispId(5)]
            iXML.TradeItem get_SingleTradeItem(int Trade_Item_ID);


            /// <summary>
            /// The getter and setter of URIUniversalCommunication carry different DispIds, 8 and 9,
            /// so COM sees them as two separate methods rather than one property.
            /// </summary>
            [System.Runtime.InteropServices.DispId(8)]
            string get_URIUniversalCommunication([System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(true)] bool UseSeller, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string schemeID);


            [System.Runtime.InteropServices.DispId(9)]
            void set_URIUniversalCommunication(string URI, string schemeID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(true)] bool UseSeller);


            /// <summary>
            /// positionszeile
            /// </summary>
            [System.Runtime.InteropServices.DispId(11)]
            iXML.TradeItem get_Trade_Item(int Index);
            /// <summary>
            /// Sharing DispId 11 with get_Trade_Item makes COM treat the pair as one indexed
            /// property. Keep the getter and setter numbers equal.
            /// </summary>
            [System.Runtime.InteropServices.DispId(11)]
            void set_Trade_Item(int Index, iXML.TradeItem value);


            /// <summary>
            /// writetotals abbreviated double - settles in
            /// </summary>
            /// <param name="NettoTotal"></param>
            /// <param name="Total"></param>
            /// <param name="DuePayable"></param>
            /// <param name="TaxableTotal"></param>
            /// <param name="TaxTotal"></param>
            /// <param name="DiscountTotal"></param>
            /// <param name="Prepaid"></param>
            /// <param name="RoundingAmount"></param>
            [System.Runtime.InteropServices.DispId(12)]
            void WriteTotals(string NettoTotal, string Total, string DuePayable, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("0.00")] string TaxableTotal, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("0.00")] string TaxTotal, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("0.00")] string DiscountTotal, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("0.00")] string Prepaid, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("0.00")] string RoundingAmount);


            /// <summary>
            ///writetotals with type double
            /// </summary>
            /// <param name="NettoTotal"></param>
            /// <param name="Total"></param>
            /// <param name="DuePayable"></param>
            /// <param name="TaxableTotal"></param>
            /// <param name="TaxTotal"></param>
            /// <param name="DiscountTotal"></param>
            /// <param name="Prepaid"></param>
            /// <param name="RoundingAmount"></param>
            [System.Runtime.InteropServices.DispId(15)]
            void WriteTotals(double NettoTotal, double Total, double DuePayable, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double TaxableTotal, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double TaxTotal, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double DiscountTotal, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double Prepaid, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double RoundingAmount);


            /// <summary>
            /// buyer contact person optional
            /// </summary>
            /// <param name="Person_Name"></param>
            /// <param name="Department"></param>
            /// <param name="email"></param>
            /// <param name="Telephone"></param>
            /// <param name="FAX"></param>
            [System.Runtime.InteropServices.DispId(16)]
            void WriteBuyerContactPerson(string Person_Name, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Department, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string email, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Telephone, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string FAX);


            /// <summary>
            /// seller contact person optional
            /// </summary>
            /// <param name="Person_Name"></param>
            /// <param name="Department"></param>
            /// <param name="email"></param>
            /// <param name="Telephone"></param>
            /// <param name="FAX"></param>
            [System.Runtime.InteropServices.DispId(17)]
            void WriteSellerContactPerson(string Person_Name, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Department, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string email, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Telephone, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string FAX);


            /// <summary>
            /// writeshiptotradeparty OBSOLETE
            /// </summary>
            /// <param name="CompanyName"></param>
            /// <param name="PostCode"></param>
            /// <param name="City"></param>
            /// <param name="Streetline1"></param>
            /// <param name="Streetline2"></param>
            /// <param name="CountryCode_2Letter_ISO"></param>
            /// <param name="CustomerNo"></param>
            /// <param name="VAT_No"></param>
            /// <param name="Leitweg_ID"></param>
            /// <param name="Streetline3"></param>
            [System.Runtime.InteropServices.DispId(18)]
            void WriteShipToTradeParty(string CompanyName, string PostCode, string City, string Streetline1, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Streetline2, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CountryCode_2Letter_ISO, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CustomerNo, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string VAT_No, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Leitweg_ID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Streetline3);


            /// <summary>
            ///writeinvoiceetradeparty
            /// </summary>
            /// <param name="CompanyName"></param>
            /// <param name="PostCode"></param>
            /// <param name="City"></param>
            /// <param name="Streetline1"></param>
            /// <param name="Streetline2"></param>
            /// <param name="CountryCode_2Letter_ISO"></param>
            /// <param name="CustomerNo"></param>
            /// <param name="VAT_No"></param>
            /// <param name="Leitweg_ID"></param>
            /// <param name="Streetline3"></param>
            [System.Runtime.InteropServices.DispId(19)]
            void WriteInvoiceeTradeParty(string CompanyName, string PostCode, string City, string Streetline1, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Streetline2, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CountryCode_2Letter_ISO, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CustomerNo, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string VAT_No, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Leitweg_ID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Streetline3);


            /// <summary>
            /// writebuyertradeparty
            /// </summary>
            /// <param name="CompanyName"></param>
            /// <param name="PostCode"></param>
            /// <param name="City"></param>
            /// <param name="Streetline1"></param>
            /// <param name="Streetline2"></param>
            /// <param name="CountryCode_2Letter_ISO"></param>
            /// <param name="CustomerNo"></param>
            /// <param name="VAT_No"></param>
            /// <param name="Leitweg_ID"></param>
            /// <param name="Streetline3"></param>
            [System.Runtime.InteropServices.DispId(20)]
            void WriteBuyer(string CompanyName, string PostCode, string City, string Streetline1, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Streetline2, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CountryCode_2Letter_ISO, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CustomerNo, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string VAT_No, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Leitweg_ID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Streetline3);


            /// <summary>
            /// writesellertradeparty
            /// </summary>
            /// <param name="CompanyName"></param>
            /// <param name="PostCode"></param>
            /// <param name="City"></param>
            /// <param name="Streetline1"></param>
            /// <param name="Streetline2"></param>
            /// <param name="CountryCode_2Letter_ISO"></param>
            /// <param name="VAT_No"></param>
            /// <param name="Streetline3"></param>
            [System.Runtime.InteropServices.DispId(21)]
            void WriteSeller(string CompanyName, string PostCode, string City, string Streetline1, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Streetline2, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CountryCode_2Letter_ISO, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string VAT_No, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Streetline3);


            /// <summary>
            /// read from the xml which period is used
            /// </summary>
            /// <param name="StartDateTime"></param>
            /// <param name="EndDateTime"></param>
            /// <param name="DateFormat"></param>
            [System.Runtime.InteropServices.DispId(22)]
            void GetBillingPeriod(ref string StartDateTime, ref string EndDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("102")] ref string DateFormat);

            [System.Runtime.InteropServices.DispId(23)]
            void WriteBillingPeriod(string StartDateTime, string EndDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("102")] string DateFormat);

            [System.Runtime.InteropServices.DispId(24)]
            void ItemWriteBillingPeriod(int ItemNo, string StartDateTime, string EndDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("102")] string DateFormat);

            /// <summary>
            /// a very quick way to add a trade item - unclean way can lead to slow performere for long invoices
            /// </summary>
            /// <param name="PositionID"></param>
            /// <param name="ProductName"></param>
            /// <param name="ProductDescription"></param>
            /// <param name="ProductCode"></param>
            /// <param name="ProductNote"></param>
            /// <param name="BilledQuantity"></param>
            /// <param name="QuantityUnit"></param>
            /// <param name="GrossPrice_Per_Unit"></param>
            /// <param name="CurrencyID"></param>
            /// <param name="Discount_per_Unit"></param>
            /// <param name="DiscountText"></param>
            /// <param name="TAXPercent"></param>
            /// <param name="TaxTypeCode"></param>
            /// <param name="TaxExemptionReason"></param>
            /// <param name="TAXCategoryCode"></param>
            /// <param name="TotalAmount"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(27)]
            int AddProduct_Comfort_Quick(string PositionID, string ProductName, string ProductDescription, string ProductCode, string ProductNote, double BilledQuantity, string QuantityUnit, double GrossPrice_Per_Unit, string CurrencyID, double Discount_per_Unit, string DiscountText, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TAXPercent, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("VAT")] string TaxTypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TaxExemptionReason, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TAXCategoryCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TotalAmount);


            /// <summary>
            /// a very quick way to add a trade item - no line ids
            /// </summary>
            /// <param name="ProductName"></param>
            /// <param name="ProductDescription"></param>
            /// <param name="ProductCode"></param>
            /// <param name="ProductNote"></param>
            /// <param name="BilledQuantity"></param>
            /// <param name="QuantityUnit"></param>
            /// <param name="GrossPrice_Per_Unit"></param>
            /// <param name="CurrencyID"></param>
            /// <param name="Discount_per_Unit"></param>
            /// <param name="DiscountText"></param>
            /// <param name="TAXPercent"></param>
            /// <param name="TaxTypeCode"></param>
            /// <param name="TaxExemptionReason"></param>
            /// <param name="TAXCategoryCode"></param>
            /// <param name="TotalAmount"></param>
            /// <returns></returns>

            [System.Runtime.InteropServices.DispId(28)]
            int AddProduct_Comfort_Quick(string ProductName, string ProductDescription, string ProductCode, string ProductNote, double BilledQuantity, string QuantityUnit, double GrossPrice_Per_Unit, string CurrencyID, double Discount_per_Unit, string DiscountText, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TAXPercent, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("VAT")] string TaxTypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TaxExemptionReason, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TAXCategoryCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TotalAmount);


            /// <summary>
            /// adds a full trade item in comfort level
            /// </summary>
            /// <param name="PositionID"></param>
            /// <param name="Note"></param>
            /// <param name="SellerAssignedID"></param>
            /// <param name="BilledQuantity"></param>
            /// <param name="QuantityUnit"></param>
            /// <param name="ProductName"></param>
            /// <param name="ProductDescription"></param>
            /// <param name="GrossPrice"></param>
            /// <param name="GrossPriceCurrency"></param>
            /// <param name="BasisQuantity"></param>
            /// <param name="BasisQuantityUnitCode"></param>
            /// <param name="AllowanceChargeIndicator"></param>
            /// <param name="AllowanceAmount"></param>
            /// <param name="AllowanceAmountCurrencyID"></param>
            /// <param name="AllowanceReason"></param>
            /// <param name="NetPrice"></param>
            /// <param name="NetPriceCurrencyID"></param>
            /// <param name="NetPriceBasisQuantity"></param>
            /// <param name="NetPriceBasisQauntityUnit"></param>
            /// <param name="TaxTypeCode"></param>
            /// <param name="TAXCategoryCode"></param>
            /// <param name="TAXPercent"></param>
            /// <param name="TaxExemptionReason"></param>
            /// <param name="TotalAmount"></param>
            /// <param name="TotalAmountCurrencyID"></param>
            /// <param name="GlobalID"></param>
            /// <param name="GlobalIDScheme"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(29)]
            int AddProduct_Comfort(int PositionID, string Note, string SellerAssignedID,
                                    string BilledQuantity, string QuantityUnit,
                                    string ProductName, string ProductDescription,
                                    string GrossPrice, string GrossPriceCurrency,
                                    string BasisQuantity, string BasisQuantityUnitCode,
                                    bool AllowanceChargeIndicator, string AllowanceAmount, string AllowanceAmountCurrencyID, string AllowanceReason, 
                                    string NetPrice, string NetPriceCurrencyID, string NetPriceBasisQuantity, string NetPriceBasisQauntityUnit,
                                    string TaxTypeCode, string TAXCategoryCode, string TAXPercent, string TaxExemptionReason,
                                    string TotalAmount, string TotalAmountCurrencyID, 
                                    [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string GlobalID, 
                                    [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string GlobalIDScheme);


            /// <summary>
            /// adds a full trade item in comfort level
            /// </summary>
            /// <param name="PositionID"></param>
            /// <param name="Note"></param>
            /// <param name="SellerAssignedID"></param>
            /// <param name="BilledQuantity"></param>
            /// <param name="QuantityUnit"></param>
            /// <param name="ProductName"></param>
            /// <param name="ProductDescription"></param>
            /// <param name="GrossPrice"></param>
            /// <param name="GrossPriceCurrency"></param>
            /// <param name="BasisQuantity"></param>
            /// <param name="BasisQuantityUnitCode"></param>
            /// <param name="AllowanceChargeIndicator"></param>
            /// <param name="AllowanceAmount"></param>
            /// <param name="AllowanceAmountCurrencyID"></param>
            /// <param name="AllowanceReason"></param>
            /// <param name="NetPrice"></param>
            /// <param name="NetPriceCurrencyID"></param>
            /// <param name="NetPriceBasisQuantity"></param>
            /// <param name="NetPriceBasisQauntityUnit"></param>
            /// <param name="TaxTypeCode"></param>
            /// <param name="TAXCategoryCode"></param>
            /// <param name="TAXPercent"></param>
            /// <param name="TaxExemptionReason"></param>
            /// <param name="TotalAmount"></param>
            /// <param name="TotalAmountCurrencyID"></param>
            /// <param name="GlobalID"></param>
            /// <param name="GlobalIDScheme"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(30)]
            int AddProduct_Comfort(string PositionID, string Note, string SellerAssignedID,
                                        string BilledQuantity, string QuantityUnit,
                                        string ProductName, string ProductDescription,
                                        string GrossPrice, string GrossPriceCurrency,
                                        string BasisQuantity, string BasisQuantityUnitCode,
                                        bool AllowanceChargeIndicator, string AllowanceAmount, string AllowanceAmountCurrencyID, string AllowanceReason,
                                        string NetPrice, string NetPriceCurrencyID, string NetPriceBasisQuantity, string NetPriceBasisQauntityUnit,
                                        string TaxTypeCode, string TAXCategoryCode, string TAXPercent, string TaxExemptionReason,
                                        string TotalAmount, string TotalAmountCurrencyID,
                                        [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string GlobalID,
                                        [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string GlobalIDScheme);


            /// <summary>
            /// adds a trade item with fewer bits on the comfort invoice level
            /// </summary>
            /// <param name="BilledQuantity"></param>
            /// <param name="QuantityUnit"></param>
            /// <param name="ProductName"></param>
            /// <param name="ProductDescription"></param>
            /// <param name="GrossPrice"></param>
            /// <param name="NetPrice"></param>
            /// <param name="NetPriceBasisQuantity"></param>
            /// <param name="CurrencyID"></param>
            /// <returns></returns>

            [System.Runtime.InteropServices.DispId(31)]
            int AddProduct_Basic(string BilledQuantity, string QuantityUnit,
                                        string ProductName, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string ProductDescription,
                                        [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string GrossPrice,
                                        [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string NetPrice, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string NetPriceBasisQuantity,
                                        [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CurrencyID);

            /// <summary>
            /// sets global zugfed structure from an object
            /// workaround for idispatch - use polymorphing and avoid it
            /// </summary>
            /// <param name="ZugferdObj"></param>
            [System.Runtime.InteropServices.DispId(35)]
            void setZUGFeRD_StructureOBJ(ref object ZugferdObj);

            /// <summary>
            /// returns the decimal formatted sum of de-,inc- taxable,tax and total amount
            /// </summary>
            /// <param name="SummationType"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(36)]
            string GetMonetarySummation(iXML.SummationType SummationType);

            /// <summary>
            /// adds a monetary summation for the doc
            /// </summary>
            /// <param name="Amount"></param>
            /// <param name="SummationType"></param>
            /// <param name="CurrencyID"></param>
            [System.Runtime.InteropServices.DispId(37)]
            void AddMonetarySummation(string Amount, iXML.SummationType SummationType, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CurrencyID);

            /// <summary>
            /// read legal terms
            /// </summary>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(38)]
            string get_PaymentTermsDescription(int Index);
            /// <summary>
            /// write legal terms  - for invoice
            /// </summary>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(38)]
            void set_PaymentTermsDescription(int Index, string value);
            /// <summary>
            /// read legal terms
            /// </summary>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(39)]
            string get_PaymentTermsDate(int Index);
            /// <summary>
            /// write legal terms
            /// </summary>
            [System.Runtime.InteropServices.DispId(39)]
            void set_PaymentTermsDate(int Index, string value);
            /// <summary>
            /// adds an array containing payment conditions for the invoice
            /// </summary>
            /// <param name="Description"></param>
            /// <param name="DueDate"></param>
            /// <param name="DueDateFormat"></param>
            /// <param name="DirectDebitMandateID"></param>
            [System.Runtime.InteropServices.DispId(40)]
            void AddTradePaymentTerms(string Description, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DueDate, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DueDateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DirectDebitMandateID);

            /// <summary>
            /// adds a logistics service charge - unclear description
            /// </summary>
            /// <param name="Description"></param>
            /// <param name="AppliedAmount"></param>
            /// <param name="AppliedAmountCurrencyID"></param>
            /// <param name="TypeCode"></param>
            /// <param name="CategoryCode"></param>
            /// <param name="ApplicablePercent"></param>
            [System.Runtime.InteropServices.DispId(41)]
            void AddLogisticsServiceCharge(string Description, string AppliedAmount, string AppliedAmountCurrencyID, string TypeCode, string CategoryCode, string ApplicablePercent);

            /// <summary>
            /// adds a trade allowance charge usually a charge or a discount
            /// </summary>
            /// <param name="ChargeIndicator"></param>
            /// <param name="BasisAmount"></param>
            /// <param name="BasisAmountCurrencyID"></param>
            /// <param name="ActualAmount"></param>
            /// <param name="ActualAmountCurrencyID"></param>
            /// <param name="TypeCode"></param>
            /// <param name="CategoryCode"></param>
            /// <param name="ApplicablePercent"></param>
            /// <param name="Reason"></param>
            [System.Runtime.InteropServices.DispId(42)]
            void AddTradeAllowanceCharge(bool ChargeIndicator, string BasisAmount, string BasisAmountCurrencyID, string ActualAmount, string ActualAmountCurrencyID,
                                            string TypeCode, string CategoryCode, string ApplicablePercent,
                                            [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Reason);

            /// <summary>
            /// read taxbasisamount per item if more then one
            /// </summary>
            /// <returns></returns>

            [System.Runtime.InteropServices.DispId(44)]
            string get_TradeTaxBasisAmount(long Index);
            /// <summary>
            /// write taxbasisamount per item if more then one - important: write taxes before tradeitems
            /// </summary>
            /// <returns></returns>

            [System.Runtime.InteropServices.DispId(44)]
            void set_TradeTaxBasisAmount(long Index, string value);
            /// <summary>
            /// read the trade tax percentage if more then one
            /// </summary>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(45)]
            string get_TradeTaxPercent(long Index);
            /// <summary>
            /// write tax percentage if more then one - important: write taxes before tradeitems
            /// </summary>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(45)]
            void set_TradeTaxPercent(long Index, string value);
            /// <summary>
            /// read traden tax type if more then one
            /// </summary>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(46)]
            string get_TradeTaxType(long Index);
            /// <summary>
            /// write taxes type if more then one - important: write taxes before tradeitems
            /// </summary>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(46)]
            void set_TradeTaxType(long Index, string value);
            /// <summary>
            /// read tradetax category if more then one
            /// </summary>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(47)]
            string get_TradeTaxCategory(long Index);

            /// <summary>
            /// write tradetax type if more then one - important: write taxes before tradeitems
            /// </summary>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(47)]
            void set_TradeTaxCategory(long Index, string value);
            /// <summary>
            /// adds a trade tax type - vat = E.g. , VAT
            /// </summary>
            /// <param name="CalculatedAmount"></param>
            /// <param name="CalculatedAmountCurrencyID"></param>
            /// <param name="BasisAmount"></param>
            /// <param name="BasisAmountCurrencyID"></param>
            /// <param name="TypeCode"></param>
            /// <param name="CategoryCode"></param>
            /// <param name="ApplicablePercent"></param>
            /// <param name="ExemptionReason"></param>
            /// <param name="TaxPointDate"></param>
            /// <param name="TaxPointDateFormat"></param>
            /// <param name="DueDateTypeCode"></param>
            [System.Runtime.InteropServices.DispId(48)]
            void AddTradeTax(string CalculatedAmount, string CalculatedAmountCurrencyID,
                                        string BasisAmount, string BasisAmountCurrencyID,
                                        string TypeCode, string CategoryCode, string ApplicablePercent,
                                        [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string ExemptionReason,
                                        [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TaxPointDate,
                                        [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TaxPointDateFormat,
                                        [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DueDateTypeCode);


            /// <summary>
            /// add payment means to automate payment processes
            /// </summary>
            /// <param name="Payment_Type"></param>
            /// <param name="Comment"></param>
            /// <param name="FinancialAccount_IBANID"></param>
            /// <param name="AccountName"></param>
            /// <param name="FinancialAccount_ProprietaryID"></param>
            /// <param name="BICID"></param>
            /// <param name="GermanBankleitzahlID"></param>
            /// <param name="BankName"></param>
            /// <param name="isDirectDebit"></param>
            /// <param name="DirectDebitID"></param>
            /// <param name="DirectDebitAgencyID"></param>
            [System.Runtime.InteropServices.DispId(49)]
            void AddPaymentMeans(iXML.Payment_Means Payment_Type, string Comment, string FinancialAccount_IBANID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string AccountName, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string FinancialAccount_ProprietaryID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string BICID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string GermanBankleitzahlID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string BankName, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool isDirectDebit, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DirectDebitID,
                            [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DirectDebitAgencyID);
            /// <summary>
            /// add payment means to automate payment processes
            /// </summary>
            /// <param name="Payment_Type"></param>
            /// <param name="Comment"></param>
            /// <param name="FinancialAccount_IBANID"></param>
            /// <param name="AccountName"></param>
            /// <param name="FinancialAccount_ProprietaryID"></param>
            /// <param name="BICID"></param>
            /// <param name="GermanBankleitzahlID"></param>
            /// <param name="BankName"></param>
            /// <param name="isDirectDebit"></param>
            /// <param name="DirectDebitID"></param>
            /// <param name="DirectDebitAgencyID"></param>
            [System.Runtime.InteropServices.DispId(50)]
            void AddPaymentMeans(string Payment_Type, string Comment, string FinancialAccount_IBANID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string AccountName, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string FinancialAccount_ProprietaryID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string BICID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string GermanBankleitzahlID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string BankName, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool isDirectDebit, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DirectDebitID,
                            [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DirectDebitAgencyID);

            /// <summary>
            /// rarely used - payment means cards
            /// </summary>
            /// <param name="Payment_Type"></param>
            /// <param name="Comment"></param>
            /// <param name="CardNumber"></param>
            /// <param name="CardholderName"></param>
            [System.Runtime.InteropServices.DispId(51)]
            void AddPaymentMeansCard(iXML.Payment_Means Payment_Type, string Comment, string CardNumber, string CardholderName);
            /// <summary>
            /// rarely used - payment means cards
            /// </summary>
            /// <param name="Payment_Type"></param>
            /// <param name="Comment"></param>
            /// <param name="CardNumber"></param>
            /// <param name="CardholderName"></param>
            [System.Runtime.InteropServices.DispId(52)]
            void AddPaymentMeansCard(string Payment_Type, string Comment, string CardNumber, string CardholderName);


            /// <summary>
            /// a Invoice Note which is usually a free text for not standadized code in the xml
            /// </summary>
            /// <param name="Content"></param>
            /// <param name="SubjectCode"></param>
            /// <param name="ContentCode"></param>
            [System.Runtime.InteropServices.DispId(58)]
            void AddDocumentNote(string Content, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string SubjectCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string ContentCode);

            /// <summary>
            /// add xml to despatch advice - obsolete
            /// </summary>
            /// <param name="DocumentID"></param>
            /// <param name="DocumentDate"></param>
            /// <param name="DocumentDateFormat"></param>
            /// <param name="LineID"></param>
            [System.Runtime.InteropServices.DispId(59)]
            void AddDeliveryNote(string DocumentID, string DocumentDate, string DocumentDateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LineID);

            [System.Runtime.InteropServices.DispId(83)]
            string ShipToName { [System.Runtime.InteropServices.DispId(83)] get; [System.Runtime.InteropServices.DispId(83)] set; }
            [System.Runtime.InteropServices.DispId(87)]
            void AddBuyerGlobalID(string IDVal, string IDType);

            [System.Runtime.InteropServices.DispId(88)]
            void AddSellerGlobalID(string IDVal, string IDType);

            [System.Runtime.InteropServices.DispId(89)]
            void AddContractReferencedDocument(string IssuerAssignedID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DocumentDate, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DocumentDateFormat);

            [System.Runtime.InteropServices.DispId(90)]
            void AddSpecifiedProcuringProject(string ProjectID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string ProjectName);

            [System.Runtime.InteropServices.DispId(91)]
            void AddReceivableSpecifiedTradeAccountingAccount(string ID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TypeCode);

            [System.Runtime.InteropServices.DispId(92)]
            void AddSellerAssignedID(string SellerAssignedID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DocumentDate, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DocumentDateFormat);

            [System.Runtime.InteropServices.DispId(93)]
            void AddBuyerAssignedID(string BuyerAssignedID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DocumentDate, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string DocumentDateFormat);

            [System.Runtime.InteropServices.DispId(94)]
            void AddBuyerOrderReferencedDocument(string DocumentID, string DocumentDate, string DocumentDateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string IssuerAssignedID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LineID);

            [System.Runtime.InteropServices.DispId(95)]
            void AddInvoiceeTradePartyTAX(string TAXNumber, string TAXType);

            [System.Runtime.InteropServices.DispId(96)]
            void AddShipToTradePartyTAX(string TAXNumber, string TAXType);

            [System.Runtime.InteropServices.DispId(97)]
            void AddBuyerTAX(string TAXNumber, string TAXType);

            [System.Runtime.InteropServices.DispId(98)]
            void AddSellerTAX(string TAXNumber, string TAXType);

            /// <summary>
            /// get and set share DispId 109, so COM sees Invoice_TradeItem as one indexed property.
            /// </summary>
            [System.Runtime.InteropServices.DispId(109)]
            XML.InvoiceTradeItems.InvoiceTradeItem get_Invoice_TradeItem(int Index);

            [System.Runtime.InteropServices.DispId(109)]
            void set_Invoice_TradeItem(int Index, XML.InvoiceTradeItems.InvoiceTradeItem value);

            [System.Runtime.InteropServices.DispId(111)]
            int info();

            [System.Runtime.InteropServices.DispId(114)]
            void AddFile2Attach(string FilePath);

            [System.Runtime.InteropServices.DispId(116)]
            void DoStartupWork();

            [System.Runtime.InteropServices.DispId(118)]
            bool get_Licensed([System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey);

            [System.Runtime.InteropServices.DispId(119)]
            void GetObjectData(System.Runtime.Serialization.SerializationInfo Info, System.Runtime.Serialization.StreamingContext Context);

            /// <summary>
            /// create a very simple, but unconform invoice in one call
            /// </summary>
            /// <param name="InvoiceID"></param>
            /// <param name="InvoiceNote"></param>
            /// <param name="InvoiceDate"></param>
            /// <param name="InvoiceDateFormat"></param>
            /// <param name="InvoiceName_FreeText"></param>
            /// <param name="InvoiceLanguageID_2Letter_ISO"></param>
            /// <param name="CurrencyID"></param>
            [System.Runtime.InteropServices.DispId(120)]
            void Create_Invoice(string InvoiceID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InvoiceNote, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InvoiceDate, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InvoiceDateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InvoiceName_FreeText, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InvoiceLanguageID_2Letter_ISO, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CurrencyID);

            /// <summary>
            /// returns an iXML.ZUGFeRD oject from a single xml string element for VB
            /// </summary>
            /// <param name="InvoiceID"></param>
            /// <param name="InvoiceNote"></param>
            /// <param name="InvoiceDate"></param>
            /// <param name="InvoiceDateFormat"></param>
            /// <param name="InvoiceName_FreeText"></param>
            /// <param name="InvoiceLanguageID_2Letter_ISO"></param>
            /// <param name="CurrencyID"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(121)]
            iXML.ZUGFeRD CreateInvoice(string InvoiceID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InvoiceNote, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InvoiceDate, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InvoiceDateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InvoiceName_FreeText, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InvoiceLanguageID_2Letter_ISO, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CurrencyID);

            [System.Runtime.InteropServices.DispId(122)]
            void SetIncludedNote(string Content, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string SubjectCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string ContentCode);

            /// <summary>
            /// saves a signed zugferd xml in given ZUGFeRDInvoiceStandard format at a given place in your filesystem - a valid license key must be present
            /// ZUGFeRDInvoiceStandard determines the conformance profile of the exported xml by setting the ConformanceLevelVersion
            /// </summary>
            /// <param name="XMLPath"></param>
            /// <param name="LicenseKey"></param>
            /// <param name="ZUGFeRDInvoiceStandard"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(125)]
            bool SaveXML(string XMLPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(iXML.ZUGFeRDVersion.auto)] ref iXML.ZUGFeRDVersion ZUGFeRDInvoiceStandard);

            /// <summary>
            /// loads a zugferd xml into the class structure
            /// </summary>
            /// <param name="XMLPath"></param>
            /// <param name="LicenseKey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(126)]
            XmlDocument LoadXML(string XMLPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey);

            /// <summary>
            /// returns an iXML.ZUGFeRD from a file
            /// </summary>
            /// <param name="InputFile"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(127)]
            iXML.ZUGFeRD get_ZUGFeRDStructure(string InputFile);

            /// <summary>
            /// fills the structure in the object
            /// </summary>
            /// <param name="XMLPath"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(128)]
            bool FillZUGFeRD_Structure(string XMLPath);

            /// <summary>
            /// internal - Functions for SignXML(InputXML As String, OutPutXMLPath As String, CertHash As String, Url As String, UserID As String, SupplierId As String, txnId As String, DoOverWrite As Boolean)
            /// </summary>
            /// <param name="XMLPath"></param>
            /// <param name="CertHash"></param>
            /// <param name="XMLData"></param>
            /// <param name="Licensekey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(129)]
            byte[] SignXML(string XMLPath, string CertHash, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] ref XmlElement XMLData, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey);

            /// <summary>
            /// sign an xml structure with a x509 certificate hash
            /// </summary>
            /// <param name="XMLInputPath"></param>
            /// <param name="XMLOutPutPath"></param>
            /// <param name="CertHash"></param>
            /// <param name="DoOverWrite"></param>
            /// <param name="LicenseKey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(130)]
            bool Sign_XML(string XMLInputPath, string XMLOutPutPath, string CertHash, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool DoOverWrite, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey);

            /// <summary>
            /// Add single more referenced files - VBA friendly( repra can't see struct)
            /// </summary>
            /// <param name="ReferencedFileType"></param>
            /// <param name="PositionNO"></param>
            /// <param name="FilePath"></param>
            /// <param name="IssuerAssignedID"></param>
            /// <param name="URIID"></param>
            /// <param name="LineID"></param>
            /// <param name="TypeCode"></param>
            /// <param name="Name"></param>
            /// <param name="ReferenceTypeCode"></param>
            /// <param name="IssueDateTime"></param>
            /// <param name="Document_DateFormat"></param>
            /// <param name="MimeType"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(132)]
            bool Add_ReferencedFileVBA(int ReferencedFileType, int PositionNO, string FilePath, string IssuerAssignedID, string URIID, string LineID, string TypeCode, string Name, string ReferenceTypeCode, string IssueDateTime, string Document_DateFormat, string MimeType);

            /// <summary>
            /// Add single more referenced files
            /// </summary>
            /// <param name="ReferencedFileType"></param>
            /// <param name="PositionNO"></param>
            /// <param name="FilePath"></param>
            /// <param name="IssuerAssignedID"></param>
            /// <param name="URIID"></param>
            /// <param name="LineID"></param>
            /// <param name="TypeCode"></param>
            /// <param name="Name"></param>
            /// <param name="ReferenceTypeCode"></param>
            /// <param name="IssueDateTime"></param>
            /// <param name="Document_DateFormat"></param>
            /// <param name="MimeType"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(133)]
            bool Add_ReferencedFile(iXML.WhichReferencedFile ReferencedFileType, long PositionNO, string FilePath, string IssuerAssignedID, string URIID, string LineID, string TypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Name, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string ReferenceTypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string IssueDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Document_DateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string MimeType);

            [System.Runtime.InteropServices.DispId(134)]
            bool Add_AdditionalReferencedFile(string FilePath, string IssuerAssignedID, string URIID, string TypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Name, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string ReferenceTypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string IssueDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Document_DateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string MimeType);


            /// <summary>
            /// adds a single referenced document vba friendly
            /// </summary>
            /// <param name="Doctype"></param>
            /// <param name="PositionNo"></param>
            /// <param name="IssuerAssignedID"></param>
            /// <param name="ReferencedLineID"></param>
            /// <param name="IssueDateTime"></param>
            /// <param name="Document_DateFormat"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(135)]
            bool Add_ReferencedDocumentVBA(int Doctype, int PositionNo, string IssuerAssignedID, string ReferencedLineID, string IssueDateTime, string Document_DateFormat);


            /// <summary>
            /// adds a single referenced document
            /// </summary>
            /// <param name="Doctype"></param>
            /// <param name="PositionNo"></param>
            /// <param name="IssuerAssignedID"></param>
            /// <param name="ReferencedLineID"></param>
            /// <param name="IssueDateTime"></param>
            /// <param name="Document_DateFormat"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(136)]
            bool Add_ReferencedDocument(iXML.WhichReferencedDocument Doctype, long PositionNo, string IssuerAssignedID, string ReferencedLineID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string IssueDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Document_DateFormat);



            /// <summary>
            /// adds an additinal document
            /// </summary>
            /// <param name="IssuerAssignedID"></param>
            /// <param name="URIID"></param>
            /// <param name="TypeCode"></param>
            /// <param name="Name"></param>
            /// <param name="MimeCode"></param>
            /// <param name="FileName"></param>
            /// <param name="IssueDateTime"></param>
            /// <param name="Document_DateFormat"></param>
            /// <param name="ReferenceTypeCode"></param>
            /// <param name="MimeType"></param>
            [System.Runtime.InteropServices.DispId(137)]
            void Add_AdditionalReferencedDocument(string IssuerAssignedID, string URIID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("916")] string TypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Name, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string MimeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string FileName, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string IssueDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Document_DateFormat,
                                                [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string ReferenceTypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string MimeType);


            /// <summary>
            /// adds an additional docs value
            /// </summary>
            /// <param name="ID"></param>
            /// <param name="ReferenceTypeCode"></param>
            /// <param name="IssueDateTime"></param>
            /// <param name="Document_DateFormat"></param>
            /// <param name="LineID"></param>
            [System.Runtime.InteropServices.DispId(138)]
            void AddAdditionalReferencedDocument(string ID, string ReferenceTypeCode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string IssueDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Document_DateFormat, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LineID);

            /// <summary>
            /// returns a single xmlElement trade product - functional for internals
            /// </summary>
            /// <param name="xmlDoc"></param>
            /// <param name="TradeItem"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(139)]
            XmlElement get_SpecifiedTradeProduct(XmlDocument xmlDoc, iXML.TradeItem TradeItem);
            /// <summary>
            /// returns a single xmlelement supplychain tradesettlement - functional for internals
            /// </summary>
            /// <param name="xmlDoc"></param>
            /// <param name="TradeItem"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(140)]
            XmlElement get_SpecifiedSupplyChainTradeSettlement(XmlDocument xmlDoc, iXML.TradeItem TradeItem);

            /// <summary>
            /// returns a single xmlelement supplychaintradeproduct - functional for internals
            /// </summary>
            /// <param name="xmlDoc"></param>
            /// <param name="TradeItem"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(141)]
            XmlElement get_SpecifiedSupplyChainTradeDelivery(XmlDocument xmlDoc, iXML.TradeItem TradeItem);

            /// <summary>
            /// returns a single xmlelement with supplychaintradeagreement elements - obsolete, functional for internals
            /// </summary>
            /// <param name="xmlDoc"></param>
            /// <param name="TradeItem"></param>
            /// <param name="ItemNo"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(142)]
            XmlElement get_SpecifiedSupplyChainTradeAgreement(XmlDocument xmlDoc, iXML.TradeItem TradeItem, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((long)-1)] long ItemNo);

            /// <summary>
            /// gets AssociatedDocumentLineDocument - goes hand in hand with Specified Accounting - functional for internals
            /// </summary>
            /// <param name="xmlDoc"></param>
            /// <param name="TradeItem"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(143)]
            XmlElement get_AssociatedDocumentLineDocument(XmlDocument xmlDoc, iXML.TradeItem TradeItem);

            // 0= Date comes in as DD.MM.YYYY
            // 1= MM/DD/YYYY
            // other = come in as YYYYMMDD = ISO date format 
            /// <summary>
            /// returns the correct date by reading an incoming string containing UD-ZUGFeRD dates
            /// 0= Date comes in as DD.MM.YYYY
            /// 1= MM/DD/YYYY
            /// other = come in as YYYYMMDD = ISO date format
            /// </summary>
            /// <param name="DateSTR"></param>
            /// <param name="DateFormatSTR"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(144)]
            string get_DateFormat(string DateSTR, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("102")] string DateFormatSTR);

            /// <summary>
            /// sets the despatch advice document - for despatch advice - obsolete - use AddReferencedDocuments
            /// </summary>
            /// <param name="IssuerAssignedID"></param>
            /// <param name="FormattedIssueDateTime"></param>
            /// <param name="Format"></param>
            [System.Runtime.InteropServices.DispId(146)]
            void SetDespatchAdviceReferencedDocument(string IssuerAssignedID, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string FormattedIssueDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Format);

            /// <summary>
            /// for despatch advice - sets the actual deliverydate
            /// </summary>
            /// <param name="OccurrenceDateTime"></param>
            /// <param name="Format"></param>
            [System.Runtime.InteropServices.DispId(147)]
            void SetActualDeliveryDate(string OccurrenceDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("102")] string Format);

            /// <summary>
            /// get actual delivery date for despatch advice
            /// </summary>
            /// <param name="OccurrenceDateTime"></param>
            /// <param name="Format"></param>
            [System.Runtime.InteropServices.DispId(148)]
            void GetActualDeliveryDate(ref string OccurrenceDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("102")] ref string Format);

            /// <summary>
            /// for despatch advice - sets the complete date
            /// </summary>
            /// <param name="CompleteDateTime"></param>
            /// <param name="Format"></param>
            [System.Runtime.InteropServices.DispId(149)]
            void SetCompleteDate(string CompleteDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("102")] string Format);

            /// <summary>
            /// for despatch advice - gets the complete date
            /// </summary>
            /// <param name="CompleteDateTime"></param>
            /// <param name="Format"></param>
            [System.Runtime.InteropServices.DispId(150)]
            void GetCompleteDate(ref string CompleteDateTime, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("102")] ref string Format);

            /// <summary>
            /// make a document date struct for input
            /// </summary>
            /// <param name="DateStr"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(151)]
            iXML.DocumentDate get_MakeDocumentDate(string DateStr);

            /// <summary>
            /// gets a single payment means code
            /// </summary>
            /// <param name="PaymentMeansType"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(152)]
            string get_PaymentMeansCode(iXML.Payment_Means PaymentMeansType);

            /// <summary>
            /// gets the correct vat category code from a single value
            /// </summary>
            /// <param name="VatType"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(153)]
            string get_VatCategoryCode(iXML.VAT_Category VatType);

            /// <summary>
            /// create a pdf/A from ascii txt file with a single function
            /// </summary>
            /// <param name="AsciiText"></param>
            /// <param name="OutputFile"></param>
            /// <param name="Font_name"></param>
            /// <param name="Font_Size"></param>
            /// <param name="Line_Distance"></param>
            /// <param name="LetterHeadPath"></param>
            /// <param name="LetterheadOnFirstPageOnly"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(154)]
            bool Ascii2PDF(string AsciiText, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string OutputFile, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Font_name, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(0.0)] double Font_Size, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(0.0)] double Line_Distance, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LetterHeadPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool LetterheadOnFirstPageOnly);

            /// <summary>
            /// Get the attachments as PDFAttachemnt structure instead of IDispatch
            /// </summary>
            /// <param name="InputPDFPath"></param>
            /// <param name="OwnwerPass"></param>
            /// <param name="Licensekey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(155)]
            iXML.PDFAttachment[] get_PDFAttachments(string InputPDFPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string OwnwerPass, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey);

            /// <summary>
            /// Read PDF Standard properties and get them returned as a string
            /// </summary>
            /// <param name="InputPDF"></param>
            /// <param name="Licensekey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(156)]
            string get_PDFMetaData_STR(string InputPDF, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey);

            /// <summary>
            /// Read PDF metadata for PDF/A and ZugFerd properties and get them returned
            /// </summary>
            /// <param name="InputPDF"></param>
            /// <param name="ZUGFeRD_Version"></param>
            /// <param name="Licensekey"></param>
            /// <param name="ZUGFeRD_DocumentType"></param>
            /// <param name="XMLMetaDataSTR"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(157)]
            bool PDFAMetaProperties(string InputPDF, ref string ZUGFeRD_Version, ref string ZUGFeRD_Level, ref string ZUGFeRD_FileName, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string ZUGFeRD_DocumentType, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string XMLMetaDataSTR);

            /// <summary>
            /// gets the xml structure as elements
            /// </summary>
            /// <param name="InputPDF"></param>
            /// <param name="Licensekey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(158)]
            XmlDocument get_PDFMetaData_XML(string InputPDF, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey);

            /// <summary>
            /// gets the file attachmentnames for each file
            /// </summary>
            /// <param name="InputPDF"></param>
            /// <param name="OwnwerPass"></param>
            /// <param name="ForceLiveCycleMode"></param>
            /// <param name="Licensekey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(159)]
            JalroMex.NET.PDF.File_Attachment[] FileAttachments(string InputPDF, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string OwnwerPass, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool ForceLiveCycleMode, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey);


            /// <summary>
            /// export the ZUGFERD xml from a ZUGFeRD pdf dokument it must have the standard name zugferd-invoice.xml
            /// </summary>
            /// <param name="InputPDFPath"></param>
            /// <param name="OutputXMLPath"></param>
            /// <param name="Licensekey"></param>
            /// <param name="DoOverwrite"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(160)]
            bool ExportZUGFeRDXML2Disk(string InputPDFPath, string OutputXMLPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool DoOverwrite);
            /// <summary>
            /// returns contents of the ZUGFeRD xml from a ZUGFeRD pdf dokument it must have the standard name zugferd-invoice.xml
            /// </summary>
            /// <param name="InputPDF"></param>
            /// <param name="Licensekey"></param>
            /// <returns></returns>

            [System.Runtime.InteropServices.DispId(161)]
            byte[] GetZUGFeRD_XMLfromPDF(string InputPDF, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey);

            /// <summary>
            /// Convert your PDF to PDFA 
            /// </summary>
            /// <param name="InputPDF"></param>
            /// <param name="OutputPDF"></param>
            /// <param name="Licensekey"></param>
            /// <returns></returns>

            [System.Runtime.InteropServices.DispId(162)]
            bool ConvertPDF2PDFA(string InputPDF, string OutputPDF, string Licensekey);
            /// <summary>
            /// adds attachments to your pdf
            /// </summary>
            /// <param name="InputPDF"></param>
            /// <param name="AttachmentFileList"></param>
            /// <param name="OutPutPDF"></param>
            /// <param name="DoOverWrite"></param>
            /// <param name="Licensekey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(163)]
            bool AddAttachments2PDF(string InputPDF, string[] AttachmentFileList, string OutPutPDF, bool DoOverWrite, string Licensekey);
            /// <summary>
            /// returns the byte contents of the zugferd xml from a ZUGFeRD pdf dokument it must have the standard name zugferd-invoice.xml
            /// </summary>
            /// <param name="InputPDFStream"></param>
            /// <param name="Licensekey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(164)]
            byte[] GetZUGFeRD_XMLfromPDFStream(Stream InputPDFStream, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey);
            /// <summary>
            /// returns a memory stream
            /// </summary>
            /// <param name="FileName"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(165)]
            MemoryStream GetFileAsMemoryStream(ref string FileName);
            /// <summary>
            /// returns a byte array
            /// </summary>
            /// <param name="InputStream"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(166)]
            byte[] GetStreamAsByteArray(ref Stream InputStream);
            /// <summary>
            /// returns the stream of the zugferd xml from a ZUGFeRD pdf dokument it must have the standard name zugferd-invoice.xml
            /// </summary>
            /// <param name="InputPDFStream"></param>
            /// <param name="Licensekey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(167)]
            Stream GetZUGFeRD_XMLStreamfromPDFStream(Stream InputPDFStream, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey);

            /// <summary>
            /// merges the xml data with the pdf input and save it as the output pdf
            /// </summary>
            /// <param name="XMLData"></param>
            /// <param name="PDFInputStream"></param>
            /// <param name="PDFOutputStream"></param>
            /// <param name="AdditionalFile"></param>
            /// <param name="LicenseKey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(168)]
            bool MergeXMLStreamIntoPDFStream(Stream XMLData, Stream PDFInputStream, ref Stream PDFOutputStream, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string AdditionalFile, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey);

            /// <summary>
            /// gets the tempfolder pathname
            /// </summary>
            [System.Runtime.InteropServices.DispId(169)]
            string TempFolder { [System.Runtime.InteropServices.DispId(169)] get; }

            /// <summary>
            /// merges xml into a pdf target file (outputtpath)
            /// </summary>
            /// <param name="XMLPath"></param>
            /// <param name="PDFInputPath"></param>
            /// <param name="PDFOutputPath"></param>
            /// <param name="DoOverWrite"></param>
            /// <param name="AdditionalFile"></param>
            /// <param name="LicenseKey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(170)]
            bool MergeXMLIntoTargetPDF(string XMLPath, string PDFInputPath, string PDFOutputPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool DoOverWrite, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string AdditionalFile, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey);

            /// <summary>
            /// merges xml into dynamic pdf target
            /// </summary>
            /// <param name="XMLPath"></param>
            /// <param name="PDFInputPath"></param>
            /// <param name="PDFOutputPath"></param>
            /// <param name="DoOverWrite"></param>
            /// <param name="AdditionalFile"></param>
            /// <param name="LicenseKey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(171)]
            bool MergeXMLIntoPDF(string XMLPath, string PDFInputPath, string PDFOutputPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool DoOverWrite, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string AdditionalFile, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey);

            /// <summary>
            /// creates a word docx out of the xml data - a valid license key is required specify the docx template path else an internal template is used
            /// </summary>
            /// <param name="XMLPath"></param>
            /// <param name="OutputDocPath"></param>
            /// <param name="DocxTemplatePath"></param>
            /// <param name="Licensekey"></param>
            /// <param name="DoOverWrite"></param>
            /// <param name="AdditionalAttachment"></param>
            /// <returns></returns>

            [System.Runtime.InteropServices.DispId(173)]
            bool CreateDocFromXML(string XMLPath, string OutputDocPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string DocxTemplatePath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(true)] bool DoOverWrite, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string AdditionalAttachment);

            /// <summary>
            /// converts a docx to a pdf - function needs office 2007 or greater to work - returns false on error
            /// </summary>
            /// <param name="Input_DOCX_Path"></param>
            /// <param name="Output_PDF_Path"></param>
            /// <param name="DoOverWrite"></param>
            /// <param name="Licensekey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(174)]
            bool ConvertDOCX2PDF(string Input_DOCX_Path, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string Output_PDF_Path, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(true)] bool DoOverWrite, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey);

            /// <summary>
            /// Change PDF Hash-Fingerprint; makes it binary different but PDF identical - for overcoming limits...
            /// </summary>
            /// <param name="InputBytes"></param>
            /// <param name="PDFPassword"></param>
            /// <param name="Licensekey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(175)]
            byte[] ChangePDF_hashFingerPrint(byte[] InputBytes, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string PDFPassword, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string Licensekey);

            /// <summary>
            /// "signs" a pdf dokument
            /// </summary>
            /// <param name="InputPDFPath"></param>
            /// <param name="Licensekey"></param>
            /// <param name="CertificateSerialNumber"></param>
            /// <param name="SignatureHashtype"></param>
            /// <param name="SignReason"></param>
            /// <param name="SignContact"></param>
            /// <param name="SignLocation"></param>
            /// <param name="OutputPDFPath"></param>
            /// <param name="SignatureImagePath"></param>
            /// <param name="SignatureLeft"></param>
            /// <param name="SignatureTop"></param>
            /// <param name="SignatureWidth"></param>
            /// <param name="SignatureHeight"></param>
            /// <param name="SignPage"></param>
            /// <param name="InputPDFPassword"></param>
            /// <param name="DoOverWrite"></param>
            /// <param name="TSAURL"></param>
            /// <param name="signatureLength"></param>
            /// <param name="SizeIsPercent"></param>
            /// <param name="ForceSettingsGUI"></param>
            /// <param name="StopIfCertNotFound"></param>
            /// <param name="LastErrorSTR"></param>
            /// <param name="DoCAdES"></param>
            /// <param name="IncludeCRL"></param>
            /// <param name="PIN"></param>
            /// <param name="CertificateEmailAddress"></param>
            /// <param name="RenderText"></param>
            /// <param name="RenderOnImage"></param>
            /// <param name="StichOnTopOfEachOther"></param>
            /// <param name="Usedx509"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(176)]
            bool SignPDF(string InputPDFPath, string Licensekey,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CertificateSerialNumber,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(2)] int SignatureHashtype,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("I have seen this document")] string SignReason,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string SignContact,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string SignLocation,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string OutputPDFPath,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string SignatureImagePath,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureLeft,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureTop,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureWidth,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureHeight,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(1)] int SignPage,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InputPDFPassword,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(true)] bool DoOverWrite,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TSAURL,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(30000)] int signatureLength,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool SizeIsPercent,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool ForceSettingsGUI,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool StopIfCertNotFound,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string LastErrorSTR,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool DoCAdES,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool IncludeCRL,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string PIN,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string CertificateEmailAddress,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string RenderText,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool RenderOnImage,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(true)] bool StichOnTopOfEachOther,
                                       [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] ref X509Certificate2 Usedx509);
            /// <summary>
            /// Load a PDF in memory handles PDF/A
            /// </summary>
            /// <param name="PDFFilePath"></param>
            /// <param name="OwnwerPass"></param>
            /// <param name="LicenseKey"></param>
            /// <returns></returns>
            [System.Runtime.InteropServices.DispId(177)]
            bool LoadPDF2Mem(string PDFFilePath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string OwnwerPass, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey);

            /// <summary>
            /// Close all the running sessions of the PDF Component, usually all are automatically shut down after the call
            /// </summary>
            [System.Runtime.InteropServices.DispId(178)]
            void CloseAll();

            /// <summary>
            /// gets the PDF Attachment Count directly from Memory
            /// </summary>
            [System.Runtime.InteropServices.DispId(179)]
            int get_AttachmentCount([System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InputPDF, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string OwnwerPass, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey);

            /// <summary>
            /// Get the attachment Bytes per Index - use attachment count first to determine the size of the attached files
            /// </summary>
            /// <param name="Index"></param>
            [System.Runtime.InteropServices.DispId(180)]
            byte[] get_AttachmentBytes(int Index);
            /// <summary>
            /// Get PDF attachment filename per Index - use attachment count first to determine the size of the attached files
            /// </summary>
            /// <param name="Index"></param>
            [System.Runtime.InteropServices.DispId(181)]
            string get_AttachmentName(int Index);

            /// <summary>
            /// Get a specific attachment file from the PDF and save it wherever u like, wheter for DOC or XML, ...
            /// </summary>
            /// <param name="TargetPath"></param>
            /// <param name="Index"></param>
            /// <param name="DoOverWrite"></param>
            [System.Runtime.InteropServices.DispId(182)]
            bool SaveAttachment(string TargetPath, int Index, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool DoOverWrite);

        }
        #endregion

        #endregion

        /// <summary>
        /// internal
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void MyHandler(object sender, System.UnhandledExceptionEventArgs args)
        {
            // Only clears the Visual Basic Err object. The unhandled exception itself is neither
            // logged nor stored in Last_Error.
            Information.Err().Clear();
        }

        #region Properties

        /// <summary>
        /// get the ZUGFeRD structure directly
        /// </summary>
        public iXML.ZUGFeRD get_ZUGFeRD_Structure()
        {
            return ZUGFeRDData;
        }
        /// <summary>
        /// set the ZUGFeRD structure directly
        /// </summary>
        /// <param name="value"></param>
        public void set_ZUGFeRD_Structure( iXML.ZUGFeRD value)
        {
            ZUGFeRDData = value;
        }
        /// <summary>
        /// reads the iXML.ZUGFeRD object from memory - if set
        /// </summary>
        public object get_getZUGFeRD_StructureOBJ()
        {
            return ZUGFeRDData;
        }
        /// <summary>
        /// returns the BuyerReference for convenience
        /// </summary>
        /// <returns></returns>
        public string get_BuyerReference()
        {
            // Reads the buyer reference straight from ZUGFeRDData, so it fails if ZUGFeRDData has
            // not been set.
            return ZUGFeRDData.Buyer.BuyerReference;
        }
        /// <summary>
        /// invoice number short hand convenience property
        /// </summary>
        public string get_Document_ID()
        {
            return ZUGFeRDData.HeaderExchangedDocument.Document_ID;
        }
        /// <summary>
        /// invoice number short hand convenience property
        /// </summary>
        public void set_Document_ID(string value)
        {
            // The ID is stored trimmed; leading and trailing blanks are never kept.
            ZUGFeRDData.HeaderExchangedDocument.Document_ID = Strings.Trim(value);
            // CompareString treats null as an empty string, so a null or empty PaymentReference is
            // filled with the same trimmed ID. An existing payment reference is never overwritten
            // by a later ID change.
            if (Operators.CompareString(ZUGFeRDData.TradeSettlement.PaymentReference, "", false) == 0)
            {
                ZUGFeRDData.TradeSettlement.PaymentReference = Strings.Trim(value);
            }
        }
        /// <summary>
        /// freetext field during xml creation for documents
        /// </summary>
        public string get_Document_Name()
        {
            // Trimming happens on read as well, so values placed in the structure directly,
            // bypassing the setter, still come back without blanks.
            return Strings.Trim(ZUGFeRDData.HeaderExchangedDocument.Document_Name);
        }
        /// <summary>
        /// freetext field during xml creation for documents
        /// </summary>
        public void set_Document_Name(string value)
        {
            ZUGFeRDData.HeaderExchangedDocument.Document_Name = Strings.Trim(value);
        }


        /// <summary>
        /// get the type of document - single byte - 0 = default
        /// </summary>
        public iXML.DocumentType get_Document_Type()
        {
            return ZUGFeRDData.HeaderExchangedDocument.Document_Type;
        }
        /// <summary>
        /// set the type of document - single byte - 0 = default
        /// </summary>
        public void set_Document_Type(iXML.DocumentType value)
        {
            ZUGFeRDData.HeaderExchangedDocument.Document_Type = value;
        }


        /// <summary>
        /// creation date of document - formatting decides what date is printed - 102 = YYYYMMDD
        /// </summary>
        public string get_Document_Date()
        {
            return ZUGFeRDData.HeaderExchangedDocument.Document_Date;
        }
        /// <summary>
        /// creation date of creation - formatting decides what date is printed - 102 = YYYYMMDD
        /// </summary>
        public void set_Document_Date(string value)
        {
            ZUGFeRDData.HeaderExchangedDocument.Document_Date = Strings.Trim(value);
        }

        /// <summary>
        /// read the document date format of a created document
        /// </summary>
        public string get_Document_DateFormat()
        {
            return ZUGFeRDData.HeaderExchangedDocument.Document_DateFormat;
        }
        /// <summary>
        /// write the document date format of a document before it is created
        /// </summary>
        public void set_Document_DateFormat(string value)
        {
            ZUGFeRDData.HeaderExchangedDocument.Document_DateFormat = Strings.Trim(value);
        }


        /// <summary>
        /// language of the xml - two chars - ISO - not mandatory
        /// </summary>
        public string get_Document_Language()
        {
            // Upper-cased on read as well as on write, so values set directly in ZUGFeRDData also
            // come back in upper case.
            return Strings.UCase(ZUGFeRDData.HeaderExchangedDocument.Document_Language);
        }
        /// <summary>
        /// language of the xml - two chars - ISO - not mandatory
        /// </summary>
        public void set_Document_Language(string value)
        {
            // Strings.Trim returns an empty string for null, so a null value is stored as "".
            ZUGFeRDData.HeaderExchangedDocument.Document_Language = Strings.UCase(Strings.Trim(value));
        }


        /// <summary>
        /// is the resulting document a copy?
        /// </summary>
        public bool get_Document_IsCopy()
        {
            return ZUGFeRDData.HeaderExchangedDocument.Document_IsCopy;
        }
        /// <summary>
        /// is the resulting document a copy?
        /// </summary>
        public void set_Document_IsCopy(bool value)
        {
            ZUGFeRDData.HeaderExchangedDocument.Document_IsCopy = value;
        }

        /// <summary>
        /// returns all document notes
        /// </summary>
        public iXML.DocumentNote[] get_Document_Note()
        {
            return ZUGFeRDData.HeaderExchangedDocument.Document_Note;
        }
        /// <summary>
        /// writes all document notes
        /// </summary>
        public void set_Document_Note(iXML.DocumentNote[] value)
        {
            ZUGFeRDData.HeaderExchangedDocument.Document_Note = value;
        }

        /// <summary>
        /// get a single trade item of the invoice
        /// </summary>
        /// <param name="Index"></param>
        public XML.InvoiceTradeItems.InvoiceTradeItem get_Invoice_TradeItem(int Index)
        {
            // Each call wraps ZUGFeRDData.TradeItems in a new container and takes one item from
            // it. An index beyond the array throws.
            return new XML.InvoiceTradeItems(ref ZUGFeRDData.TradeItems).get_Item(Index);
        }
        /// <summary>
        /// set a single trade item of the invoice
        /// </summary>
        /// <param name="Index"></param>
        public void set_Invoice_TradeItem(int Index, XML.InvoiceTradeItems.InvoiceTradeItem value)
        {
            // Writes only value.Item back into the array. A null wrapper, or a null TradeItems
            // array, throws.
            ZUGFeRDData.TradeItems[Index] = value.Item;
        }

        /// <summary>
        /// get all trade items of the invoice
        /// </summary>
        public XML.InvoiceTradeItems get_Invoice_TradeItems()
        {
            // A new container is built on every call around the same ZUGFeRDData.TradeItems field.
            return new XML.InvoiceTradeItems(ref ZUGFeRDData.TradeItems);
        }
        /// <summary>
        /// set all trade items of the invoice
        /// </summary>
        public void set_Invoice_TradeItems(XML.InvoiceTradeItems value)
        {
            // Replaces the whole item array with the container's Items. It is not merged with the
            // existing items.
            ZUGFeRDData.TradeItems = value.Items;
        }

        /// <summary>
        /// marks the document as a test document
        /// </summary>
        public bool get_ZUGFeRD_TestIndikator()
        {
            return ZUGFeRDData.SpecifiedExchangedDocumentContext.TestIndicator;
        }
        /// <summary>
        /// marks the document as a test document
        /// </summary>
        public void set_ZUGFeRD_TestIndikator(bool value)
        {
            ZUGFeRDData.SpecifiedExchangedDocumentContext.TestIndicator = value;
        }

        /// <summary>
        /// additional files to attach
        /// </summary>
        public string[] get_Files2Attach()
        {
            return AdditionalFiles;
        }
        /// <summary>
        /// additional files to attach
        /// </summary>
        public void set_Files2Attach(string[] value)
        {
            // The array reference is stored as given. Null is accepted here.
            AdditionalFiles = value;
        }

        /// <summary>
        /// write a Document notes
        /// IncludedNote 1..1
        /// </summary>
        public virtual void SetIncludedNote(string Content, string SubjectCode = "", string ContentCode = "")
        {
            // The result always holds exactly one note. Setting it replaces the whole
            // Document_Note array, so any second or later notes are dropped.
            iXML.DocumentNote[] Notes = new iXML.DocumentNote[1];
            // Fields start as "" so that codes the caller leaves blank are written as empty
            // strings, not null.
            Notes[0].Content = "";
            Notes[0].ContentCode = "";
            Notes[0].SubjectCode = "";

            // old notes need to be copied
            // ignore if old IncludedNote is not set

            if (Content == null)
            {
                Content = "";
            }
            if (SubjectCode == null)
            {
                SubjectCode = "";
            }
            if (ContentCode == null)
            {
                ContentCode = "";
            }


            // A blank Content means "keep the current first note": its text is taken over. Its
            // subject and content codes are not; only the codes passed in this call are used.
            if (Operators.CompareString(Content.Trim(), "", false) == 0)
            {
                try
                {
                    // If there is no existing note, or its content is null, the exception is
                    // caught below and Content becomes "".
                    Content = ZUGFeRDData.HeaderExchangedDocument.Document_Note[0].Content.Trim();
                    if (Content == null)
                    {
                        Content = "";
                    }
                }
                catch (Exception exc)
                {
                    ProjectData.SetProjectError(exc);
                    Content = "";
                    ProjectData.ClearProjectError();
                }
            }

            // When both the new and the existing content are blank, the notes are left untouched
            // rather than cleared.
            if (Operators.CompareString(Content.Trim(), "", false) != 0)
            {
                Notes[0].Content = Content;
                // Codes that are blank after trimming stay "", but a non-blank code is stored
                // untrimmed.
                if (Operators.CompareString(SubjectCode.Trim(), "", false) != 0)
                {
                    Notes[0].SubjectCode = SubjectCode;
                }
                if (Operators.CompareString(ContentCode.Trim(), "", false) != 0)
                {
                    Notes[0].ContentCode = ContentCode;
                }
                // The content is stored as passed, with surrounding blanks kept; only the
                // emptiness test trims it.
                ZUGFeRDData.HeaderExchangedDocument.Document_Note = Notes;
            }
        }

        /// <summary>
        /// Both COM interfaces route to the one virtual method, so an override in a derived class
        /// applies to every caller.
        /// </summary>
        void _XML.SetIncludedNote(string Content, string SubjectCode, string ContentCode)
        {
            this.SetIncludedNote(Content, SubjectCode, ContentCode);
        }
        void iXML.SetIncludedNote(string Content, string SubjectCode, string ContentCode)
        {
            this.SetIncludedNote(Content, SubjectCode, ContentCode);
        }
        /// <summary>
        /// an optional parameter for proprietary businessprocesses
        /// </summary>
        public string get_BusinessProcessSpecifiedDocumentContextParameter()
        {
            string st = "";
            // Any failure while reading, as well as a null value, yields "". This getter never
            // throws and never returns null.
            try
            {
                st = ZUGFeRDData.SpecifiedExchangedDocumentContext.BusinessProcessSpecifiedDocumentContextParameter;
                if (st == null)
                {
                    st = "";
                }
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                st = "";
                ProjectData.ClearProjectError();
            }
            return st;
        }
        /// <summary>
        /// an optional parameter for proprietary businessprocesses
        /// </summary>
        public void set_BusinessProcessSpecifiedDocumentContextParameter(string value)
        {
            // Null is turned into "" before trimming, so the stored value is never null.
            if (value == null)
            {
                value = "";
            }
            ZUGFeRDData.SpecifiedExchangedDocumentContext.BusinessProcessSpecifiedDocumentContextParameter = value.Trim();
        }

        /// <summary>
        /// returns the todays date as an iXML.DocumentDate
        /// </summary>
        /// <returns></returns>
        public iXML.DocumentDate get_TodayDate()
        {
            DateTime Datum = DateAndTime.Now;
            // Format code 102 always goes with eight digits, year, month and day, with no
            // separators. The date is taken from the local clock.
            string Datstr = Datum.ToString("yyyyMMdd");
            iXML.DocumentDate returndate;
            returndate.Document_Date = Datstr;
            returndate.Document_DateFormat = "102";
            return returndate;

        }
        /// <summary>
        /// convert a string date into an iXML.documentDate structure
        /// </summary>
        /// <param name="DateStr"></param>
        /// <returns></returns>
        public iXML.DocumentDate get_MakeDocumentDate(string DateStr)
        {

            // Today's date is prepared up front as the fallback for a blank input.
            DateTime Datum = DateAndTime.Now;
            string todayStr = Datum.ToString("yyyyMMdd");
            // Strings.Trim treats null as "", so both null and blank input fall back to today's
            // date in yyyyMMdd form.
            if (Operators.CompareString(Strings.Trim(DateStr), "", false) == 0)
            {
                DateStr = todayStr;
            }

            iXML.DocumentDate returndate;
            // The date text is kept as given, untrimmed. Only its format code is derived from it.
            returndate.Document_Date = DateStr;



            // The format code is worked out from the date text, with get_DateFormat using its
            // default second argument.
            returndate.Document_DateFormat = this.get_DateFormat(DateStr);

            return returndate;




        }



        private string Calling_exe
        {
            get
            {
                // Reads a static member of LicKey, so the value is shared by every XML instance.
                return LicKey.Calling_exe;
            }
        }


        #endregion

        #region Functions

        /// <summary>
        ///merges xml into a pdf target file (outputtpath)
        /// </summary>
        /// <param name="XMLPath"></param>
        /// <param name="PDFInputPath"></param>
        /// <param name="PDFOutputPath"></param>
        /// <param name="DoOverWrite"></param>
        /// <param name="AdditionalFile"></param>
        /// <param name="LicenseKey"></param>
        /// <returns></returns>
        public virtual bool MergeXMLIntoTargetPDF(string XMLPath, string PDFInputPath, string PDFOutputPath, bool DoOverWrite = false, string AdditionalFile = "", string LicenseKey = "")
        {
            bool returnbool;

            // Turns any exception from MergeXMLIntoPDF into a false result, so COM callers get a
            // return value instead of an error.
            try
            {
                returnbool = MergeXMLIntoPDF(XMLPath, PDFInputPath, PDFOutputPath, DoOverWrite, AdditionalFile, LicenseKey);
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                Exception ex = exc;
                returnbool = false;
                // An existing Last_Error is kept and the exception message is used only when it is
                // empty. The first recorded error therefore wins, and Last_Error has to be cleared
                // between calls to see newer messages.
                if (Last_Error == null)
                {
                    Last_Error = "";
                }
                if (Operators.CompareString(Last_Error.Trim(), "", false) == 0)
                {
                    Last_Error = ex.Message;
                }
                ProjectData.ClearProjectError();
            }

            return returnbool;
        }

        /// <summary>
        /// Both interface entry points forward to the virtual public method, so overrides apply to
        /// COM and to iXML callers alike.
        /// </summary>
        bool _XML.MergeXMLIntoTargetPDF(string XMLPath, string PDFInputPath, string PDFOutputPath, bool DoOverWrite, string AdditionalFile, string LicenseKey)
        {
            return this.MergeXMLIntoTargetPDF(XMLPath, PDFInputPath, PDFOutputPath, DoOverWrite, AdditionalFile, LicenseKey);
        }
        bool iXML.MergeXMLIntoTargetPDF(string XMLPath, string PDFInputPath, string PDFOutputPath, bool DoOverWrite, string AdditionalFile, string LicenseKey)
        {
            return this.MergeXMLIntoTargetPDF(XMLPath, PDFInputPath, PDFOutputPath, DoOverWrite, AdditionalFile, LicenseKey);
        }

        /// <summary>
        /// convenient way to get the attachment count from PDF stream - this sample uses the not recommended pdf component - please integrate your own function
        /// </summary>
        /// <returns></returns>
        public int get_AttachmentCount(string InputPDF = "", string OwnwerPass = "", string LicenseKey = "")
        {
            // Stays 0 when there is no loaded file, no license, or no attachments. A 0 result
            // therefore does not by itself tell these cases apart.
            int attachmentCount = 0;
            if (InputPDF == null)
            {
                InputPDF = "";
            }
            // A given path is loaded first, with empty password and license strings. The
            // OwnwerPass and LicenseKey passed to this method are not used for this load.
            if (Operators.CompareString(Strings.Trim(InputPDF), "", false) != 0)
            {
                this.LoadPDF2Mem(InputPDF, "", "");
            }
            // Counts attachments of the file named in PDFFileName. Without an InputPDF this is
            // whatever file was loaded before, and an empty name returns 0.
            if (Operators.CompareString(Strings.Trim(PDFFileName), "", false) != 0)
            {
                // The owner password is replaced only by a non-empty value. An empty argument
                // keeps the password from an earlier call.
                if (OwnwerPass != null && Operators.CompareString(OwnwerPass, "", false) != 0)
                {
                    _OwnerPass = OwnwerPass;
                }

                // The non-short-circuit | evaluates all three checks every time, so
                // get_Licensed(LicenseKey) runs even when the pdf component is already licensed.
                if (pdf.get_Licensed(LicenseString) | get_Licensed(LicenseKey) | _licensed)
                {

                    // Each call re-reads the attachments from the file and replaces
                    // PDFFileAttachments. The index-based attachment getters therefore see the
                    // result of the latest count.
                    PDFFileAttachments = pdf.FileAttachments(PDFFileName, _OwnerPass, false, LicenseKey, true);
                    if (PDFFileAttachments == null)
                    {
                        // A null result from the PDF component counts as no attachments rather
                        // than as an error.
                        attachmentCount = 0;
                    }
                    else
                    {
                        attachmentCount = PDFFileAttachments.Length;
                    }
                }
                else
                {
                    // Without a license the count stays 0. LastError, not Last_Error, receives the
                    // message here.
                    LastError = "Not Licensed";
                }

            }

            return attachmentCount;


        }

        #endregion
    }
}
