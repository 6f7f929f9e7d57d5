/*
 * These members of the nested PDFLibrary class are thin late-bound wrappers. Each method packs its
 * parameters into an object array in declaration order and calls Type.InvokeMember on comType
 * against comObject, using the same member name as the method. It then converts the returned
 * object to the method's declared .NET type. comType and comObject are shared fields that must
 * refer to the target type and instance before any call. Most wrappers let exceptions from the
 * invoked member reach the caller, but three catch them, record the first message in the shared
 * Last_Error field and return a sentinel value.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Windows.Forms;
namespace EldeRia.EldeRia
{
	internal partial class JalroMexNewLib
	{
		private partial class PDFLibrary
		{

            /// <summary>
            /// All ten arguments are forwarded in signature order. InvokeMember resolves the target
            /// by name and arguments through the default binder (the null binder argument).
            /// Reordering this array, or changing a parameter to a type the target cannot accept,
            /// is only detected at run time, when InvokeMember throws.
            /// </summary>
            public int DrawTextBoxMatrix(double Width, double Height, string Text, int Options, double M11, double M12, double M21, double M22, double MDX, double MDY)
			{
				return Conversions.ToInteger(comType.InvokeMember("DrawTextBoxMatrix", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Width, Height, Text, Options, M11, M12, M21, M22, MDX, MDY }));
			}

			/// <summary>
			/// The position, width and text go into the array in the same order as the parameters.
			/// The returned object is converted to int by the Visual Basic runtime conversion.
			/// </summary>
			public int DrawWrappedText(double XPos, double YPos, double Width, string Text)
			{
				return Conversions.ToInteger(comType.InvokeMember("DrawWrappedText", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { XPos, YPos, Width, Text }));
			}

			public int EditableContentStream()
			{
				// Parameterless wrappers pass null as the argument array, which InvokeMember
				// treats as an empty argument list.
				return Conversions.ToInteger(comType.InvokeMember("EditableContentStream", System.Reflection.BindingFlags.InvokeMethod, null, comObject, null));
			}

			public int EncryptionAlgorithm()
			{
				// Starts at 0, but every path assigns result before returning: either the
				// converted value on success or -1 in the catch block.
				int result = default;
				try
				{
					result = Conversions.ToInteger(comType.InvokeMember("EncryptionAlgorithm", System.Reflection.BindingFlags.InvokeMethod, null, comObject, null));
				}
				catch (Exception ex)
				{
					// SetProjectError and ClearProjectError bracket the handler so the Visual
					// Basic Err state reflects this exception only while it is handled.
					ProjectData.SetProjectError(ex);
					var ret_msg = ex.Message;
					// Replaces a null Last_Error with an empty string, so the comparison below
					// always receives a string.
					Last_Error = Last_Error == null ? "" : Last_Error;
					// Keeps only the earliest unread failure. If Last_Error already holds "a" and
					// this call fails with message "b", Last_Error stays "a".
					if (Operators.CompareString(Last_Error, "", false) == 0)
					{
						Last_Error = ret_msg;
					}
					// -1 marks failure, but a successful call could also return -1, so a non-empty
					// Last_Error is what tells the two cases apart.
					result = -1;
					ProjectData.ClearProjectError();
				}
				return result;
			}

			/// <summary>
			/// Index, ActionType and Link are passed through unchanged. Any check on their values
			/// happens in the invoked member, not here.
			/// </summary>
			public int FormFieldWebLinkAction(int Index, string ActionType, string Link)
			{
				return Conversions.ToInteger(comType.InvokeMember("FormFieldWebLinkAction", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, ActionType, Link }));
			}

			public int GetActionDest(int ActionID)
			{
				// The action ID goes in as the only argument, and the result is converted with
				// Conversions.ToInteger, like the other int getters.
				return Conversions.ToInteger(comType.InvokeMember("GetActionDest", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { ActionID }));
			}

			public string GetActionType(int ActionID)
			{
				// Convert.ToString returns an empty string for a null result, so the string
				// getters give callers "" rather than null when the member returns nothing.
				return Convert.ToString(comType.InvokeMember("GetActionType", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { ActionID }));
			}

			public string GetActionURL(int ActionID)
			{
				return Convert.ToString(comType.InvokeMember("GetActionURL", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { ActionID }));
			}

			public string GetAnalysisInfo(int AnalysisID, int AnalysisItem)
			{
				// Both integer arguments are forwarded in order. Swapping them would still bind,
				// since both are int, but it would query a different item.
				return Convert.ToString(comType.InvokeMember("GetAnalysisInfo", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { AnalysisID, AnalysisItem }));
			}

			public int GetAnnotActionID(int Index)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetAnnotActionID", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
			}

			public double GetAnnotDblProperty(int Index, int Tag)
			{
				return Conversions.ToDouble(comType.InvokeMember("GetAnnotDblProperty", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Tag }));
			}

			public int GetAnnotDest(int Index)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetAnnotDest", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
			}

			public string GetAnnotEmbeddedFileName(int Index, int Options)
			{
				return Convert.ToString(comType.InvokeMember("GetAnnotEmbeddedFileName", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Options }));
			}

			public int GetAnnotEmbeddedFileToFile(int Index, int Options, string FileName)
			{
				// The file name string is forwarded as given. Writing the file and reporting
				// success through the returned int are left to the invoked member.
				return Conversions.ToInteger(comType.InvokeMember("GetAnnotEmbeddedFileToFile", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Options, FileName }));
			}

			public int GetAnnotIntProperty(int Index, int Tag)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetAnnotIntProperty", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Tag }));
			}

			public int GetAnnotQuadCount(int Index)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetAnnotQuadCount", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
			}

			public double GetAnnotQuadPoints(int Index, int QuadNumber, int PointNumber)
			{
				// Index, QuadNumber and PointNumber are passed in that order. All three are int,
				// so a wrong order still binds and returns a different coordinate.
				return Conversions.ToDouble(comType.InvokeMember("GetAnnotQuadPoints", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, QuadNumber, PointNumber }));
			}

			public int GetAnnotSoundToFile(int Index, int Options, string SoundFileName)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetAnnotSoundToFile", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Options, SoundFileName }));
			}

			public string GetAnnotStrProperty(int Index, int Tag)
			{
				return Convert.ToString(comType.InvokeMember("GetAnnotStrProperty", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Tag }));
			}

			public double GetBarcodeWidth(double NominalWidth, string Text, int Barcode)
			{
				// The three mixed-type arguments must keep this order (double, string, int) so the
				// default binder can match them to the target's parameters.
				return Conversions.ToDouble(comType.InvokeMember("GetBarcodeWidth", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { NominalWidth, Text, Barcode }));
			}

			public string GetBaseURL()
			{
				return Convert.ToString(comType.InvokeMember("GetBaseURL", System.Reflection.BindingFlags.InvokeMethod, null, comObject, null));
			}

			public int GetCSDictEPSG(int CSDictID)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetCSDictEPSG", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { CSDictID }));
			}

			public int GetCSDictType(int CSDictID)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetCSDictType", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { CSDictID }));
			}

			public string GetCSDictWKT(int CSDictID)
			{
				return Convert.ToString(comType.InvokeMember("GetCSDictWKT", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { CSDictID }));
			}

			public IntPtr GetCanvasDC(int CanvasWidth, int CanvasHeight)
			{
				// The raw result is kept as object so that null can be checked before unboxing.
				object val = comType.InvokeMember("GetCanvasDC", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { CanvasWidth, CanvasHeight });
				// A null result becomes IntPtr.Zero through default. A non-null result must be a
				// boxed IntPtr, since an unboxing cast of any other boxed type, such as an int,
				// raises InvalidCastException.
				return val != null ? (IntPtr)val : default;
			}

			public int GetCanvasDCEx(int CanvasWidth, int CanvasHeight, int ReferenceDC)
			{
				// Unlike GetCanvasDC, this variant returns int and converts with
				// Conversions.ToInteger, so a numeric result of any boxed integer type is
				// accepted.
				return Conversions.ToInteger(comType.InvokeMember("GetCanvasDCEx", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { CanvasWidth, CanvasHeight, ReferenceDC }));
			}

			public string GetCatalogInformation(string Key)
			{
				return Convert.ToString(comType.InvokeMember("GetCatalogInformation", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Key }));
			}

			public byte[] GetContentStreamToVariant()
			{
				// A direct cast rather than a conversion: null passes through as a null array, and
				// a result that is not a byte array raises InvalidCastException.
				return (byte[])comType.InvokeMember("GetContentStreamToVariant", System.Reflection.BindingFlags.InvokeMethod, null, comObject, null);
			}

			public string GetCustomInformation(string Key)
			{
				// The key string is forwarded unchanged, and a null result comes back as ""
				// through Convert.ToString.
				return Convert.ToString(comType.InvokeMember("GetCustomInformation", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Key }));
			}

			public string GetCustomKeys(int Location)
			{
				return Convert.ToString(comType.InvokeMember("GetCustomKeys", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Location }));
			}

			public string GetDefaultPrinterName()
			{
				// Takes no arguments, so null is passed as the argument array.
				return Convert.ToString(comType.InvokeMember("GetDefaultPrinterName", System.Reflection.BindingFlags.InvokeMethod, null, comObject, null));
			}

			public string GetDestName(int DestID)
			{
				return Convert.ToString(comType.InvokeMember("GetDestName", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { DestID }));
			}

			public int GetDestPage(int DestID)
			{
				// Returns the converted int exactly as the member gives it. This wrapper adds no
				// range check on the page value.
				return Conversions.ToInteger(comType.InvokeMember("GetDestPage", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { DestID }));
			}

			public int GetDestType(int DestID)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetDestType", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { DestID }));
			}

			public string GetDocumentMetadata()
			{
				// Same catch-and-record pattern as EncryptionAlgorithm, but the failure sentinel
				// is an empty string instead of -1.
				string result = default;
				try
				{
					result = Convert.ToString(comType.InvokeMember("GetDocumentMetadata", System.Reflection.BindingFlags.InvokeMethod, null, comObject, null));
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					var ret_msg = ex.Message;
					// Null is treated as empty here too, so the first failure after a null
					// Last_Error is recorded.
					Last_Error = Last_Error == null ? "" : Last_Error;
					if (Operators.CompareString(Last_Error, "", false) == 0)
					{
						Last_Error = ret_msg;
					}
					// On failure the caller receives "", which looks the same as a successful
					// empty result. A newly set Last_Error is the only sign of the failure.
					result = "";
					ProjectData.ClearProjectError();
				}
				return result;
			}

			public string GetEncryptionFingerprint()
			{
				string result = default;
				try
				{
					// Uses the same guarded call as GetDocumentMetadata. The catch block below
					// records the first failure message in Last_Error and returns "".
					result = Convert.ToString(comType.InvokeMember("GetEncryptionFingerprint", System.Reflection.BindingFlags.InvokeMethod, null, comObject, null));
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					var ret_msg = ex.Message;
					Last_Error = Last_Error == null ? "" : Last_Error;
					if (Operators.CompareString(Last_Error, "", false) == 0)
					{
						Last_Error = ret_msg;
					}
					result = "";
					// ClearProjectError runs only after result and Last_Error are set, so the Err
					// state is cleared last, just before returning.
					ProjectData.ClearProjectError();
				}
				return result;
			}

			public int GetFontEncoding()
			{
				// Uses no catch block, unlike the three guarded wrappers, so any exception from
				// InvokeMember propagates to the caller.
				return Conversions.ToInteger(comType.InvokeMember("GetFontEncoding", System.Reflection.BindingFlags.InvokeMethod, null, comObject, null));
			}

			public int GetFontFlags(int FontFlagItemID)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetFontFlags", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { FontFlagItemID }));
			}

			public int GetFontID(int Index)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetFontID", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
			}

			public int GetFontIsEmbedded()
			{
				return Conversions.ToInteger(comType.InvokeMember("GetFontIsEmbedded", System.Reflection.BindingFlags.InvokeMethod, null, comObject, null));
			}

			public int GetFontIsSubsetted()
			{
				return Conversions.ToInteger(comType.InvokeMember("GetFontIsSubsetted", System.Reflection.BindingFlags.InvokeMethod, null, comObject, null));
			}

			public int GetFontMetrics(int MetricType)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetFontMetrics", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { MetricType }));
			}

			public int GetFontObjectNumber()
			{
				return Conversions.ToInteger(comType.InvokeMember("GetFontObjectNumber", System.Reflection.BindingFlags.InvokeMethod, null, comObject, null));
			}

			public int GetFormFieldActionID(int Index, string TriggerEvent)
			{
				// Index and the TriggerEvent string are forwarded in order. The returned ID is
				// converted to int without interpretation.
				return Conversions.ToInteger(comType.InvokeMember("GetFormFieldActionID", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, TriggerEvent }));
			}

			public int GetFormFieldAlignment(int Index)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetFormFieldAlignment", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
			}

			public int GetFormFieldAnnotFlags(int Index)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetFormFieldAnnotFlags", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
			}

			public double GetFormFieldBackgroundColor(int Index, int ColorComponent)
			{
				return Conversions.ToDouble(comType.InvokeMember("GetFormFieldBackgroundColor", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, ColorComponent }));
			}

			public int GetFormFieldBackgroundColorType(int Index)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetFormFieldBackgroundColorType", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
			}

			public double GetFormFieldBorderColor(int Index, int ColorComponent)
			{
				return Conversions.ToDouble(comType.InvokeMember("GetFormFieldBorderColor", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, ColorComponent }));
			}

			public int GetFormFieldBorderColorType(int Index)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetFormFieldBorderColorType", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
			}

			public double GetFormFieldBorderProperty(int Index, int PropKey)
			{
				// PropKey is forwarded as an int selector, and the double result is converted, not
				// cast, so a boxed float or decimal result is also accepted.
				return Conversions.ToDouble(comType.InvokeMember("GetFormFieldBorderProperty", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, PropKey }));
			}

			public int GetFormFieldBorderStyle(int Index)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetFormFieldBorderStyle", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
			}

			public double GetFormFieldBound(int Index, int Edge)
			{
				// Edge is passed straight through after Index. The double returned is whatever the
				// member reports, with no clamping here.
				return Conversions.ToDouble(comType.InvokeMember("GetFormFieldBound", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Edge }));
			}

			public string GetFormFieldCaption(int Index)
			{
				return Convert.ToString(comType.InvokeMember("GetFormFieldCaption", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
			}

			public string GetFormFieldCaptionEx(int Index, int StringType)
			{
				// The two int arguments are forwarded in order, and StringType is handed on
				// unchanged.
				return Convert.ToString(comType.InvokeMember("GetFormFieldCaptionEx", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, StringType }));
			}

			public int GetFormFieldCheckStyle(int Index)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetFormFieldCheckStyle", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
			}

			public string GetFormFieldChildTitle(int Index)
			{
				return Convert.ToString(comType.InvokeMember("GetFormFieldChildTitle", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
			}

			public int GetFormFieldChoiceType(int Index)
			{
				return Conversions.ToInteger(comType.InvokeMember("GetFormFieldChoiceType", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
			}

			public double GetFormFieldColor(int Index, int ColorComponent)
			{
				// Follows the same Index and ColorComponent calling pattern as
				// GetFormFieldBackgroundColor and GetFormFieldBorderColor.
				return Conversions.ToDouble(comType.InvokeMember("GetFormFieldColor", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, ColorComponent }));
			}

			public int GetFormFieldComb(int Index)
			{
				// Returns the member's result as an int through Conversions.ToInteger. As with the
				// other unguarded wrappers, a failed call throws instead of setting Last_Error.
				return Conversions.ToInteger(comType.InvokeMember("GetFormFieldComb", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
			}
		}

	}

}
