// Stands in for the third-party PDF engine COM object that the library creates by the ProgIDs
// "DebenuPDFLibraryAX1115.PDFLibrary" (32-bit) and "DebenuPDFLibrary64AX1115.PDFLibrary" (64-bit)
// and calls late-bound (InvokeMember / LateGet). Only the functions the library calls, with the
// conventions it relies on: documents held by id with one selected document and one selected page
// (NewDocument and LoadFromFile select the new document at page 1), 1-based indexes, 0 meaning
// failure, coordinates in points from the page's bottom-left corner. Documents are edited with
// iTextSharp.LGPLv2.Core; pages, images and text are read with PdfPig. No licence key unlocks it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.util;
using iTextSharp.text.pdf;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Tokens;
using ItextImage = iTextSharp.text.Image;
using PigDocument = UglyToad.PdfPig.PdfDocument;

namespace ComServers
{
    [ComVisible(true), ProgId("DebenuPDFLibraryAX1115.PDFLibrary")]
    public partial class PDFLibrary
    {
        private class Doc
        {
            public byte[] Data;
            public string Password;
            public int Page = 1;
            public ItextImage Image;
            public INullValueDictionary<string, string> Info = new NullValueDictionary<string, string>();
        }

        private class TextBlock
        {
            public string Text = "";
            public double Left, Bottom, Right, Top;
        }

        private static readonly string[] InfoKeys = { "Author", "Title", "Subject", "Keywords", "Creator", "Producer", "CreationDate", "ModDate" };

        private readonly Dictionary<int, Doc> docs = new Dictionary<int, Doc>();
        private readonly Dictionary<int, PigDocument> files = new Dictionary<int, PigDocument>();
        private readonly Dictionary<int, List<IPdfImage>> imageLists = new Dictionary<int, List<IPdfImage>>();
        private readonly Dictionary<int, List<TextBlock>> textLists = new Dictionary<int, List<TextBlock>>();
        private int selected;
        private int lastId;

        private Doc Selected => docs.TryGetValue(selected, out Doc d) ? d : null;

        /// <summary>
        /// This stub returns 0 for every key, so it never unlocks. In the library, a valid licence
        /// key gives 1 and unlocks the functions that need a licence.
        /// </summary>
        public int UnlockKey(string LicenseKey) => 0;

        /// <summary>
        /// This stub always answers 0. In the library, the answer is 1 once a valid key has been
        /// accepted.
        /// </summary>
        public int Unlocked() => 0;

        // Direct access: files opened read-only, read with PdfPig.
        public int DAOpenFileReadOnly(string InputFileName, string Password)
        {
            try
            {
                var options = new UglyToad.PdfPig.ParsingOptions();
                if (!string.IsNullOrEmpty(Password)) options.Password = Password;
                files[++lastId] = PigDocument.Open(File.ReadAllBytes(InputFileName), options);
                return lastId;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int DAGetPageCount(int FileHandle) => files.TryGetValue(FileHandle, out PigDocument f) ? f.NumberOfPages : 0;

        public string DAGetInformation(int FileHandle, string Key)
        {
            if (files.TryGetValue(FileHandle, out PigDocument f) && f.Information.DocumentInformationDictionary.Data.TryGetValue(Key, out IToken t) && t is IDataToken<string> s) return s.Data;
            return "";
        }

        // A page reference is the page number.
        public int DAFindPage(int FileHandle, int Page) => Page >= 1 && Page <= DAGetPageCount(FileHandle) ? Page : 0;

        public int DAGetPageImageList(int FileHandle, int PageRef)
        {
            if (DAFindPage(FileHandle, PageRef) == 0) return 0;
            try
            {
                imageLists[++lastId] = files[FileHandle].GetPage(PageRef).GetImages().ToList();
                return lastId;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int DAGetImageListCount(int FileHandle, int ImageListID) => imageLists.TryGetValue(ImageListID, out List<IPdfImage> l) ? l.Count : 0;

        private IPdfImage ListImage(int ImageListID, int ImageIndex) =>
            imageLists.TryGetValue(ImageListID, out List<IPdfImage> l) && ImageIndex >= 1 && ImageIndex <= l.Count ? l[ImageIndex - 1] : null;

        // The image as a file: a DCT image's JPEG data as stored, any other image as PNG.
        public byte[] DAGetImageDataToVariant(int FileHandle, int ImageListID, int ImageIndex)
        {
            IPdfImage image = ListImage(ImageListID, ImageIndex);
            if (image == null) return null;
            byte[] raw = image.RawMemory.ToArray();
            if (raw.Length > 2 && raw[0] == 0xFF && raw[1] == 0xD8) return raw;
            return image.TryGetPng(out byte[] png) ? png : null;
        }

        // 401 width, 402 height in pixels.
        public int DAGetImageIntProperty(int FileHandle, int ImageListID, int ImageIndex, int PropertyID)
        {
            IPdfImage image = ListImage(ImageListID, ImageIndex);
            if (image == null) return 0;
            return PropertyID == 401 ? image.WidthInSamples : PropertyID == 402 ? image.HeightInSamples : 0;
        }

        public int DAReleaseImageList(int FileHandle, int ImageListID) => imageLists.Remove(ImageListID) ? 1 : 0;

        public int DACloseFile(int FileHandle)
        {
            if (!files.TryGetValue(FileHandle, out PigDocument f)) return 0;
            f.Dispose();
            files.Remove(FileHandle);
            return 1;
        }

        // Documents in memory.
        private int AddDocument(byte[] data, string password)
        {
            docs[++lastId] = new Doc { Data = data, Password = password };
            selected = lastId;
            return lastId;
        }

        public int NewDocument()
        {
            var ms = new MemoryStream();
            var document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4);
            PdfWriter writer = PdfWriter.GetInstance(document, ms);
            document.Open();
            writer.PageEmpty = false;
            document.Close();
            return AddDocument(ms.ToArray(), "");
        }

        public int LoadFromFile(string FileName, string Password)
        {
            try
            {
                byte[] data = File.ReadAllBytes(FileName);
                new PdfReader(data, Owner(Password)).Close();
                AddDocument(data, Password);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int SelectDocument(int DocumentID)
        {
            if (!docs.ContainsKey(DocumentID)) return 0;
            selected = DocumentID;
            return 1;
        }

        public int RemoveDocument(int DocumentID)
        {
            if (!docs.Remove(DocumentID)) return 0;
            if (selected == DocumentID) selected = docs.Keys.LastOrDefault();
            return 1;
        }

        public int SelectPage(int PageNumber)
        {
            Doc d = Selected;
            if (d == null || PageNumber < 1 || PageNumber > Reader(d).NumberOfPages) return 0;
            d.Page = PageNumber;
            return 1;
        }

        private static byte[] Owner(string password) => string.IsNullOrEmpty(password) ? null : Encoding.UTF8.GetBytes(password);

        private static PdfReader Reader(Doc d) => new PdfReader(d.Data, Owner(d.Password));

        // One edit of the selected document: read it, let the edit stamp it, keep the result.
        private int Edit(Action<Doc, PdfReader, PdfStamper> edit)
        {
            Doc d = Selected;
            if (d == null) return 0;
            try
            {
                var reader = Reader(d);
                var ms = new MemoryStream();
                var stamper = new PdfStamper(reader, ms);
                edit(d, reader, stamper);
                stamper.Close();
                d.Data = ms.ToArray();
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        // Keys 1-8: Author, Title, Subject, Keywords, Creator, Producer, CreationDate, ModDate.
        public int SetInformation(int Key, string NewValue)
        {
            if (Key < 1 || Key > InfoKeys.Length || Selected == null) return 0;
            Selected.Info[InfoKeys[Key - 1]] = NewValue;
            return 1;
        }

        // Adds a page after the last one, the size of the selected page, and selects it; returns its number.
        public int NewPage()
        {
            int page = 0;
            return Edit((d, r, s) => s.InsertPage(page = r.NumberOfPages + 1, r.GetPageSize(d.Page))) == 1 ? Selected.Page = page : 0;
        }

        public int SetPageDimensions(double NewPageWidth, double NewPageHeight) => Edit((d, r, s) =>
        {
            PdfDictionary page = r.GetPageN(d.Page);
            page.Put(PdfName.Mediabox, new PdfRectangle((float)NewPageWidth, (float)NewPageHeight));
            page.Remove(PdfName.Cropbox);
        });

        // Images are always stored compressed (JPEG data as it is, other images with Flate).
        public int CompressImages(int Compress) => 1;

        /// <summary>
        /// The Options argument is ignored here, and the stub keeps only one image per document:
        /// each call replaces the document's earlier image. The returned number is a fresh id that
        /// nothing stores. The library instead keeps every added image under its own id and lets
        /// SelectImage choose among them, so this stub cannot switch back to an image added
        /// earlier.
        /// </summary>
        public int AddImageFromVariant(byte[] SourceData, int Options)
        {
            Doc d = Selected;
            if (d == null) return 0;
            try
            {
                // The image is held on the selected document, not under the returned id. DrawImage
                // therefore always draws the last image added to that document, whatever id the
                // caller holds.
                d.Image = ItextImage.GetInstance(SourceData);
                return ++lastId;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        // Draws the selected image on the selected page with its top-left corner at (Left, Top).
        public int DrawImage(double Left, double Top, double Width, double Height)
        {
            if (Selected?.Image == null) return 0;
            return Edit((d, r, s) => s.GetOverContent(d.Page).AddImage(d.Image, (float)Width, 0, 0, (float)Height, (float)Left, (float)(Top - Height)));
        }

        // iText puts its own name into /Producer whenever it writes, so the information set here is
        // written on saving as an appended update: a new information dictionary and its xref section.
        public int SaveToFile(string FileName)
        {
            Doc d = Selected;
            if (d == null) return 0;
            try
            {
                var ms = new MemoryStream();
                ms.Write(d.Data, 0, d.Data.Length);
                if (d.Info.Count > 0)
                {
                    PdfReader reader = Reader(d);
                    var info = new PdfDictionary();
                    foreach (KeyValuePair<string, string> pair in reader.Info.Concat(d.Info))
                    {
                        info.Put(new PdfName(pair.Key), new PdfString(pair.Value, PdfObject.TEXT_UNICODE));
                    }
                    int number = reader.XrefSize;
                    long start = ms.Length + 1;
                    Write(ms, "\n" + number + " 0 obj\n");
                    info.ToPdf(null, ms);
                    long xref = ms.Length + 8;
                    Write(ms, "\nendobj\nxref\n" + number + " 1\n" + start.ToString("D10") + " 00000 n \ntrailer\n<</Size " + (number + 1)
                        + "/Root " + reader.Trailer.Get(PdfName.Root) + "/Info " + number + " 0 R/Prev " + reader.LastXref + ">>\nstartxref\n" + xref + "\n%%EOF\n");
                }
                File.WriteAllBytes(FileName, ms.ToArray());
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        // 1-based position of the field with this full name in the selected document's form, 0 if none.
        public int FindFormFieldByTitle(string Title)
        {
            Doc d = Selected;
            return d == null ? 0 : Reader(d).AcroFields.Fields.Keys.ToList().IndexOf(Title) + 1;
        }

        // Text blocks of the selected page: runs of text on one baseline in one font and size.
        public int ExtractPageTextBlocks(int ExtractOptions)
        {
            Doc d = Selected;
            if (d == null) return 0;
            var options = new UglyToad.PdfPig.ParsingOptions();
            if (!string.IsNullOrEmpty(d.Password)) options.Password = d.Password;
            var blocks = new List<TextBlock>();
            try
            {
                using (PigDocument pig = PigDocument.Open(d.Data, options))
                {
                    TextBlock block = null;
                    Letter last = null;
                    foreach (Letter l in pig.GetPage(d.Page).Letters)
                    {
                        double gap = last == null ? 0 : l.StartBaseLine.X - last.EndBaseLine.X;
                        var r = l.GlyphRectangleLoose;
                        if (last == null || l.FontName != last.FontName || Math.Abs(l.PointSize - last.PointSize) > 0.01
                            || Math.Abs(l.StartBaseLine.Y - last.EndBaseLine.Y) > 0.01 || gap < -0.5 * l.PointSize || gap > l.PointSize)
                        {
                            block = new TextBlock { Left = r.Left, Bottom = r.Bottom, Right = r.Right, Top = r.Top };
                            blocks.Add(block);
                        }
                        else if (gap > 0.2 * l.PointSize && last.Value != " " && l.Value != " ")
                        {
                            block.Text += " ";
                        }
                        block.Text += l.Value;
                        block.Left = Math.Min(block.Left, r.Left);
                        block.Bottom = Math.Min(block.Bottom, r.Bottom);
                        block.Right = Math.Max(block.Right, r.Right);
                        block.Top = Math.Max(block.Top, r.Top);
                        last = l;
                    }
                }
            }
            catch (Exception)
            {
                return 0;
            }
            textLists[++lastId] = blocks;
            return lastId;
        }

        public int GetTextBlockCount(int TextBlockListID) => textLists.TryGetValue(TextBlockListID, out List<TextBlock> l) ? l.Count : 0;

        private TextBlock Block(int TextBlockListID, int Index) =>
            textLists.TryGetValue(TextBlockListID, out List<TextBlock> l) && Index >= 1 && Index <= l.Count ? l[Index - 1] : null;

        // Bounds 1-8: x and y of the corners top-left, top-right, bottom-right, bottom-left.
        public double GetTextBlockBound(int TextBlockListID, int Index, int BoundIndex)
        {
            TextBlock b = Block(TextBlockListID, Index);
            if (b == null || BoundIndex < 1 || BoundIndex > 8) return 0;
            double[] bounds = { b.Left, b.Top, b.Right, b.Top, b.Right, b.Bottom, b.Left, b.Bottom };
            return bounds[BoundIndex - 1];
        }

        public string GetTextBlockText(int TextBlockListID, int Index) => Block(TextBlockListID, Index)?.Text ?? "";
    }

    [ComVisible(true), ProgId("DebenuPDFLibrary64AX1115.PDFLibrary")]
    public class PDFLibrary64 : PDFLibrary
    {
    }
}
