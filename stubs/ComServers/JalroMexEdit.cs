// Stands in for the external COM component "jalromex.edit" that JalroMex.NET.PDF.Ascii2PDF creates by
// ProgID and calls late-bound: two properties set before the call, then Ascii2PDF with every argument by
// reference. Written from that caller alone: the text goes onto A4 pages, as many as it needs, in the
// given font (a standard PDF font name; another name or "" gives Helvetica) and size in points
// (0 = 10); the line distance is the distance between baselines in points (0 = 1.2 times the size).
// A letterhead PDF's first page is laid under every page, or under the first page only. Answers true
// only when the output file was written. The PDF work is done with iTextSharp.LGPLv2.Core.
using System;
using System.IO;
using System.Runtime.InteropServices;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace ComServers
{
    [ComVisible(true), ProgId("jalromex.edit")]
    public class JalroMexEdit
    {
        public string Ascii2PDFLetterhead { get; set; } = "";

        public bool Ascii2PDFLetterheadOnlyFirstPage { get; set; }

        public bool Ascii2PDF(ref string AsciiText, ref string OutputFile, ref string Font_name, ref double Font_Size, ref double Line_Distance)
        {
            try
            {
                float size = Font_Size > 0 ? (float)Font_Size : 10f;
                float leading = Line_Distance > 0 ? (float)Line_Distance : size * 1.2f;
                Font font = FontFactory.GetFont(string.IsNullOrEmpty(Font_name) ? FontFactory.HELVETICA : Font_name, size);
                using (MemoryStream output = new MemoryStream())
                {
                    Document document = new Document(PageSize.A4);
                    PdfWriter writer = PdfWriter.GetInstance(document, output);
                    PdfReader letterhead = string.IsNullOrEmpty(Ascii2PDFLetterhead) ? null : new PdfReader(Ascii2PDFLetterhead);
                    if (letterhead != null)
                        writer.PageEvent = new Letterhead(writer.GetImportedPage(letterhead, 1), Ascii2PDFLetterheadOnlyFirstPage);
                    document.Open();
                    document.Add(new Paragraph(leading, (AsciiText ?? "").Replace("\r\n", "\n").Replace('\r', '\n'), font));
                    document.Close();
                    letterhead?.Close();
                    File.WriteAllBytes(OutputFile, output.ToArray());
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private class Letterhead : PdfPageEventHelper
        {
            private readonly PdfImportedPage _page;
            private readonly bool _firstPageOnly;

            public Letterhead(PdfImportedPage page, bool firstPageOnly)
            {
                _page = page;
                _firstPageOnly = firstPageOnly;
            }

            public override void OnEndPage(PdfWriter writer, Document document)
            {
                if (!_firstPageOnly || writer.PageNumber == 1)
                    writer.DirectContentUnder.AddTemplate(_page, 0, 0);
            }
        }
    }
}
