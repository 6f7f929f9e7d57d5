/*
 * Declares wrappers that forward calls to a native PDF engine, plus plain data types for PDF
 * pages, form fields, identity data, signature placement and invoice data. Each wrapper method
 * first checks that the dll object is present and returns 0 when it is not. Otherwise it forwards
 * its arguments together with instanceID, so the engine acts on the state of this instance.
 * StoreCustomDataFromString does more than forward: it stages the managed bytes in a native buffer
 * before the call and releases it afterwards. The structs are value types with no behaviour, so
 * copying one copies its array references and leaves nested arrays shared.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Web;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.FileIO;

namespace EldeRia.EldeRia
{
    internal partial class JalroMexNewLib
    {
        private partial class PDFLibraryDLL
        {
            // the engine's native DLL and this instance's handle in it; nothing creates this class
            private DLL dll;
            /// <summary>
            /// Passed as the first argument of every native call below, so each call acts on the
            /// engine state this value names and not on another instance's.
            /// </summary>
            private int instanceID;

            /// <summary>
            /// This null guard, used by every method here, means callers cannot tell a missing
            /// library from a native call that itself returned 0.
            /// </summary>
            public int StartPath(double StartX, double StartY)
            {
                if (dll == null)
                {
                    return 0;
                }
                return dll.DebenuPDFLibraryStartPath(instanceID, StartX, StartY);
            }

            public int StoreCustomDataFromFile(string Key, string FileName, int Location, int Options)
            {
                if (dll == null)
                {
                    return 0;
                }
                return dll.DebenuPDFLibraryStoreCustomDataFromFile(instanceID, Key, FileName, Location, Options);
            }

            /// <summary>
            /// NewValue goes to the engine as raw bytes with an explicit length, not as a
            /// marshalled string. NewValue must not be null, since its Length is read right after
            /// the pin.
            /// </summary>
            public int StoreCustomDataFromString(string Key, byte[] NewValue, int Location, int Options)
            {
                if (dll == null)
                {
                    return 0;
                }
                // Pinning stops the garbage collector from moving the array while native code
                // reads it through the raw address taken below.
                GCHandle pinnedValue = GCHandle.Alloc(NewValue, GCHandleType.Pinned);
                // The native buffer is sized to the data (for a 12-byte value, 12 bytes), filled
                // from the pinned address, and then passed to the store call in place of the
                // array.
                IntPtr buffer = dll.DebenuPDFLibraryCreateBuffer(instanceID, NewValue.Length);
                dll.DebenuPDFLibraryAddToBuffer(instanceID, buffer, pinnedValue.AddrOfPinnedObject(), NewValue.Length);
                int result = dll.DebenuPDFLibraryStoreCustomDataFromString(instanceID, Key, buffer, Location, Options);
                // The buffer is released only after the store call has returned, and the pin is
                // freed last, so the addresses given to the engine stay valid through every native
                // call.
                dll.DebenuPDFLibraryReleaseBuffer(instanceID, buffer);
                pinnedValue.Free();
                return result;
            }

            public int StringResultLength()
            {
                if (dll == null)
                {
                    return 0;
                }
                return dll.DebenuPDFLibraryStringResultLength(instanceID);
            }

            public int TestTempPath()
            {
                if (dll == null)
                {
                    return 0;
                }
                return dll.DebenuPDFLibraryTestTempPath(instanceID);
            }

            public int TransformFile(string InputFileName, string Password, string OutputFileName, int TransformType, int Options)
            {
                if (dll == null)
                {
                    return 0;
                }
                return dll.DebenuPDFLibraryTransformFile(instanceID, InputFileName, Password, OutputFileName, TransformType, Options);
            }

            public int UnlockKey(string LicenseKey)
            {
                if (dll == null)
                {
                    return 0;
                }
                return dll.DebenuPDFLibraryUnlockKey(instanceID, LicenseKey);
            }

            public int Unlocked()
            {
                if (dll == null)
                {
                    return 0;
                }
                return dll.DebenuPDFLibraryUnlocked(instanceID);
            }

            public int UpdateAndFlattenFormField(int Index)
            {
                if (dll == null)
                {
                    return 0;
                }
                return dll.DebenuPDFLibraryUpdateAndFlattenFormField(instanceID, Index);
            }

            public int UpdateAppearanceStream(int Index)
            {
                if (dll == null)
                {
                    return 0;
                }
                return dll.DebenuPDFLibraryUpdateAppearanceStream(instanceID, Index);
            }

            public int UpdateTrueTypeSubsettedFont(string SubsetChars)
            {
                if (dll == null)
                {
                    return 0;
                }
                return dll.DebenuPDFLibraryUpdateTrueTypeSubsettedFont(instanceID, SubsetChars);
            }

            public int UseKerning(int Kern)
            {
                if (dll == null)
                {
                    return 0;
                }
                return dll.DebenuPDFLibraryUseKerning(instanceID, Kern);
            }

            /// <summary>
            /// SafetyLevel is passed through unchecked, so any int value reaches the engine.
            /// </summary>
            public int UseUnsafeContentStreams(int SafetyLevel)
            {
                if (dll == null)
                {
                    return 0;
                }
                return dll.DebenuPDFLibraryUseUnsafeContentStreams(instanceID, SafetyLevel);
            }
        }

        /// <summary>
        /// Name and value pair of strings; in a new struct both are null, not empty strings.
        /// </summary>
        private struct ValuePair
        {
            public string ValueName;
            public string value;
        }

        /// <summary>
        /// One form field as a value type; coordinates are doubles, while most numeric members,
        /// Printable and Visible included, are long rather than bool or int.
        /// </summary>
        [Serializable]
        private struct FormInfo
        {
            public long id;
            public string Title;
            public long Alignment;
            public double TextSize;
            public double Left;
            public double Top;
            public double Width;
            public double Height;
            public string value;
            public string DefaultValue;
            public bool multiline;
            public bool Password;
            public long Page;
            public string Font;
            public long FormIndex;
            public bool Scrollable;
            public string Caption;
            public long MaxLen;
            public long type;
            public string Description;
            public string SubValue1;
            public string SubValue2;
            public long kids;
            public string KidsArray;
            /// <summary>
            /// kids and Subs are separate long fields that nothing here ties to KidsPos.Length or
            /// SubValue.Length, so a count and its array can disagree unless the code that fills
            /// them sets both.
            /// </summary>
            public JalroMexNewLib.KPos[] KidsPos;
            public long Subs;
            public string[] SubValue;
            public long TabOrder;
            public bool Italic;
            public bool Bold;
            public long hWnd;
            public long Printable;
            public string fontname;
            public long Visible;
            public string[] FScript;
        }

        /// <summary>
        /// Position and state of one child entry stored in FormInfo.KidsPos; copying a FormInfo
        /// shares the KPos array rather than duplicating it.
        /// </summary>
        [Serializable]
        private struct KPos
        {
            public long id;
            public long Mother;
            public double Left;
            public double Top;
            public double Width;
            public double Height;
            public string value;
            public long TabOrder;
            public long hWnd;
            public string Title;
            public long type;
            public long Printable;
            public long Visible;
        }

        /// <summary>
        /// The nullable members (DateOfBirth, GenderID, LocalityID, PostalCodeID, TitleID, UserID)
        /// default to null, which tells "not given" apart from a real 0 or an empty Guid.
        /// </summary>
        [Serializable]
        public struct eID
        {
            public int AuthenticationLevel;
            public string AuthenticationType;
            public string CertificateSerial;
            public string Country;
            public DateTime? DateOfBirth;
            public string DoorNumber;
            public string Email;
            public string FaxNo;
            public string FirstName;
            public string Gender;
            public int? GenderID;
            public string HouseName;
            public string IDCardNo;
            public bool IsAuthenticated;
            public string KnownAs;
            public string Locality;
            public int? LocalityID;
            public string MaidenName;
            public string MiddleName;
            public string MobileNo;
            public string Name;
            /// <summary>
            /// Photo and IDCardSignature are arrays, so copies of an eID share these byte buffers,
            /// and a change made through one copy shows in the other.
            /// </summary>
            public byte[] Photo;
            public byte[] IDCardSignature;
            public string PostalCode;
            public int? PostalCodeID;
            public string PreferredLanguage;
            /// <summary>
            /// Unlike UserID, this Guid is not nullable, so an unset session reads as Guid.Empty
            /// and cannot be told apart from an explicitly stored empty Guid.
            /// </summary>
            public Guid SAMLSessionID;
            public string mrz_address;
            public string Street;
            public string Surname;
            public string TelNo;
            public string Title;
            public int? TitleID;
            public Guid? UserID;
            public string UserData;
            public string Nonce;
            public string IPNumber;
        }

        /// <summary>
        /// Flat set of form answers, all strings; any field left unset is null.
        /// </summary>
        [Serializable]
        public struct FormContent
        {
            public string FirstName;
            public string Surname;
            public string email;
            public string title;
            public string phone;
            public string mobile;
            public string city;
            public string street;
            public string postcode;
            public string housename;
            public string mrz_address;
            public string idcard;
            public string BusinessOwner;
            public string RandomString;
            public string submissionid;
            public string specialmail;
        }

        [Serializable]
        public struct File_Attachment
        {
            public byte[] FileBytes;
            public string FileName;
        }

        /// <summary>
        /// PageCount is stored separately from PDFPages, so nothing updates it when the array is
        /// replaced or resized.
        /// </summary>
        [Serializable]
        public struct PDFDocument
        {
            public int PageCount;
            public JalroMexNewLib.PDFPage[] PDFPages;
        }

        [Serializable]
        public struct PDFPage
        {
            public JalroMexNewLib.PDFFormField[] FormFields;
            public JalroMexNewLib.PDFTextBlock[] TextBlocks;
            /// <summary>
            /// The counts sit beside the FormFields and TextBlocks arrays rather than being read
            /// from their Length; in a default PDFPage both arrays are null and both counts are 0.
            /// </summary>
            public int FormFieldCount;
            public int TextBlockCount;
            public int MaxWidth;
            public int MaxHeight;
            public int PageWidth;
            public int PageHeight;
        }

        /// <summary>
        /// Font and FontColor are plain strings, so this type enforces no font or colour format.
        /// </summary>
        [Serializable]
        public struct PDFFormField
        {
            public string FFTitle;
            public string FFCaption;
            public string FFDecription;
            public string Font;
            public string FontColor;
            public double Fontsize;
            public double Top;
            public double Left;
            public double Width;
            public double Height;
            public int Page;
        }

        [Serializable]
        public struct PDFTextBlock
        {
            public string TextContent;
            public string Font;
            public string FontColor;
            public double Fontsize;
            /// <summary>
            /// Four corner points, X1 to Y4, are stored beside Top, Left, Width and Height, and
            /// nothing in the struct keeps these two descriptions of the block consistent.
            /// </summary>
            public double X1;
            public double Y1;
            public double X2;
            public double Y2;
            public double X3;
            public double Y3;
            public double X4;
            public double Y4;
            public double Top;
            public double Left;
            public double Width;
            public double Height;
        }

        [Serializable]
        public struct SignaturePosition
        {
            public string FieldName;
            public int PageNo;
            public double SignatureLeft;
            public double SignatureTop;
            public double SignatureWidth;
            public double SignatureHeight;
            /// <summary>
            /// In a default SignaturePosition this is false, PageNo is 0 and FieldName is null.
            /// </summary>
            public bool FrameOnly;
        }

        /// <summary>
        /// The implicit values are 0, 1 and 2, which differ from HashTypes: casting HashType.SHA256
        /// (1) to HashTypes yields HashTypes.SHA1, so map between the two enums by name, not by
        /// number.
        /// </summary>
        public enum HashType
        {
            SHA1,
            SHA256,
            SHA512
        }

        /// <summary>
        /// Explicit values are 1, 2, 3 and 5, with no member at 4 or at 0, so default(HashTypes) is
        /// an unnamed 0.
        /// </summary>
        public enum HashTypes
        {
            SHA1 = 1,
            SHA256 = 2,
            SHA384 = 3,
            SHA512 = 5
        }

        /// <summary>
        /// Values start at 1, so default(DocIdentifierType) is 0 and matches none of the named
        /// members.
        /// </summary>
        public enum DocIdentifierType : int
        {
            OrgPermID    = 1,
            OrgChangeID  = 2,
            PermID       = 3,
            ChangeID     = 4
        }

        /// <summary>
        /// Amounts and the tax percent are kept as strings, so this type does no number parsing,
        /// rounding or culture conversion; the text format is whatever the code filling it wrote.
        /// </summary>
        [Serializable]
        public struct ZUGFeRDData
        {
            public string InvoiceID;
            public string InvoiceNote;
            public string SellerName;
            public string SellerStreet1;
            public string SellerStreet2;
            public string SellerTown;
            public string SellerPostCode;
            public string SellerCountry;
            public string SellerPhone;
            public string SellerEmail;
            public string SellerVAT;
            public string BuyerName;
            public string BuyerStreet1;
            public string BuyerStreet2;
            public string BuyerTown;
            public string BuyerPostCode;
            public string BuyerCountry;
            public string BuyerPhone;
            public string BuyerEmail;
            public string BuyerVAT;
            public string PaymentReference;
            public string InvoiceCurrencyCode;
            public string TAXPercent;
            public string LineTotalAmount;
            public string AllowanceTotalAmount;
            public string TaxBasisTotalAmount;
            public string TaxTotalAmount;
            public string GrandTotalAmount;
            public string TotalPrepaidAmount;
            public string DuePayableAmount;
            public string PaymentTerms;
            /// <summary>
            /// There is no separate count field, so Items.Length is the item count; in a default
            /// struct this array is null.
            /// </summary>
            public JalroMexNewLib.ZUGFeRDItem[] Items;
        }

        [Serializable]
        public struct ZUGFeRDItem
        {
            public string GrossPriceProductTradePrice;
            public string NetPriceProductTradePrice;
            public string BilledQuantity;
            public string LineTotalAmount;
            public string SellerAssignedID;
            public string ItemName;
        }
    }
}
