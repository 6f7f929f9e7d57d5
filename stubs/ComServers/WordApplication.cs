// Stands in for Microsoft Word ("Word.Application"), which the library automates late-bound to turn
// a Word document into PDF/A (AlviNia.PDF.ConvertDOC2PDFA). A plain stand-in with only the members
// that routine calls: Documents.Open reads a .docx with DocumentFormat.OpenXml (a file it cannot read
// throws, as Word does); the document's ExportAsFixedFormat writes its paragraphs as text pages with
// iTextSharp.LGPLv2.Core and, with UseISO19005_1, marks the file PDF/A-1b in its XMP (pdfaid part 1,
// conformance B); Close drops the document without saving; Quit closes what is still open.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DocumentFormat.OpenXml.Packaging;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml.xmp;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace ComServers
{
    [ComVisible(true), ProgId("Word.Application")]
    public class WordApplication
    {
        public WordDocuments Documents { get; } = new WordDocuments();

        public void Quit()
        {
            foreach (WordDocument doc in Documents.Open_.ToArray())
                doc.Close(0);
        }
    }

    [ComVisible(true)]
    public class WordDocuments
    {
        internal readonly List<WordDocument> Open_ = new List<WordDocument>();

        public WordDocument Open(string FileName, bool ConfirmConversions, bool ReadOnly)
        {
            List<string> paragraphs;
            try
            {
                using (WordprocessingDocument docx = WordprocessingDocument.Open(FileName, !ReadOnly))
                    paragraphs = docx.MainDocumentPart.Document.Body.Descendants<W.Paragraph>().Select(p => p.InnerText).ToList();
            }
            catch (Exception ex)
            {
                throw new COMException("Word experienced an error trying to open the file " + FileName + ": " + ex.Message);
            }
            WordDocument doc = new WordDocument(this, paragraphs);
            Open_.Add(doc);
            return doc;
        }
    }

    [ComVisible(true)]
    public class WordDocument
    {
        private const int wdExportFormatPDF = 17;
        private readonly WordDocuments _owner;
        private readonly List<string> _paragraphs;

        internal WordDocument(WordDocuments owner, List<string> paragraphs)
        {
            _owner = owner;
            _paragraphs = paragraphs;
        }

        // Word's positional parameters; the stand-in uses the file name, the format and UseISO19005_1.
        public void ExportAsFixedFormat(string OutputFileName, int ExportFormat, bool OpenAfterExport, int OptimizeFor, int Range, int From, int To, int Item, bool IncludeDocProps, bool KeepIRM, int CreateBookmarks, bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1)
        {
            if (ExportFormat != wdExportFormatPDF)
                throw new COMException("The stand-in exports PDF (17) only.");
            using (MemoryStream output = new MemoryStream())
            {
                Document document = new Document(PageSize.A4);
                PdfWriter writer = PdfWriter.GetInstance(document, output);
                if (UseISO19005_1)
                {
                    using (MemoryStream xmp = new MemoryStream())
                    {
                        XmpWriter xmpWriter = new XmpWriter(xmp, new PdfDictionary(), PdfWriter.PDFA1B);
                        xmpWriter.Close();
                        writer.XmpMetadata = xmp.ToArray();
                    }
                }
                document.Open();
                foreach (string paragraph in _paragraphs)
                    document.Add(new Paragraph(paragraph));
                if (_paragraphs.Count == 0)
                    document.Add(new Paragraph(" "));
                document.Close();
                File.WriteAllBytes(OutputFileName, output.ToArray());
            }
        }

        public void Close(int SaveChanges)
        {
            _owner.Open_.Remove(this);
        }
    }
}
