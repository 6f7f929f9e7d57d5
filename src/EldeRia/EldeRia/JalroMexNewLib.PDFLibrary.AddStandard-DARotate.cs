/*
 * Each method forwards one call, by name, to the late-bound object in the instance's comObject
 * field, using Type.InvokeMember on the Type held in comType with BindingFlags.InvokeMethod and
 * the default binder. Every method boxes its parameters into an object array in declaration order,
 * sends that array as the positional argument list, and converts the returned object to int,
 * double, string or byte[]. None of the methods keeps state of its own or catches exceptions, so a
 * failure inside InvokeMember reaches the caller directly. Integers returned by one call, such as
 * the ones later passed as FileHandle or TextBlockListID, are not recorded here. Carrying them
 * from one call to the next is left to the caller. comType must be set before any method runs,
 * because every call dereferences it.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia.EldeRia
{
    partial class JalroMexNewLib
    {

        partial class PDFLibrary
        {
/// <summary>
/// The member name is a string literal, so renaming this C# method leaves the invoked name
/// unchanged, and only an exact spelling reaches the target's member. The single int is boxed as
/// Int32, and Conversions.ToInteger turns a null reply into 0 rather than throwing.
/// </summary>
public int AddStandardFont(int StandardFontID)
{
    return Conversions.ToInteger(this.comType.InvokeMember("AddStandardFont", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[1]
  {
    (object) StandardFontID
  }));
}

/// <summary>
/// Arguments reach the target by position only. Swapping CharsetIndex and SubsetChars in the array
/// would still compile but would send an int where a string stands. A null FontName or SubsetChars
/// is boxed as null and forwarded unchanged.
/// </summary>
public int AddSubsettedFont(string FontName, int CharsetIndex, string SubsetChars)
{
    return Conversions.ToInteger(this.comType.InvokeMember("AddSubsettedFont", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[3]
  {
    (object) FontName,
    (object) CharsetIndex,
    (object) SubsetChars
  }));
}

/// <summary>
/// Left, Top, Width and Height are boxed as Double, so the target receives floating-point values
/// even when the caller passes whole numbers. The six entries must stay in this order to line up
/// with the target's parameter list, with FileName at index 4 and Options at index 5.
/// </summary>
public int AddU3DAnnotationFromFile(double Left, double Top, double Width, double Height, string FileName, int Options)
{
    return Conversions.ToInteger(this.comType.InvokeMember("AddU3DAnnotationFromFile", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[6]
  {
    (object) Left,
    (object) Top,
    (object) Width,
    (object) Height,
    (object) FileName,
    (object) Options
  }));
}

public int AppendTableColumns(int TableID, int NewColumnCount)
{
    return Conversions.ToInteger(this.comType.InvokeMember("AppendTableColumns", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) TableID,
    (object) NewColumnCount
  }));
}

/// <summary>
/// Password is forwarded as given. Null and an empty string stay distinct values in the argument
/// array, and neither is normalized here.
/// </summary>
public int CheckFileCompliance(string InputFileName, string Password, int ComplianceTest, int Options)
{
    return Conversions.ToInteger(this.comType.InvokeMember("CheckFileCompliance", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[4]
  {
    (object) InputFileName,
    (object) Password,
    (object) ComplianceTest,
    (object) Options
  }));
}

/// <summary>
/// The argument array is empty rather than null, so InvokeMember looks for a member that takes no
/// arguments.
/// </summary>
public int ContentStreamCount()
{
    return Conversions.ToInteger(this.comType.InvokeMember("ContentStreamCount", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[0]));
}

public int CopyPageRangesEx(int DocumentID, string RangeList, int Options)
{
    return Conversions.ToInteger(this.comType.InvokeMember("CopyPageRangesEx", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[3]
  {
    (object) DocumentID,
    (object) RangeList,
    (object) Options
  }));
}

/// <summary>
/// If the target replies with a Double instead of an integer, Conversions.ToInteger rounds half to
/// even. For example, 2.5 becomes 2 and 3.5 becomes 4. A numeric string reply is parsed rather than
/// rejected.
/// </summary>
public int CreateTable(int RowCount, int ColumnCount)
{
    return Conversions.ToInteger(this.comType.InvokeMember("CreateTable", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) RowCount,
    (object) ColumnCount
  }));
}

public int DAAppendFile(int FileHandle)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAAppendFile", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[1]
  {
    (object) FileHandle
  }));
}

public int DACapturePage(int FileHandle, int PageRef)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DACapturePage", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) PageRef
  }));
}

/// <summary>
/// The seven entries sit at fixed indexes: FileHandle at 0, DACaptureID at 1, DestPageRef at 2, and
/// the four Pnt doubles at 3 to 6. DACaptureID is forwarded exactly as received. Whether it matches
/// a value the caller got from DACapturePage is not checked.
/// </summary>
public int DADrawCapturedPage(int FileHandle, int DACaptureID, int DestPageRef, double PntLeft, double PntBottom, double PntWidth, double PntHeight)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DADrawCapturedPage", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[7]
  {
    (object) FileHandle,
    (object) DACaptureID,
    (object) DestPageRef,
    (object) PntLeft,
    (object) PntBottom,
    (object) PntWidth,
    (object) PntHeight
  }));
}

/// <summary>
/// The layout is the same as DADrawCapturedPage, with Angle appended at index 7 for eight entries.
/// Here Angle is boxed as Double, whereas DARotatePage boxes its Angle as Int32. The target
/// therefore sees a different runtime type for the two angles.
/// </summary>
public int DADrawRotatedCapturedPage(int FileHandle, int DACaptureID, int DestPageRef, double PntLeft, double PntBottom, double PntWidth, double PntHeight, double Angle)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DADrawRotatedCapturedPage", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[8]
  {
    (object) FileHandle,
    (object) DACaptureID,
    (object) DestPageRef,
    (object) PntLeft,
    (object) PntBottom,
    (object) PntWidth,
    (object) PntHeight,
    (object) Angle
  }));
}

public int DAEmbedFileStreams(int FileHandle, string RootPath)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAEmbedFileStreams", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) RootPath
  }));
}

/// <summary>
/// Convert.ToString returns an empty string when the reply is null. An empty result therefore
/// cannot tell a page without text from a null reply.
/// </summary>
public string DAExtractPageText(int FileHandle, int PageRef, int Options)
{
    return Convert.ToString(this.comType.InvokeMember("DAExtractPageText", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[3]
  {
    (object) FileHandle,
    (object) PageRef,
    (object) Options
  }));
}

/// <summary>
/// The returned int is handed back without being stored. Any value later passed as TextBlockListID
/// to the DAGetTextBlock methods or DAReleaseTextBlocks comes only from what the caller kept.
/// </summary>
public int DAExtractPageTextBlocks(int FileHandle, int PageRef, int ExtractOptions)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAExtractPageTextBlocks", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[3]
  {
    (object) FileHandle,
    (object) PageRef,
    (object) ExtractOptions
  }));
}

public int DAFindPage(int FileHandle, int Page)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAFindPage", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) Page
  }));
}

public int DAGetAnnotationCount(int FileHandle, int PageRef)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAGetAnnotationCount", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) PageRef
  }));
}

public int DAGetFormFieldCount(int FileHandle)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAGetFormFieldCount", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[1]
  {
    (object) FileHandle
  }));
}

/// <summary>
/// The reply goes through Convert.ToString, so a numeric reply is turned into its text form instead
/// of failing.
/// </summary>
public string DAGetFormFieldTitle(int FileHandle, int FieldIndex)
{
    return Convert.ToString(this.comType.InvokeMember("DAGetFormFieldTitle", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) FieldIndex
  }));
}

public string DAGetFormFieldValue(int FileHandle, int FieldIndex)
{
    return Convert.ToString(this.comType.InvokeMember("DAGetFormFieldValue", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) FieldIndex
  }));
}

/// <summary>
/// A direct cast is used here instead of a conversion helper. A null reply gives a null array, and
/// a reply of any type other than byte[] throws InvalidCastException. Callers must check for null
/// before reading the length.
/// </summary>
public byte[] DAGetImageDataToVariant(int FileHandle, int ImageListID, int ImageIndex)
{
    return (byte[])this.comType.InvokeMember("DAGetImageDataToVariant", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[3]
  {
    (object) FileHandle,
    (object) ImageListID,
    (object) ImageIndex
  });
}

public double DAGetImageDblProperty(int FileHandle, int ImageListID, int ImageIndex, int PropertyID)
{
    return Conversions.ToDouble(this.comType.InvokeMember("DAGetImageDblProperty", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[4]
  {
    (object) FileHandle,
    (object) ImageListID,
    (object) ImageIndex,
    (object) PropertyID
  }));
}

/// <summary>
/// The four arguments match those of DAGetImageDblProperty in the same order. Only the invoked name
/// and the conversion of the reply differ, so one PropertyID value may suit one method and not the
/// other.
/// </summary>
public int DAGetImageIntProperty(int FileHandle, int ImageListID, int ImageIndex, int PropertyID)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAGetImageIntProperty", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[4]
  {
    (object) FileHandle,
    (object) ImageListID,
    (object) ImageIndex,
    (object) PropertyID
  }));
}

public int DAGetImageListCount(int FileHandle, int ImageListID)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAGetImageListCount", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) ImageListID
  }));
}

/// <summary>
/// Key is sent as a plain string without any check, and a null reply becomes an empty string.
/// </summary>
public string DAGetInformation(int FileHandle, string Key)
{
    return Convert.ToString(this.comType.InvokeMember("DAGetInformation", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) Key
  }));
}

public int DAGetObjectCount(int FileHandle)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAGetObjectCount", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[1]
  {
    (object) FileHandle
  }));
}

/// <summary>
/// Like DAGetImageDataToVariant, this relies on a direct byte[] cast. A null reply returns null,
/// and a reply of another type throws InvalidCastException.
/// </summary>
public byte[] DAGetObjectToVariant(int FileHandle, int ObjectNumber)
{
    return (byte[])this.comType.InvokeMember("DAGetObjectToVariant", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) ObjectNumber
  });
}

/// <summary>
/// Each call returns one double for one BoxIndex and Dimension pair. Reading all the values of one
/// box therefore takes one invocation per Dimension. For example, four values mean four round trips
/// through InvokeMember.
/// </summary>
public double DAGetPageBox(int FileHandle, int PageRef, int BoxIndex, int Dimension)
{
    return Conversions.ToDouble(this.comType.InvokeMember("DAGetPageBox", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[4]
  {
    (object) FileHandle,
    (object) PageRef,
    (object) BoxIndex,
    (object) Dimension
  }));
}

public byte[] DAGetPageContentToVariant(int FileHandle, int PageRef)
{
    return (byte[])this.comType.InvokeMember("DAGetPageContentToVariant", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) PageRef
  });
}

/// <summary>
/// A null reply becomes 0, which is indistinguishable here from a real count of zero.
/// </summary>
public int DAGetPageCount(int FileHandle)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAGetPageCount", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[1]
  {
    (object) FileHandle
  }));
}

public int DAGetPageImageList(int FileHandle, int PageRef)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAGetPageImageList", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) PageRef
  }));
}

public string DAGetTextBlockAsString(int TextBlockListID, int Index)
{
    return Convert.ToString(this.comType.InvokeMember("DAGetTextBlockAsString", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) TextBlockListID,
    (object) Index
  }));
}

/// <summary>
/// Like DAGetPageBox, this yields a single double per call, selected by BoundIndex. Reading every
/// bound of one block takes one call per index.
/// </summary>
public double DAGetTextBlockBound(int TextBlockListID, int Index, int BoundIndex)
{
    return Conversions.ToDouble(this.comType.InvokeMember("DAGetTextBlockBound", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[3]
  {
    (object) TextBlockListID,
    (object) Index,
    (object) BoundIndex
  }));
}

public double DAGetTextBlockCharWidth(int TextBlockListID, int Index, int CharIndex)
{
    return Conversions.ToDouble(this.comType.InvokeMember("DAGetTextBlockCharWidth", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[3]
  {
    (object) TextBlockListID,
    (object) Index,
    (object) CharIndex
  }));
}

/// <summary>
/// Only one colour component is returned per call, selected by ColorComponent.
/// DAGetTextBlockColorType shares the same first two arguments, and its int reply is returned
/// unchanged for the caller to read.
/// </summary>
public double DAGetTextBlockColor(int TextBlockListID, int Index, int ColorComponent)
{
    return Conversions.ToDouble(this.comType.InvokeMember("DAGetTextBlockColor", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[3]
  {
    (object) TextBlockListID,
    (object) Index,
    (object) ColorComponent
  }));
}

public int DAGetTextBlockColorType(int TextBlockListID, int Index)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAGetTextBlockColorType", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) TextBlockListID,
    (object) Index
  }));
}

/// <summary>
/// The count is converted with Conversions.ToInteger, so a null reply yields 0. A loop over Index
/// driven by this value then runs zero times.
/// </summary>
public int DAGetTextBlockCount(int TextBlockListID)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAGetTextBlockCount", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[1]
  {
    (object) TextBlockListID
  }));
}

public string DAGetTextBlockFontName(int TextBlockListID, int Index)
{
    return Convert.ToString(this.comType.InvokeMember("DAGetTextBlockFontName", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) TextBlockListID,
    (object) Index
  }));
}

public double DAGetTextBlockFontSize(int TextBlockListID, int Index)
{
    return Conversions.ToDouble(this.comType.InvokeMember("DAGetTextBlockFontSize", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) TextBlockListID,
    (object) Index
  }));
}

public string DAGetTextBlockText(int TextBlockListID, int Index)
{
    return Convert.ToString(this.comType.InvokeMember("DAGetTextBlockText", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) TextBlockListID,
    (object) Index
  }));
}

/// <summary>
/// The reply is converted to int rather than bool, and a null reply becomes 0. Callers test the
/// integer themselves.
/// </summary>
public int DAHasPageBox(int FileHandle, int PageRef, int BoxIndex)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAHasPageBox", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[3]
  {
    (object) FileHandle,
    (object) PageRef,
    (object) BoxIndex
  }));
}

public int DAHidePage(int FileHandle, int PageRef)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAHidePage", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) PageRef
  }));
}

/// <summary>
/// FileHandle, PageRef, TargetPageRef and Options are all ints, so swapping any two of them in the
/// array would still compile and be sent.
/// </summary>
public int DAMovePage(int FileHandle, int PageRef, int TargetPageRef, int Options)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAMovePage", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[4]
  {
    (object) FileHandle,
    (object) PageRef,
    (object) TargetPageRef,
    (object) Options
  }));
}

public int DANewPage(int FileHandle)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DANewPage", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[1]
  {
    (object) FileHandle
  }));
}

/// <summary>
/// PageCount is forwarded without a range check. Zero and negative values reach the target
/// unchanged.
/// </summary>
public int DANewPages(int FileHandle, int PageCount)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DANewPages", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) PageCount
  }));
}

public int DANormalizePage(int FileHandle, int PageRef, int NormalizeOptions)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DANormalizePage", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[3]
  {
    (object) FileHandle,
    (object) PageRef,
    (object) NormalizeOptions
  }));
}

/// <summary>
/// The returned int is not stored by this class. Every later DA call must be given that value
/// explicitly as its FileHandle argument.
/// </summary>
public int DAOpenFile(string InputFileName, string Password)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAOpenFile", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) InputFileName,
    (object) Password
  }));
}

/// <summary>
/// The argument layout matches DAOpenFile exactly. Only the invoked member name differs.
/// </summary>
public int DAOpenFileReadOnly(string InputFileName, string Password)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAOpenFileReadOnly", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) InputFileName,
    (object) Password
  }));
}

public int DAPageRotation(int FileHandle, int PageRef)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAPageRotation", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) PageRef
  }));
}

/// <summary>
/// No method above calls this. It runs only when the caller invokes it with a FileHandle and an
/// ImageListID.
/// </summary>
public int DAReleaseImageList(int FileHandle, int ImageListID)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAReleaseImageList", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[2]
  {
    (object) FileHandle,
    (object) ImageListID
  }));
}

/// <summary>
/// As with DAReleaseImageList, no method above calls this automatically. The caller must invoke it
/// with the TextBlockListID it kept.
/// </summary>
public int DAReleaseTextBlocks(int TextBlockListID)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DAReleaseTextBlocks", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[1]
  {
    (object) TextBlockListID
  }));
}

public int DARemoveUsageRights(int FileHandle)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DARemoveUsageRights", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[1]
  {
    (object) FileHandle
  }));
}

/// <summary>
/// DC is boxed as an IntPtr and passed through unchanged. This method neither creates nor releases
/// it, so the handle's lifetime stays with the caller.
/// </summary>
public int DARenderPageToDC(int FileHandle, int PageRef, double DPI, IntPtr DC)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DARenderPageToDC", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[4]
  {
    (object) FileHandle,
    (object) PageRef,
    (object) DPI,
    (object) DC
  }));
}

/// <summary>
/// DPI sits at index 3 and FileName at index 4, after Options. This order differs from
/// DARenderPageToDC, where DPI follows PageRef directly.
/// </summary>
public int DARenderPageToFile(int FileHandle, int PageRef, int Options, double DPI, string FileName)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DARenderPageToFile", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[5]
  {
    (object) FileHandle,
    (object) PageRef,
    (object) Options,
    (object) DPI,
    (object) FileName
  }));
}

/// <summary>
/// The reply is cast straight to byte[], so a null reply gives a null array and a reply of another
/// type throws InvalidCastException. The four arguments follow the same order as the first four of
/// DARenderPageToFile.
/// </summary>
public byte[] DARenderPageToVariant(int FileHandle, int PageRef, int Options, double DPI)
{
    return (byte[])this.comType.InvokeMember("DARenderPageToVariant", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[4]
  {
    (object) FileHandle,
    (object) PageRef,
    (object) Options,
    (object) DPI
  });
}

/// <summary>
/// The entries are FileHandle, PageRef, Angle and Options, with Angle boxed as Int32 here. Since
/// Angle and Options are both int, swapping them in the array would compile and be sent without
/// error.
/// </summary>
public int DARotatePage(int FileHandle, int PageRef, int Angle, int Options)
{
    return Conversions.ToInteger(this.comType.InvokeMember("DARotatePage", System.Reflection.BindingFlags.InvokeMethod, (System.Reflection.Binder)null, this.comObject, new object[4]
  {
    (object) FileHandle,
    (object) PageRef,
    (object) Angle,
    (object) Options
  }));
}
        }
    }
}
