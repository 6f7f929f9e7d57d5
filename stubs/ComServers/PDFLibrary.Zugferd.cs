// Part of the PDF engine stand-in (see PDFLibrary.cs): documents loaded from and saved to bytes,
// files embedded with their PDF/A-3 relationship (/AFRelationship, listed in the catalog's /AF), the
// information dictionary and the document identifier. (The XMP packet and PDF/A mode are in
// PDFLibrary.Forms.cs: PDF/A mode only marks the document in its XMP, pdfaid part and conformance B;
// it converts no colours or fonts and adds no output intent.)
using System;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;

namespace ComServers
{
    public partial class PDFLibrary
    {
        public int LoadFromVariant(byte[] Source, string Password)
        {
            try
            {
                new PdfReader(Source, Owner(Password)).Close();
                AddDocument(Source, Password);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        // What SaveToFile writes, as bytes.
        public byte[] SaveToVariant()
        {
            string path = Path.GetTempFileName();
            try
            {
                return SaveToFile(path) == 1 ? File.ReadAllBytes(path) : null;
            }
            finally
            {
                File.Delete(path);
            }
        }

        // Embeds Content under FileName (/F and /UF) with its MIME type as the stream's /Subtype and the
        // relationship (Source, Data, Alternative, Supplement, Unspecified) as /AFRelationship; the file
        // specification goes into the /EmbeddedFiles name tree and the catalog's /AF array.
        public int EmbedRelatedFile(string FileName, byte[] Content, string MIMEType, string AFRelationship) => Edit((d, r, s) =>
        {
            PdfFileSpecification spec = PdfFileSpecification.FileEmbedded(s.Writer, FileName, FileName, Content, MIMEType, null, PdfStream.BEST_COMPRESSION);
            spec.SetUnicodeFileName(FileName, true);
            spec.Put(new PdfName("AFRelationship"), new PdfName(AFRelationship));
            s.AddFileAttachment(FileName, spec);
            PdfArray af = r.Catalog.GetAsArray(new PdfName("AF")) ?? new PdfArray();
            af.Add(spec.Reference);
            r.Catalog.Put(new PdfName("AF"), af);
        });

        // Keys 1-8 as SetInformation; a value set but not yet saved comes first.
        public string GetInformation(int Key)
        {
            if (Key < 1 || Key > InfoKeys.Length || Selected == null) return "";
            string name = InfoKeys[Key - 1];
            return Selected.Info[name] ?? Reader(Selected).Info[name] ?? "";
        }

        // Part 1 or 2 (DocIdentifierType's OrgPermID, OrgChangeID): the first (permanent) or second
        // (changing) string of the trailer's /ID, given as hex. Written as an appended update whose
        // trailer carries the new /ID; the objects stay as they are.
        public int SetDocumentIdentifier(int Part, string NewValue)
        {
            Doc d = Selected;
            if (d == null || Part < 1 || Part > 2) return 0;
            try
            {
                PdfReader reader = Reader(d);
                PdfArray old = reader.Trailer.GetAsArray(PdfName.Id);
                string[] id = { NewValue, NewValue };
                for (int i = 0; old != null && old.Size == 2 && i < 2; i++) if (i != Part - 1) id[i] = BitConverter.ToString(((PdfString)old[i]).GetOriginalBytes()).Replace("-", "");
                var trailer = new StringBuilder("<</Size " + reader.XrefSize + "/Prev " + reader.LastXref);
                foreach (PdfName key in new[] { PdfName.Root, PdfName.Info, PdfName.Encrypt })
                {
                    if (reader.Trailer.Get(key) != null) trailer.Append(key + " " + reader.Trailer.Get(key));
                }
                var ms = new MemoryStream();
                ms.Write(d.Data, 0, d.Data.Length);
                long xref = ms.Length + 1;
                Write(ms, "\nxref\n0 1\n0000000000 65535 f \ntrailer\n" + trailer + "/ID [<" + id[0] + "><" + id[1] + ">]>>\nstartxref\n" + xref + "\n%%EOF\n");
                d.Data = ms.ToArray();
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
