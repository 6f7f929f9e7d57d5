/*
 * Wraps PDF work behind bool or null results, handing each job to either an external library or a
 * late-bound "jalromex.edit" COM object. The constructor creates the LicKey that AddLicenseKey
 * consults, and get_Licensed stores the outcome in _licensed and LicenseString. FileAttachments
 * and ExtractImages2NewPDF each build a fresh JalroMexNewLib from the caller's key and let it do
 * the work. Ascii2PDF sets letterhead properties on the COM object before calling its Ascii2PDF
 * method. Three events with synchronized accessors are declared but never raised here, and most
 * methods swallow exceptions, so callers see failure only through return values and Last_Error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Web;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using System.Linq;
using System.Windows;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JalroMex.NET
{
    class PDF
    {
        /// <summary>
        /// Handler for the start-of-list event, carrying the number of files; the accessors below
        /// use MethodImplOptions.Synchronized to lock the instance, so concurrent subscribers
        /// cannot lose a Combine or Remove update.
        /// </summary>
        public delegate void StartListEncryptionEventHandler(int FileCount);
        /// <summary>
        /// Backing delegate for StartListEncryption; it stays null until a handler subscribes and
        /// becomes null again once the last one is removed.
        /// </summary>
        private StartListEncryptionEventHandler StartListEncryptionEvent;
        public event StartListEncryptionEventHandler StartListEncryption
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                StartListEncryptionEvent = (StartListEncryptionEventHandler)System.Delegate.Combine(StartListEncryptionEvent, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Removing a handler that was never added leaves the delegate unchanged instead of
                // throwing.
                StartListEncryptionEvent = (StartListEncryptionEventHandler)System.Delegate.Remove(StartListEncryptionEvent, value);
            }
        }
        public delegate void StopListEncryptionEventHandler();
        private StopListEncryptionEventHandler StopListEncryptionEvent;
        public event StopListEncryptionEventHandler StopListEncryption
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                StopListEncryptionEvent = (StopListEncryptionEventHandler)System.Delegate.Combine(StopListEncryptionEvent, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                StopListEncryptionEvent = (StopListEncryptionEventHandler)System.Delegate.Remove(StopListEncryptionEvent, value);
            }
        }
        public delegate void EncryptionTickEventHandler(int CurrentDoc);
        private EncryptionTickEventHandler EncryptionTickEvent;
        public event EncryptionTickEventHandler EncryptionTick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                EncryptionTickEvent = (EncryptionTickEventHandler)System.Delegate.Combine(EncryptionTickEvent, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                EncryptionTickEvent = (EncryptionTickEventHandler)System.Delegate.Remove(EncryptionTickEvent, value);
            }
        }
        bool _pdfloaded;
        string _password;
        bool _appendmode;
        object _licenses;
        /// <summary>
        /// Becomes true in get_Licensed and is never reset by the code shown.
        /// </summary>
        bool _licensed;
        /// <summary>
        /// Holds the most recent key that passed validation; a later invalid key does not overwrite
        /// it.
        /// </summary>
        string LicenseString;
        /// <summary>
        /// Written by FileAttachments from either the library's LastError or an exception message;
        /// LastError reads and writes this same field.
        /// </summary>
        public string Last_Error;
        public int Last_Error_Code;
        public string LastError { get { return Last_Error; } set { Last_Error = value; } }
        public PDF()
        {
            // AddLicenseKey returns false whenever LK is null, so licensing only works because it
            // is created here.
            LK = new LicKey();
        }
        public bool AddLicenseKey(string LicenseKey)
        {
            bool AddLicenseKey = false;
            try
            {
                // A null, empty or whitespace-only key returns false without reaching LK; for
                // example, "  " trims to "", CompareString returns 0 and the check fails.
                if (LicenseKey != null && Operators.CompareString(
                                        (LicenseKey != null) ? LicenseKey.Trim() : (string)null, "", false) != 0)
                {
                    if (LK != null)
                    {
                        // The validator's answer is the method's result, and any exception it
                        // throws leaves the result at false.
                        AddLicenseKey = LK.get_LicenseValid(LicenseKey);
                    }
                }
            }
            catch (Exception)
            {
            }
            return AddLicenseKey;
        }
        /// <summary>
        /// AddLicenseKey's check, remembered: once a key was valid the object stays licensed.
        /// </summary>
        public bool get_Licensed(string LicenseKey)
        {
            // The flag is sticky: after one valid key, a call with an invalid key still returns
            // true and leaves LicenseString holding the earlier valid key.
            if (AddLicenseKey(LicenseKey))
            {
                _licensed = true;
                LicenseString = LicenseKey;
            }
            return _licensed;
        }
        /// <summary>
        /// Name and bytes of every file embedded in the PDF; null when there is none or the file
        /// cannot be opened. ForceLiveCycleMode and the last flag are taken as callers pass them;
        /// the embedded files are always read with their content.
        /// </summary>
        public File_Attachment[] FileAttachments(string InputPDF, string OwnerPass, bool ForceLiveCycleMode, string LicenseKey, bool ReadContent)
        {
            File_Attachment[] FileAttachments = null;
            try
            {
                // A new library instance is built on every call, using the caller's key; the two
                // empty strings and two true flags are fixed.
                EldeRia.EldeRia.JalroMexNewLib pdfLib = new EldeRia.EldeRia.JalroMexNewLib(LicenseKey, "", "", true, true);
                EldeRia.EldeRia.JalroMexNewLib.File_Attachment[] files = pdfLib.GetAttachments(InputPDF, OwnerPass);
                // A null array is the library's failure signal, so its message is copied; an empty
                // array also returns null but leaves Last_Error untouched.
                if (files == null)
                {
                    Last_Error = pdfLib.LastError;
                }
                else if (files.Length > 0)
                {
                    // Maps the library's struct onto this class's File_Attachment; each byte array
                    // reference is shared rather than copied.
                    FileAttachments = files.Select(f => new File_Attachment { FileBytes = f.FileBytes, FileName = f.FileName }).ToArray();
                }
            }
            catch (Exception ex)
            {
                // Mirrors the exception into the VB Err state and clears it again, so only
                // Last_Error keeps the message.
                ProjectData.SetProjectError(ex);
                Last_Error = ex.Message;
                ProjectData.ClearProjectError();
            }
            return FileAttachments;
        }
        /// <summary>
        /// Matches the UnhandledExceptionEventHandler signature and does nothing except clear the
        /// VB Err object.
        /// </summary>
        public void MyHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Information.Err().Clear();
        }
        public bool ExtractImages2NewPDF(string InputPDF, string OwnwerPass = "", string OutputPDF = "", string LicenseKey = "")
        {
            bool ExtractImages2NewPDF = false;
            try
            {
                // The input must be non-null, contain a backslash and exist on disk; a bare name
                // such as "a.pdf" returns false without touching the library.
                if (InputPDF != null && InputPDF.Contains("\\") && System.IO.File.Exists(InputPDF))
                {
                    EldeRia.EldeRia.JalroMexNewLib pdfLib = new EldeRia.EldeRia.JalroMexNewLib(LicenseKey, "", "", true, true);
                    try
                    {
                        if (pdfLib != null)
                        {
                            // The output path goes second and the password third, an order that
                            // differs from this method's own parameters, and the key is passed
                            // again beyond the constructor.
                            ExtractImages2NewPDF = pdfLib.ExtractImages2NewPDF(InputPDF, OutputPDF, OwnwerPass, LicenseKey);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        if (pdfLib != null)
                        {
                            pdfLib = null;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
            return ExtractImages2NewPDF;
        }
        /// <summary>
        /// Reads the static value from LicKey on every access.
        /// </summary>
        string Calling_exe { get { return LicKey.Calling_exe; } }
        /// <summary>
        /// Zero font size and line distance are the defaults and reach the COM object unchanged.
        /// </summary>
        public bool Ascii2PDF(string AsciiText, string OutputFile = "", string Font_name = "", double Font_Size = 0.0F, double Line_Distance = 0.0F, string LetterHeadPath = "", bool LetterheadOnFirstPageOnly = false)
        {
            Information.Err().Clear();
            object EditObj = null;
            Information.Err().Clear();
            // On 64-bit Windows the helper's COM creation is tried first and
            // Interaction.CreateObject is the fallback; on other systems the order is reversed.
            // Either path leaves EditObj null when both attempts fail.
            if (PlainHelper.WindowsRunningMode() == 64)
            {
                EditObj = PlainHelper.CreateCOMObject("jalromex.edit", true, "", "");
                // The non-short-circuit | evaluates both tests, so either a recorded Err number or
                // a null object triggers the fallback.
                if (Information.Err().Number != 0 | EditObj == null)
                {
                    Information.Err().Clear();
                    try
                    {
                        EditObj = Interaction.CreateObject("jalromex.edit");
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
            }
            else
            {
                try
                {
                    EditObj = Interaction.CreateObject("jalromex.edit");
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
                if (Information.Err().Number != 0 | EditObj == null)
                {
                    Information.Err().Clear();
                    EditObj = PlainHelper.CreateCOMObject("jalromex.edit", true, "", "");
                }
            }
            bool Success = false;
            // If both creation attempts fail, the method returns false without setting any
            // property.
            if (EditObj == null)
            {
            }
            else if (Information.Err().Number == 0)
            {
                // An empty path and a missing file both set the letterhead to "", so a bad path
                // produces a PDF without a letterhead rather than an error.
                if (Operators.CompareString(LetterHeadPath, "", false) != 0)
                {
                    if (System.IO.File.Exists(LetterHeadPath))
                    {
                        NewLateBinding.LateSet(EditObj, null, "Ascii2PDFLetterhead", new object[] { LetterHeadPath }, null, null);
                    }
                    else
                    {
                        NewLateBinding.LateSet(EditObj, null, "Ascii2PDFLetterhead", new object[] { "" }, null, null);
                    }
                }
                else
                {
                    NewLateBinding.LateSet(EditObj, null, "Ascii2PDFLetterhead", new object[] { "" }, null, null);
                }
                // Both letterhead properties must be set before the Ascii2PDF call below so they
                // apply to that conversion.
                NewLateBinding.LateSet(EditObj, null, "Ascii2PDFLetterheadOnlyFirstPage", new object[] { LetterheadOnFirstPageOnly }, null, null);
                object[] Args = { AsciiText, OutputFile, Font_name, Font_Size, Line_Distance };
                bool[] CopyBack = { true, true, true, true, true };
                // CopyBack marks every argument as ByRef, so the late-bound call may write changed
                // values back into Args.
                object Result = NewLateBinding.LateGet(EditObj, null, "Ascii2PDF", Args, null, null, CopyBack);
                // Copied-back values land only in the local parameters, which are passed by value,
                // so the caller never sees them.
                if (CopyBack[0])
                {
                    AsciiText = Conversions.ToString(RuntimeHelpers.GetObjectValue(Args[0]));
                }
                if (CopyBack[1])
                {
                    OutputFile = Conversions.ToString(RuntimeHelpers.GetObjectValue(Args[1]));
                }
                if (CopyBack[2])
                {
                    Font_name = Conversions.ToString(RuntimeHelpers.GetObjectValue(Args[2]));
                }
                if (CopyBack[3])
                {
                    Font_Size = Conversions.ToDouble(RuntimeHelpers.GetObjectValue(Args[3]));
                }
                if (CopyBack[4])
                {
                    Line_Distance = Conversions.ToDouble(RuntimeHelpers.GetObjectValue(Args[4]));
                }
                // The COM result is converted to bool; an exception from this late-bound call is
                // not caught here.
                Success = Conversions.ToBoolean(Result);
            }
            // Clears Err before returning so that no error number carries into the next call's
            // creation checks.
            Information.Err().Clear();
            return Success;
        }
        /// <summary>
        /// Assigned only in the constructor and read by AddLicenseKey.
        /// </summary>
        private LicKey LK;
        string LicenseCache;
        MemoryStream MemStream;

        /// <summary>
        /// Element type returned by FileAttachments, pairing the embedded file's name with its
        /// content.
        /// </summary>
        public struct File_Attachment
        {
            public byte[] FileBytes;
            public string FileName;
        }

        public struct FileAttachment
        {
            public string FileCompletePath;
            public string FileCommentOrName;
        }

        /// <summary>
        /// One flag per PDF permission; a default instance has every flag false.
        /// </summary>
        public struct PDFPerms
        {
            public bool ASSEMBLY;
            public bool COPY;
            public bool DEGRADED_PRINTING;
            public bool FILL_IN;
            public bool MODIFY_ANNOTATIONS;
            public bool MODIFY_CONTENTS;
            public bool PRINTING;
            public bool SCREENREADERS;
        }
    }
}
