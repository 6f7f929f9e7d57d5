using System;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia.EldeRia
{
    internal partial class JalroMexNewLib
    {
        /// <summary>
        /// Loads the engine through PDFLibrary's loaders; DLLPath is the engine DLL ("" for the
        /// registered component). When the loaders do not answer true, their error is kept in
        /// Last_Error; licensed is what they answered. JalroMex.NET.PDF passes ("", true, true)
        /// for the last three, which nothing reads.
        /// </summary>
        public JalroMexNewLib(string LicenseKey, string DLLPath, string Reserved, bool Reserved2, bool Reserved3)
        {
            pdf = new PDFLibrary(DLLPath, LicenseKey);
            licensed = pdf.LoadResult;
            if (!licensed)
            {
                Last_Error = pdf.LastError;
            }
        }

        /// <summary>
        /// FormFieldID(Title): the engine's 1-based index of the form field with that title, 0 when
        /// there is none.
        /// </summary>
        public int get_FormFieldID(string Title)
        {
            try
            {
                return pdf.FindFormFieldByTitle(Title);
            }
            catch (Exception ex)
            {
                // left in Err for get_Form_Field_ID_by_Title, which clears it
                ProjectData.SetProjectError(ex);
                return 0;
            }
        }

        /// <summary>
        /// The built-in signer: a detached CMS through .NET's SignedCms (CadesSignature's basic
        /// form) without time stamp; SignData splices one in.
        /// </summary>
        private byte[] SignDataNew(ref byte[] Data, ref X509Certificate2 x509Cert, HashTypes SignatureHashtype)
        {
            string err = "";
            QuavaVan.HashAlgorithm HashAlg = (QuavaVan.HashAlgorithm)Enum.Parse(typeof(QuavaVan.HashAlgorithm), SignatureHashtype.ToString());
            return Burg.CAdESSign(ref x509Cert, Data, "", HashAlg, QuavaVan.SignatureStandard.BasicSignature, "", "", ref err, false, false, "");
        }

        private partial class PDFLibrary
        {
            /// <summary>
            /// What the loaders answered: true only when the engine was created and unlocked.
            /// </summary>
            public readonly bool LoadResult;

            public PDFLibrary(string DLLPath, string LicenseKey)
            {
                LoadResult = LoadLib_newer(DLLPath, LicenseKey);
            }

            public int CompressImages(int Compress)
            {
                return Conversions.ToInteger(comType.InvokeMember("CompressImages", BindingFlags.InvokeMethod, null, comObject, new object[] { Compress }));
            }

            public int DACloseFile(int FileHandle)
            {
                return Conversions.ToInteger(comType.InvokeMember("DACloseFile", BindingFlags.InvokeMethod, null, comObject, new object[] { FileHandle }));
            }

            public int ExtractPageTextBlocks(int ExtractOptions)
            {
                return Conversions.ToInteger(comType.InvokeMember("ExtractPageTextBlocks", BindingFlags.InvokeMethod, null, comObject, new object[] { ExtractOptions }));
            }

            public int FindFormFieldByTitle(string Title)
            {
                return Conversions.ToInteger(comType.InvokeMember("FindFormFieldByTitle", BindingFlags.InvokeMethod, null, comObject, new object[] { Title }));
            }

            public int SaveToFile(string FileName)
            {
                return Conversions.ToInteger(comType.InvokeMember("SaveToFile", BindingFlags.InvokeMethod, null, comObject, new object[] { FileName }));
            }

            public int SelectDocument(int DocumentID)
            {
                return Conversions.ToInteger(comType.InvokeMember("SelectDocument", BindingFlags.InvokeMethod, null, comObject, new object[] { DocumentID }));
            }

            public int SelectPage(int PageNumber)
            {
                return Conversions.ToInteger(comType.InvokeMember("SelectPage", BindingFlags.InvokeMethod, null, comObject, new object[] { PageNumber }));
            }

            public int UnlockKey(string LicenseKey)
            {
                return Conversions.ToInteger(comType.InvokeMember("UnlockKey", BindingFlags.InvokeMethod, null, comObject, new object[] { LicenseKey }));
            }

            public int Unlocked()
            {
                return Conversions.ToInteger(comType.InvokeMember("Unlocked", BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }
        }
    }
}
