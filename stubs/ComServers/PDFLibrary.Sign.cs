// Part of the PDF engine stand-in (see PDFLibrary.cs): the sign process in pass-through mode. The
// engine prepares the signed file (signature field, appearance, signature dictionary with a zeroed
// /Contents of the reserved length and its /ByteRange) and hands out the byte range; the caller
// signs those bytes and writes the signature into /Contents itself. Also the selected page's size.
using System;
using System.Collections.Generic;
using System.IO;
using System.util;
using iTextSharp.text.pdf;
using ItextImage = iTextSharp.text.Image;
using ItextRectangle = iTextSharp.text.Rectangle;

namespace ComServers
{
    public partial class PDFLibrary
    {
        private class SignProcess
        {
            public string InputFile, Password, Reason = "", Location = "", Contact = "", Field = "", Image = "";
            public string SubFilter = "adbe.pkcs7.detached";
            public int Page = 1, Length = 30000;
            public ItextRectangle Bounds;
            public int[] ByteRange;
        }

        private readonly Dictionary<int, SignProcess> signProcesses = new Dictionary<int, SignProcess>();

        private SignProcess Process(int id) => signProcesses.TryGetValue(id, out SignProcess p) ? p : null;

        private int SetProcess(int id, Action<SignProcess> set)
        {
            SignProcess p = Process(id);
            if (p == null) return 0;
            set(p);
            return 1;
        }

        public int NewSignProcessFromFile(string InputFile, string Password)
        {
            if (!File.Exists(InputFile)) return 0;
            signProcesses[++lastId] = new SignProcess { InputFile = InputFile, Password = Password };
            return lastId;
        }

        public int SetSignProcessInfo(int SignProcessID, string Reason, string Location, string ContactInfo) =>
            SetProcess(SignProcessID, p => { p.Reason = Reason; p.Location = Location; p.Contact = ContactInfo; });

        // An existing empty signature field of the document, signed instead of a new one.
        public int SetSignProcessField(int SignProcessID, string SignatureFieldName) => SetProcess(SignProcessID, p => p.Field = SignatureFieldName);

        public int SetSignProcessFieldPage(int SignProcessID, int SignaturePage) => SetProcess(SignProcessID, p => p.Page = SignaturePage);

        // The new field's rectangle, its top-left corner at (Left, Top); without bounds the signature is invisible.
        public int SetSignProcessFieldBounds(int SignProcessID, double Left, double Top, double Width, double Height) =>
            SetProcess(SignProcessID, p => p.Bounds = new ItextRectangle((float)Left, (float)(Top - Height), (float)(Left + Width), (float)Top));

        // The image (PNG or JPEG) fills the visible field.
        public int SetSignProcessFieldImageFromFile(int SignProcessID, string ImageFileName, int Options) =>
            File.Exists(ImageFileName) ? SetProcess(SignProcessID, p => p.Image = ImageFileName) : 0;

        public int SetSignProcessCustomSubFilter(int SignProcessID, string SubFilterStr) => SetProcess(SignProcessID, p => p.SubFilter = SubFilterStr);

        // Bytes reserved for the signature; /Contents holds them as hex.
        public int SetSignProcessPassthrough(int SignProcessID, int SignatureLength) => SetProcess(SignProcessID, p => p.Length = SignatureLength);

        public int EndSignProcessToFile(int SignProcessID, string OutputFile)
        {
            SignProcess p = Process(SignProcessID);
            if (p == null) return 0;
            try
            {
                var ms = new MemoryStream();
                PdfStamper stamper = PdfStamper.CreateSignature(new PdfReader(File.ReadAllBytes(p.InputFile), Owner(p.Password)), ms, '\0', null, true);
                PdfSignatureAppearance sap = stamper.SignatureAppearance;
                sap.Reason = p.Reason;
                sap.Location = p.Location;
                sap.Contact = p.Contact;
                sap.Layer2Text = "";
                if (p.Field != "") sap.SetVisibleSignature(p.Field);
                else if (p.Bounds != null) sap.SetVisibleSignature(p.Bounds, p.Page, null);
                if (p.Image != "") sap.Image = ItextImage.GetInstance(p.Image);
                var dic = new PdfSignature(PdfName.AdobePpklite, new PdfName(p.SubFilter))
                {
                    Reason = p.Reason, Location = p.Location, Contact = p.Contact, Date = new PdfDate(sap.SignDate)
                };
                sap.CryptoDictionary = dic;
                var exclusion = new NullValueDictionary<PdfName, int>();
                exclusion[PdfName.Contents] = p.Length * 2 + 2;
                sap.PreClose(exclusion);
                var update = new PdfDictionary();
                update.Put(PdfName.Contents, new PdfString(new byte[p.Length]).SetHexWriting(true));
                sap.Close(update);
                byte[] prepared = ms.ToArray();
                PdfArray range = new PdfReader(prepared, Owner(p.Password)).AcroFields.GetSignatureDictionary(sap.FieldName).GetAsArray(PdfName.Byterange);
                p.ByteRange = new int[4];
                for (int i = 0; i < 4; i++) p.ByteRange[i] = range.GetAsNumber(i).IntValue;
                File.WriteAllBytes(OutputFile, prepared);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        // Positions 1-4 of the /ByteRange of the file EndSignProcessToFile wrote.
        public int GetSignProcessByteRange(int SignProcessID, int ArrayPosition)
        {
            int[] range = Process(SignProcessID)?.ByteRange;
            return range != null && ArrayPosition >= 1 && ArrayPosition <= 4 ? range[ArrayPosition - 1] : 0;
        }

        public int ReleaseSignProcess(int SignProcessID) => signProcesses.Remove(SignProcessID) ? 1 : 0;

        public double PageWidth() => Selected == null ? 0 : Reader(Selected).GetPageSize(Selected.Page).Width;

        public double PageHeight() => Selected == null ? 0 : Reader(Selected).GetPageSize(Selected.Page).Height;
    }
}
