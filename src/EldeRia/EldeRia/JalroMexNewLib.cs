/*
 * Wraps a PDF engine held in the pdf field with helpers for several jobs. It copies each embedded
 * image of a PDF onto its own page of a new PDF, finds the height of a text block whose text
 * matches a string, and renders QR codes as PNG bytes. It also detects and converts hex and
 * Base64, hashes bytes, and writes a signature into a prepared PDF at an offset read from a
 * companion INI file. ApplySignature2PreparedPDF ties the signing helpers together: it uses
 * IsBase64String, IsHexString and ByteArrayToHexString, and for optional timestamping
 * ApplyTimeStamp2SignatureHEX, which relies on HexStringToByteArray. Many methods swallow
 * exceptions and report failure as false, 0 or an empty array.
 */
namespace EldeRia.EldeRia {
    using global::EldeRia.QuavaVan.CAdES;
    using global::Gma.QrCodeNet.Encoding;
    using global::Gma.QrCodeNet.Encoding.Windows.Render;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    [Serializable]
    internal partial class JalroMexNewLib {
        private object SignLicenseLock = new object();

        private object NormalizeLock = new object();

        private bool IsPDFA;

        private string _OriginalXMPMetaData = "";

        public string Last_Error = "";

        public int Last_Error_Code;

        /// <summary>
        /// Every PDF call here goes through this engine; only SelectPage checks it for null, so it
        /// must be set before the other PDF methods run.
        /// </summary>
        private PDFLibrary pdf;

        private bool licensed;

        private string LastDocumentPath = "";

        private string LastPassword = "";

        private string LastFingerPrint = "";

        private bool DocumentLoaded;

        public string LastXMPMetaData = "";

        private byte[] TempPDFData;

        private Collection AddedFonts = new Collection();

        private int DefaultFontID;

        private Collection SystemFonts = new Collection();

        private Collection ContentStreams = new Collection();

        private object NewLock = new object();

        private Dictionary<int, int> ff_fonts = new Dictionary<int, int>();

        private CadesSignature BackupCS;

        private Dictionary<string, int> AddedImages = new Dictionary<string, int>();

        private int AddedImageDocumentID;

        /// <summary>
        /// Forwards the page number to the engine; with no engine, or on any exception, nothing
        /// happens. PageNo is passed by ref but is not changed here.
        /// </summary>
        public void SelectPage(ref int PageNo) {
            try {
                if (this.pdf != null) {
                    this.pdf.SelectPage(PageNo);
                }
            } catch (Exception) {
                ProjectData.ClearProjectError();
            }
        }

        public bool ExtractImages2NewPDF(string InputPDF, string OutputPDF, string OwnerPass = "", string LicenseKey = "") {
            bool result = false;
            try {
                // The input must be non-empty, contain a backslash and exist; otherwise the method
                // returns false and leaves the output untouched.
                if (InputPDF != null && Operators.CompareString(InputPDF, "", false) != 0 && InputPDF.Contains("\\") && File.Exists(InputPDF)) {
                    try {
                        // An existing output is deleted first; if that fails, the check below
                        // still sees the file and the method returns false instead of overwriting
                        // it.
                        if (File.Exists(OutputPDF)) {
                            File.Delete(OutputPDF);
                        }
                    } catch (Exception) {
                        ProjectData.ClearProjectError();
                    }
                    if (!File.Exists(OutputPDF)) {
                        // The source is opened through the engine's direct-access calls, which all
                        // take the returned id; 0 means the open failed and nothing more happens.
                        int id = this.pdf.DAOpenFileReadOnly(InputPDF, OwnerPass);
                        if (id != 0) {
                            int pagecount = this.pdf.DAGetPageCount(id);
                            if (pagecount > 0) {
                                // SelectDocument makes the new document current, so the later
                                // SetInformation, NewPage, DrawImage and SaveToFile calls act on
                                // it and not on the source.
                                int docid = this.pdf.NewDocument();
                                if (docid != 0) {
                                    this.pdf.SelectDocument(docid);
                                    // Information slots 1 to 5, 7 and 8 are copied from the
                                    // matching named entries of the source, while slot 6 is set to
                                    // a fixed string.
                                    this.pdf.SetInformation(1, this.pdf.DAGetInformation(id, "Author"));
                                    this.pdf.SetInformation(2, this.pdf.DAGetInformation(id, "Title"));
                                    this.pdf.SetInformation(3, this.pdf.DAGetInformation(id, "Subject"));
                                    this.pdf.SetInformation(4, this.pdf.DAGetInformation(id, "Keywords"));
                                    this.pdf.SetInformation(5, this.pdf.DAGetInformation(id, "Creator"));
                                    this.pdf.SetInformation(6, "Selravio PDF");
                                    this.pdf.SetInformation(7, this.pdf.DAGetInformation(id, "CreationDate"));
                                    this.pdf.SetInformation(8, this.pdf.DAGetInformation(id, "ModDate"));
                                }
                                // Counts the pages filled in the new document; 0 means no image
                                // has been placed yet.
                                int pageno = 0;
                                for (int page = 1; page <= pagecount; page = checked(page + 1)) {
                                    int sourcepageid = this.pdf.DAFindPage(id, page);
                                    if (sourcepageid != 0) {
                                        int imagelistid = this.pdf.DAGetPageImageList(id, sourcepageid);
                                        if (imagelistid != 0) {
                                            int imagecount = this.pdf.DAGetImageListCount(id, imagelistid);
                                            if (imagecount > 0) {
                                                for (int imageno = 1; imageno <= imagecount; imageno = checked(imageno + 1)) {
                                                    try {
                                                        // Images with no data, or with 100 bytes or less,
                                                        // are skipped before any page is used for them.
                                                        byte[] data = this.pdf.DAGetImageDataToVariant(id, imagelistid, imageno);
                                                        if (data == null) {
                                                            continue;
                                                        }
                                                        if (data.Length <= 100) {
                                                            continue;
                                                        }

                                                        int imageproperty = this.pdf.DAGetImageIntProperty(id, imagelistid, imageno, 400);
                                                        // Width and height are read as integer properties;
                                                        // an image where either is not positive is skipped.
                                                        int width = this.pdf.DAGetImageIntProperty(id, imagelistid, imageno, 401);
                                                        int height = this.pdf.DAGetImageIntProperty(id, imagelistid, imageno, 402);
                                                        if (!(height > 0 & width > 0)) {
                                                            continue;
                                                        }

                                                        try {
                                                            // The first kept image reuses the new document's
                                                            // existing first page and each later one gets a new
                                                            // page, so with three kept images they land on pages
                                                            // 1, 2 and 3.
                                                            if (pageno == 0) {
                                                                pageno = 1;
                                                            } else {
                                                                int pgid = this.pdf.NewPage();
                                                                if (pgid != 0) {
                                                                    this.pdf.SelectPage(pgid);
                                                                }
                                                                pageno = checked(pageno + 1);
                                                            }
                                                            this.pdf.SelectPage(pageno);
                                                            // The page is sized to the image's width and height,
                                                            // and the image is then drawn at x 0 and y equal to
                                                            // its height with that same width and height.
                                                            this.pdf.SetPageDimensions(width, height);
                                                            this.pdf.CompressImages(1);
                                                            int imgid = this.pdf.AddImageFromVariant(data, 0);
                                                            if (imgid != 0) {
                                                                this.pdf.DrawImage(0.0, height, width, height);
                                                            }
                                                        } catch (Exception) {
                                                            ProjectData.ClearProjectError();
                                                        }
                                                    } catch (Exception) {
                                                        ProjectData.ClearProjectError();
                                                    }
                                                }
                                            }
                                            // The image list is released after every page that
                                            // produced one, whether or not any of its images were
                                            // drawn.
                                            this.pdf.DAReleaseImageList(id, imagelistid);
                                        }
                                    }
                                }
                                try {
                                    // The result is true only if the file exists after saving, so
                                    // a save that fails silently still gives false.
                                    this.pdf.SaveToFile(OutputPDF);
                                    result = File.Exists(OutputPDF);
                                } catch (Exception) {
                                    ProjectData.ClearProjectError();
                                }
                                // Removing the new document and closing the source each sit in
                                // their own try, so a failure in one does not skip the other.
                                try {
                                    this.pdf.RemoveDocument(docid);
                                } catch (Exception) {
                                    ProjectData.ClearProjectError();
                                }
                                try {
                                    this.pdf.DACloseFile(id);
                                } catch (Exception) {
                                    ProjectData.ClearProjectError();
                                }
                            } else {
                                // A source with no pages is closed at once and the result stays
                                // false.
                                this.pdf.DACloseFile(id);
                            }
                        }
                    }
                }
            } catch (Exception) {
                ProjectData.ClearProjectError();
            }
            return result;
        }

        /// <summary>
        /// Normalizes the search text and each text block on the current page to single-spaced
        /// lines so they can be compared, and returns the height of the first block that matches
        /// (0 when none does).
        /// </summary>
        public double GetTextBlockHeight(double TextBlockY, string TextContent) {
            double result = 0.0;
            // The doubled-@ markers are replaced before the single-@ forms; the other order would
            // turn "@@vblf@@" into "@ @" and leave stray characters.
            string text = Strings.Replace(TextContent, "@@vblf@@", " ", 1, -1, CompareMethod.Binary);
            text = Strings.Replace(text, "@vblf@", " ", 1, -1, CompareMethod.Binary);
            text = Strings.Replace(text, "@@vbcr@@", " ", 1, -1, CompareMethod.Binary);
            text = Strings.Replace(text, "@vbcr@", " ", 1, -1, CompareMethod.Binary);
            text = Strings.Replace(text, "@@vbcrlf@@", " ", 1, -1, CompareMethod.Binary);
            text = Strings.Replace(text, "@vbcrlf@", " ", 1, -1, CompareMethod.Binary);
            text = Strings.Replace(text, "\n", " ", 1, -1, CompareMethod.Binary);
            text = Strings.Replace(text, "\r", " ", 1, -1, CompareMethod.Binary);
            // Each pass halves runs of spaces, so three passes shrink up to eight spaces to one: a
            // run of 8 becomes 4, then 2, then 1, but a run of 9 ends as 2.
            text = Strings.Replace(text, "  ", " ", 1, -1, CompareMethod.Binary);
            text = Strings.Replace(text, "  ", " ", 1, -1, CompareMethod.Binary);
            text = Strings.Replace(text, "  ", " ", 1, -1, CompareMethod.Binary);
            // A list id of 0 or less means extraction failed, and the method returns 0.
            int listid = this.pdf.ExtractPageTextBlocks(3);
            if (listid > 0) {
                int blockcount = this.pdf.GetTextBlockCount(listid);
                if (blockcount > 0) {
                    for (int blockno = 1; blockno <= blockcount; blockno = checked(blockno + 1)) {
                        double bound_left = this.pdf.GetTextBlockBound(listid, blockno, 1);
                        double bound_top = this.pdf.GetTextBlockBound(listid, blockno, 2);
                        double bound_width = this.pdf.GetTextBlockBound(listid, blockno, 3);
                        double bound_height = this.pdf.GetTextBlockBound(listid, blockno, 4);
                        double bound_x3 = this.pdf.GetTextBlockBound(listid, blockno, 5);
                        double bound_y3 = this.pdf.GetTextBlockBound(listid, blockno, 6);
                        double bound_x4 = this.pdf.GetTextBlockBound(listid, blockno, 7);
                        double bound_y4 = this.pdf.GetTextBlockBound(listid, blockno, 8);
                        string blockText = this.pdf.GetTextBlockText(listid, blockno);
                        // Block text gets the same newline and space normalisation; the comparison
                        // below trims both sides and is case-sensitive, and the loop stops at the
                        // first block that matches.
                        blockText = Strings.Replace(blockText, "\r\n", " ", 1, -1, CompareMethod.Binary);
                        blockText = Strings.Replace(blockText, "\r", " ", 1, -1, CompareMethod.Binary);
                        blockText = Strings.Replace(blockText, "\n", " ", 1, -1, CompareMethod.Binary);
                        blockText = Strings.Replace(blockText, "\n", " ", 1, -1, CompareMethod.Binary);
                        blockText = Strings.Replace(blockText, "\r", " ", 1, -1, CompareMethod.Binary);
                        blockText = Strings.Replace(blockText, "  ", " ", 1, -1, CompareMethod.Binary);
                        blockText = Strings.Replace(blockText, "  ", " ", 1, -1, CompareMethod.Binary);
                        blockText = Strings.Replace(blockText, "  ", " ", 1, -1, CompareMethod.Binary);
                        if (Operators.CompareString(Strings.Trim(blockText), Strings.Trim(text), false) == 0) {
                            // Bounds 1-8 are x and y of the corners top-left, top-right,
                            // bottom-right and bottom-left, so the height is the left side's.
                            result = bound_top - bound_y4;
                            Information.Err().Clear();
                            break;
                        }
                    }
                }
            }
            // Clears the VB error object so no error state from the engine calls reaches the
            // caller.
            Information.Err().Clear();
            return result;
        }

        [SpecialName]
        public int get_Form_Field_ID_by_Title(string title) {
            int result = 0;
            result = this.get_FormFieldID(title);
            Information.Err().Clear();
            return result;
        }

        private byte[] GenerateQrCodePng(string content, int image_size) {
            byte[] OutPutBytes = new byte[0];
            try {
                // The image_size argument is overwritten here, so every code is rendered at a
                // fixed 0x1000 size whatever the caller asks for.
                image_size = 0x1000;
                FixedCodeSize sizeCalculation = new FixedCodeSize(image_size, QuietZoneModules.Zero);
                // Level H is QrCodeNet's highest error-correction level, and the zero quiet zone
                // renders the matrix with no white border around it.
                QrEncoder encoder = new QrEncoder(ErrorCorrectionLevel.H);
                QrCode qrCode = encoder.Encode(content);
                GraphicsRenderer renderer = new GraphicsRenderer(sizeCalculation, Brushes.Black, Brushes.White);
                MemoryStream mem = new MemoryStream();
                renderer.WriteToStream(qrCode.Matrix, ImageFormat.Png, mem);
                // On any failure in encoding or rendering, the empty array set at the start is
                // returned.
                OutPutBytes = mem.ToArray();
            } catch (Exception) {
                ProjectData.ClearProjectError();
            }

            Information.Err().Clear();
            return OutPutBytes;
        }

        public bool IsHexString(string s, [Optional] [DefaultParameterValue(null)] ref byte[] DataBytes) {
            if (string.IsNullOrEmpty(s)) {
                return false;
            }
            s = Strings.Replace(s, "\n", "", 1, -1, CompareMethod.Binary).Trim();
            s = Strings.Replace(s, "\u0017", "", 1, -1, CompareMethod.Binary).Trim();
            s = Strings.Replace(s, " ", "", 1, -1, CompareMethod.Binary).Trim().ToUpper();
            // A string made only of removed characters ends up empty, passes this loop and returns
            // true with a zero-length array; DataBytes is only assigned when the result is true.
            for (int i = 0; i < s.Length; i = checked(i + 1)) {
                char c = s[i];
                if (!Uri.IsHexDigit(c)) {
                    return false;
                }
            }
            DataBytes = this.HexStringToByteArray(s);
            return true;
        }

        public bool IsBase64String(string s, [Optional] [DefaultParameterValue(null)] ref byte[] DataBytes) {
            s = s.Trim();
            s = Strings.Replace(s, " ", "", 1, -1, CompareMethod.Binary).Trim();
            s = Strings.Replace(s, "\n", "", 1, -1, CompareMethod.Binary).Trim();
            s = Strings.Replace(s, "\u0017", "", 1, -1, CompareMethod.Binary).Trim();
            // Only length and alphabet are checked here, on the stripped text: "AAAA" passes and
            // decodes to three zero bytes, while "AAA" fails because its length is not a multiple
            // of 4.
            if (s.Length % 4 != 0 || !Regex.IsMatch(s, "^[a-zA-Z0-9\\+/]*={0,3}$", RegexOptions.None)) {
                return false;
            }
            try {
                // If decoding still fails, DataBytes is set to null and false is returned.
                DataBytes = Convert.FromBase64String(s);
                return true;
            } catch (Exception) {
                DataBytes = null;
                ProjectData.ClearProjectError();
                return false;
            }
        }

        public bool ApplySignature2PreparedPDF(string InputPDFFile, string SignatureBase64, string OutputPDFFile = "", string HashINI = "", string TSA_PFX_Path = "", string TSA_PFX_password = "") {
            bool result = false;
            bool INIFileFound = false;
            long SignedbytesStartPos = 0L;
            long SignedbytesEndPos = 0L;
            // Spaces and line breaks are stripped so that a signature wrapped over several lines
            // is still read as one string.
            SignatureBase64 = SignatureBase64.Replace(" ", "").Trim();
            SignatureBase64 = SignatureBase64.Replace("\r", "").Trim();
            SignatureBase64 = SignatureBase64.Replace("\n", "").Trim();
            if (OutputPDFFile == null) {
                OutputPDFFile = "";
            }
            if (InputPDFFile != null) {
                if (HashINI == null) {
                    HashINI = "";
                }
                // An explicit HashINI is used if it exists; otherwise the input path with its last
                // four characters swapped for ".ini" is tried, so "C:\a\doc.pdf" looks for
                // "C:\a\doc.ini".
                if (Operators.CompareString(InputPDFFile, "", false) != 0 && this.DoesFileExist(InputPDFFile)) {
                    if (Operators.CompareString(HashINI, "", false) != 0) {
                        if (!this.DoesFileExist(HashINI)) {
                            HashINI = Strings.Left(InputPDFFile, checked(Strings.Len(InputPDFFile) - 4)) + ".ini";
                            if (!this.DoesFileExist(HashINI)) {
                                HashINI = "";
                            }
                        }
                    } else {
                        HashINI = Strings.Left(InputPDFFile, checked(Strings.Len(InputPDFFile) - 4)) + ".ini";
                        if (!this.DoesFileExist(HashINI)) {
                            HashINI = "";
                        }
                    }
                    if (Operators.CompareString(HashINI, "", false) != 0 && this.DoesFileExist(HashINI)) {
                        INIFileFound = true;
                    }
                }
            }
            // With no output given, the name becomes "C:\a\doc_signed.pdf" for "C:\a\doc.pdf", and
            // any existing file of that name is deleted; an explicit output is instead overwritten
            // by the copy below.
            if (Operators.CompareString(OutputPDFFile, "", false) == 0) {
                OutputPDFFile = Strings.Left(InputPDFFile, checked(Strings.Len(InputPDFFile) - 4)) + "_signed.pdf";
                if (this.DoesFileExist(OutputPDFFile)) {
                    File.Delete(OutputPDFFile);
                }
            }

            if (INIFileFound) {
                bool UseUniCode = false;
                bool FileFromResource = false;
                INIDatei.IniFile IniContent = null;
                // Reads "start" and "end" from section "Sigobject" with a default of "0"; a
                // missing key therefore stops the write below.
                INIDatei ini = new INIDatei(HashINI, UseUniCode, FileFromResource, ref IniContent);
                ini.UseUniCode = true;
                int IniOutputBufferSize = 0x2800;
                StreamReader IniReader = null;
                string IniCommentText = "";
                SignedbytesStartPos = Conversions.ToLong(ini.WertLesen("Sigobject", "start", "0", IniOutputBufferSize, ref IniReader, ref IniCommentText));
                IniReader = null;
                IniCommentText = "";
                SignedbytesEndPos = Conversions.ToLong(ini.WertLesen("Sigobject", "end", "0", IniOutputBufferSize, ref IniReader, ref IniCommentText));
                ini = null;
            }

            // Both offsets must be positive, otherwise nothing is written and false is returned.
            // The end offset is not used beyond this check.
            if (Operators.CompareString(InputPDFFile, "", false) != 0 && this.DoesFileExist(InputPDFFile) && SignedbytesStartPos > 0L & SignedbytesEndPos > 0L) {
                try {
                    // The input is copied to the output and patched there, so the input file
                    // itself is never modified. If File.Copy fails, a Win32 copy is tried instead.
                    File.Copy(InputPDFFile, OutputPDFFile, true);
                } catch (Exception) {
                    try {
                        Win32Functions.CopyFile(InputPDFFile, OutputPDFFile, false);
                    } catch (Exception) {
                        ProjectData.ClearProjectError();
                    }
                    ProjectData.ClearProjectError();
                }

                byte[] SignatureBytes = new byte[0];
                string SignatureHex = "";
                // The signature may arrive as Base64 or as hex. Hex (which IsBase64String would
                // also accept) is passed on as it stands; anything else is decoded as Base64.
                if (this.IsBase64String(SignatureBase64, ref SignatureBytes) && !this.IsHexString(SignatureBase64, ref SignatureBytes)) {
                    SignatureHex = this.ByteArrayToHexString(SignatureBytes);
                } else {
                    SignatureHex = SignatureBase64;
                }

                // A timestamp is applied when the TSA value names an existing file or contains
                // "://".
                if (Operators.CompareString(TSA_PFX_Path, "", false) != 0) {
                    bool TSAFound = false;
                    try {
                        TSAFound = File.Exists(TSA_PFX_Path);
                    } catch (Exception) {
                        TSAFound = false;
                        ProjectData.ClearProjectError();
                    }
                    try {
                        if (TSA_PFX_Path.Contains("://")) {
                            TSAFound = true;
                        }
                    } catch (Exception) {
                        ProjectData.ClearProjectError();
                    }
                    if (TSAFound) {
                        byte[] TimeStamped = new byte[0];
                        TimeStamped = this.ApplyTimeStamp2SignatureHEX(SignatureHex, TSA_PFX_Path, TSA_PFX_password);
                        // The timestamped CMS replaces the signature only when it is longer than
                        // 300 bytes; otherwise the signature without a timestamp is written.
                        if (TimeStamped != null && TimeStamped.Length > 300) {
                            SignatureHex = this.ByteArrayToHexString(TimeStamped);
                        }
                    }
                }

                // The hex text is written as ASCII starting one byte after the recorded start,
                // overwriting the file in place without changing its length. With start 1000, a
                // 4,000-byte signature fills offsets 1001 to 9000 with 8,000 characters.
                byte[] SignatureAscii = Encoding.ASCII.GetBytes(SignatureHex);
                using (BinaryWriter writer = new BinaryWriter(new FileStream(OutputPDFFile, FileMode.Open))) {
                    writer.BaseStream.Seek(checked(SignedbytesStartPos + 1L), SeekOrigin.Begin);
                    writer.BaseStream.Write(SignatureAscii, 0, SignatureAscii.Length);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// File.Exists is tried first. Only if it throws does the attribute fallback run, where -1
        /// or a set 16 bit (the Windows directory flag) counts as no file.
        /// </summary>
        public bool DoesFileExist(string fullpath) {
            bool result = false;
            try {
                result = File.Exists(fullpath);
            } catch (Exception) {
                try {
                    int attr = Win32Functions.GetFileAttributes(fullpath);
                    if (attr == -1) {
                        result = false;
                    } else if ((attr & 16) == 16) {
                        result = false;
                    } else {
                        result = true;
                    }
                } catch (Exception) {
                    ProjectData.ClearProjectError();
                }
                ProjectData.ClearProjectError();
            }
            return result;
        }

        /// <summary>
        /// Two uppercase hex digits per byte, so { 0x0A, 0xFF } becomes "0AFF" and the output is
        /// always twice the input length.
        /// </summary>
        public string ByteArrayToHexString(byte[] bytes) {
            StringBuilder stringBuilder = new StringBuilder(checked(bytes.Length * 2));
            foreach (byte b in bytes) {
                stringBuilder.AppendFormat("{0:X2}", b);
            }
            return stringBuilder.ToString();
        }

        public byte[] HexStringToByteArray(string hex) {
            hex = Strings.Replace(hex, " ", "", 1, -1, CompareMethod.Binary).Trim().ToUpper();
            int length = hex.Length;
            // Sizes the array as half the length: 6 characters give round(2.0) + 1 = 3 bytes, and
            // an empty string gives round(-1.0) + 1 = 0 bytes.
            byte[] array = new byte[checked((int)Math.Round(length / 2.0 - 1.0) + 1)];
            for (int i = 0; i <= checked(length - 1); i = checked(i + 2)) {
                // Each pair of characters at index i fills byte i / 2, so "0AFF" yields 0x0A and
                // then 0xFF.
                array[checked((int)Math.Round(i / 2.0))] = Convert.ToByte(hex.Substring(i, 2), 16);
            }
            return array;
        }

        /// <summary>
        /// Returns the digest as uppercase hex: 40 characters for SHA1, 64 for SHA256 and 128 for
        /// SHA512. Any other HashType throws ArgumentException before anything is hashed.
        /// </summary>
        public string ByteArrayToHash(byte[] input, HashType hashType) {
            byte[] data;
            switch (hashType) {
                case HashType.SHA1: {
                        SHA1 sha1 = SHA1.Create();
                        try {
                            data = sha1.ComputeHash(input);
                        } finally {
                            if (sha1 != null) {
                                sha1.Dispose();
                            }
                        }
                        break;
                    }
                case HashType.SHA256: {
                        SHA256 sha256 = SHA256.Create();
                        try {
                            data = sha256.ComputeHash(input);
                        } finally {
                            if (sha256 != null) {
                                sha256.Dispose();
                            }
                        }
                        break;
                    }
                case HashType.SHA512: {
                        SHA512 sha512 = SHA512.Create();
                        try {
                            data = sha512.ComputeHash(input);
                        } finally {
                            if (sha512 != null) {
                                sha512.Dispose();
                            }
                        }
                        break;
                    }
                default:
                    throw new ArgumentException("Invalid hash type");
            }
            StringBuilder stringBuilder = new StringBuilder();
            foreach (byte b in data) {
                stringBuilder.Append(b.ToString("X2"));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Decodes the hex CMS, has CadesSignature add a timestamp to it using SHA512 and the given
        /// TSA path and password, and returns the new CMS bytes. An empty array means the input was
        /// empty, could not be decoded, was too short, or the timestamping result was rejected.
        /// </summary>
        public byte[] ApplyTimeStamp2SignatureHEX(string PKCS7_CMS_HEX, string TSA_PFX_Path = "", string TSA_PFX_password = "") {
            byte[] result = new byte[0];
            byte[] PKCS7_CMS = new byte[0];
            byte[] new_PKCS7_CMS = new byte[0];
            if (PKCS7_CMS_HEX == null) {
                PKCS7_CMS_HEX = "";
            }
            if (Operators.CompareString(PKCS7_CMS_HEX, "", false) != 0) {
                try {
                    // A decode failure is swallowed and leaves PKCS7_CMS empty, so the length
                    // check below then returns the empty result.
                    PKCS7_CMS = this.HexStringToByteArray(PKCS7_CMS_HEX.Replace(" ", "").Trim());
                } catch (Exception) {
                    ProjectData.ClearProjectError();
                }
                // Data of 300 bytes or less is not sent for timestamping, and a result of that
                // size is rejected too. The error text from CadesSignature is discarded.
                if (PKCS7_CMS.Length > 300) {
                    CadesSignature TimeStampCS = new CadesSignature();
                    string errorText = "";
                    new_PKCS7_CMS = TimeStampCS.TimeStampExistingPKCS7_CMS(PKCS7_CMS, TSA_PFX_Path, global::EldeRia.QuavaVan.HashAlgorithm.SHA512, "", TSA_PFX_password, ref errorText);
                    if (new_PKCS7_CMS != null && new_PKCS7_CMS.Length > 300) {
                        result = new_PKCS7_CMS;
                    }
                }
            }
            return result;
        }
    }
}
