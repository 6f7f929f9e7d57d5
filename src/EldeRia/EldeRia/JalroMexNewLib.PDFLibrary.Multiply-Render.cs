/*
 * Forwards each call by name, through late binding, to a COM object held in the fields comType and
 * comObject, which every method here shares. Each method packs its arguments into an object array
 * in declaration order and calls comType.InvokeMember with BindingFlags.InvokeMethod. It then
 * converts whatever comes back to int, double or string. No other state is kept, so a call depends
 * only on the COM object's current state. Any order in which calls must be made is enforced by
 * that object, not by these wrappers.
 */
using System;

  namespace EldeRia
{
	namespace EldeRia
	{
		internal partial class JalroMexNewLib
		{
			private partial class PDFLibrary
			{
 				/// <summary>
 				/// Unlike the rest of the file, this method has no modifier other than public on
 				/// the same line, but it follows the shared pattern: one boxed Double goes out and
 				/// an int comes back.
 				/// </summary>
 				public int MultiplyScale(Double MultScaleBy )
				{
					// Conversions.ToInteger turns a null reply into 0. It rounds a fractional
					// numeric reply to the nearest even integer, so 2.5 becomes 2 and 3.5 becomes
					// 4. A numeric string reply would be parsed rather than rejected.
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("MultiplyScale", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { MultScaleBy }));
				}
	
				/// <summary>
				/// Arguments are matched by position, not by name, so the array must keep the order
				/// Index, Title, FieldType. Swapping two int entries would still compile but would
				/// send each value to the wrong COM parameter.
				/// </summary>
				public int NewChildFormField( int Index,  string Title,  int FieldType)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewChildFormField", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, Title, FieldType }));
				}
	
				public int NewContentStream()
				{
					// The empty object array makes InvokeMember call the member with no arguments.
					// Every parameterless wrapper in this file uses the same shape.
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewContentStream", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
				}
	
				/// <summary>
				/// Unlike most methods here, this returns a string rather than a status or
				/// identifier number.
				/// </summary>
				public string NewCustomPrinter( string OriginalPrinterName)
				{
					// System.Convert.ToString returns an empty string when the reply is null, so a
					// caller cannot tell a null reply from an empty one.
					return System.Convert.ToString(comType.InvokeMember("NewCustomPrinter", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { OriginalPrinterName }));
				}
	
				/// <summary>
				/// The C# parameter types fix what is boxed: DestPage, Zoom and DestType go out as
				/// Int32, and Left, Top, Right and Bottom as Double, in that order.
				/// </summary>
				public int NewDestination( int DestPage,  int Zoom,  int DestType,  Double Left,  Double Top,  Double Right,  Double Bottom)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewDestination", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { DestPage, Zoom, DestType, Left, Top, Right, Bottom }));
				}
	
				public int NewDocument()
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewDocument", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
				}
	
				/// <summary>
				/// Takes the same Title and FieldType as NewChildFormField but without the leading
				/// Index, so the two arrays differ in length and position.
				/// </summary>
				public int NewFormField( string Title,  int FieldType)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewFormField", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Title, FieldType }));
				}
	
				public int NewInternalPrinterObject( int Options)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewInternalPrinterObject", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Options }));
				}
	
				public int NewNamedDestination( string DestName,  int DestID)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewNamedDestination", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { DestName, DestID }));
				}
	
				public int NewOptionalContentGroup( string GroupName)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewOptionalContentGroup", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { GroupName }));
				}
	
				/// <summary>
				/// Four arguments of mixed type are forwarded. Parent and DestPage are ints, and
				/// DestPosition is a Double placed last.
				/// </summary>
				public int NewOutline( int Parent,  string Title,  int DestPage,  Double DestPosition)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewOutline", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Parent, Title, DestPage, DestPosition }));
				}
	
				public int NewPage()
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewPage", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
				}
	
				/// <summary>
				/// DPI is a Double while Options is an int. Passing an integer literal for DPI
				/// still boxes a Double, because the parameter type converts it before boxing.
				/// </summary>
				public int NewPageFromCanvasDC( Double DPI,  int Options)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewPageFromCanvasDC", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { DPI, Options }));
				}
	
				/// <summary>
				/// PageCount is forwarded without any check, so zero or negative values reach the
				/// COM member unchanged.
				/// </summary>
				public int NewPages( int PageCount)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewPages", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { PageCount }));
				}
	
				public int NewPostScriptXObject( string PS)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewPostScriptXObject", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { PS }));
				}
	
				/// <summary>
				/// Twelve values are forwarded in one array: the name, then X, Y, red, green and
				/// blue for the start and again for the end, then Extend. A single misplaced
				/// element would shift every later value into the wrong parameter.
				/// </summary>
				public int NewRGBAxialShader( string ShaderName,  Double StartX,  Double StartY,  Double StartRed,  Double StartGreen,  Double StartBlue,  Double EndX,  Double EndY,  Double EndRed,  Double EndGreen,  Double EndBlue,  int Extend)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewRGBAxialShader", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { ShaderName, StartX, StartY, StartRed, StartGreen, StartBlue, EndX, EndY, EndRed, EndGreen, EndBlue, Extend }));
				}
	
				/// <summary>
				/// Both strings, including Password, are placed in the argument array exactly as
				/// given. No trimming or validation happens in this wrapper.
				/// </summary>
				public int NewSignProcessFromFile( string InputFile,  string Password)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewSignProcessFromFile", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { InputFile, Password }));
				}
	
				public int NewStaticOutline( int Parent,  string Title)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewStaticOutline", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Parent, Title }));
				}
	
				public int NewTilingPatternFromCapturedPage( string PatternName,  int CaptureID)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NewTilingPatternFromCapturedPage", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { PatternName, CaptureID }));
				}
	
				/// <summary>
				/// This method and the five that follow all call members sharing the
				/// NoEmbedFontList prefix. Each forwards at most one value and holds no copy of the
				/// list itself.
				/// </summary>
				public int NoEmbedFontListAdd( string FontName)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NoEmbedFontListAdd", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { FontName }));
				}
	
				/// <summary>
				/// Returns the number reported by the COM object, converted with
				/// Conversions.ToInteger. A null reply would therefore read as a count of 0.
				/// </summary>
				public int NoEmbedFontListCount()
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NoEmbedFontListCount", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
				}
	
				/// <summary>
				/// Index is forwarded without a range test against NoEmbedFontListCount, so any
				/// bounds handling belongs to the COM member.
				/// </summary>
				public string NoEmbedFontListGet( int Index)
				{
					// A null reply becomes an empty string through Convert.ToString, the same as
					// in NewCustomPrinter and OutlineTitle.
					return System.Convert.ToString(comType.InvokeMember("NoEmbedFontListGet", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
				}
	
				public int NoEmbedFontListRemoveAll()
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NoEmbedFontListRemoveAll", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
				}
	
				public int NoEmbedFontListRemoveIndex( int Index)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NoEmbedFontListRemoveIndex", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
				}
	
				/// <summary>
				/// Removes by name, while NoEmbedFontListRemoveIndex removes by position. Both
				/// return the converted int reply.
				/// </summary>
				public int NoEmbedFontListRemoveName( string FontName)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NoEmbedFontListRemoveName", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { FontName }));
				}
	
				public int NormalizePage( int NormalizeOptions)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("NormalizePage", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { NormalizeOptions }));
				}
	
				public int OpenOutline( int OutlineID)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("OpenOutline", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { OutlineID }));
				}
	
				public int OptionalContentGroupCount()
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("OptionalContentGroupCount", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
				}
	
				public int OutlineCount()
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("OutlineCount", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
				}
	
				/// <summary>
				/// OutlineID is passed straight through, and the title comes back as a string. A
				/// null reply yields an empty string rather than null.
				/// </summary>
				public string OutlineTitle( int OutlineID)
				{
					return System.Convert.ToString(comType.InvokeMember("OutlineTitle", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { OutlineID }));
				}
	
				public int PageCount()
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("PageCount", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
				}
	
				public int PageHasFontResources( int PageNumber)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("PageHasFontResources", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { PageNumber }));
				}
	
				/// <summary>
				/// One of only two methods here, with PageWidth, that return a Double.
				/// </summary>
				public Double PageHeight()
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(comType.InvokeMember("PageHeight", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
				}
	
				public int PageJavaScriptAction( string ActionType,  string JavaScript)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("PageJavaScriptAction", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { ActionType, JavaScript }));
				}
	
				public int PageRotation()
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("PageRotation", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
				}
	
				/// <summary>
				/// Mirrors PageHeight exactly, differing only in the member name sent to
				/// InvokeMember.
				/// </summary>
				public  Double PageWidth()
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(comType.InvokeMember("PageWidth", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
				}
	
				/// <summary>
				/// StartPage and EndPage are sent as separate ints. No check here ensures that
				/// StartPage is not greater than EndPage.
				/// </summary>
				public int PrintDocument( string PrinterName,  int StartPage,  int EndPage,  int Options)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("PrintDocument", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { PrinterName, StartPage, EndPage, Options }));
				}
	
				/// <summary>
				/// Uses the same first four arguments as PrintDocument and appends FileName as a
				/// fifth, so the two calls differ only in that last element.
				/// </summary>
				public int PrintDocumentToFile( string PrinterName,  int StartPage,  int EndPage,  int Options,  string FileName)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("PrintDocumentToFile", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { PrinterName, StartPage, EndPage, Options, FileName }));
				}
	
				public int PrintMode( int Mode)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("PrintMode", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Mode }));
				}
	
				public int PrintOptions( int PageScaling,  int AutoRotateCenter,  string Title)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("PrintOptions", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { PageScaling, AutoRotateCenter, Title }));
				}
	
				/// <summary>
				/// Takes pages as one PageRanges string instead of a start and end pair. The string
				/// is forwarded unparsed.
				/// </summary>
				public int PrintPages( string PrinterName,  string PageRanges,  int Options)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("PrintPages", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { PrinterName, PageRanges, Options }));
				}
	
				/// <summary>
				/// Adds FileName after the three PrintPages arguments, just as PrintDocumentToFile
				/// extends PrintDocument.
				/// </summary>
				public int PrintPagesToFile( string PrinterName,  string PageRanges,  int Options,  string FileName)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("PrintPagesToFile", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { PrinterName, PageRanges, Options, FileName }));
				}
	
				/// <summary>
				/// Each Release method takes a single int identifier and hands it on. The wrapper
				/// keeps no record of which identifiers are live, so releasing one twice is left to
				/// the COM object.
				/// </summary>
				public int ReleaseImage( int ImageID)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("ReleaseImage", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { ImageID }));
				}
	
				public int ReleaseImageList( int ImageListID)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("ReleaseImageList", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { ImageListID }));
				}
	
				public int ReleaseSignProcess( int SignProcessID)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("ReleaseSignProcess", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { SignProcessID }));
				}
	
				public int ReleaseStringList( int StringListID)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("ReleaseStringList", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { StringListID }));
				}
	
				public int ReleaseTextBlocks( int TextBlockListID)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("ReleaseTextBlocks", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { TextBlockListID }));
				}
	
				public int RemoveAppearanceStream( int Index)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemoveAppearanceStream", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
				}
	
				public int RemoveCustomInformation( string Key)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemoveCustomInformation", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Key }));
				}
	
				/// <summary>
				/// DocumentID is forwarded as given. Whatever this does to the COM object's state
				/// is visible to every later call, since all methods share comObject.
				/// </summary>
				public int RemoveDocument( int DocumentID)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemoveDocument", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { DocumentID }));
				}
	
				public int RemoveEmbeddedFile( int Index)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemoveEmbeddedFile", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
				}
	
				public int RemoveFormFieldBackgroundColor( int Index)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemoveFormFieldBackgroundColor", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
				}
	
				public int RemoveFormFieldBorderColor( int Index)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemoveFormFieldBorderColor", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
				}
	
				/// <summary>
				/// Index and SubName are forwarded as a pair in that order.
				/// </summary>
				public int RemoveFormFieldChoiceSub( int Index,  string SubName)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemoveFormFieldChoiceSub", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Index, SubName }));
				}
	
				public int RemoveGlobalJavaScript( string PackageName)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemoveGlobalJavaScript", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { PackageName }));
				}
	
				public int RemoveOpenAction()
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemoveOpenAction", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
				}
	
				public int RemoveOutline( int OutlineID)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemoveOutline", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { OutlineID }));
				}
	
				/// <summary>
				/// BoxType is an int code passed through unchanged. Its meaning is defined by the
				/// COM member, not by this wrapper.
				/// </summary>
				public int RemovePageBox( int BoxType)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemovePageBox", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { BoxType }));
				}
	
				public int RemoveSharedContentStreams()
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemoveSharedContentStreams", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
				}
	
				public int RemoveStyle( string StyleName)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemoveStyle", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { StyleName }));
				}

				/// <summary>
				/// Parameterless, like RemoveOpenAction and RemoveSharedContentStreams. The reply
				/// still goes through Conversions.ToInteger, so a null result reads as 0.
				/// </summary>
				public int RemoveUsageRights()
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemoveUsageRights", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { }));
				}

				/// <summary>
				/// Options is a single int forwarded as is. No flags are combined or checked here.
				/// </summary>
				public int RemoveXFAEntries( int Options)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RemoveXFAEntries", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { Options }));
				}
	
				/// <summary>
				/// Mixes three types in one call: a Double DPI, a string PageRanges, two int option
				/// values and a string FileName, in that positional order.
				/// </summary>
				public int RenderAsMultipageTIFFToFile( Double DPI,  string PageRanges,  int ImageOptions,  int OutputOptions,  string FileName)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RenderAsMultipageTIFFToFile", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { DPI, PageRanges, ImageOptions, OutputOptions, FileName }));
				}
	
				/// <summary>
				/// Follows the PrintDocumentToFile layout, with page bounds as two ints, then
				/// options, then FileName last. DPI comes first as a Double.
				/// </summary>
				public int RenderDocumentToFile( Double DPI,  int StartPage,  int EndPage,  int Options,  string FileName)
				{
					return Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(comType.InvokeMember("RenderDocumentToFile", System.Reflection.BindingFlags.InvokeMethod, null, comObject, new object[] { DPI, StartPage, EndPage, Options, FileName }));
				}
			}
		}
	}
}
