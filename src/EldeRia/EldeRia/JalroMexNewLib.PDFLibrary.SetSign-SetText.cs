/*
 * Passes signing settings, table formatting and text styling calls on to a late-bound COM object.
 * Each method packs its parameters into an object array in declared order and calls
 * Type.InvokeMember with the method's own name. The target is the comObject field and the lookup
 * goes through the comType field, which both belong to the enclosing partial class. Whatever the
 * COM method returns is turned into an int by Conversions.ToInteger and handed back unchanged. No
 * argument is checked or altered here, and no state is kept between calls beyond what the COM
 * object holds itself.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using Reflection = System.Reflection;
namespace EldeRia.EldeRia
{
    partial class JalroMexNewLib
    {
        partial class PDFLibrary
        {
            /// <summary>
            /// Sends the sign-process id and the page number to the COM method of the same name,
            /// positionally. The wrapper keeps no record of which ids exist, so an unknown id is
            /// left for the COM side to handle.
            /// </summary>
            public int SetSignProcessFieldPage(int SignProcessID, int SignaturePage)
            {
                // GetObjectValue returns the same reference for a reference-type target and a
                // boxed copy for a boxed value type, so the call always targets the current
                // comObject. Conversions.ToInteger applies VB rules to the result: Nothing becomes
                // 0, a numeric string such as "7" becomes 7, and a Double 2.5 becomes 2 by
                // banker's rounding.
                return Conversions.ToInteger(comType.InvokeMember("SetSignProcessFieldPage", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    SignProcessID,
                    SignaturePage}));
            }
            /// <summary>
            /// The three strings travel in the order Reason, Location, ContactInfo, and late
            /// binding matches them by position only. Swapping two same-typed parameters here would
            /// still compile and bind, but it would silently store the text in the wrong slot. A
            /// null string is passed on as null.
            /// </summary>
            public int SetSignProcessInfo(int SignProcessID, string Reason, string Location, string ContactInfo)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetSignProcessInfo", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    SignProcessID,
                    Reason,
                    Location,
                    ContactInfo}));
            }
            /// <summary>
            /// Only the two ints are sent, so the keyset id must already mean something to the COM
            /// object. This wrapper neither creates nor checks it.
            /// </summary>
            public int SetSignProcessKeyset(int SignProcessID, int KeysetID)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetSignProcessKeyset", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    SignProcessID,
                    KeysetID}));
            }
            /// <summary>
            /// The file name and password strings are boxed into the argument array exactly as
            /// given. Relative paths are therefore resolved by the COM side, not by this method.
            /// </summary>
            public int SetSignProcessPFXFromFile(int SignProcessID, string PFXFileName, string PFXPassword)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetSignProcessPFXFromFile", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    SignProcessID,
                    PFXFileName,
                    PFXPassword}));
            }
            /// <summary>
            /// Same argument shape as the file-based variant, with the source data passed as a
            /// string instead of a path. Keeping the two in step matters because callers can choose
            /// either one for the same sign-process id.
            /// </summary>
            public int SetSignProcessPFXFromString(int SignProcessID, string Source, string PFXPassword)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetSignProcessPFXFromString", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    SignProcessID,
                    Source,
                    PFXPassword}));
            }
            /// <summary>
            /// SignatureLength goes through as a plain int. A negative or zero value is not
            /// filtered here.
            /// </summary>
            public int SetSignProcessPassthrough(int SignProcessID, int SignatureLength)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetSignProcessPassthrough", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    SignProcessID,
                    SignatureLength}));
            }
            /// <summary>
            /// SubFilter is an int code that is forwarded untouched. Its meaning is decided by the
            /// COM method, not by this wrapper.
            /// </summary>
            public int SetSignProcessSubFilter(int SignProcessID, int SubFilter)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetSignProcessSubFilter", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    SignProcessID,
                    SubFilter}));
            }
            /// <summary>
            /// The only argument is a string, so the COM side receives it as text. A misspelled
            /// mode fails or is ignored there, not at compile time.
            /// </summary>
            public int SetTabOrderMode(string Mode)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTabOrderMode", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    Mode}));
            }
            /// <summary>
            /// The RGB doubles are boxed as Double in Red, Green, Blue order after TableID and
            /// BorderIndex. Their scale is whatever the COM method expects, since no range check
            /// happens here.
            /// </summary>
            public int SetTableBorderColor(int TableID, int BorderIndex, double Red, double Green, double Blue)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableBorderColor", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    BorderIndex,
                    Red,
                    Green,
                    Blue}));
            }
            /// <summary>
            /// This is the CMYK counterpart of the RGB border colour, with four doubles where the
            /// RGB version takes three. The argument count changes the call shape, so the two
            /// methods cannot share one array builder.
            /// </summary>
            public int SetTableBorderColorCMYK(int TableID, int BorderIndex, double C, double M, double Y, double K)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableBorderColorCMYK", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    BorderIndex,
                    C,
                    M,
                    Y,
                    K}));
            }
            /// <summary>
            /// NewWidth is a double boxed as Double. If the COM method expects another numeric
            /// type, the default binder and IDispatch handle the conversion.
            /// </summary>
            public int SetTableBorderWidth(int TableID, int BorderIndex, double NewWidth)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableBorderWidth", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    BorderIndex,
                    NewWidth}));
            }
            /// <summary>
            /// A cell range is sent as FirstRow, FirstColumn, LastRow, LastColumn, in that order,
            /// which differs from a row-pair then column-pair layout. For example, rows 1-3 by
            /// columns 2-4 are passed as 1, 2, 3, 4. Reversed bounds reach the COM object
            /// unchanged.
            /// </summary>
            public int SetTableCellAlignment(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, int NewCellAlignment)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableCellAlignment", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    FirstRow,
                    FirstColumn,
                    LastRow,
                    LastColumn,
                    NewCellAlignment}));
            }
            /// <summary>
            /// Uses the same four-int range as the alignment call, followed by three RGB doubles,
            /// for eight arguments in total. The array order must match the COM signature exactly,
            /// since nothing is passed by name.
            /// </summary>
            public int SetTableCellBackgroundColor(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, double Red, double Green, double Blue)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableCellBackgroundColor", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    FirstRow,
                    FirstColumn,
                    LastRow,
                    LastColumn,
                    Red,
                    Green,
                    Blue}));
            }
            /// <summary>
            /// This is the CMYK form of the cell background, with nine arguments: the table id,
            /// four range bounds, then C, M, Y, K.
            /// </summary>
            public int SetTableCellBackgroundColorCMYK(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, double C, double M, double Y, double K)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableCellBackgroundColorCMYK", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    FirstRow,
                    FirstColumn,
                    LastRow,
                    LastColumn,
                    C,
                    M,
                    Y,
                    K}));
            }
            /// <summary>
            /// BorderIndex sits between the range bounds and the colour components. Moving it in
            /// the array would shift every later value into the wrong parameter.
            /// </summary>
            public int SetTableCellBorderColor(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, int BorderIndex, double Red, double Green, double Blue)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableCellBorderColor", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    FirstRow,
                    FirstColumn,
                    LastRow,
                    LastColumn,
                    BorderIndex,
                    Red,
                    Green,
                    Blue}));
            }
            /// <summary>
            /// This call carries ten arguments: TableID, four range bounds, BorderIndex, then four
            /// CMYK doubles. It is the widest array built in this part of the class.
            /// </summary>
            public int SetTableCellBorderColorCMYK(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, int BorderIndex, double C, double M, double Y, double K)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableCellBorderColorCMYK", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    FirstRow,
                    FirstColumn,
                    LastRow,
                    LastColumn,
                    BorderIndex,
                    C,
                    M,
                    Y,
                    K}));
            }
            /// <summary>
            /// Keeps the same range-then-BorderIndex layout as the cell border colour calls, ending
            /// with one double width.
            /// </summary>
            public int SetTableCellBorderWidth(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, int BorderIndex, double NewWidth)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableCellBorderWidth", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    FirstRow,
                    FirstColumn,
                    LastRow,
                    LastColumn,
                    BorderIndex,
                    NewWidth}));
            }
            /// <summary>
            /// Addresses a single cell by row and column rather than a range. HTMLText is forwarded
            /// as raw text, with no encoding or escaping done here.
            /// </summary>
            public int SetTableCellContent(int TableID, int RowNumber, int ColumnNumber, string HTMLText)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableCellContent", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    RowNumber,
                    ColumnNumber,
                    HTMLText}));
            }
            /// <summary>
            /// This call follows the same layout as the cell border width, with BorderIndex
            /// preceding NewPadding. As everywhere in this class, the result is the COM return
            /// value after integer conversion.
            /// </summary>
            public int SetTableCellPadding(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, int BorderIndex, double NewPadding)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableCellPadding", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    FirstRow,
                    FirstColumn,
                    LastRow,
                    LastColumn,
                    BorderIndex,
                    NewPadding}));
            }
            /// <summary>
            /// Eight arguments: the table id, four range bounds, then RGB doubles for the text
            /// colour of every cell in the range.
            /// </summary>
            public int SetTableCellTextColor(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, double Red, double Green, double Blue)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableCellTextColor", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    FirstRow,
                    FirstColumn,
                    LastRow,
                    LastColumn,
                    Red,
                    Green,
                    Blue}));
            }
            /// <summary>
            /// This is the CMYK form of the cell text colour. C, M, Y and K are boxed doubles
            /// appended after the range.
            /// </summary>
            public int SetTableCellTextColorCMYK(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, double C, double M, double Y, double K)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableCellTextColorCMYK", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    FirstRow,
                    FirstColumn,
                    LastRow,
                    LastColumn,
                    C,
                    M,
                    Y,
                    K}));
            }
            /// <summary>
            /// The single double NewTextSize applies to the whole range given by the four bounds.
            /// </summary>
            public int SetTableCellTextSize(int TableID, int FirstRow, int FirstColumn, int LastRow, int LastColumn, double NewTextSize)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableCellTextSize", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    FirstRow,
                    FirstColumn,
                    LastRow,
                    LastColumn,
                    NewTextSize}));
            }
            /// <summary>
            /// Takes only a column span, with FirstColumn and LastColumn around a double width. A
            /// one-column change passes the same index twice, for example 3 and 3.
            /// </summary>
            public int SetTableColumnWidth(int TableID, int FirstColumn, int LastColumn, double NewWidth)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableColumnWidth", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    FirstColumn,
                    LastColumn,
                    NewWidth}));
            }
            /// <summary>
            /// This is the row counterpart of the column width call, with the span as FirstRow and
            /// LastRow and a double height.
            /// </summary>
            public int SetTableRowHeight(int TableID, int FirstRow, int LastRow, double NewHeight)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableRowHeight", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    FirstRow,
                    LastRow,
                    NewHeight}));
            }
            /// <summary>
            /// ThinBorders is an int flag passed before the RGB components. How the COM side reads
            /// its value is not decided here.
            /// </summary>
            public int SetTableThinBorders(int TableID, int ThinBorders, double Red, double Green, double Blue)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableThinBorders", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    ThinBorders,
                    Red,
                    Green,
                    Blue}));
            }
            /// <summary>
            /// Mirrors the RGB thin-border call with four CMYK doubles, so the array holds six
            /// items instead of five.
            /// </summary>
            public int SetTableThinBordersCMYK(int TableID, int ThinBorders, double C, double M, double Y, double K)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTableThinBordersCMYK", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TableID,
                    ThinBorders,
                    C,
                    M,
                    Y,
                    K}));
            }
            /// <summary>
            /// The file name string is forwarded as given, and any path checks happen in the COM
            /// object.
            /// </summary>
            public int SetTempFile(string FileName)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTempFile", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    FileName}));
            }
            /// <summary>
            /// Passes a directory path string. The wrapper does not create the directory or check
            /// that it exists.
            /// </summary>
            public int SetTempPath(string NewPath)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTempPath", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    NewPath}));
            }
            /// <summary>
            /// TextAlign is an int code forwarded unchanged. It is a single-argument call, like the
            /// other text setters that follow.
            /// </summary>
            public int SetTextAlign(int TextAlign)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextAlign", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TextAlign}));
            }
            /// <summary>
            /// CharSpacing is boxed as Double. Negative values are not rejected by this method.
            /// </summary>
            public int SetTextCharSpacing(double CharSpacing)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextCharSpacing", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    CharSpacing}));
            }
            /// <summary>
            /// Sends three doubles in Red, Green, Blue order. Their scale is defined by the COM
            /// method, since nothing is clamped here.
            /// </summary>
            public int SetTextColor(double Red, double Green, double Blue)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextColor", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    Red,
                    Green,
                    Blue}));
            }
            /// <summary>
            /// This is the CMYK variant, taking four doubles instead of three. Choosing between
            /// this and the RGB call is the caller's decision, and this wrapper tracks neither.
            /// </summary>
            public int SetTextColorCMYK(double C, double M, double Y, double K)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextColorCMYK", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    C,
                    M,
                    Y,
                    K}));
            }
            /// <summary>
            /// Pairs a colour name string with a Tint double. The name must match one the COM
            /// object already knows, which this method does not verify.
            /// </summary>
            public int SetTextColorSep(string ColorName, double Tint)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextColorSep", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    ColorName,
                    Tint}));
            }
            /// <summary>
            /// The rectangle is sent as Left, Top, Width, Height, a width and height rather than
            /// right and bottom edges. For example, a box from x 10 to 110 is sent as Left 10 and
            /// Width 100.
            /// </summary>
            public int SetTextExtractionArea(double Left, double Top, double Width, double Height)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextExtractionArea", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    Left,
                    Top,
                    Width,
                    Height}));
            }
            /// <summary>
            /// This is a generic option setter: the OptionID picks the setting and NewValue
            /// supplies it, both as ints. Invalid ids are handled, if at all, by the COM side.
            /// </summary>
            public int SetTextExtractionOptions(int OptionID, int NewValue)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextExtractionOptions", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    OptionID,
                    NewValue}));
            }
            /// <summary>
            /// Options is an int sent before the two scaling doubles, and Horizontal and Vertical
            /// keep that order in the array.
            /// </summary>
            public int SetTextExtractionScaling(int Options, double Horizontal, double Vertical)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextExtractionScaling", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    Options,
                    Horizontal,
                    Vertical}));
            }
            /// <summary>
            /// Sends one double, NewWordGap, with no range check on this side.
            /// </summary>
            public int SetTextExtractionWordGap(double NewWordGap)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextExtractionWordGap", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    NewWordGap}));
            }
            /// <summary>
            /// Highlight is an int forwarded as given. The colour setters below supply its colour
            /// through separate calls.
            /// </summary>
            public int SetTextHighlight(int Highlight)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextHighlight", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    Highlight}));
            }
            /// <summary>
            /// RGB highlight colour, with three doubles in the same order as SetTextColor.
            /// </summary>
            public int SetTextHighlightColor(double Red, double Green, double Blue)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextHighlightColor", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    Red,
                    Green,
                    Blue}));
            }
            /// <summary>
            /// CMYK highlight colour, with four doubles sent in C, M, Y, K order.
            /// </summary>
            public int SetTextHighlightColorCMYK(double C, double M, double Y, double K)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextHighlightColorCMYK", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    C,
                    M,
                    Y,
                    K}));
            }
            /// <summary>
            /// A named colour plus tint for highlighting, shaped exactly like SetTextColorSep.
            /// </summary>
            public int SetTextHighlightColorSep(string ColorName, double Tint)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextHighlightColorSep", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    ColorName,
                    Tint}));
            }
            /// <summary>
            /// TextMode is an int code forwarded to the COM method without mapping.
            /// </summary>
            public int SetTextMode(int TextMode)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextMode", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TextMode}));
            }
            /// <summary>
            /// Rise is a double and may be negative. It is passed through without limits.
            /// </summary>
            public int SetTextRise(double Rise)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextRise", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    Rise}));
            }
            /// <summary>
            /// ScalePercentage goes through as a double, so a value such as 150 is sent as 150.0.
            /// No division by 100 happens here.
            /// </summary>
            public int SetTextScaling(double ScalePercentage)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextScaling", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    ScalePercentage}));
            }
            /// <summary>
            /// ShaderName is a string key that must refer to something the COM object recognises,
            /// which this method does not check.
            /// </summary>
            public int SetTextShader(string ShaderName)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextShader", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    ShaderName}));
            }
            /// <summary>
            /// TextSize is forwarded as a double. A value of zero or below is not screened here.
            /// </summary>
            public int SetTextSize(double TextSize)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextSize", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    TextSize}));
            }
            /// <summary>
            /// Spacing is sent as a double, separately from the per-character spacing set by
            /// SetTextCharSpacing.
            /// </summary>
            public int SetTextSpacing(double Spacing)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextSpacing", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    Spacing}));
            }
            /// <summary>
            /// Underline is an int forwarded unchanged. The colour and dash calls below set its
            /// other properties.
            /// </summary>
            public int SetTextUnderline(int Underline)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextUnderline", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    Underline}));
            }
            /// <summary>
            /// RGB underline colour, using the same three-double layout as the other RGB setters.
            /// </summary>
            public int SetTextUnderlineColor(double Red, double Green, double Blue)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextUnderlineColor", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    Red,
                    Green,
                    Blue}));
            }
            /// <summary>
            /// CMYK underline colour with four doubles. Like every method here, it returns the
            /// converted COM result.
            /// </summary>
            public int SetTextUnderlineColorCMYK(double C, double M, double Y, double K)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextUnderlineColorCMYK", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    C,
                    M,
                    Y,
                    K}));
            }
            /// <summary>
            /// A named colour and tint for the underline, with the same argument shape as the other
            /// Sep setters.
            /// </summary>
            public int SetTextUnderlineColorSep(string ColorName, double Tint)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextUnderlineColorSep", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    ColorName,
                    Tint}));
            }
            /// <summary>
            /// DashPattern is passed as a string, not a numeric array, and DashPhase follows it as
            /// a double. Any parsing of the pattern happens inside the COM method.
            /// </summary>
            public int SetTextUnderlineCustomDash(string DashPattern, double DashPhase)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetTextUnderlineCustomDash", Reflection.BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {
                    DashPattern,
                    DashPhase}));
            }
        }
    }
}
