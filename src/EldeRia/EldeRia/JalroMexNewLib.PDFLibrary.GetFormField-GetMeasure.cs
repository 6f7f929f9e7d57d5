/*
 * Provides typed methods for form fields, form fonts, HTML text metrics, image lists, measure
 * dictionaries and a few other lookups. Each method forwards its arguments by late binding to a
 * method of the same name on comObject, through comType.InvokeMember. It packs its parameters, if
 * any, into an object array in declaration order, makes the call, and converts the untyped result
 * to string, int, double or byte[]. The methods share only comObject and comType, and only
 * GetInformation writes the Last_Error field, when it turns a failure into an empty string.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace EldeRia.EldeRia
{
    internal partial class JalroMexNewLib
    {
        private partial class PDFLibrary
        {
            /// <summary>
            /// Convert.ToString turns a null result into an empty string. A non-string result is
            /// formatted with the current culture, so a numeric 1.5 comes back as "1,5" under a
            /// comma-decimal culture.
            /// </summary>
            public string GetFormFieldDefaultValue(int Index)
            {
                // InvokeMember binds by position, so the array order must match the invoked
                // method's parameter order; a single boxed Int32 here selects a one-argument form.
                object[] objArray1 = new object[] { Index };
                // GetObjectValue returns a boxed copy for a boxed value type and the same
                // reference otherwise; the result is only read before conversion, so the copy does
                // not change the string produced.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetFormFieldDefaultValue", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            public string GetFormFieldDescription(int Index)
            {
                object[] objArray1 = new object[] { Index };
                // Nothing is caught here, so any exception from InvokeMember, such as a failed
                // member lookup or an error inside the called method, reaches the caller; in this
                // file only GetInformation turns failures into a default result.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetFormFieldDescription", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            /// <summary>
            /// The int comes from Conversions.ToInteger, which is looser than a cast: it maps null
            /// to 0, parses a string such as "12" to 12, and rounds a double to the nearest even
            /// integer.
            /// </summary>
            public int GetFormFieldFlags(int Index)
            {
                object[] objArray1 = new object[] { Index };
                // For example, 2.5 becomes 2 and 3.5 becomes 4, while a value beyond the Int32
                // range throws OverflowException instead of wrapping; a returned 0 can also mean
                // the call gave back null.
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldFlags", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public string GetFormFieldFontName(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetFormFieldFontName", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            /// <summary>
            /// Index goes first and ActionType second in the argument array; a null ActionType is
            /// passed on as a null element rather than rejected.
            /// </summary>
            public string GetFormFieldJavaScript(int Index, string ActionType)
            {
                object[] objArray1 = new object[] { Index, ActionType };
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetFormFieldJavaScript", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            /// <summary>
            /// The count is forwarded unchanged, with no range check on Index in this method.
            /// </summary>
            public int GetFormFieldKidCount(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldKidCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetFormFieldKidTempIndex(int Index, int SubIndex)
            {
                // Both indices are boxed as Int32 in the order Index, SubIndex, matching the
                // two-argument form of GetFormFieldKidTempIndex.
                object[] objArray1 = new object[] { Index, SubIndex };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldKidTempIndex", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetFormFieldMaxLen(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldMaxLen", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            /// <summary>
            /// If the invoked method returns a Boolean, Conversions.ToInteger maps True to -1 and
            /// False to 0, so testing this result against nonzero covers both a Boolean and an
            /// integer 1.
            /// </summary>
            public int GetFormFieldNoExport(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldNoExport", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetFormFieldPage(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldPage", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            /// <summary>
            /// The same Boolean-to-int rule applies: a True result arrives as -1, not 1.
            /// </summary>
            public int GetFormFieldPrintable(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldPrintable", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            /// <summary>
            /// Like the other property getters here, this returns the converted result directly and
            /// does not cache it, so each call crosses to comObject again.
            /// </summary>
            public int GetFormFieldReadOnly(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldReadOnly", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetFormFieldRequired(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldRequired", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            /// <summary>
            /// The Key string is passed unchanged as the second argument after Index; a null Key
            /// becomes a null array element.
            /// </summary>
            public string GetFormFieldRichTextString(int Index, string Key)
            {
                object[] objArray1 = new object[] { Index, Key };
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetFormFieldRichTextString", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            public int GetFormFieldRotation(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldRotation", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            /// <summary>
            /// The sub count is returned as an int, with the same null-to-0 and rounding rules as
            /// the other integer getters.
            /// </summary>
            public int GetFormFieldSubCount(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldSubCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public string GetFormFieldSubDisplayName(int Index, int SubIndex)
            {
                // Index and SubIndex are passed in that order; swapping them would address a
                // different sub-item without any error from this method.
                object[] objArray1 = new object[] { Index, SubIndex };
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetFormFieldSubDisplayName", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            public string GetFormFieldSubName(int Index, int SubIndex)
            {
                object[] objArray1 = new object[] { Index, SubIndex };
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetFormFieldSubName", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            /// <summary>
            /// The argument order is Index then ActionType, the same layout as
            /// GetFormFieldJavaScript and GetFormFieldWebLink.
            /// </summary>
            public string GetFormFieldSubmitActionString(int Index, string ActionType)
            {
                object[] objArray1 = new object[] { Index, ActionType };
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetFormFieldSubmitActionString", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            public int GetFormFieldTabOrder(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldTabOrder", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetFormFieldTabOrderEx(int Index, int Options)
            {
                // Options is forwarded as a plain Int32 with no validation or masking here, so any
                // bit pattern the caller builds reaches the invoked method unchanged.
                object[] objArray1 = new object[] { Index, Options };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldTabOrderEx", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetFormFieldTextFlags(int Index, int ValueKey)
            {
                // ValueKey is boxed after Index; both are forwarded without checks.
                object[] objArray1 = new object[] { Index, ValueKey };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldTextFlags", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public double GetFormFieldTextSize(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Conversions.ToDouble(this.comType.InvokeMember("GetFormFieldTextSize", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public string GetFormFieldTitle(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetFormFieldTitle", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            public int GetFormFieldType(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldType", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public string GetFormFieldValue(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetFormFieldValue", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            /// <summary>
            /// Unlike its neighbours, this getter selects the field by its Title string rather than
            /// by a numeric index; the string is forwarded as given.
            /// </summary>
            public string GetFormFieldValueByTitle(string Title)
            {
                object[] objArray1 = new object[] { Title };
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetFormFieldValueByTitle", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            /// <summary>
            /// A Boolean True result becomes -1 here too, under Conversions.ToInteger.
            /// </summary>
            public int GetFormFieldVisible(int Index)
            {
                object[] objArray1 = new object[] { Index };
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFieldVisible", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public string GetFormFieldWebLink(int Index, string ActionType)
            {
                // A null result from the call comes back as an empty string, as with the other
                // string getters, so an absent link and an empty link look the same.
                object[] objArray1 = new object[] { Index, ActionType };
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetFormFieldWebLink", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            public int GetFormFontCount()
            {
                // The new empty array selects the invoked method's parameterless form; a fresh
                // array is allocated on every call.
                return Conversions.ToInteger(this.comType.InvokeMember("GetFormFontCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), new object[0]));
            }

            public string GetFormFontName(int FontIndex)
            {
                object[] objArray1 = new object[] { FontIndex };
                // FontIndex is forwarded unchecked; the name is returned as a string, or an empty
                // string when the call yields null.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetFormFontName", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            public string GetGlobalJavaScript(string PackageName)
            {
                object[] objArray1 = new object[] { PackageName };
                // PackageName is the only argument and is passed as given.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetGlobalJavaScript", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            public double GetHTMLTextHeight(double Width, string HTMLText)
            {
                // Width is boxed as Double ahead of HTMLText; passing an int literal still boxes
                // as Double, because the parameter type converts it first.
                object[] objArray1 = new object[] { Width, HTMLText };
                return Conversions.ToDouble(this.comType.InvokeMember("GetHTMLTextHeight", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetHTMLTextLineCount(double Width, string HTMLText)
            {
                object[] objArray1 = new object[] { Width, HTMLText };
                // The line count comes back through Conversions.ToInteger, so a fractional result
                // such as 2.5 would round to 2.
                return Conversions.ToInteger(this.comType.InvokeMember("GetHTMLTextLineCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public double GetHTMLTextWidth(double MaxWidth, string HTMLText)
            {
                // MaxWidth and HTMLText keep this order, matching GetHTMLTextHeight and
                // GetHTMLTextLineCount.
                object[] objArray1 = new object[] { MaxWidth, HTMLText };
                return Conversions.ToDouble(this.comType.InvokeMember("GetHTMLTextWidth", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetImageID(int Index)
            {
                object[] objArray1 = new object[] { Index };
                // Index is forwarded unchanged and the ID is returned as an int.
                return Conversions.ToInteger(this.comType.InvokeMember("GetImageID", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetImageListCount(int ImageListID)
            {
                object[] objArray1 = new object[] { ImageListID };
                // ImageListID is the only argument; the count comes back under the usual null-to-0
                // rule.
                return Conversions.ToInteger(this.comType.InvokeMember("GetImageListCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            /// <summary>
            /// The only getter here that returns raw data: three Int32 arguments in the order
            /// ImageListID, ImageIndex, Options.
            /// </summary>
            public byte[] GetImageListItemDataToVariant(int ImageListID, int ImageIndex, int Options)
            {
                object[] objArray1 = new object[] { ImageListID, ImageIndex, Options };
                // The direct cast passes a null result through as null and throws
                // InvalidCastException for any runtime type other than byte[]. The array returned
                // is the one the call produced, since a cast does not copy it.
                return (byte[])this.comType.InvokeMember("GetImageListItemDataToVariant", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1);
            }

            public double GetImageListItemDblProperty(int ImageListID, int ImageIndex, int PropertyID)
            {
                object[] objArray1 = new object[] { ImageListID, ImageIndex, PropertyID };
                return Conversions.ToDouble(this.comType.InvokeMember("GetImageListItemDblProperty", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public string GetImageListItemFormatDesc(int ImageListID, int ImageIndex, int Options)
            {
                object[] objArray1 = new object[] { ImageListID, ImageIndex, Options };
                // Same three-integer layout as GetImageListItemDataToVariant, with the result
                // converted to a string.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetImageListItemFormatDesc", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            public int GetImageListItemIntProperty(int ImageListID, int ImageIndex, int PropertyID)
            {
                object[] objArray1 = new object[] { ImageListID, ImageIndex, PropertyID };
                // Mirrors GetImageListItemDblProperty but converts to int, so a fractional result
                // would be rounded to even.
                return Conversions.ToInteger(this.comType.InvokeMember("GetImageListItemIntProperty", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetImageMeasureDict()
            {
                // Takes no arguments and returns an int, or 0 when the call yields null.
                return Conversions.ToInteger(this.comType.InvokeMember("GetImageMeasureDict", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), new object[0]));
            }

            public int GetImagePageCount(string FileName)
            {
                // FileName is passed as given; this method does not check that the file exists.
                object[] objArray1 = new object[] { FileName };
                return Conversions.ToInteger(this.comType.InvokeMember("GetImagePageCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetImagePtDataDict()
            {
                // Like GetImageMeasureDict, it takes no arguments and returns the converted int.
                return Conversions.ToInteger(this.comType.InvokeMember("GetImagePtDataDict", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), new object[0]));
            }

            /// <summary>
            /// The only method here that catches failures: on any exception it returns an empty
            /// string and records the message in Last_Error.
            /// </summary>
            public string GetInformation(int Key)
            {
                try
                {
                    object[] objArray1 = new object[] { Key };
                    return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetInformation", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
                }
                catch (Exception ex)
                {
                    // SetProjectError records the exception in the Visual Basic Err object;
                    // ClearProjectError below resets it, so the failure is not left in Err after
                    // returning.
                    ProjectData.SetProjectError(ex);
                    string lErrMsg = ex.Message;
                    // Replacing null with an empty string ensures Last_Error is non-null after any
                    // failure.
                    if (this.Last_Error == null)
                    {
                        this.Last_Error = "";
                    }
                    // CompareString with false compares as binary text, and 0 means equal, so a
                    // message is stored only when none is held yet. If Last_Error already holds
                    // "A", a later failure with "B" leaves it at "A".
                    if (Operators.CompareString(this.Last_Error, "", false) == 0)
                    {
                        this.Last_Error = lErrMsg;
                    }
                    // The empty return also matches a successful empty result, so a caller can
                    // tell the two apart only through Last_Error.
                    string retStr = "";
                    ProjectData.ClearProjectError();
                    return retStr;
                }
            }

            public string GetInstalledFontsByCharset(int CharsetIndex, int Options)
            {
                // CharsetIndex and Options are boxed as Int32 in that order.
                object[] objArray1 = new object[] { CharsetIndex, Options };
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetInstalledFontsByCharset", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            public string GetInstalledFontsByCodePage(int CodePage, int Options)
            {
                // Same layout as GetInstalledFontsByCharset, with CodePage in the first position.
                object[] objArray1 = new object[] { CodePage, Options };
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetInstalledFontsByCodePage", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1)));
            }

            public int GetKerning(string CharPair)
            {
                // CharPair is forwarded as given; this method does not check its length.
                object[] objArray1 = new object[] { CharPair };
                return Conversions.ToInteger(this.comType.InvokeMember("GetKerning", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public string GetLatestPrinterNames()
            {
                // No arguments are passed; a null result becomes an empty string.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(this.comType.InvokeMember("GetLatestPrinterNames", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), new object[0])));
            }

            public int GetMaxObjectNumber()
            {
                // The no-argument call's result becomes an int, with values beyond the Int32 range
                // throwing OverflowException.
                return Conversions.ToInteger(this.comType.InvokeMember("GetMaxObjectNumber", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), new object[0]));
            }

            public int GetMeasureDictBoundsCount(int MeasureDictID)
            {
                object[] objArray1 = new object[] { MeasureDictID };
                // MeasureDictID is forwarded unchecked. The count pairs by name with
                // GetMeasureDictBoundsItem, which takes the same ID plus an ItemIndex.
                return Conversions.ToInteger(this.comType.InvokeMember("GetMeasureDictBoundsCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public double GetMeasureDictBoundsItem(int MeasureDictID, int ItemIndex)
            {
                object[] objArray1 = new object[] { MeasureDictID, ItemIndex };
                // The argument order is MeasureDictID then ItemIndex; neither is checked here, so
                // an out-of-range index reaches the invoked method as given.
                return Conversions.ToDouble(this.comType.InvokeMember("GetMeasureDictBoundsItem", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetMeasureDictCoordinateSystem(int MeasureDictID)
            {
                object[] objArray1 = new object[] { MeasureDictID };
                // The coordinate-system value is returned as an int under the usual conversion
                // rules.
                return Conversions.ToInteger(this.comType.InvokeMember("GetMeasureDictCoordinateSystem", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetMeasureDictDCSDict(int MeasureDictID)
            {
                object[] objArray1 = new object[] { MeasureDictID };
                // The result is an int, the same kind of value that the other dictionary getters
                // here accept as MeasureDictID.
                return Conversions.ToInteger(this.comType.InvokeMember("GetMeasureDictDCSDict", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetMeasureDictGCSDict(int MeasureDictID)
            {
                object[] objArray1 = new object[] { MeasureDictID };
                return Conversions.ToInteger(this.comType.InvokeMember("GetMeasureDictGCSDict", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetMeasureDictGPTSCount(int MeasureDictID)
            {
                object[] objArray1 = new object[] { MeasureDictID };
                // Pairs by name with GetMeasureDictGPTSItem, which takes the same MeasureDictID
                // and an ItemIndex.
                return Conversions.ToInteger(this.comType.InvokeMember("GetMeasureDictGPTSCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public double GetMeasureDictGPTSItem(int MeasureDictID, int ItemIndex)
            {
                object[] objArray1 = new object[] { MeasureDictID, ItemIndex };
                // Each item is read with a separate call, so reading n items costs n late-bound
                // calls.
                return Conversions.ToDouble(this.comType.InvokeMember("GetMeasureDictGPTSItem", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetMeasureDictLPTSCount(int MeasureDictID)
            {
                object[] objArray1 = new object[] { MeasureDictID };
                // Pairs by name with GetMeasureDictLPTSItem, following the same count and item
                // pattern as the GPTS and Bounds getters.
                return Conversions.ToInteger(this.comType.InvokeMember("GetMeasureDictLPTSCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public double GetMeasureDictLPTSItem(int MeasureDictID, int ItemIndex)
            {
                object[] objArray1 = new object[] { MeasureDictID, ItemIndex };
                // Uses the same two-integer argument layout as GetMeasureDictGPTSItem.
                return Conversions.ToDouble(this.comType.InvokeMember("GetMeasureDictLPTSItem", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }

            public int GetMeasureDictPDU(int MeasureDictID, int UnitIndex)
            {
                object[] objArray1 = new object[] { MeasureDictID, UnitIndex };
                // UnitIndex follows MeasureDictID in the array; both are forwarded unchanged, and
                // the result is converted with Conversions.ToInteger.
                return Conversions.ToInteger(this.comType.InvokeMember("GetMeasureDictPDU", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(this.comObject), objArray1));
            }
        }
    }
}
