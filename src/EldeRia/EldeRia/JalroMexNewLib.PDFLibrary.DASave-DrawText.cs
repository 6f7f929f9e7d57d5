/*
 * Forwards each public method to the member of the same name on the object held in comObject. Each
 * call is made late-bound, by name, through comType.InvokeMember. Arguments are packed into an
 * object array in parameter order, and the returned value is converted to int, double or string.
 * The wrappers keep no state of their own and need comType and comObject to be set before any
 * call. Decrypt alone catches exceptions, turning a failure into -1 and a message stored in
 * Last_Error; every other wrapper lets an exception from the invocation reach its caller.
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
            /// The string passed to InvokeMember must match the target member's name exactly,
            /// because a misspelling is only detected at run time when the member cannot be found.
            /// For example, DASaveAsFile(3, "out.pdf") sends the array { 3, "out.pdf" }.
            /// </summary>
            public int DASaveAsFile(int FileHandle, string OutputFileName)
            {
                // GetObjectValue returns comObject itself when it is a reference type.
                // Conversions.ToInteger then applies Visual Basic conversion rules to the result,
                // so a numeric string coming back, such as "5", is parsed to 5 rather than
                // rejected.
                return Conversions.ToInteger(comType.InvokeMember("DASaveAsFile", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { FileHandle, OutputFileName }));
            }

            public int DASaveImageDataToFile(int FileHandle, int ImageListID, int ImageIndex, string ImageFileName)
            {
                // The target receives the array entries by position, so reordering ImageListID and
                // ImageIndex here would still compile and run but would swap their values.
                return Conversions.ToInteger(comType.InvokeMember("DASaveImageDataToFile", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[4] { FileHandle, ImageListID, ImageIndex, ImageFileName }));
            }

            /// <summary>
            /// Key and NewValue are both strings, so the compiler cannot catch them being passed in
            /// the wrong order; the wrapper sends them exactly as given.
            /// </summary>
            public int DASetInformation(int FileHandle, string Key, string NewValue)
            {
                return Conversions.ToInteger(comType.InvokeMember("DASetInformation", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[3] { FileHandle, Key, NewValue }));
            }

            public int DASetPageBox(int FileHandle, int PageRef, int BoxIndex, double X1, double Y1, double X2, double Y2)
            {
                // The seven values go across as FileHandle, PageRef, BoxIndex, X1, Y1, X2, Y2. No
                // check on the coordinates is made here, so any range rule belongs to the target.
                return Conversions.ToInteger(comType.InvokeMember("DASetPageBox", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[7] { FileHandle, PageRef, BoxIndex, X1, Y1, X2, Y2 }));
            }

            public int DASetPageLayout(int FileHandle, int NewPageLayout)
            {
                // NewPageLayout is passed through unchecked.
                return Conversions.ToInteger(comType.InvokeMember("DASetPageLayout", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { FileHandle, NewPageLayout }));
            }

            public int DASetPageMode(int FileHandle, int NewPageMode)
            {
                return Conversions.ToInteger(comType.InvokeMember("DASetPageMode", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { FileHandle, NewPageMode }));
            }

            /// <summary>
            /// Zero or negative sizes are not filtered here and reach the target unchanged.
            /// </summary>
            public int DASetPageSize(int FileHandle, int PageRef, double PntWidth, double PntHeight)
            {
                return Conversions.ToInteger(comType.InvokeMember("DASetPageSize", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[4] { FileHandle, PageRef, PntWidth, PntHeight }));
            }

            /// <summary>
            /// Unlike the handle-based calls above, this one sends no FileHandle, only the four
            /// doubles.
            /// </summary>
            public int DASetTextExtractionArea(double Left, double Top, double Width, double Height)
            {
                return Conversions.ToInteger(comType.InvokeMember("DASetTextExtractionArea", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[4] { Left, Top, Width, Height }));
            }

            public int DASetTextExtractionOptions(int OptionID, int NewValue)
            {
                // OptionID and NewValue are plain ints forwarded as is; their meaning and valid
                // values are decided by the target.
                return Conversions.ToInteger(comType.InvokeMember("DASetTextExtractionOptions", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { OptionID, NewValue }));
            }

            public int DASetTextExtractionScaling(int Options, double Horizontal, double Vertical)
            {
                // The array keeps the declared order: Options first, then Horizontal and Vertical.
                return Conversions.ToInteger(comType.InvokeMember("DASetTextExtractionScaling", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[3] { Options, Horizontal, Vertical }));
            }

            /// <summary>
            /// Returns the target's result on success. On any exception it returns -1 instead of
            /// throwing, so callers must test for -1 and read Last_Error for the reason.
            /// </summary>
            public int Decrypt()
            {
                // The try covers both the invocation and the integer conversion, so a result that
                // cannot be converted to int also ends in -1.
                try
                {
                    return Conversions.ToInteger(comType.InvokeMember("Decrypt", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0] { }));
                }
                catch (Exception exception)
                {
                    // SetProjectError records the exception in the Visual Basic Err state.
                    // ClearProjectError below resets that state before returning, so Err does not
                    // keep this failure afterwards.
                    ProjectData.SetProjectError(exception);
                    string Message = exception.Message;
                    // Null is normalised to an empty string so that the comparison below behaves
                    // the same for both.
                    if (Last_Error == null)
                    {
                        Last_Error = "";
                    }
                    // This is a binary, case-sensitive comparison, and only an empty Last_Error is
                    // overwritten. For example, if Last_Error already holds "A" and this call
                    // fails with message "B", Last_Error stays "A" and -1 is still returned.
                    if (Operators.CompareString(Last_Error, "", false) == 0)
                    {
                        Last_Error = Message;
                    }
                    // The message travels in Last_Error, not in the return value, which only
                    // signals that the call failed.
                    int result = -1;
                    ProjectData.ClearProjectError();
                    return result;
                }
            }

            public int DrawArc(double XPos, double YPos, double Radius, double StartAngle, double EndAngle, int Pie, int DrawOptions)
            {
                // Pie is an int, not a bool, and is sent as one among the seven arguments.
                return Conversions.ToInteger(comType.InvokeMember("DrawArc", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[7] { XPos, YPos, Radius, StartAngle, EndAngle, Pie, DrawOptions }));
            }

            public int DrawBarcode(double Left, double Top, double Width, double Height, string Text, int Barcode, int Options)
            {
                // Text is the only string among the seven arguments; Barcode and Options follow it
                // as ints.
                return Conversions.ToInteger(comType.InvokeMember("DrawBarcode", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[7] { Left, Top, Width, Height, Text, Barcode, Options }));
            }

            public int DrawBox(double Left, double Top, double Width, double Height, int DrawOptions)
            {
                return Conversions.ToInteger(comType.InvokeMember("DrawBox", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[5] { Left, Top, Width, Height, DrawOptions }));
            }

            public int DrawCapturedPage(int CaptureID, double Left, double Top, double Width, double Height)
            {
                // CaptureID comes first, followed by the placement rectangle in Left, Top, Width,
                // Height order.
                return Conversions.ToInteger(comType.InvokeMember("DrawCapturedPage", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[5] { CaptureID, Left, Top, Width, Height }));
            }

            public int DrawCapturedPageMatrix(int CaptureID, double M11, double M12, double M21, double M22, double MDX, double MDY)
            {
                // After CaptureID come the six matrix values in the order M11, M12, M21, M22, MDX,
                // MDY. Swapping, say, M12 and M21 compiles fine but sends a different transform.
                return Conversions.ToInteger(comType.InvokeMember("DrawCapturedPageMatrix", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[7] { CaptureID, M11, M12, M21, M22, MDX, MDY }));
            }

            public int DrawCircle(double XPos, double YPos, double Radius, int DrawOptions)
            {
                return Conversions.ToInteger(comType.InvokeMember("DrawCircle", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[4] { XPos, YPos, Radius, DrawOptions }));
            }

            public int DrawDataMatrixSymbol(double Left, double Top, double ModuleSize, string Text, int Encoding, int SymbolSize, int Options)
            {
                // The seven arguments mix doubles, a string and ints, and they must stay in
                // declared order.
                return Conversions.ToInteger(comType.InvokeMember("DrawDataMatrixSymbol", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[7] { Left, Top, ModuleSize, Text, Encoding, SymbolSize, Options }));
            }

            public int DrawEllipse(double XPos, double YPos, double Width, double Height, int DrawOptions)
            {
                return Conversions.ToInteger(comType.InvokeMember("DrawEllipse", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[5] { XPos, YPos, Width, Height, DrawOptions }));
            }

            public int DrawEllipticArc(double XPos, double YPos, double Width, double Height, double StartAngle, double EndAngle, int Pie, int DrawOptions)
            {
                // Eight arguments are sent: four doubles for position and size, two angles, then
                // the Pie and DrawOptions ints.
                return Conversions.ToInteger(comType.InvokeMember("DrawEllipticArc", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[8] { XPos, YPos, Width, Height, StartAngle, EndAngle, Pie, DrawOptions }));
            }

            public int DrawHTMLText(double Left, double Top, double Width, string HTMLText)
            {
                return Conversions.ToInteger(comType.InvokeMember("DrawHTMLText", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[4] { Left, Top, Width, HTMLText }));
            }

            /// <summary>
            /// Returns a string rather than a status int. Convert.ToString turns a null result into
            /// an empty string, so a caller cannot tell null from empty.
            /// </summary>
            public string DrawHTMLTextBox(double Left, double Top, double Width, double Height, string HTMLText)
            {
                // A non-string result is formatted with the current culture by Convert.ToString.
                // For example, a double 1.5 would become "1,5" under a culture that uses a comma
                // as the decimal separator.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("DrawHTMLTextBox", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[5] { Left, Top, Width, Height, HTMLText })));
            }

            public string DrawHTMLTextBoxMatrix(double Width, double Height, string HTMLText, double M11, double M12, double M21, double M22, double MDX, double MDY)
            {
                // The nine arguments are sent as Width, Height and HTMLText, followed by the six
                // matrix values.
                return Convert.ToString(RuntimeHelpers.GetObjectValue(comType.InvokeMember("DrawHTMLTextBoxMatrix", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[9] { Width, Height, HTMLText, M11, M12, M21, M22, MDX, MDY })));
            }

            public int DrawHTMLTextMatrix(double Width, string HTMLText, double M11, double M12, double M21, double M22, double MDX, double MDY)
            {
                // This is the matrix form of DrawHTMLText: Width and HTMLText come first, then the
                // six matrix values, and the result is an int.
                return Conversions.ToInteger(comType.InvokeMember("DrawHTMLTextMatrix", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[8] { Width, HTMLText, M11, M12, M21, M22, MDX, MDY }));
            }

            public int DrawImage(double Left, double Top, double Width, double Height)
            {
                // No image identifier is passed here; only the placement rectangle is sent.
                return Conversions.ToInteger(comType.InvokeMember("DrawImage", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[4] { Left, Top, Width, Height }));
            }

            public int DrawImageMatrix(double M11, double M12, double M21, double M22, double MDX, double MDY)
            {
                return Conversions.ToInteger(comType.InvokeMember("DrawImageMatrix", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[6] { M11, M12, M21, M22, MDX, MDY }));
            }

            public int DrawIntelligentMailBarcode(double Left, double Top, double BarWidth, double FullBarHeight, double TrackerHeight, double SpaceWidth, string BarcodeData, int Options)
            {
                // BarcodeData sits seventh in the array, between SpaceWidth and Options.
                return Conversions.ToInteger(comType.InvokeMember("DrawIntelligentMailBarcode", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[8] { Left, Top, BarWidth, FullBarHeight, TrackerHeight, SpaceWidth, BarcodeData, Options }));
            }

            public int DrawLine(double StartX, double StartY, double EndX, double EndY)
            {
                return Conversions.ToInteger(comType.InvokeMember("DrawLine", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[4] { StartX, StartY, EndX, EndY }));
            }

            public int DrawMultiLineText(double XPos, double YPos, string Delimiter, string Text)
            {
                // Delimiter precedes Text, and both are strings, so swapping them would go
                // unnoticed by the compiler.
                return Conversions.ToInteger(comType.InvokeMember("DrawMultiLineText", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[4] { XPos, YPos, Delimiter, Text }));
            }

            public int DrawPDF417Symbol(double Left, double Top, string Text, int Options)
            {
                return Conversions.ToInteger(comType.InvokeMember("DrawPDF417Symbol", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[4] { Left, Top, Text, Options }));
            }

            public int DrawPDF417SymbolEx(double Left, double Top, string Text, int Options, int FixedColumns, int FixedRows, int ErrorLevel, double ModuleSize, double HeightWidthRatio)
            {
                // The nine arguments mix types: FixedColumns, FixedRows and ErrorLevel are ints,
                // while ModuleSize and HeightWidthRatio are doubles.
                return Conversions.ToInteger(comType.InvokeMember("DrawPDF417SymbolEx", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[9] { Left, Top, Text, Options, FixedColumns, FixedRows, ErrorLevel, ModuleSize, HeightWidthRatio }));
            }

            public int DrawPath(int PathOptions)
            {
                // A single-element array still has to be passed, because InvokeMember matches
                // members by name and argument count.
                return Conversions.ToInteger(comType.InvokeMember("DrawPath", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { PathOptions }));
            }

            public int DrawPathEvenOdd(int PathOptions)
            {
                // This call is identical to DrawPath apart from the member name passed to
                // InvokeMember.
                return Conversions.ToInteger(comType.InvokeMember("DrawPathEvenOdd", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { PathOptions }));
            }

            public int DrawPostScriptXObject(int PSRef)
            {
                return Conversions.ToInteger(comType.InvokeMember("DrawPostScriptXObject", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { PSRef }));
            }

            public int DrawRotatedCapturedPage(int CaptureID, double Left, double Bottom, double Width, double Height, double Angle)
            {
                // The second coordinate is named Bottom here, whereas DrawCapturedPage uses Top;
                // the value is forwarded in that position as given.
                return Conversions.ToInteger(comType.InvokeMember("DrawRotatedCapturedPage", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[6] { CaptureID, Left, Bottom, Width, Height, Angle }));
            }

            public int DrawRotatedImage(double Left, double Bottom, double Width, double Height, double Angle)
            {
                return Conversions.ToInteger(comType.InvokeMember("DrawRotatedImage", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[5] { Left, Bottom, Width, Height, Angle }));
            }

            public int DrawRotatedMultiLineText(double XPos, double YPos, double Angle, string Delimiter, string Text)
            {
                // Angle comes before Delimiter and Text, unlike DrawMultiLineText, which takes no
                // angle.
                return Conversions.ToInteger(comType.InvokeMember("DrawRotatedMultiLineText", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[5] { XPos, YPos, Angle, Delimiter, Text }));
            }

            public int DrawRotatedText(double XPos, double YPos, double Angle, string Text)
            {
                return Conversions.ToInteger(comType.InvokeMember("DrawRotatedText", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[4] { XPos, YPos, Angle, Text }));
            }

            public int DrawRotatedTextBox(double Left, double Top, double Width, double Height, double Angle, string Text, int Options)
            {
                // The rotated form adds Angle after the rectangle, ahead of Text and Options.
                return Conversions.ToInteger(comType.InvokeMember("DrawRotatedTextBox", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[7] { Left, Top, Width, Height, Angle, Text, Options }));
            }

            public int DrawRotatedTextBoxEx(double Left, double Top, double Width, double Height, double Angle, string Text, int Options, int Border, int Radius, int DrawOptions)
            {
                // This is the largest array in this part, at ten entries. Radius here is an int,
                // while DrawRoundedBox takes Radius as a double.
                return Conversions.ToInteger(comType.InvokeMember("DrawRotatedTextBoxEx", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[10] { Left, Top, Width, Height, Angle, Text, Options, Border, Radius, DrawOptions }));
            }

            public int DrawRoundedBox(double Left, double Top, double Width, double Height, double Radius, int DrawOptions)
            {
                return Conversions.ToInteger(comType.InvokeMember("DrawRoundedBox", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[6] { Left, Top, Width, Height, Radius, DrawOptions }));
            }

            public int DrawRoundedRotatedBox(double Left, double Bottom, double Width, double Height, double Radius, double Angle, int DrawOptions)
            {
                // Like DrawRotatedImage, it takes Bottom rather than Top as its second coordinate.
                return Conversions.ToInteger(comType.InvokeMember("DrawRoundedRotatedBox", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[7] { Left, Bottom, Width, Height, Radius, Angle, DrawOptions }));
            }

            public int DrawScaledImage(double Left, double Top, double Scale)
            {
                // Only a position and one Scale value are sent, with no width or height.
                return Conversions.ToInteger(comType.InvokeMember("DrawScaledImage", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[3] { Left, Top, Scale }));
            }

            public int DrawSpacedText(double XPos, double YPos, double Spacing, string Text)
            {
                // Spacing is a double placed between the position and the text.
                return Conversions.ToInteger(comType.InvokeMember("DrawSpacedText", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[4] { XPos, YPos, Spacing, Text }));
            }

            public double DrawTableRows(int TableID, double Left, double Top, double Height, int FirstRow, int LastRow)
            {
                return Conversions.ToDouble(comType.InvokeMember("DrawTableRows", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[6] { TableID, Left, Top, Height, FirstRow, LastRow }));
            }

            public int DrawText(double XPos, double YPos, string Text)
            {
                return Conversions.ToInteger(comType.InvokeMember("DrawText", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[3] { XPos, YPos, Text }));
            }

            public int DrawTextArc(double XPos, double YPos, double Radius, double Angle, string Text, int DrawOptions)
            {
                // Radius and Angle are both doubles, sent ahead of Text and DrawOptions.
                return Conversions.ToInteger(comType.InvokeMember("DrawTextArc", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[6] { XPos, YPos, Radius, Angle, Text, DrawOptions }));
            }

            public int DrawTextBox(double Left, double Top, double Width, double Height, string Text, int Options)
            {
                // Options is the last of six arguments and is forwarded without any check.
                return Conversions.ToInteger(comType.InvokeMember("DrawTextBox", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[6] { Left, Top, Width, Height, Text, Options }));
            }
        }
    }
}
