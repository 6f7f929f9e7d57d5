// Part of the PDF engine stand-in (see PDFLibrary.cs): the selected document and the files
// embedded in its /Names /EmbeddedFiles tree.
using System.Collections.Generic;
using iTextSharp.text.pdf;

namespace ComServers
{
    public partial class PDFLibrary
    {
        public int SelectedDocument() => selected;

        // The file specifications of the name tree, in its order.
        private List<PdfDictionary> EmbeddedFiles()
        {
            var specs = new List<PdfDictionary>();
            if (Selected == null) return specs;
            PdfDictionary names = Reader(Selected).Catalog.GetAsDict(PdfName.Names);
            PdfDictionary tree = names?.GetAsDict(PdfName.Embeddedfiles);
            if (tree == null) return specs;
            foreach (PdfObject spec in PdfNameTree.ReadTree(tree).Values)
            {
                if (PdfReader.GetPdfObject(spec) is PdfDictionary d) specs.Add(d);
            }
            return specs;
        }

        private PdfDictionary EmbeddedFile(int Index)
        {
            List<PdfDictionary> specs = EmbeddedFiles();
            return Index >= 1 && Index <= specs.Count ? specs[Index - 1] : null;
        }

        public int EmbeddedFileCount() => EmbeddedFiles().Count;

        // Tags: 1 title (the /Desc, else the file name), 2 file name (/UF, else /F), 3 MIME type.
        public string GetEmbeddedFileStrProperty(int Index, int Tag)
        {
            PdfDictionary spec = EmbeddedFile(Index);
            if (spec == null) return "";
            string name = (spec.GetAsString(PdfName.Uf) ?? spec.GetAsString(PdfName.F))?.ToUnicodeString() ?? "";
            switch (Tag)
            {
                case 1: return spec.GetAsString(PdfName.Desc)?.ToUnicodeString() ?? name;
                case 2: return name;
                case 3: return Stream(spec)?.GetAsName(PdfName.Subtype)?.ToString().TrimStart('/').Replace("#2F", "/") ?? "";
                default: return "";
            }
        }

        private static PrStream Stream(PdfDictionary spec) =>
            PdfReader.GetPdfObject(spec.GetAsDict(new PdfName("EF"))?.Get(PdfName.F)) as PrStream;

        public byte[] GetEmbeddedFileContentToVariant(int Index)
        {
            PdfDictionary spec = EmbeddedFile(Index);
            PrStream stream = spec == null ? null : Stream(spec);
            return stream == null ? null : PdfReader.GetStreamBytes(stream);
        }
    }
}
