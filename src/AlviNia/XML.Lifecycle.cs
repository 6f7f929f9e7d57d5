/*
 * Handles the life of an XML invoice object. Construction runs DoStartupWork to create the PDF and
 * licence objects and reset counters. Serialization stores the ZUGFeRD data, the extra files, the
 * PDF name and the owner password. Licence checks gate the loading of a PDF, and the PDF helper
 * calls write their failure text into Last_Error by reference. Attachment getters read
 * PDFFileAttachments by index, and CloseAll drops that list. The class also maps dates and enums
 * to UN/CEFACT codes and reads files and streams into memory.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace AlviNia
{
    internal partial class XML
    {
        /// <summary>
        /// SetError fills Last_Error only while it is empty, but this setter and the other direct
        /// assignments overwrite it.
        /// </summary>
        public string LastError { get { return Last_Error; } set { Last_Error = value; } }

        public XML()
        {
            DoStartupWork();
        }

        /// <summary>
        /// Chaining to this() runs DoStartupWork first, so the restored values replace its
        /// defaults, for example the empty AdditionalFiles array.
        /// </summary>
        protected XML(SerializationInfo Info, StreamingContext Context) : this()
        {
            ZUGFeRDData = (iXML.ZUGFeRD)Info.GetValue("ZUGFeRDData", typeof(iXML.ZUGFeRD));
            AdditionalFiles = (string[])Info.GetValue("AdditionalFiles", typeof(string[]));
            PDFFileName = Info.GetString("PDFFileName");
            _OwnerPass = Info.GetString("OwnerPass");
        }

        /// <summary>
        /// The keys must match the serialization constructor. The licence state is not among the
        /// stored values.
        /// </summary>
        public void GetObjectData(SerializationInfo Info, StreamingContext Context)
        {
            Info.AddValue("ZUGFeRDData", ZUGFeRDData);
            Info.AddValue("AdditionalFiles", AdditionalFiles);
            Info.AddValue("PDFFileName", PDFFileName);
            Info.AddValue("OwnerPass", _OwnerPass);
        }

        /// <summary>
        /// Creates the PDF support and licence objects and resets the invoice counters.
        /// </summary>
        public void DoStartupWork()
        {
            pdf = new JalroMex.NET.PDF();
            LK = new LicKey();
            LineIDs = new Collection();
            LineIDCounter = 0;
            AdditionalFiles = new string[0];
            Last_Error = "";
            Last_Error_Code = 0;
            // The handler is added on every call, and each constructor calls this once per object.
            AppDomain.CurrentDomain.UnhandledException += MyHandler;
        }

        public int info()
        {
            return 1;
        }

        /// <summary>
        /// The key checked by LK; once a key was valid the object stays licensed.
        /// </summary>
        public bool get_Licensed([Optional, DefaultParameterValue("")] string LicenseKey)
        {
            try
            {
                // Blank keys, or a missing LK, skip the check and return the earlier state. A
                // failed check never clears a licence granted before, and an exception from LK is
                // swallowed, leaving the state unchanged.
                if (LicenseKey != null && Strings.Trim(LicenseKey) != "" && LK != null && LK.get_LicenseValid(LicenseKey))
                {
                    _licensed = true;
                    LicenseString = LicenseKey;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return _licensed;
        }

        // The gate of get_AttachmentCount.
        private bool CheckLicense(string LicenseKey)
        {
            // The non-short-circuit | evaluates all three operands. get_Licensed(LicenseKey)
            // therefore still runs, and can store a valid new key, even when pdf already accepts
            // LicenseString.
            if (pdf.get_Licensed(LicenseString) | get_Licensed(LicenseKey) | _licensed)
            {
                return true;
            }
            LastError = "Not Licensed";
            return false;
        }

        // The first error is kept.
        private void SetError(string Message)
        {
            // A null Last_Error is treated as empty, and the false argument makes the comparison
            // case-sensitive.
            if (Operators.CompareString(Last_Error ?? "", "", false) == 0)
            {
                Last_Error = Message;
            }
        }

        public string TempFolder
        {
            get
            {
                return Path.GetTempPath();
            }
        }

        public bool LoadPDF2Mem(string PDFFilePath, [Optional, DefaultParameterValue("")] string OwnwerPass, [Optional, DefaultParameterValue("")] string LicenseKey)
        {
            if (!CheckLicense(LicenseKey))
            {
                return false;
            }
            // The named PDF is the loaded one even when it does not open without a password, so a
            // later owner password reads it and a failed load never leaves an earlier PDF's files.
            PDFFileName = PDFFilePath;
            _OwnerPass = OwnwerPass;
            // The path and password are set before opening, and Last_Error goes by reference so
            // PDF.Opens can record why it failed.
            return PDF.Opens(PDFFilePath, OwnwerPass, LicenseKey, ref Last_Error);
        }

        public void CloseAll()
        {
            PDFFileName = "";
            _OwnerPass = "";
            PDFFileAttachments = null;
            // Asks for a collection once the attachment array is dropped, so its file bytes can be
            // reclaimed.
            GC.Collect();
        }

        public byte[] get_AttachmentBytes(int Index)
        {
            // An invalid index or a missing list yields null instead of an exception, and the
            // validity helper can record the reason in Last_Error.
            return PDF.AttachmentIndexValid(PDFFileAttachments, Index, ref Last_Error) ? PDFFileAttachments[Index].FileBytes : null;
        }

        public string get_AttachmentName(int Index)
        {
            return PDF.AttachmentIndexValid(PDFFileAttachments, Index, ref Last_Error) ? PDFFileAttachments[Index].FileName : "";
        }

        public bool SaveAttachment(string TargetPath, int Index, [Optional, DefaultParameterValue(false)] bool DoOverWrite)
        {
            return PDF.SaveAttachment(PDFFileAttachments, TargetPath, Index, DoOverWrite, ref Last_Error);
        }

        public bool Ascii2PDF(string AsciiText, [Optional, DefaultParameterValue("")] string OutputFile, [Optional, DefaultParameterValue("")] string Font_name, [Optional, DefaultParameterValue(0.0)] double Font_Size, [Optional, DefaultParameterValue(0.0)] double Line_Distance, [Optional, DefaultParameterValue("")] string LetterHeadPath, [Optional, DefaultParameterValue(false)] bool LetterheadOnFirstPageOnly)
        {
            return pdf.Ascii2PDF(AsciiText, OutputFile, Font_name, Font_Size, Line_Distance, LetterHeadPath, LetterheadOnFirstPageOnly);
        }

        /// <summary>
        /// The UN/CEFACT format code of a date text: CCYYMMDD "102", CCYYMM "610", CCYYWW written
        /// with a W "616"; any other text gets DateFormatSTR.
        /// </summary>
        public string get_DateFormat(string DateSTR, [Optional, DefaultParameterValue("102")] string DateFormatSTR)
        {
            // Trimming lets padded input match, and null becomes empty, which falls through to
            // DateFormatSTR.
            string text = Strings.Trim(DateSTR ?? "");
            if (Regex.IsMatch(text, "^[0-9]{8}$"))
            {
                return "102";
            }
            if (Regex.IsMatch(text, "^[0-9]{6}$"))
            {
                return "610";
            }
            // Four digits, an optional hyphen, a W and two digits. Eight or six bare digits are
            // caught by the checks above.
            if (Regex.IsMatch(text, "^[0-9]{4}-?W[0-9]{2}$"))
            {
                return "616";
            }
            return DateFormatSTR;
        }

        /// <summary>
        /// The UNCL 4461 code: the enum's number.
        /// </summary>
        public string get_PaymentMeansCode(iXML.Payment_Means PaymentMeansType)
        {
            // The result is correct only while each enum member's number equals its code.
            return ((int)PaymentMeansType).ToString();
        }

        /// <summary>
        /// The UNCL 5305 letter of the category.
        /// </summary>
        public string get_VatCategoryCode(iXML.VAT_Category VatType)
        {
            string[] codes = { "S", "AE", "E", "Z", "O", "K", "E", "G", "L", "M" };
            // The array order must follow the enum's order. A value outside 0 to 9 throws
            // IndexOutOfRangeException.
            return codes[(int)VatType];
        }

        public MemoryStream GetFileAsMemoryStream(ref string FileName)
        {
            try
            {
                // The whole file is read into memory. On any error the result is null and the
                // message overwrites Last_Error.
                return new MemoryStream(File.ReadAllBytes(FileName));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Last_Error = ex.Message;
                ProjectData.ClearProjectError();
                return null;
            }
        }

        /// <summary>
        /// The stream's bytes from its start.
        /// </summary>
        public byte[] GetStreamAsByteArray(ref Stream InputStream)
        {
            // A stream that cannot seek is copied from its current position, and in either case
            // CopyTo leaves the input at its end.
            if (InputStream.CanSeek)
            {
                InputStream.Position = 0;
            }
            MemoryStream ms = new MemoryStream();
            InputStream.CopyTo(ms);
            return ms.ToArray();
        }
    }
}
