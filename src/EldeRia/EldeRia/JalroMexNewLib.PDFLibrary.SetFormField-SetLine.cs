/*
 * Forwards form-field, GDI+, HTML-font, image, information, JPEG, JavaScript, kerning and line
 * settings to a late-bound COM object by name. Each method packs its arguments into an object
 * array in declared order, calls comType.InvokeMember with BindingFlags.InvokeMethod on comObject,
 * and converts the returned object with Convert.ToInt32. No method keeps state of its own. All of
 * them share comObject and comType, so both must be set before any call. Only SetInformation
 * catches exceptions, recording a message in Last_Error and returning -1; every other method lets
 * exceptions from InvokeMember reach the caller.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using System.Reflection;


using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using System.Reflection;




using System.Security.Cryptography;
using System.Web;


namespace EldeRia.EldeRia
{
	internal partial class JalroMexNewLib
	{

        private partial class PDFLibrary
        {


        /// <summary>
        /// Index is passed through unchanged, so any range check or numbering base belongs to the
        /// COM member, not to this wrapper.
        /// </summary>
        public int SetFormFieldChildTitle(int Index, string NewTitle)
        {
			// The member is named by a string, so a typo or a rename on the COM side fails only at
			// run time. Binding is positional, so the object[] order must match the COM member's
			// parameter order.
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldChildTitle", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				NewTitle
			}));
		}


        /// <summary>
        /// SubIndex, SubName and DisplayName follow Index in exactly this order; swapping the two
        /// strings would still compile and bind, but would send each name to the other parameter.
        /// </summary>
        public int SetFormFieldChoiceSub(int Index, int SubIndex, string SubName, string DisplayName)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldChoiceSub", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				SubIndex,
				SubName,
				DisplayName
			}));
		}


        public int SetFormFieldChoiceType(int Index, int ChoiceType)
        {
			// ChoiceType is an int code handed on as is; which values are accepted is up to the
			// COM member.
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldChoiceType", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				ChoiceType
			}));
		}


        /// <summary>
        /// The three doubles are boxed as System.Double, so the COM member receives floating values
        /// even when whole numbers such as 1 or 0 are passed.
        /// </summary>
        public int SetFormFieldColor(int Index, double Red, double Green, double Blue)
        {
			// Convert.ToInt32 turns a null result into 0 and rounds a floating result to the
			// nearest integer, halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldColor", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				Red,
				Green,
				Blue
			}));
		}


        /// <summary>
        /// Four colour components go out instead of three; the array order is Index, C, M, Y, K.
        /// </summary>
        public int SetFormFieldColorCMYK(int Index, double C, double M, double Y, double K)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldColorCMYK", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				C,
				M,
				Y,
				K
			}));
		}


        /// <summary>
        /// Takes one colour name and a tint where SetFormFieldColor takes three components; both go
        /// out after Index in that order.
        /// </summary>
        public int SetFormFieldColorSep(int Index, string ColorName, double Tint)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldColorSep", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				ColorName,
				Tint
			}));
		}


        /// <summary>
        /// Comb is an int, not a bool, so any integer reaches the COM member; the wrapper maps
        /// nothing to 0 or 1.
        /// </summary>
        public int SetFormFieldComb(int Index, int Comb)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldComb", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				Comb
			}));
		}


        public int SetFormFieldDefaultValue(int Index, string NewDefaultValue)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldDefaultValue", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				NewDefaultValue
			}));
		}


        public int SetFormFieldDescription(int Index, string NewDescription)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldDescription", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				NewDescription
			}));
		}


        /// <summary>
        /// NewFlags is sent as a single int; the wrapper neither merges it with any existing value
        /// nor checks it.
        /// </summary>
        public int SetFormFieldFlags(int Index, int NewFlags)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldFlags", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				NewFlags
			}));
		}


        /// <summary>
        /// FontIndex is passed as given; SetFormFieldStandardFont sends a StandardFontID through
        /// the same path to a different COM member.
        /// </summary>
        public int SetFormFieldFont(int Index, int FontIndex)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldFont", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				FontIndex
			}));
		}



        public int SetFormFieldHighlightMode(int Index, int NewMode)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldHighlightMode", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				NewMode
			}));
		}


        /// <summary>
        /// CaptureID is an int passed through; the wrapper does not check that it refers to
        /// anything.
        /// </summary>
        public int SetFormFieldIcon(int Index, int IconType, int CaptureID)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldIcon", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				IconType,
				CaptureID
			}));
		}


        /// <summary>
        /// Six ints go out in the order Index, Placement, Scale, ScaleType, HorizontalShift,
        /// VerticalShift. Reordering this parameter list would silently change which value the COM
        /// member sees in each slot.
        /// </summary>
        public int SetFormFieldIconStyle(int Index, int Placement, int Scale, int ScaleType, int HorizontalShift, int VerticalShift)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldIconStyle", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				Placement,
				Scale,
				ScaleType,
				HorizontalShift,
				VerticalShift
			}));
		}


        /// <summary>
        /// NewMaxLen is not clamped, so zero or negative values reach the COM member unchanged.
        /// </summary>
        public int SetFormFieldMaxLen(int Index, int NewMaxLen)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldMaxLen", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				NewMaxLen
			}));
		}


        public int SetFormFieldNoExport(int Index, int NoExport)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldNoExport", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				NoExport
			}));
		}


        /// <summary>
        /// SetImageOptional takes the same OptionalContentGroupID but no Index.
        /// </summary>
        public int SetFormFieldOptional(int Index, int OptionalContentGroupID)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldOptional", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				OptionalContentGroupID
			}));
		}



        public int SetFormFieldPage(int Index, int NewPage)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldPage", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				NewPage
			}));
		}


        public int SetFormFieldPrintable(int Index, int Printable)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldPrintable", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				Printable
			}));
		}


        /// <summary>
        /// Like SetFormFieldPrintable, SetFormFieldRequired and SetFormFieldVisible, this takes
        /// Index plus one int and forwards both.
        /// </summary>
        public int SetFormFieldReadOnly(int Index, int iReadOnly)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldReadOnly", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				iReadOnly
			}));
		}


        public int SetFormFieldRequired(int Index, int Required)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldRequired", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				Required
			}));
		}


        public int SetFormFieldResetAction(int Index, string ActionType)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldResetAction", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				ActionType
			}));
		}


        /// <summary>
        /// Key and NewValue are both strings, so only their position in the array decides which one
        /// the COM member reads as the key.
        /// </summary>
        public int SetFormFieldRichTextString(int Index, string Key, string NewValue)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldRichTextString", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				Key,
				NewValue
			}));
		}


        public int SetFormFieldRotation(int Index, int Angle)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldRotation", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				Angle
			}));
		}


        public int SetFormFieldSignatureImage(int Index, int ImageID, int Options)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldSignatureImage", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				ImageID,
				Options
			}));
		}


        public int SetFormFieldStandardFont(int Index, int StandardFontID)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldStandardFont", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				StandardFontID
			}));
		}


        /// <summary>
        /// SetFormFieldSubmitActionEx sends the same three arguments plus a fourth int, Flags; the
        /// two methods reach separate COM members by name.
        /// </summary>
        public int SetFormFieldSubmitAction(int Index, string ActionType, string Link)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldSubmitAction", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				ActionType,
				Link
			}));
		}


        public int SetFormFieldSubmitActionEx(int Index, string ActionType, string Link, int Flags)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldSubmitActionEx", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				ActionType,
				Link,
				Flags
			}));
		}



        public int SetFormFieldTabOrder(int Index, int Order)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldTabOrder", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				Order
			}));
		}


        /// <summary>
        /// Five separate int arguments follow Index, one per text option, rather than one combined
        /// value; all six are sent in declared order.
        /// </summary>
        public int SetFormFieldTextFlags(int Index, int Multiline, int Password, int FileSelect, int DoNotSpellCheck, int DoNotScroll)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldTextFlags", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				Multiline,
				Password,
				FileSelect,
				DoNotSpellCheck,
				DoNotScroll
			}));
		}


        /// <summary>
        /// NewTextSize is a double, so fractional sizes pass through without rounding.
        /// </summary>
        public int SetFormFieldTextSize(int Index, double NewTextSize)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldTextSize", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				NewTextSize
			}));
		}


        public int SetFormFieldTitle(int Index, string NewTitle)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldTitle", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				NewTitle
			}));
		}


        /// <summary>
        /// Unlike its neighbours, this picks the field by Title rather than by Index, so the first
        /// array slot holds a string; how duplicate titles are matched is decided by the COM
        /// member.
        /// </summary>
        public int SetFormFieldValueByTitle(string Title, string NewValue)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldValueByTitle", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Title,
				NewValue
			}));
		}


        public int SetFormFieldVisible(int Index, int Visible)
        {
			return Convert.ToInt32(comType.InvokeMember("SetFormFieldVisible", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Index,
				Visible
			}));
		}


        /// <summary>
        /// The single argument is still wrapped in a one-element object[], because InvokeMember
        /// takes its arguments as an array.
        /// </summary>
        public int SetGDIPlusFileName(string DLLFileName)
        {
			return Convert.ToInt32(comType.InvokeMember("SetGDIPlusFileName", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				DLLFileName
			}));
		}


        public int SetGDIPlusOptions(int OptionID, int NewValue)
        {
			return Convert.ToInt32(comType.InvokeMember("SetGDIPlusOptions", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				OptionID,
				NewValue
			}));
		}

        /// <summary>
        /// The four HTML font setters share this shape: a FontSet string, then a FontID int, each
        /// sent to the COM member of the same name.
        /// </summary>
        public int SetHTMLBoldFont(string FontSet, int FontID)
        {
			return Convert.ToInt32(comType.InvokeMember("SetHTMLBoldFont", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				FontSet,
				FontID
			}));
		}


        public int SetHTMLBoldItalicFont(string FontSet, int FontID)
        {
			return Convert.ToInt32(comType.InvokeMember("SetHTMLBoldItalicFont", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				FontSet,
				FontID
			}));
		}


        public int SetHTMLItalicFont(string FontSet, int FontID)
        {
			return Convert.ToInt32(comType.InvokeMember("SetHTMLItalicFont", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				FontSet,
				FontID
			}));
		}


        public int SetHTMLNormalFont(string FontSet, int FontID)
        {
			return Convert.ToInt32(comType.InvokeMember("SetHTMLNormalFont", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				FontSet,
				FontID
			}));
		}


        /// <summary>
        /// Source sits as one element of the object[], so the whole byte array reaches the COM
        /// member as a single argument instead of being spread across several.
        /// </summary>
        public int SetHeaderCommentsFromVariant(byte[] Source)
        {
			return Convert.ToInt32(comType.InvokeMember("SetHeaderCommentsFromVariant", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Source
			}));
		}


        public int SetImageAsMask(int MaskType)
        {
			return Convert.ToInt32(comType.InvokeMember("SetImageAsMask", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				MaskType
			}));
		}


        /// <summary>
        /// Six doubles go out, a From value for red, green and blue, then a To value for each.
        /// SetImageMaskCMYK uses eight, for four components.
        /// </summary>
        public int SetImageMask(double FromRed, double FromGreen, double FromBlue, double ToRed, double ToGreen, double ToBlue)
        {
			return Convert.ToInt32(comType.InvokeMember("SetImageMask", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				FromRed,
				FromGreen,
				FromBlue,
				ToRed,
				ToGreen,
				ToBlue
			}));
		}


        public int SetImageMaskCMYK(double FromC, double FromM, double FromY, double FromK, double ToC, double ToM, double ToY, double ToK)
        {
			return Convert.ToInt32(comType.InvokeMember("SetImageMaskCMYK", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				FromC,
				FromM,
				FromY,
				FromK,
				ToC,
				ToM,
				ToY,
				ToK
			}));
		}


        public int SetImageMaskFromImage(int ImageID)
        {
			return Convert.ToInt32(comType.InvokeMember("SetImageMaskFromImage", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				ImageID
			}));
		}


        public int SetImageOptional(int OptionalContentGroupID)
        {
			return Convert.ToInt32(comType.InvokeMember("SetImageOptional", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				OptionalContentGroupID
			}));
		}


        /// <summary>
        /// Horizontal and Vertical are ints, so this wrapper cannot express fractional resolutions;
        /// Units is forwarded as a code.
        /// </summary>
        public int SetImageResolution(int Horizontal, int Vertical, int Units)
        {
			return Convert.ToInt32(comType.InvokeMember("SetImageResolution", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Horizontal,
				Vertical,
				Units
			}));
		}


        /// <summary>
        /// On any exception this returns -1 instead of throwing, unlike the other methods here, so
        /// callers must test the result and read Last_Error.
        /// </summary>
        public int SetInformation(int Key, string NewValue)
        {
			try {
				return Convert.ToInt32(comType.InvokeMember("SetInformation", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
					Key,
					NewValue
				}));
			} catch (Exception ex) {
				// Only the exception's message is kept; its type and stack trace are dropped.
				string msg = ex.Message;
				// Setting null to the empty string lets the next check treat a field that was
				// never set and one holding an empty string alike.
				if (Last_Error == null)
					Last_Error = "";
				// Only the first failure is recorded. If Last_Error already holds a message, a
				// later one is discarded, so two failing calls in a row leave the first message in
				// place.
				if (Last_Error == "")
					this.Last_Error = msg;
				// -1 is the failure value; on this path no COM result exists to convert.
				return -1;
			}
		}


        /// <summary>
        /// Quality is not range-checked here; any int is forwarded.
        /// </summary>
        public int SetJPEGQuality(int Quality)
        {
			return Convert.ToInt32(comType.InvokeMember("SetJPEGQuality", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Quality
			}));
		}


        public int SetJavaScriptMode(int JSMode)
        {
			return Convert.ToInt32(comType.InvokeMember("SetJavaScriptMode", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				JSMode
			}));
		}


        /// <summary>
        /// CharPair is a string and Adjustment an int; neither is checked for length or range
        /// before the call.
        /// </summary>
        public int SetKerning(string CharPair, int Adjustment)
        {
			return Convert.ToInt32(comType.InvokeMember("SetKerning", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				CharPair,
				Adjustment
			}));
		}


        /// <summary>
        /// From here on the line setters take no Index, unlike the form-field setters above.
        /// </summary>
        public int SetLineCap(int LineCap)
        {
			return Convert.ToInt32(comType.InvokeMember("SetLineCap", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				LineCap
			}));
		}


        /// <summary>
        /// Follows the same three-double pattern as SetFormFieldColor, without the field Index.
        /// </summary>
        public int SetLineColor(double Red, double Green, double Blue)
        {
			return Convert.ToInt32(comType.InvokeMember("SetLineColor", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				Red,
				Green,
				Blue
			}));
		}


        public int SetLineColorCMYK(double C, double M, double Y, double K)
        {
			return Convert.ToInt32(comType.InvokeMember("SetLineColorCMYK", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				C,
				M,
				Y,
				K
			}));
		}


        /// <summary>
        /// Follows the same name-and-tint pattern as SetFormFieldColorSep, without the field Index.
        /// </summary>
        public int SetLineColorSep(string ColorName, double Tint)
        {
			return Convert.ToInt32(comType.InvokeMember("SetLineColorSep", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				ColorName,
				Tint
			}));
		}


        /// <summary>
        /// DashOn and DashOff go out as two doubles; the wrapper does not check that either is
        /// positive.
        /// </summary>
        public int SetLineDash(double DashOn, double DashOff)
        {
			return Convert.ToInt32(comType.InvokeMember("SetLineDash", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] {
				DashOn,
				DashOff
			}));
		}

}
}
}
