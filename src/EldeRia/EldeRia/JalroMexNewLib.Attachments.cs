/*
 * Opens a PDF in the engine, reads its embedded files and releases the document again, through
 * thin late-bound wrappers on PDFLibrary. LoadPDF records the document's ID, path and password.
 * Close uses that ID to remove the document and then resets those fields. GetAttachments runs
 * LoadPDF, the reads and Close in that order.
 */
using System;
using System.Reflection;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia.EldeRia
{
    internal partial class JalroMexNewLib
    {
        /// <summary>
        /// Set by LoadPDF and read only by Close; it means something only while DocumentLoaded is
        /// true.
        /// </summary>
        private int LoadedDocumentID;

        /// <summary>
        /// Loads a PDF into the engine with its password; it becomes the selected document.
        /// </summary>
        public bool LoadPDF(string InputPDF, string Password)
        {
            // The engine answers 1 on success; any other answer is a failure and leaves the
            // previously recorded fields untouched.
            if (pdf.LoadFromFile(InputPDF, Password) != 1)
            {
                Last_Error = "could not open " + InputPDF;
                return false;
            }
            LoadedDocumentID = pdf.SelectedDocument();
            DocumentLoaded = true;
            LastDocumentPath = InputPDF;
            LastPassword = Password;
            return true;
        }

        /// <summary>
        /// Releases the loaded document.
        /// </summary>
        public void Close()
        {
            if (DocumentLoaded)
            {
                // The guard means a second Close, or a Close before any load, never removes a
                // stale ID.
                pdf.RemoveDocument(LoadedDocumentID);
            }
            DocumentLoaded = false;
            LastDocumentPath = "";
            LastPassword = "";
        }

        /// <summary>
        /// Name and content of every file embedded in the PDF (an empty array when it has none);
        /// null when the file cannot be opened.
        /// </summary>
        public File_Attachment[] GetAttachments(string InputPDF, string Password)
        {
            if (!LoadPDF(InputPDF, Password))
            {
                return null;
            }
            // The engine numbers embedded files from 1, hence i + 1 below; a count of 0 gives the
            // empty array.
            File_Attachment[] files = new File_Attachment[pdf.EmbeddedFileCount()];
            for (int i = 0; i < files.Length; i++)
            {
                files[i].FileName = pdf.GetEmbeddedFileStrProperty(i + 1, 2);
                files[i].FileBytes = pdf.GetEmbeddedFileContentToVariant(i + 1);
            }
            // Releases the document after the reads; the returned array holds the names and bytes
            // already fetched.
            Close();
            return files;
        }

        private partial class PDFLibrary
        {
            public int SelectedDocument()
            {
                // Each wrapper calls the engine member of the same name by late binding on
                // comObject and converts the reply with VB conversion rules.
                return Conversions.ToInteger(comType.InvokeMember("SelectedDocument", BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int EmbeddedFileCount()
            {
                return Conversions.ToInteger(comType.InvokeMember("EmbeddedFileCount", BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public string GetEmbeddedFileStrProperty(int Index, int Tag)
            {
                return Conversions.ToString(comType.InvokeMember("GetEmbeddedFileStrProperty", BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Tag }));
            }

            public byte[] GetEmbeddedFileContentToVariant(int Index)
            {
                return (byte[])comType.InvokeMember("GetEmbeddedFileContentToVariant", BindingFlags.InvokeMethod, null, comObject, new object[] { Index });
            }
        }
    }
}
