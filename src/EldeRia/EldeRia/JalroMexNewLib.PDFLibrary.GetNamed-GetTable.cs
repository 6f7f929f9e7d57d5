using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia.EldeRia
{
    internal partial class JalroMexNewLib
    {
        #region PDFLibrary COM Class
        private partial class PDFLibrary
        {
            /// <summary>
            /// The member name is looked up by its string at run time, so a misspelt name still
            /// compiles and fails only when the call runs. DestName is passed through as given,
            /// null included.
            /// </summary>
            public int GetNamedDestination(string DestName)
            {
                // Conversions.ToInteger turns a null result into 0 and parses a numeric string. It
                // rounds a floating result to the nearest integer, with ties going to even, so 2.5
                // becomes 2 and 3.5 becomes 4. A value outside the Int32 range throws
                // OverflowException.
                return Conversions.ToInteger(comType.InvokeMember("GetNamedDestination", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { DestName }));
            }
            public int GetNextOutline(int OutlineID)
            {
                // The number that comes back, zero included, reaches the caller unchecked. A loop
                // that feeds this method its own result therefore depends on the COM side
                // returning a value that ends the loop.
                return Conversions.ToInteger(comType.InvokeMember("GetNextOutline", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OutlineID }));
            }
            public int GetObjectCount()
            {
                // The zero-length array tells InvokeMember that the member is called with no
                // arguments.
                return Conversions.ToInteger(comType.InvokeMember("GetObjectCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0]));
            }
            public int GetObjectDecodeError(int ObjectNumber)
            {
                // ObjectNumber is boxed and sent without a range check, so an out-of-range number
                // is handled only by whatever the COM side does with it.
                return Conversions.ToInteger(comType.InvokeMember("GetObjectDecodeError", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { ObjectNumber }));
            }
            public byte[] GetObjectToString(int ObjectNumber)
            {
                // The plain cast does no conversion. A null result gives a null array, and a
                // result of any other type, such as a string, throws InvalidCastException.
                return (byte[])comType.InvokeMember("GetObjectToString", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { ObjectNumber });
            }
            public byte[] GetObjectToVariant(int ObjectNumber)
            {
                // RuntimeHelpers.GetObjectValue copies only boxed value types, so the COM
                // reference in comObject is passed through unchanged and the call reaches the live
                // object.
                return (byte[])comType.InvokeMember("GetObjectToVariant", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { ObjectNumber });
            }
            public int GetOpenActionDestination()
            {
                // GetObjectValue is applied only to the target here. The result goes straight to
                // Conversions.ToInteger, which maps an empty result to 0.
                return Conversions.ToInteger(comType.InvokeMember("GetOpenActionDestination", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0]));
            }
            public string GetOpenActionJavaScript()
            {
                // Convert.ToString turns a null result into an empty string, so a caller cannot
                // tell a missing value from an empty one. The GetObjectValue call around the
                // result changes nothing for a string.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetOpenActionJavaScript", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0])));
            }
            public int GetOptionalContentConfigCount()
            {
                return Conversions.ToInteger(comType.InvokeMember("GetOptionalContentConfigCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0]));
            }
            public int GetOptionalContentConfigLocked(int OptionalContentConfigID, int OptionalContentGroupID)
            {
                // Late binding matches arguments by position, not by name. The config ID must stay
                // first and the group ID second, and a swap here would still compile and bind.
                return Conversions.ToInteger(comType.InvokeMember("GetOptionalContentConfigLocked", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OptionalContentConfigID, OptionalContentGroupID }));
            }
            public int GetOptionalContentConfigOrderCount(int OptionalContentConfigID)
            {
                // The returned count bounds the ItemIndex values a caller passes to the order-item
                // methods below. This method does no checking itself.
                return Conversions.ToInteger(comType.InvokeMember("GetOptionalContentConfigOrderCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OptionalContentConfigID }));
            }
            public int GetOptionalContentConfigOrderItemID(int OptionalContentConfigID, int ItemIndex)
            {
                // ItemIndex is sent as given. Whether indexes start at 0 or 1 is left to the COM
                // side, and no bounds check happens in this wrapper.
                return Conversions.ToInteger(comType.InvokeMember("GetOptionalContentConfigOrderItemID", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OptionalContentConfigID, ItemIndex }));
            }
            public string GetOptionalContentConfigOrderItemLabel(int OptionalContentConfigID, int ItemIndex)
            {
                // Same two-argument order as the ID lookup. An empty string comes back when the
                // COM call returns null.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetOptionalContentConfigOrderItemLabel", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OptionalContentConfigID, ItemIndex })));
            }
            public int GetOptionalContentConfigOrderItemLevel(int OptionalContentConfigID, int ItemIndex)
            {
                // The result passes through Conversions.ToInteger, so a floating value from the
                // COM side would be rounded here, not truncated.
                return Conversions.ToInteger(comType.InvokeMember("GetOptionalContentConfigOrderItemLevel", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OptionalContentConfigID, ItemIndex }));
            }
            public int GetOptionalContentConfigOrderItemType(int OptionalContentConfigID, int ItemIndex)
            {
                // Same argument order and integer conversion as the other order-item methods, so
                // one index can query ID, label, level and type in turn.
                return Conversions.ToInteger(comType.InvokeMember("GetOptionalContentConfigOrderItemType", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OptionalContentConfigID, ItemIndex }));
            }
            public int GetOptionalContentConfigState(int OptionalContentConfigID, int OptionalContentGroupID)
            {
                // The config ID and group ID are sent in this order, matching the locked query
                // above.
                return Conversions.ToInteger(comType.InvokeMember("GetOptionalContentConfigState", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OptionalContentConfigID, OptionalContentGroupID }));
            }
            public int GetOptionalContentGroupID(int Index)
            {
                // Index is passed unchanged. Its valid range comes only from the COM side, since
                // no count is read here.
                return Conversions.ToInteger(comType.InvokeMember("GetOptionalContentGroupID", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { Index }));
            }
            public string GetOptionalContentGroupName(int OptionalContentGroupID)
            {
                // A group ID of any value is forwarded, and a null result becomes an empty string,
                // not null.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetOptionalContentGroupName", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OptionalContentGroupID })));
            }
            public int GetOptionalContentGroupPrintable(int OptionalContentGroupID)
            {
                // The integer result is returned as is. Any meaning given to particular values is
                // left to the caller.
                return Conversions.ToInteger(comType.InvokeMember("GetOptionalContentGroupPrintable", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OptionalContentGroupID }));
            }
            public int GetOptionalContentGroupVisible(int OptionalContentGroupID)
            {
                // Identical in shape to the printable query. Only the member name string differs.
                return Conversions.ToInteger(comType.InvokeMember("GetOptionalContentGroupVisible", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OptionalContentGroupID }));
            }
            public int GetOrigin()
            {
                // This call takes no arguments, so a zero-length array is passed.
                return Conversions.ToInteger(comType.InvokeMember("GetOrigin", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0]));
            }
            public int GetOutlineActionID(int OutlineID)
            {
                // OutlineID is sent as a single boxed int, and the integer result is returned
                // unchanged.
                return Conversions.ToInteger(comType.InvokeMember("GetOutlineActionID", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OutlineID }));
            }
            public double GetOutlineColor(int OutlineID, int ColorComponent)
            {
                return Conversions.ToDouble(comType.InvokeMember("GetOutlineColor", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OutlineID, ColorComponent }));
            }
            public int GetOutlineDest(int OutlineID)
            {
                // Same single-ID call as the other outline queries. Only the member name changes
                // the result.
                return Conversions.ToInteger(comType.InvokeMember("GetOutlineDest", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OutlineID }));
            }
            public int GetOutlineID(int Index)
            {
                // Index goes in as given. A caller stepping through outlines supplies its own loop
                // bounds, because none are read here.
                return Conversions.ToInteger(comType.InvokeMember("GetOutlineID", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { Index }));
            }
            public string GetOutlineJavaScript(int OutlineID)
            {
                // A null result is returned as an empty string.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetOutlineJavaScript", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OutlineID })));
            }
            public int GetOutlineObjectNumber(int OutlineID)
            {
                // The integer result is returned unchanged, zero included.
                return Conversions.ToInteger(comType.InvokeMember("GetOutlineObjectNumber", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OutlineID }));
            }
            public string GetOutlineOpenFile(int OutlineID)
            {
                // A null result becomes an empty string, so an outline without this value reads as
                // "".
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetOutlineOpenFile", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OutlineID })));
            }
            public int GetOutlinePage(int OutlineID)
            {
                // The integer result passes through Conversions.ToInteger, so a numeric string
                // from the COM side would also be accepted.
                return Conversions.ToInteger(comType.InvokeMember("GetOutlinePage", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OutlineID }));
            }
            public int GetOutlineStyle(int OutlineID)
            {
                // Same single-ID integer call as the other outline queries.
                return Conversions.ToInteger(comType.InvokeMember("GetOutlineStyle", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OutlineID }));
            }
            public string GetOutlineWebLink(int OutlineID)
            {
                // Convert.ToString would also turn a numeric result into its text, for example 5
                // into "5".
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetOutlineWebLink", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OutlineID })));
            }
            public double GetPageBox(int BoxType, int Dimension)
            {
                // BoxType and Dimension are passed in that order. Because both are ints, swapping
                // them still binds and shows up only as a wrong number.
                return Conversions.ToDouble(comType.InvokeMember("GetPageBox", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { BoxType, Dimension }));
            }
            public string GetPageColorSpaces(int Options)
            {
                // Options is forwarded as an int, and the text result is never null.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetPageColorSpaces", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { Options })));
            }
            public byte[] GetPageContentToVariant()
            {
                // No arguments are sent. A null result casts to a null array, not an empty one.
                return (byte[])comType.InvokeMember("GetPageContentToVariant", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0]);
            }
            public int GetPageImageList(int Options)
            {
                // The integer result is returned as is. Nothing here links it to other calls.
                return Conversions.ToInteger(comType.InvokeMember("GetPageImageList", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { Options }));
            }
            public string GetPageJavaScript(string ActionType)
            {
                // ActionType is a string and is sent exactly as given, without trimming or case
                // changes.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetPageJavaScript", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { ActionType })));
            }
            public string GetPageLGIDictContent(int DictIndex)
            {
                // DictIndex is not checked against GetPageLGIDictCount before the call.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetPageLGIDictContent", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { DictIndex })));
            }
            public int GetPageLGIDictCount()
            {
                // The count is returned unchanged. A caller looping over DictIndex values uses it
                // as its bound.
                return Conversions.ToInteger(comType.InvokeMember("GetPageLGIDictCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0]));
            }
            public string GetPageLabel(int Page)
            {
                // Page is forwarded as an int. A null result becomes an empty string.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetPageLabel", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { Page })));
            }
            public int GetPageLayout()
            {
                // This call takes no arguments and returns an integer.
                return Conversions.ToInteger(comType.InvokeMember("GetPageLayout", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0]));
            }
            public int GetPageMode()
            {
                // Same shape as GetPageLayout. Only the member name differs.
                return Conversions.ToInteger(comType.InvokeMember("GetPageMode", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0]));
            }
            public string GetPageText(int ExtractOptions)
            {
                // ExtractOptions is sent unchanged, and Convert.ToString keeps the result
                // non-null.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetPageText", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { ExtractOptions })));
            }
            public double GetPageUserUnit()
            {
                return Conversions.ToDouble(comType.InvokeMember("GetPageUserUnit", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0]));
            }
            public int GetPageViewPortCount()
            {
                // The count is returned as is and bounds the Index values a caller passes to
                // GetPageViewPortID.
                return Conversions.ToInteger(comType.InvokeMember("GetPageViewPortCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0]));
            }
            public int GetPageViewPortID(int Index)
            {
                // Index goes through without a bounds check.
                return Conversions.ToInteger(comType.InvokeMember("GetPageViewPortID", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { Index }));
            }
            public int GetParentOutline(int OutlineID)
            {
                // The integer comes back unchanged, so a caller walking up the tree must itself
                // stop on whatever value the COM side returns.
                return Conversions.ToInteger(comType.InvokeMember("GetParentOutline", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OutlineID }));
            }
            public int GetPrevOutline(int OutlineID)
            {
                // This is the mirror of GetNextOutline, with the same unchecked return.
                return Conversions.ToInteger(comType.InvokeMember("GetPrevOutline", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { OutlineID }));
            }
            public byte[] GetPrintPreviewBitmapToVariant(string PrinterName, int PreviewPage, int PrintOptions, int MaxDimension, int PreviewOptions)
            {
                // Five arguments are packed in declaration order. PrinterName comes first, then
                // four ints, and any reordering of the ints still binds silently. The cast throws
                // InvalidCastException if the result is not a byte array.
                return (byte[])comType.InvokeMember("GetPrintPreviewBitmapToVariant", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { PrinterName, PreviewPage, PrintOptions, MaxDimension, PreviewOptions });
            }
            public string GetPrinterBins(string PrinterName)
            {
                // PrinterName is sent as given, and a null result becomes an empty string.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetPrinterBins", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { PrinterName })));
            }
            public byte[] GetPrinterDevModeToVariant(string PrinterName)
            {
                // The result is cast, not converted, so it must already be a byte array or be
                // null.
                return (byte[])comType.InvokeMember("GetPrinterDevModeToVariant", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { PrinterName });
            }
            public string GetPrinterMediaTypes(string PrinterName)
            {
                // This uses the same printer-name argument and string conversion as
                // GetPrinterBins.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetPrinterMediaTypes", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { PrinterName })));
            }
            public string GetPrinterNames()
            {
                // This call takes no arguments. A null result becomes an empty string.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetPrinterNames", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0])));
            }
            public double GetRenderScale()
            {
                return Conversions.ToDouble(comType.InvokeMember("GetRenderScale", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0]));
            }
            public int GetSignProcessByteRange(int SignProcessID, int ArrayPosition)
            {
                // SignProcessID comes first and ArrayPosition second, and the integer result is
                // returned unchanged.
                return Conversions.ToInteger(comType.InvokeMember("GetSignProcessByteRange", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { SignProcessID, ArrayPosition }));
            }
            public int GetSignProcessResult(int SignProcessID)
            {
                // The integer result is returned as is, with no interpretation here.
                return Conversions.ToInteger(comType.InvokeMember("GetSignProcessResult", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { SignProcessID }));
            }
            public int GetStringListCount(int StringListID)
            {
                // The count comes back unchanged and bounds the ItemIndex values a caller passes
                // to GetStringListItem.
                return Conversions.ToInteger(comType.InvokeMember("GetStringListCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { StringListID }));
            }
            public string GetStringListItem(int StringListID, int ItemIndex)
            {
                // StringListID and ItemIndex are sent in that order. A null item comes back as an
                // empty string.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetStringListItem", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { StringListID, ItemIndex })));
            }
            public string GetTabOrderMode()
            {
                // The result is read as text. If the COM side returned a number, Convert.ToString
                // would give its digits, such as 2 becoming "2".
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetTabOrderMode", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0])));
            }
            public double GetTableCellDblProperty(int TableID, int RowNumber, int ColumnNumber, int Tag)
            {
                // Four ints are packed in the order TableID, RowNumber, ColumnNumber, Tag.
                // Swapping row and column still compiles and binds.
                return Conversions.ToDouble(comType.InvokeMember("GetTableCellDblProperty", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { TableID, RowNumber, ColumnNumber, Tag }));
            }
            public int GetTableCellIntProperty(int TableID, int RowNumber, int ColumnNumber, int Tag)
            {
                // This is the same four-argument layout as the double variant, with integer
                // conversion and its rounding on ties.
                return Conversions.ToInteger(comType.InvokeMember("GetTableCellIntProperty", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { TableID, RowNumber, ColumnNumber, Tag }));
            }
            public string GetTableCellStrProperty(int TableID, int RowNumber, int ColumnNumber, int Tag)
            {
                // The same four arguments are used, and a null result becomes an empty string.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("GetTableCellStrProperty", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { TableID, RowNumber, ColumnNumber, Tag })));
            }
            public int GetTableColumnCount(int TableID)
            {
                // TableID is forwarded, and the column count is returned unchanged.
                return Conversions.ToInteger(comType.InvokeMember("GetTableColumnCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { TableID }));
            }
            public int GetTableLastDrawnRow(int TableID)
            {
                // The integer result is returned as is, with no check against the row count.
                return Conversions.ToInteger(comType.InvokeMember("GetTableLastDrawnRow", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { TableID }));
            }
            public int GetTableRowCount(int TableID)
            {
                // This is the same single-ID integer call as the column count.
                return Conversions.ToInteger(comType.InvokeMember("GetTableRowCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] { TableID }));
            }
        }
        #endregion
    }
}
