/*
 * Lets callers set drawing, page, outline, optional-content, rendering and signing options on a
 * toolkit object that is reached only by late binding. Each method puts its parameters into an
 * object array in declared order, calls the member of the same name on comObject through
 * comType.InvokeMember, and converts the reply to int. Both shared fields must refer to a live
 * toolkit object before any call here. Apart from SetPDFAMode, no method catches anything, so a
 * missing member or a non-numeric reply reaches the caller as an exception. SetPDFAMode instead
 * turns the reply into a bool and keeps the first failure message in Last_Error.
 */
using System;
using System.Drawing.Printing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms.VisualStyles;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia.EldeRia
{
	internal partial class JalroMexNewLib
	{
		private partial class PDFLibrary
		{
			/// <summary>
			/// DashValues is not checked on this side, so any judgement of its format is left to
			/// the toolkit's reply.
			/// </summary>
			public int SetLineDashEx(string DashValues)
			{
				// InvokeMethod calls the toolkit member as a method by
				// its name at run time. If the name is misspelt or the toolkit lacks the member,
				// the error only shows up when the call runs, not at compile time.
				// GetObjectValue returns the toolkit object unchanged, since it is a reference
				// type. If comObject is null, InvokeMember has no instance to call and throws
				// instead of returning a code.
				// The toolkit's reply comes back as an object and is converted to int. A reply
				// that is not numeric throws InvalidCastException here, and a fractional value is
				// rounded rather than truncated.
				return Conversions.ToInteger(comType.InvokeMember("SetLineDashEx", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { DashValues }));
			}

			/// <summary>
			/// LineJoin is boxed and forwarded with no range check, so any value, including a
			/// negative one, reaches the toolkit as given.
			/// </summary>
			public int SetLineJoin(int LineJoin)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetLineJoin", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { LineJoin }));
			}

			public int SetLineShader(string ShaderName)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetLineShader", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { ShaderName }));
			}

			/// <summary>
			/// The width stays a double in the argument array, so a fractional width such as 0.5
			/// reaches the toolkit intact; only the reply is converted to int.
			/// </summary>
			public int SetLineWidth(double LineWidth)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetLineWidth", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { LineWidth }));
			}

			/// <summary>
			/// Red, Green, Blue and Transparency are all doubles, so swapping two of them in the
			/// array would still bind at run time and silently change the style; the array order
			/// must follow the toolkit member's parameters.
			/// </summary>
			public int SetMarkupAnnotStyle(int Index, double Red, double Green, double Blue, double Transparency)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetMarkupAnnotStyle", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[5] { Index, Red, Green, Blue, Transparency }));
			}

			/// <summary>
			/// MeasureDictID is passed through without any lookup, so an unknown ID shows up only
			/// in the toolkit's reply.
			/// </summary>
			public int SetMeasureDictBoundsCount(int MeasureDictID, int NewCount)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetMeasureDictBoundsCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { MeasureDictID, NewCount }));
			}

			/// <summary>
			/// ItemIndex is not compared here with the count given to SetMeasureDictBoundsCount;
			/// any range rule belongs to the toolkit.
			/// </summary>
			public int SetMeasureDictBoundsItem(int MeasureDictID, int ItemIndex, double NewValue)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetMeasureDictBoundsItem", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[3] { MeasureDictID, ItemIndex, NewValue }));
			}

			public int SetMeasureDictCoordinateSystem(int MeasureDictID, int CoordinateSystemID)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetMeasureDictCoordinateSystem", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { MeasureDictID, CoordinateSystemID }));
			}

			public int SetMeasureDictGPTSCount(int MeasureDictID, int NewCount)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetMeasureDictGPTSCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { MeasureDictID, NewCount }));
			}

			/// <summary>
			/// NewValue stays a double, and ItemIndex is forwarded unchecked, as in the Bounds and
			/// LPTS item setters.
			/// </summary>
			public int SetMeasureDictGPTSItem(int MeasureDictID, int ItemIndex, double NewValue)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetMeasureDictGPTSItem", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[3] { MeasureDictID, ItemIndex, NewValue }));
			}

			public int SetMeasureDictLPTSCount(int MeasureDictID, int NewCount)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetMeasureDictLPTSCount", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { MeasureDictID, NewCount }));
			}

			public int SetMeasureDictLPTSItem(int MeasureDictID, int ItemIndex, double NewValue)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetMeasureDictLPTSItem", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[3] { MeasureDictID, ItemIndex, NewValue }));
			}

			/// <summary>
			/// Four ints go in fixed order: dictionary ID, then linear, area and angular unit.
			/// Because they share a type, a reordering would not fail; it would put each unit in
			/// the wrong slot.
			/// </summary>
			public int SetMeasureDictPDU(int MeasureDictID, int LinearUnit, int AreaUnit, int AngularUnit)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetMeasureDictPDU", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[4] { MeasureDictID, LinearUnit, AreaUnit, AngularUnit }));
			}

			public int SetMeasurementUnits(int MeasurementUnits)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetMeasurementUnits", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { MeasurementUnits }));
			}

			public int SetNeedAppearances(int NewValue)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetNeedAppearances", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { NewValue }));
			}

			/// <summary>
			/// The byte array is a single element of the two-slot argument array, so the toolkit
			/// receives it as one argument rather than as bytes spread over parameters. A null
			/// array is passed on as a null argument.
			/// </summary>
			public int SetObjectFromVariant(int ObjectNumber, byte[] NewValue)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetObjectFromVariant", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { ObjectNumber, NewValue }));
			}

			/// <summary>
			/// Takes the same byte[] argument as SetObjectFromVariant and is built the same way;
			/// only the toolkit member named differs.
			/// </summary>
			public int SetObjectFromString(int ObjectNumber, byte[] NewValue)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetObjectFromString", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { ObjectNumber, NewValue }));
			}

			public int SetOpenActionDestination(int OpenPage, int Zoom)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetOpenActionDestination", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { OpenPage, Zoom }));
			}

			/// <summary>
			/// Seven arguments in declared order: the ints first, then the edges Left, Top, Right
			/// and Bottom. SetPageBox, by contrast, takes Width and Height instead of right and
			/// bottom edges.
			/// </summary>
			public int SetOpenActionDestinationFull(int OpenPage, int Zoom, int DestType, double Left, double Top, double Right, double Bottom)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetOpenActionDestinationFull", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[7] { OpenPage, Zoom, DestType, Left, Top, Right, Bottom }));
			}

			/// <summary>
			/// The script text is passed verbatim; nothing is escaped or validated on this side.
			/// </summary>
			public int SetOpenActionJavaScript(string JavaScript)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetOpenActionJavaScript", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { JavaScript }));
			}

			public int SetOpenActionMenu(string MenuItem)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetOpenActionMenu", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { MenuItem }));
			}

			/// <summary>
			/// Three ints in order: configuration ID, group ID, then the lock value.
			/// </summary>
			public int SetOptionalContentConfigLocked(int OptionalContentConfigID, int OptionalContentGroupID, int NewLocked)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetOptionalContentConfigLocked", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[3] { OptionalContentConfigID, OptionalContentGroupID, NewLocked }));
			}

			public int SetOptionalContentConfigState(int OptionalContentConfigID, int OptionalContentGroupID, int NewState)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetOptionalContentConfigState", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[3] { OptionalContentConfigID, OptionalContentGroupID, NewState }));
			}

			public int SetOptionalContentGroupName(int OptionalContentGroupID, string NewGroupName)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetOptionalContentGroupName", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { OptionalContentGroupID, NewGroupName }));
			}

			public int SetOptionalContentGroupPrintable(int OptionalContentGroupID, int Printable)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetOptionalContentGroupPrintable", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { OptionalContentGroupID, Printable }));
			}

			/// <summary>
			/// Visible is an int rather than a bool, so the caller supplies whatever numeric flag
			/// the toolkit expects.
			/// </summary>
			public int SetOptionalContentGroupVisible(int OptionalContentGroupID, int Visible)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetOptionalContentGroupVisible", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { OptionalContentGroupID, Visible }));
			}

			public int SetOrigin(int Origin)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetOrigin", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { Origin }));
			}

			/// <summary>
			/// OutlineID comes first, then the three colour doubles in red, green, blue order.
			/// </summary>
			public int SetOutlineColor(int OutlineID, double Red, double Green, double Blue)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetOutlineColor", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[4] { OutlineID, Red, Green, Blue }));
			}

			public int SetOutlineDestination(int OutlineID, int DestPage, double DestPosition)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetOutlineDestination", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[3] { OutlineID, DestPage, DestPosition }));
			}

			/// <summary>
			/// The compiler checks the length of new object[8] against its initializer, but not
			/// that the order matches the toolkit's parameters.
			/// </summary>
			public int SetOutlineDestinationFull(int OutlineID, int DestPage, int Zoom, int DestType, double Left, double Top, double Right, double Bottom)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetOutlineDestinationFull", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[8] { OutlineID, DestPage, Zoom, DestType, Left, Top, Right, Bottom }));
			}

			/// <summary>
			/// Ten arguments that mix a string, ints and doubles: FileName goes second and the int
			/// NewWindow goes last.
			/// </summary>
			public int SetOutlineRemoteDestination(int OutlineID, string FileName, int OpenPage, int Zoom, int DestType, double PntLeft, double PntTop, double PntRight, double PntBottom, int NewWindow)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetOutlineRemoteDestination", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[10] { OutlineID, FileName, OpenPage, Zoom, DestType, PntLeft, PntTop, PntRight, PntBottom, NewWindow }));
			}

			/// <summary>
			/// Unlike the other wrappers, this returns true only when the toolkit replies exactly
			/// 1. A reply of 0 or any other number gives false, and any exception from the call or
			/// the conversion is caught and also gives false.
			/// </summary>
			public bool SetPDFAMode(int NewMode)
			{
				try
				{
					return Conversions.ToInteger(comType.InvokeMember("SetPDFAMode", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { NewMode })) == 1;
				}
				catch (Exception ex)
				{
					// SetProjectError copies the exception into the Visual Basic Err state, and
					// ClearProjectError below resets that state before returning.
					ProjectData.SetProjectError(ex);
					// When the toolkit member itself throws, InvokeMember wraps the error in
					// TargetInvocationException, so this is the wrapper's message. A cast failure
					// in ToInteger supplies its own message directly.
					string message = ex.Message;
					// A null Last_Error is turned into an empty string first, so the check below
					// treats it as empty.
					if (Last_Error == null)
					{
						Last_Error = "";
					}
					// Only an empty Last_Error is overwritten, so the first failure is kept. If
					// Last_Error holds message A, a later failure with message B leaves A in
					// place, and the caller must clear Last_Error to capture B. The comparison is
					// binary, so a string of spaces counts as non-empty.
					if (Operators.CompareString(Last_Error, "", false) == 0)
					{
						Last_Error = message;
					}
					ProjectData.ClearProjectError();
					return false;
				}
			}

			/// <summary>
			/// Left, Top, Width and Height follow the parameter order; the box is given by its
			/// size, not by right and bottom edges.
			/// </summary>
			public int SetPageBox(int BoxType, double Left, double Top, double Width, double Height)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetPageBox", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[5] { BoxType, Left, Top, Width, Height }));
			}

			/// <summary>
			/// The page content bytes go as one argument in a one-slot array.
			/// </summary>
			public int SetPageContentFromVariant(byte[] NewValue)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetPageContentFromVariant", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { NewValue }));
			}

			public int SetPageDimensions(double NewPageWidth, double NewPageHeight)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetPageDimensions", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { NewPageWidth, NewPageHeight }));
			}

			public int SetPageLayout(int NewPageLayout)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetPageLayout", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { NewPageLayout }));
			}

			public int SetPageMode(int NewPageMode)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetPageMode", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { NewPageMode }));
			}

			/// <summary>
			/// PaperName is a name string rather than a size; SetPageDimensions takes the width and
			/// height as doubles instead.
			/// </summary>
			public int SetPageSize(string PaperName)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetPageSize", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { PaperName }));
			}

			public int SetPageThumbnail()
			{
				// Same late-bound call as the other wrappers, written inline with no arguments.
				return Conversions.ToInteger(comType.InvokeMember("SetPageThumbnail", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0]));
			}

			/// <summary>
			/// Three ints are sent in order CS, Isolate, Knockout, each forwarded unchanged.
			/// </summary>
			public int SetPageTransparencyGroup(int CS, int Isolate, int Knockout)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetPageTransparencyGroup", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[3] { CS, Isolate, Knockout }));
			}

			/// <summary>
			/// UserUnit is a double passed as given; a zero or negative value is not rejected here.
			/// </summary>
			public int SetPageUserUnit(double UserUnit)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetPageUserUnit", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { UserUnit }));
			}

			public int SetPrecision(int NewPrecision)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetPrecision", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { NewPrecision }));
			}

			/// <summary>
			/// The Source bytes are forwarded as one argument, the same way as in
			/// SetPageContentFromVariant.
			/// </summary>
			public int SetPrinterDevModeFromVariant(byte[] Source)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetPrinterDevModeFromVariant", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { Source }));
			}

			public int SetRenderCropType(int NewCropType)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetRenderCropType", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { NewCropType }));
			}

			public int SetRenderDCErasePage(int NewErasePage)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetRenderDCErasePage", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { NewErasePage }));
			}

			/// <summary>
			/// X comes before Y; both are ints, so swapping them would bind without any error.
			/// </summary>
			public int SetRenderDCOffset(int NewOffsetX, int NewOffsetY)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetRenderDCOffset", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { NewOffsetX, NewOffsetY }));
			}

			/// <summary>
			/// OptionID picks the option and NewValue its setting; both are plain ints, and no list
			/// of valid IDs is kept here.
			/// </summary>
			public int SetRenderOptions(int OptionID, int NewValue)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetRenderOptions", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { OptionID, NewValue }));
			}

			/// <summary>
			/// This method and SetScale below each take one double and differ only in the member
			/// named. The scale is not checked for zero or sign on this side.
			/// </summary>
			public int SetRenderScale(double NewScale)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetRenderScale", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { NewScale }));
			}

			public int SetScale(double NewScale)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetScale", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[1] { NewScale }));
			}

			/// <summary>
			/// Key and NewValue are both strings and sit second and third, so swapping them would
			/// bind silently; StorageType is the final int.
			/// </summary>
			public int SetSignProcessCustomDict(int SignProcessID, string Key, string NewValue, int StorageType)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetSignProcessCustomDict", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[4] { SignProcessID, Key, NewValue, StorageType }));
			}

			public int SetSignProcessCustomSubFilter(int SignProcessID, string SubFilterStr)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetSignProcessCustomSubFilter", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { SignProcessID, SubFilterStr }));
			}

			public int SetSignProcessField(int SignProcessID, string SignatureFieldName)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetSignProcessField", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[2] { SignProcessID, SignatureFieldName }));
			}

			/// <summary>
			/// After the signing process ID, the bounds are given as Left, Top, Width and Height,
			/// the same layout as SetPageBox.
			/// </summary>
			public int SetSignProcessFieldBounds(int SignProcessID, double Left, double Top, double Width, double Height)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetSignProcessFieldBounds", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[5] { SignProcessID, Left, Top, Width, Height }));
			}

			/// <summary>
			/// This method does not touch the file system; the path goes to the toolkit as text,
			/// with Options last.
			/// </summary>
			public int SetSignProcessFieldImageFromFile(int SignProcessID, string ImageFileName, int Options)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetSignProcessFieldImageFromFile", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[3] { SignProcessID, ImageFileName, Options }));
			}

			/// <summary>
			/// Takes the image as a string Source instead of a file path; otherwise it is built
			/// like SetSignProcessFieldImageFromFile.
			/// </summary>
			public int SetSignProcessFieldImageFromString(int SignProcessID, string Source, int Options)
			{
				return Conversions.ToInteger(comType.InvokeMember("SetSignProcessFieldImageFromString", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[3] { SignProcessID, Source, Options }));
			}
		}
	}
}
