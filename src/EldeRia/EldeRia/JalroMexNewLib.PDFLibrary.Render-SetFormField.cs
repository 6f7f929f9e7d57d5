/*
 * Forwards PDF rendering, replacement, saving and setting calls to a late-bound object. Every
 * method passes its arguments, in declared order, to comType.InvokeMember with
 * BindingFlags.InvokeMethod and the instance held in comObject, so the member is found by its
 * string name only at run time. Both fields are set elsewhere in the class and must hold values
 * before any call. The invoked member returns an object: most methods turn it into int with
 * Conversions.ToInteger, while the variant getters cast it straight to byte[]. No method keeps
 * state of its own, so any needed call order rests with the invoked object.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia.EldeRia
{
partial class JalroMexNewLib
{
	
	private partial class PDFLibrary
	{
		
		/// <summary>
		/// The device context is boxed as an IntPtr, so it keeps the pointer width of the running
		/// process when handed to InvokeMember; DPI and Page go before it, as double and int.
		/// </summary>
		public int RenderPageToDC(double DPI, int Page, IntPtr DC)
		{
			// GetObjectValue hands InvokeMember the stored target. Conversions.ToInteger then
			// converts whatever came back, rounding a fractional value to even, so 2.5 becomes 2
			// and 3.5 becomes 4, and throwing OverflowException for values outside the int range.
			// The int wrappers below convert their results the same way.
			return Conversions.ToInteger(comType.InvokeMember("RenderPageToDC", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {DPI, Page, DC}));
		}
		
		/// <summary>
		/// Arguments are matched by position, not name, so the array order DPI, Page, DC, Clip must
		/// stay as it is; swapping entries would hand the clip text to a numeric parameter.
		/// </summary>
		public int RenderPageToDCClip(double DPI, int Page, int DC, string Clip)
		{
			return Conversions.ToInteger(comType.InvokeMember("RenderPageToDCClip", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {DPI, Page, DC, Clip}));
		}
		
		/// <summary>
		/// Only the int returned by the member reaches the caller; the rendered output itself is
		/// left at FileName.
		/// </summary>
		public int RenderPageToFile(double DPI, int Page, int Options, string FileName)
		{
			return Conversions.ToInteger(comType.InvokeMember("RenderPageToFile", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {DPI, Page, Options, FileName}));
		}
		
		/// <summary>
		/// The result is cast, not converted: a null return gives a null array, and any object that
		/// is not a byte array throws InvalidCastException here, after the invoked member has
		/// already run.
		/// </summary>
		public byte[] RenderPageToVariant(double DPI, int Page, int Options)
		{
			return (byte[])comType.InvokeMember("RenderPageToVariant", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {DPI, Page, Options});
		}
		
		/// <summary>
		/// Options is passed through as one int; the wrapper does not check or combine it.
		/// </summary>
		public int ReplaceFonts(int Options)
		{
			return Conversions.ToInteger(comType.InvokeMember("ReplaceFonts", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Options}));
		}
		
		/// <summary>
		/// Both image IDs are plain ints passed in this order, original first; reversing them at a
		/// call site still compiles.
		/// </summary>
		public int ReplaceImage(int OriginalImageID, int NewImageID)
		{
			return Conversions.ToInteger(comType.InvokeMember("ReplaceImage", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {OriginalImageID, NewImageID}));
		}
		
		/// <summary>
		/// Tag and NewValue are passed unchanged; any matching of the tag text happens inside the
		/// invoked member.
		/// </summary>
		public int ReplaceTag(string Tag, string NewValue)
		{
			return Conversions.ToInteger(comType.InvokeMember("ReplaceTag", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Tag, NewValue}));
		}
		
		/// <summary>
		/// StatusCommand goes through as given, and only the converted int result comes back.
		/// </summary>
		public int RequestPrinterStatus(int StatusCommand)
		{
			return Conversions.ToInteger(comType.InvokeMember("RequestPrinterStatus", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {StatusCommand}));
		}
		
		/// <summary>
		/// The file form of RetrieveCustomDataToVariant: it takes the same Key and Location plus a
		/// FileName, and returns an int instead of a byte array.
		/// </summary>
		public int RetrieveCustomDataToFile(string Key, string FileName, int Location)
		{
			return Conversions.ToInteger(comType.InvokeMember("RetrieveCustomDataToFile", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Key, FileName, Location}));
		}
		
		public byte[] RetrieveCustomDataToVariant(string Key, int Location)
		{
			// Cast as in RenderPageToVariant, so a null return reaches the caller as a null array,
			// which must be checked before its Length is read.
			return (byte[])comType.InvokeMember("RetrieveCustomDataToVariant", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Key, Location});
		}
		
		public int ReverseImage(int Reset)
		{
			return Conversions.ToInteger(comType.InvokeMember("ReverseImage", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Reset}));
		}
		
		/// <summary>
		/// PageRotation is passed as an int without any check that it is a valid angle; handling of
		/// other values rests with the invoked member.
		/// </summary>
		public int RotatePage(int PageRotation)
		{
			return Conversions.ToInteger(comType.InvokeMember("RotatePage", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {PageRotation}));
		}
		
		public int SaveFontToFile(string FileName)
		{
			return Conversions.ToInteger(comType.InvokeMember("SaveFontToFile", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {FileName}));
		}
		
		/// <summary>
		/// Four arguments go in the order list ID, index, options, file name; the first three are
		/// all int, so the compiler cannot catch a swap among them.
		/// </summary>
		public int SaveImageListItemDataToFile(int ImageListID, int ImageIndex, int Options, string ImageFileName)
		{
			return Conversions.ToInteger(comType.InvokeMember("SaveImageListItemDataToFile", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {ImageListID, ImageIndex, Options, ImageFileName}));
		}
		
		public int SaveImageToFile(string FileName)
		{
			return Conversions.ToInteger(comType.InvokeMember("SaveImageToFile", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {FileName}));
		}
		
		/// <summary>
		/// Source becomes a single element of the argument array. Because byte[] is not an
		/// object[], C# does not spread it into separate arguments, so the member receives the
		/// whole buffer as one parameter.
		/// </summary>
		public int SetAppendInputFromVariant(byte[] Source)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetAppendInputFromVariant", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Source}));
		}
		
		public int SetBaseURL(string NewBaseURL)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetBaseURL", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {NewBaseURL}));
		}
		
		public int SetBlendMode(int BlendMode)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetBlendMode", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {BlendMode}));
		}
		
		public int SetBreakString(string NewBreakString)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetBreakString", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {NewBreakString}));
		}
		
		/// <summary>
		/// The CSDict setters that follow all take CSDictID first and one new value after it; only
		/// the type of that second argument differs.
		/// </summary>
		public int SetCSDictEPSG(int CSDictID, int NewEPSG)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetCSDictEPSG", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {CSDictID, NewEPSG}));
		}
		
		public int SetCSDictType(int CSDictID, int NewDictType)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetCSDictType", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {CSDictID, NewDictType}));
		}
		
		public int SetCSDictWKT(int CSDictID, string NewWKT)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetCSDictWKT", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {CSDictID, NewWKT}));
		}
		
		public int SetCairoFileName(string FileName)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetCairoFileName", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {FileName}));
		}
		
		/// <summary>
		/// Both IDs are ints in capture-then-group order, and the wrapper adds no check that either
		/// ID exists.
		/// </summary>
		public int SetCapturedPageOptional(int CaptureID, int OptionalContentGroupID)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetCapturedPageOptional", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {CaptureID, OptionalContentGroupID}));
		}
		
		/// <summary>
		/// CS, Isolate and Knockout follow CaptureID as three ints in this fixed order.
		/// </summary>
		public int SetCapturedPageTransparencyGroup(int CaptureID, int CS, int Isolate, int Knockout)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetCapturedPageTransparencyGroup", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {CaptureID, CS, Isolate, Knockout}));
		}
		
		public int SetCatalogInformation(string Key, string NewValue)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetCatalogInformation", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Key, NewValue}));
		}
		
		public int SetCharWidth(int CharCode, int NewWidth)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetCharWidth", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {CharCode, NewWidth}));
		}
		
		/// <summary>
		/// An empty argument array makes InvokeMember look for the member taking no parameters;
		/// adding an element would change which signature is called.
		/// </summary>
		public int SetClippingPath()
		{
			return Conversions.ToInteger(comType.InvokeMember("SetClippingPath", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {}));
		}
		
		public int SetClippingPathEvenOdd()
		{
			return Conversions.ToInteger(comType.InvokeMember("SetClippingPathEvenOdd", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {}));
		}
		
		public int SetCompatibility(int CompatibilityItem, int CompatibilityMode)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetCompatibility", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {CompatibilityItem, CompatibilityMode}));
		}
		
		/// <summary>
		/// Like SetAppendInputFromVariant, the byte array travels as one argument, not as separate
		/// elements.
		/// </summary>
		public int SetContentStreamFromVariant(byte[] NewValue)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetContentStreamFromVariant", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {NewValue}));
		}
		
		public int SetContentStreamOptional(int OptionalContentGroupID)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetContentStreamOptional", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {OptionalContentGroupID}));
		}
		
		/// <summary>
		/// The four doubles go in Left, Top, Width, Height order, the same order SetFormFieldBounds
		/// uses after its Index.
		/// </summary>
		public int SetCropBox(double Left, double Top, double Width, double Height)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetCropBox", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Left, Top, Width, Height}));
		}
		
		public int SetCustomInformation(string Key, string NewValue)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetCustomInformation", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Key, NewValue}));
		}
		
		/// <summary>
		/// The dash pattern is one string and the phase a double; reading the pattern text is left
		/// to the invoked member.
		/// </summary>
		public int SetCustomLineDash(string DashPattern, double DashPhase)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetCustomLineDash", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {DashPattern, DashPhase}));
		}
		
		public int SetDPLRFileName(string FileName)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetDPLRFileName", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {FileName}));
		}
		
		public int SetDecodeMode(int NewDecodeMode)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetDecodeMode", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {NewDecodeMode}));
		}
		
		/// <summary>
		/// ColorName is passed unchanged and Tint as a double, with no range check in the wrapper.
		/// </summary>
		public int SetFillColorSep(string ColorName, double Tint)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFillColorSep", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {ColorName, Tint}));
		}
		
		public int SetFillShader(string ShaderName)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFillShader", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {ShaderName}));
		}
		
		public int SetFillTilingPattern(string PatternName)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFillTilingPattern", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {PatternName}));
		}
		
		public int SetFindImagesMode(int NewFindImagesMode)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFindImagesMode", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {NewFindImagesMode}));
		}
		
		public int SetFontEncoding(int Encoding)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFontEncoding", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Encoding}));
		}
		
		/// <summary>
		/// Eight int flags travel in declared order from Fixed to ForceBold. Because they share one
		/// type, a swapped pair compiles but sets the wrong flag, so named arguments at call sites
		/// guard against that.
		/// </summary>
		public int SetFontFlags(int Fixed, int Serif, int Symbolic, int Script, int Italic, int AllCap, int SmallCap, int ForceBold)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFontFlags", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Fixed, Serif, Symbolic, Script, Italic, AllCap, SmallCap, ForceBold}));
		}
		
		/// <summary>
		/// Every SetFormField wrapper below puts Index first to pick the field; the wrapper does no
		/// range check, so handling of a bad index rests with the invoked member.
		/// </summary>
		public int SetFormFieldAlignment(int Index, int Alignment)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldAlignment", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, Alignment}));
		}
		
		public int SetFormFieldAnnotFlags(int Index, int NewFlags)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldAnnotFlags", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, NewFlags}));
		}
		
		/// <summary>
		/// Color components go in Red, Green, Blue order as doubles; the CMYK, Gray and Sep
		/// variants that follow keep Index first and change only the color arguments after it.
		/// </summary>
		public int SetFormFieldBackgroundColor(int Index, double Red, double Green, double Blue)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldBackgroundColor", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, Red, Green, Blue}));
		}
		
		/// <summary>
		/// C, M, Y and K follow Index in that order, each boxed as a double.
		/// </summary>
		public int SetFormFieldBackgroundColorCMYK(int Index, double C, double M, double Y, double K)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldBackgroundColorCMYK", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, C, M, Y, K}));
		}
		
		public int SetFormFieldBackgroundColorGray(int Index, double Gray)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldBackgroundColorGray", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, Gray}));
		}
		
		/// <summary>
		/// A separation color is given by name with a Tint; the name string is passed unchanged.
		/// </summary>
		public int SetFormFieldBackgroundColorSep(int Index, string ColorName, double Tint)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldBackgroundColorSep", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, ColorName, Tint}));
		}
		
		/// <summary>
		/// Same argument layout as SetFormFieldBackgroundColor, but invoked under the border member
		/// name, so the two must not be mixed up at call sites.
		/// </summary>
		public int SetFormFieldBorderColor(int Index, double Red, double Green, double Blue)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldBorderColor", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, Red, Green, Blue}));
		}
		
		public int SetFormFieldBorderColorCMYK(int Index, double C, double M, double Y, double K)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldBorderColorCMYK", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, C, M, Y, K}));
		}
		
		public int SetFormFieldBorderColorGray(int Index, double Gray)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldBorderColorGray", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, Gray}));
		}
		
		public int SetFormFieldBorderColorSep(int Index, string ColorName, double Tint)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldBorderColorSep", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, ColorName, Tint}));
		}
		
		/// <summary>
		/// Width, DashOn and DashOff are doubles and Style is an int; an int literal passed for
		/// DashOn is converted by C# before boxing, so it still reaches the member as a double.
		/// </summary>
		public int SetFormFieldBorderStyle(int Index, double Width, int Style, double DashOn, double DashOff)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldBorderStyle", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, Width, Style, DashOn, DashOff}));
		}
		
		/// <summary>
		/// Index comes first, followed by the same Left, Top, Width, Height order as SetCropBox.
		/// </summary>
		public int SetFormFieldBounds(int Index, double Left, double Top, double Width, double Height)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldBounds", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, Left, Top, Width, Height}));
		}
		
		/// <summary>
		/// Order is passed as a plain int; any reordering of other fields happens inside the
		/// invoked member, not in this wrapper.
		/// </summary>
		public int SetFormFieldCalcOrder(int Index, int Order)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldCalcOrder", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, Order}));
		}
		
		public int SetFormFieldCaption(int Index, string NewCaption)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldCaption", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, NewCaption}));
		}
		
		public int SetFormFieldCheckStyle(int Index, int CheckStyle, int Position)
		{
			return Conversions.ToInteger(comType.InvokeMember("SetFormFieldCheckStyle", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[] {Index, CheckStyle, Position}));
		}
	}
}

}
