using System;
using System.Reflection;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia.EldeRia
{
    internal partial class JalroMexNewLib
    {
        /// <summary>
        /// Loads a PDF held in memory into the engine; it becomes the selected document.
        /// </summary>
        public bool LoadPDFFromBytes(byte[] Data, string Password)
        {
            if (pdf.LoadFromVariant(Data, Password) != 1)
            {
                Last_Error = "could not open the PDF data";
                return false;
            }
            LoadedDocumentID = pdf.SelectedDocument();
            DocumentLoaded = true;
            TempPDFData = Data;
            LastPassword = Password;
            return true;
        }

        /// <summary>
        /// Embeds a file into the loaded PDF under FileName, with its PDF/A-3 relationship
        /// (Alternative, Data, Source, Supplement, Unspecified), listed in the catalog's /AF.
        /// </summary>
        public bool EmbedFile(string FileName, byte[] Content, string MIMEType, string AFRelationship)
        {
            return pdf.EmbedRelatedFile(FileName, Content, MIMEType, AFRelationship) == 1;
        }

        /// <summary>
        /// An entry of the document information: 1 Author, 2 Title, 3 Subject, 4 Keywords, 5 Creator,
        /// 6 Producer, 7 CreationDate, 8 ModDate.
        /// </summary>
        public string GetInformation(int Key)
        {
            return pdf.GetInformation(Key);
        }

        /// <summary>
        /// Gives the loaded PDF a new changing part of its document identifier (the /ID's second string).
        /// </summary>
        public bool NewChangeID()
        {
            LastFingerPrint = Guid.NewGuid().ToString("N").ToUpper();
            return pdf.SetDocumentIdentifier((int)DocIdentifierType.OrgChangeID, LastFingerPrint) == 1;
        }

        /// <summary>
        /// The loaded PDF as saved; null on failure.
        /// </summary>
        public byte[] SaveToBytes()
        {
            return pdf.SaveToVariant();
        }

        private partial class PDFLibrary
        {
            public int EmbedRelatedFile(string FileName, byte[] Content, string MIMEType, string AFRelationship)
            {
                return Conversions.ToInteger(comType.InvokeMember("EmbedRelatedFile", BindingFlags.InvokeMethod, null, comObject, new object[] { FileName, Content, MIMEType, AFRelationship }));
            }

            public int SetDocumentIdentifier(int Part, string NewValue)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetDocumentIdentifier", BindingFlags.InvokeMethod, null, comObject, new object[] { Part, NewValue }));
            }

            public byte[] SaveToVariant()
            {
                return (byte[])comType.InvokeMember("SaveToVariant", BindingFlags.InvokeMethod, null, comObject, new object[] { });
            }
        }
    }
}
