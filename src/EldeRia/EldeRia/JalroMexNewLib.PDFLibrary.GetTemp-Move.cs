/*
 * Wraps a late-bound COM object for text, view-port, image, table, page and file-loading calls.
 * Each method boxes its arguments, in order, into an object array and calls the same-named method
 * on comObject through comType.InvokeMember, then turns the returned object into a string, double
 * or int with System.Convert. Every method reads the shared comType and comObject fields, so both
 * must be set before any call. Most wrappers let exceptions reach the caller; the two loaders
 * catch them, keep the first message in Last_Error and return a sentinel value instead.
 */
using System;

namespace EldeRia.EldeRia
{
    partial class JalroMexNewLib
    {
        private partial class PDFLibrary
        {
            // Define member functions for PDFLibrary class
            public string GetTempPath()
            {
                // Convert.ToString maps a null return to an empty string, so a caller sees the
                // same value for a null result and an empty path.
                return Convert.ToString(comType.InvokeMember("GetTempPath", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));

            }

            public double GetTextAscent()
            {
                return Convert.ToDouble(comType.InvokeMember("GetTextAscent", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public string GetTextBlockAsString(int TextBlockListID, int Index)
            {
                // The order of the object array must match the COM method's parameters, since
                // InvokeMember binds them by position: TextBlockListID first, then Index.
                return Convert.ToString(comType.InvokeMember("GetTextBlockAsString", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { TextBlockListID, Index }));
            }

            public double GetTextBlockBound(int TextBlockListID, int Index, int BoundIndex)
            {
                // BoundIndex selects a single coordinate per call, so reading a whole bounding box
                // of a block takes one call for each index.
                return Convert.ToDouble(comType.InvokeMember("GetTextBlockBound", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { TextBlockListID, Index, BoundIndex }));
            }

            public double GetTextBlockCharWidth(int TextBlockListID, int Index, int CharIndex)
            {
                // CharIndex is passed unchecked; any range check on the character position is left
                // to the COM method.
                return Convert.ToDouble(comType.InvokeMember("GetTextBlockCharWidth", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { TextBlockListID, Index, CharIndex }));
            }

            public double GetTextBlockColor(int TextBlockListID, int Index, int ColorComponent)
            {
                // Like the bound query, each call returns one colour component as a double, so a
                // full colour needs one call per component index.
                return Convert.ToDouble(comType.InvokeMember("GetTextBlockColor", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { TextBlockListID, Index, ColorComponent }));
            }

            public int GetTextBlockColorType(int TextBlockListID, int Index)
            {
                // Convert.ToInt32 maps null to 0, and a floating-point result is rounded to the
                // nearest integer with ties to even, so 2.5 becomes 2 and 3.5 becomes 4.
                return Convert.ToInt32(comType.InvokeMember("GetTextBlockColorType", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { TextBlockListID, Index }));
            }

            public int GetTextBlockCount(int TextBlockListID)
            {
                // This count is what bounds the Index argument of the other text-block getters;
                // none of those methods checks Index against it.
                return Convert.ToInt32(comType.InvokeMember("GetTextBlockCount", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { TextBlockListID }));
            }

            public string GetTextBlockFontName(int TextBlockListID, int Index)
            {
                return Convert.ToString(comType.InvokeMember("GetTextBlockFontName", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { TextBlockListID, Index }));
            }

            public double GetTextBlockFontSize(int TextBlockListID, int Index)
            {
                return Convert.ToDouble(comType.InvokeMember("GetTextBlockFontSize", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { TextBlockListID, Index }));
            }

            public string GetTextBlockText(int TextBlockListID, int Index)
            {
                // The list ID and index are forwarded as-is, so an out-of-range pair fails or
                // returns whatever the COM side gives, not an error raised here.
                return Convert.ToString(comType.InvokeMember("GetTextBlockText", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { TextBlockListID, Index }));
            }

            public double GetTextBound(int Edge)
            {
                // Edge picks one side per call and is passed unchanged as an int.
                return Convert.ToDouble(comType.InvokeMember("GetTextBound", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Edge }));
            }

            public double GetTextDescent()
            {
                return Convert.ToDouble(comType.InvokeMember("GetTextDescent", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public double GetTextHeight()
            {
                return Convert.ToDouble(comType.InvokeMember("GetTextHeight", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public double GetTextSize()
            {
                return Convert.ToDouble(comType.InvokeMember("GetTextSize", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public double GetTextWidth(string Text)
            {
                // Text is forwarded without validation; the measurement uses whatever text
                // settings the COM object currently holds, since no font or size is passed.
                return Convert.ToDouble(comType.InvokeMember("GetTextWidth", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Text }));
            }

            public string GetUnicodeCharactersFromEncoding(int Encoding)
            {
                return Convert.ToString(comType.InvokeMember("GetUnicodeCharactersFromEncoding", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Encoding }));
            }

            public double GetViewPortBBox(int ViewPortID, int Dimension)
            {
                // Dimension selects one coordinate of the view port's box per call, as with the
                // text-block bounds.
                return Convert.ToDouble(comType.InvokeMember("GetViewPortBBox", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { ViewPortID, Dimension }));
            }

            public int GetViewPortMeasureDict(int ViewPortID)
            {
                // The int returned is passed through as-is; its meaning is defined by the COM
                // library.
                return Convert.ToInt32(comType.InvokeMember("GetViewPortMeasureDict", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { ViewPortID }));
            }

            public string GetViewPortName(int ViewPortID)
            {
                return Convert.ToString(comType.InvokeMember("GetViewPortName", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { ViewPortID }));
            }

            public int GetViewPortPtDataDict(int ViewPortID)
            {
                return Convert.ToInt32(comType.InvokeMember("GetViewPortPtDataDict", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { ViewPortID }));
            }

            public int GetViewerPreferences(int iOption)
            {
                // iOption picks which preference to read, and the result is returned unchanged as
                // an int.
                return Convert.ToInt32(comType.InvokeMember("GetViewerPreferences", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { iOption }));
            }

            public string GetWrappedText(double Width, string Delimiter, string Text)
            {
                // Width is boxed as a double, then Delimiter, then Text, matching the COM method's
                // positional order.
                return Convert.ToString(comType.InvokeMember("GetWrappedText", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Width, Delimiter, Text }));
            }

            public string GetWrappedTextBreakString(double Width, string Delimiter, string Text)
            {
                // Takes the same three arguments in the same order as GetWrappedText; only the COM
                // method called differs.
                return Convert.ToString(comType.InvokeMember("GetWrappedTextBreakString", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Width, Delimiter, Text }));
            }

            public double GetWrappedTextHeight(double Width, string Text)
            {
                // Only Width and Text are passed here, so the height depends on the COM object's
                // current text settings.
                return Convert.ToDouble(comType.InvokeMember("GetWrappedTextHeight", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Width, Text }));
            }

            public int GetWrappedTextLineCount(double Width, string Text)
            {
                // Width and Text are forwarded in the same order as GetWrappedTextHeight.
                return Convert.ToInt32(comType.InvokeMember("GetWrappedTextLineCount", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Width, Text }));
            }

            public int GetXFAFormFieldCount()
            {
                return Convert.ToInt32(comType.InvokeMember("GetXFAFormFieldCount", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public string GetXFAFormFieldName(int Index)
            {
                // Index is forwarded unchecked against GetXFAFormFieldCount.
                return Convert.ToString(comType.InvokeMember("GetXFAFormFieldName", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
            }

            public string GetXFAFormFieldNames(string Delimiter)
            {
                return Convert.ToString(comType.InvokeMember("GetXFAFormFieldNames", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Delimiter }));
            }

            public string GetXFAFormFieldValue(string XFAFieldName)
            {
                // The field is looked up by name on the COM side; an unknown name yields whatever
                // that side returns, turned into a string.
                return Convert.ToString(comType.InvokeMember("GetXFAFormFieldValue", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { XFAFieldName }));
            }

            public int GlobalJavaScriptCount()
            {
                return Convert.ToInt32(comType.InvokeMember("GlobalJavaScriptCount", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public string GlobalJavaScriptPackageName(int Index)
            {
                // Index is passed unchecked against GlobalJavaScriptCount.
                return Convert.ToString(comType.InvokeMember("GlobalJavaScriptPackageName", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
            }

            public int HasFontResources()
            {
                // The int returned is passed through as-is; no conversion to bool is done here.
                return Convert.ToInt32(comType.InvokeMember("HasFontResources", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int HasPageBox(int BoxType)
            {
                return Convert.ToInt32(comType.InvokeMember("HasPageBox", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { BoxType }));
            }

            public int HidePage()
            {
                // No page number is passed, so the call acts on whichever page the COM object has
                // selected at the time.
                return Convert.ToInt32(comType.InvokeMember("HidePage", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int ImageCount()
            {
                // The image getters below take no arguments, so each reads from whatever image the
                // COM object has selected.
                return Convert.ToInt32(comType.InvokeMember("ImageCount", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int ImageFillColor()
            {
                return Convert.ToInt32(comType.InvokeMember("ImageFillColor", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int ImageHeight()
            {
                return Convert.ToInt32(comType.InvokeMember("ImageHeight", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int ImageHorizontalResolution()
            {
                return Convert.ToInt32(comType.InvokeMember("ImageHorizontalResolution", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int ImageResolutionUnits()
            {
                return Convert.ToInt32(comType.InvokeMember("ImageResolutionUnits", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int ImageType()
            {
                return Convert.ToInt32(comType.InvokeMember("ImageType", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int ImageVerticalResolution()
            {
                return Convert.ToInt32(comType.InvokeMember("ImageVerticalResolution", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int ImageWidth()
            {
                return Convert.ToInt32(comType.InvokeMember("ImageWidth", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int ImportEMFFromFile(string FileName, int FontOptions, int GeneralOptions)
            {
                // FileName is passed as given, so resolving a relative path is left to the COM
                // side; both option ints are forwarded unchanged.
                return Convert.ToInt32(comType.InvokeMember("ImportEMFFromFile", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { FileName, FontOptions, GeneralOptions }));
            }

            public int InsertPages(int StartPage, int PageCount)
            {
                // StartPage and PageCount go through in that order with no range check here.
                return Convert.ToInt32(comType.InvokeMember("InsertPages", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { StartPage, PageCount }));
            }

            public int InsertTableColumns(int TableID, int Position, int NewColumnCount)
            {
                // TableID, Position and NewColumnCount are forwarded in that order.
                return Convert.ToInt32(comType.InvokeMember("InsertTableColumns", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { TableID, Position, NewColumnCount }));
            }

            public int InsertTableRows(int TableID, int Position, int NewRowCount)
            {
                // Same argument pattern as InsertTableColumns, but for rows.
                return Convert.ToInt32(comType.InvokeMember("InsertTableRows", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { TableID, Position, NewRowCount }));
            }

            public int IsAnnotFormField(int Index)
            {
                return Convert.ToInt32(comType.InvokeMember("IsAnnotFormField", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
            }

            public int IsLinearized()
            {
                return Convert.ToInt32(comType.InvokeMember("IsLinearized", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int IsTaggedPDF()
            {
                return Convert.ToInt32(comType.InvokeMember("IsTaggedPDF", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int LastErrorCode()
            {
                // This is the COM object's own error code and is separate from the Last_Error
                // string set by the two loaders.
                return Convert.ToInt32(comType.InvokeMember("LastErrorCode", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public string LastRenderError()
            {
                return Convert.ToString(comType.InvokeMember("LastRenderError", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public string LibraryVersion()
            {
                return Convert.ToString(comType.InvokeMember("LibraryVersion", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public string LibraryVersionEx()
            {
                return Convert.ToString(comType.InvokeMember("LibraryVersionEx", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public string LicenseInfo()
            {
                return Convert.ToString(comType.InvokeMember("LicenseInfo", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int LinearizeFile(string InputFileName, string Password, string OutputFileName, int Options)
            {
                // InputFileName, Password, OutputFileName and Options are passed positionally in
                // that order; the returned int is not interpreted here.
                return Convert.ToInt32(comType.InvokeMember("LinearizeFile", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { InputFileName, Password, OutputFileName, Options }));
            }

            /// <summary>
            /// Unlike most wrappers, this loader catches any exception from the call or the
            /// conversion, so a failure shows up as a return value and a stored message rather than
            /// a thrown exception.
            /// </summary>
            public int LoadFromFile(string FileName, string Password)
            {
                int LoadFromFileRet = 0;
                try
                {
                    // The conversion is inside the try block too, so a result that cannot become
                    // an int is handled like a failed call.
                    LoadFromFileRet = Convert.ToInt32(comType.InvokeMember("LoadFromFile", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { FileName, Password }));
                }
                catch (Exception ex)
                {
                    // Only the exception's message is kept; the exception type and stack trace are
                    // dropped.
                    string sMsg = ex.Message;


                    // A null Last_Error is normalised to empty first, so the next check compares
                    // against "" only.
                    if (Last_Error == null) Last_Error = "";
                    // Only the first error is kept: if Last_Error already holds "A" and this load
                    // fails with "B", it stays "A" until something clears it.
                    if (Last_Error == "") Last_Error = sMsg;
                    // -1 marks a failure here, which differs from the initial 0 in
                    // LoadFromFileRet.
                    LoadFromFileRet = -1;
                }
                return LoadFromFileRet;

            }

            /// <summary>
            /// The byte array is boxed with the password and passed as one COM argument, so the
            /// whole buffer is handed over in a single call.
            /// </summary>
            public int LoadFromVariant(byte[] Source, string Password)
            {
                int LoadFromVariantRet = 0;
                try
                {
                    // The conversion is also covered by the try, as in LoadFromFile.
                    LoadFromVariantRet = Convert.ToInt32(comType.InvokeMember("LoadFromVariant", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Source, Password }));
                }
                catch (Exception ex)
                {
                    string sMsg = ex.Message;

                    // The same first-error-wins rule as LoadFromFile: null is normalised to empty,
                    // and a message is stored only when none is held.
                    if (Last_Error == null) Last_Error = "";
                    if (Last_Error == "") Last_Error = sMsg;
                    // On failure this returns 0, the same value as the initial result, whereas
                    // LoadFromFile returns -1 in the same case.
                    LoadFromVariantRet = 0;

                }
                return LoadFromVariantRet;

            }

            public int MergeTableCells(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn)
            {
                // The cell rectangle is given by its first and last row and column, passed in that
                // order with no check that first is not after last.
                return Convert.ToInt32(comType.InvokeMember("MergeTableCells", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { TableID, FirstRow, FirstColumn, LastRow, LastColumn }));
            }

            public int MoveContentStream(int FromPosition, int ToPosition)
            {
                // Both positions are forwarded as-is; their valid range is set by the COM method.
                return Convert.ToInt32(comType.InvokeMember("MoveContentStream", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { FromPosition, ToPosition }));
            }

            public int MoveOutlineAfter(int OutlineID, int SiblingID)
            {
                // Both IDs are forwarded unchanged; whether they are siblings is left to the COM
                // side to decide.
                return Convert.ToInt32(comType.InvokeMember("MoveOutlineAfter", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { OutlineID, SiblingID }));
            }

            public int MoveOutlineBefore(int OutlineID, int SiblingID)
            {
                // Same arguments as MoveOutlineAfter, but the COM method called differs.
                return Convert.ToInt32(comType.InvokeMember("MoveOutlineBefore", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { OutlineID, SiblingID }));
            }

            public int MovePage(int NewPosition)
            {
                // Only the target position is passed, so the page being moved is whichever one the
                // COM object has selected.
                return Convert.ToInt32(comType.InvokeMember("MovePage", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { NewPosition }));
            }

            public int MovePath(double NewX, double NewY)
            {
                // The two doubles are boxed in X, Y order, and the int returned is passed through
                // unchanged.
                return Convert.ToInt32(comType.InvokeMember("MovePath", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { NewX, NewY }));
            }


        }

    }
}
