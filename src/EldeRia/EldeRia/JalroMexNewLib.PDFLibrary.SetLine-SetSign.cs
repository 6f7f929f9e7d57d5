using System;
using System.Drawing.Printing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms.VisualStyles;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia.EldeRia
{
	/// <summary>
	/// The class is marked serializable, but the toolkit reference inside the nested wrapper holds
	/// live run-time state.
	/// </summary>
	internal partial class JalroMexNewLib
	{
		/// <summary>
		/// Late-bound wrapper around the toolkit instance held in comObject. Each method passes its
		/// arguments, in the order they are declared, to the toolkit member of the same name and
		/// hands back that member's integer result. Only SetPDFAMode catches errors; every other
		/// method lets exceptions from the toolkit reach the caller.
		/// </summary>
		private partial class PDFLibrary
		{
			public int SetLineDashEx(string DashValues)
			{
				Type type = comType;
				string name = "SetLineDashEx";
				// InvokeMethod calls the toolkit member as a method by
				// its name at run time. If the name is misspelt or the toolkit lacks the member,
				// the error only shows up when the call runs, not at compile time.
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				// GetObjectValue returns the toolkit object unchanged, since it is a reference
				// type. If comObject is null, InvokeMember has no instance to call and throws
				// instead of returning a code.
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { DashValues };
				// The toolkit's reply comes back as an object and is converted to int. A reply
				// that is not numeric throws InvalidCastException here, and a fractional value is
				// rounded rather than truncated.
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetLineJoin(int LineJoin)
			{
				Type type = comType;
				string name = "SetLineJoin";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { LineJoin };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetLineShader(string ShaderName)
			{
				Type type = comType;
				string name = "SetLineShader";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { ShaderName };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetLineWidth(double LineWidth)
			{
				Type type = comType;
				string name = "SetLineWidth";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { LineWidth };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// Index, the three colour parts and the transparency are sent as five positional
			/// arguments in this order. Swapping any two of them changes the meaning on the toolkit
			/// side with no error here.
			/// </summary>
			public int SetMarkupAnnotStyle(int Index, double Red, double Green, double Blue, double Transparency)
			{
				Type type = comType;
				string name = "SetMarkupAnnotStyle";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[5] { Index, Red, Green, Blue, Transparency };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// A count call and the matching item calls below work on the same MeasureDictID. The
			/// shown code does not check that an ItemIndex lies within a count set earlier; any
			/// range check happens in the toolkit.
			/// </summary>
			public int SetMeasureDictBoundsCount(int MeasureDictID, int NewCount)
			{
				Type type = comType;
				string name = "SetMeasureDictBoundsCount";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { MeasureDictID, NewCount };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetMeasureDictBoundsItem(int MeasureDictID, int ItemIndex, double NewValue)
			{
				Type type = comType;
				string name = "SetMeasureDictBoundsItem";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[3] { MeasureDictID, ItemIndex, NewValue };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetMeasureDictCoordinateSystem(int MeasureDictID, int CoordinateSystemID)
			{
				Type type = comType;
				string name = "SetMeasureDictCoordinateSystem";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { MeasureDictID, CoordinateSystemID };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetMeasureDictGPTSCount(int MeasureDictID, int NewCount)
			{
				Type type = comType;
				string name = "SetMeasureDictGPTSCount";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { MeasureDictID, NewCount };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// The doubles are passed boxed as they are. No unit conversion or range check happens
			/// in this wrapper.
			/// </summary>
			public int SetMeasureDictGPTSItem(int MeasureDictID, int ItemIndex, double NewValue)
			{
				Type type = comType;
				string name = "SetMeasureDictGPTSItem";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[3] { MeasureDictID, ItemIndex, NewValue };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetMeasureDictLPTSCount(int MeasureDictID, int NewCount)
			{
				Type type = comType;
				string name = "SetMeasureDictLPTSCount";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { MeasureDictID, NewCount };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetMeasureDictLPTSItem(int MeasureDictID, int ItemIndex, double NewValue)
			{
				Type type = comType;
				string name = "SetMeasureDictLPTSItem";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[3] { MeasureDictID, ItemIndex, NewValue };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetMeasureDictPDU(int MeasureDictID, int LinearUnit, int AreaUnit, int AngularUnit)
			{
				Type type = comType;
				string name = "SetMeasureDictPDU";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[4] { MeasureDictID, LinearUnit, AreaUnit, AngularUnit };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetMeasurementUnits(int MeasurementUnits)
			{
				Type type = comType;
				string name = "SetMeasurementUnits";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { MeasurementUnits };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetNeedAppearances(int NewValue)
			{
				Type type = comType;
				string name = "SetNeedAppearances";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { NewValue };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// The byte array is passed to the toolkit as a single argument. A null array is
			/// forwarded as a null argument rather than rejected here.
			/// </summary>
			public int SetObjectFromVariant(int ObjectNumber, byte[] NewValue)
			{
				Type type = comType;
				string name = "SetObjectFromVariant";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { ObjectNumber, NewValue };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetObjectFromString(int ObjectNumber, byte[] NewValue)
			{
				Type type = comType;
				string name = "SetObjectFromString";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { ObjectNumber, NewValue };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetOpenActionDestination(int OpenPage, int Zoom)
			{
				Type type = comType;
				string name = "SetOpenActionDestination";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { OpenPage, Zoom };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// Seven positional arguments. Left, Top, Right and Bottom follow Zoom and DestType, so
			/// the order must match the toolkit member's signature exactly.
			/// </summary>
			public int SetOpenActionDestinationFull(int OpenPage, int Zoom, int DestType, double Left, double Top, double Right, double Bottom)
			{
				Type type = comType;
				string name = "SetOpenActionDestinationFull";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[7] { OpenPage, Zoom, DestType, Left, Top, Right, Bottom };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// The script text is passed as it is. Neither this wrapper nor this class checks or
			/// escapes it.
			/// </summary>
			public int SetOpenActionJavaScript(string JavaScript)
			{
				Type type = comType;
				string name = "SetOpenActionJavaScript";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { JavaScript };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetOpenActionMenu(string MenuItem)
			{
				Type type = comType;
				string name = "SetOpenActionMenu";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { MenuItem };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetOptionalContentConfigLocked(int OptionalContentConfigID, int OptionalContentGroupID, int NewLocked)
			{
				Type type = comType;
				string name = "SetOptionalContentConfigLocked";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[3] { OptionalContentConfigID, OptionalContentGroupID, NewLocked };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetOptionalContentConfigState(int OptionalContentConfigID, int OptionalContentGroupID, int NewState)
			{
				Type type = comType;
				string name = "SetOptionalContentConfigState";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[3] { OptionalContentConfigID, OptionalContentGroupID, NewState };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetOptionalContentGroupName(int OptionalContentGroupID, string NewGroupName)
			{
				Type type = comType;
				string name = "SetOptionalContentGroupName";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { OptionalContentGroupID, NewGroupName };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetOptionalContentGroupPrintable(int OptionalContentGroupID, int Printable)
			{
				Type type = comType;
				string name = "SetOptionalContentGroupPrintable";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { OptionalContentGroupID, Printable };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetOptionalContentGroupVisible(int OptionalContentGroupID, int Visible)
			{
				Type type = comType;
				string name = "SetOptionalContentGroupVisible";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { OptionalContentGroupID, Visible };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetOrigin(int Origin)
			{
				Type type = comType;
				string name = "SetOrigin";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { Origin };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetOutlineColor(int OutlineID, double Red, double Green, double Blue)
			{
				Type type = comType;
				string name = "SetOutlineColor";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[4] { OutlineID, Red, Green, Blue };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetOutlineDestination(int OutlineID, int DestPage, double DestPosition)
			{
				Type type = comType;
				string name = "SetOutlineDestination";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[3] { OutlineID, DestPage, DestPosition };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// Eight arguments, with the outline ID first. This is the same layout as
			/// SetOpenActionDestinationFull, plus the leading ID.
			/// </summary>
			public int SetOutlineDestinationFull(int OutlineID, int DestPage, int Zoom, int DestType, double Left, double Top, double Right, double Bottom)
			{
				Type type = comType;
				string name = "SetOutlineDestinationFull";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[8] { OutlineID, DestPage, Zoom, DestType, Left, Top, Right, Bottom };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// Ten arguments, mixing a string, integers and doubles. Late binding matches them only
			/// by position and convertible type, so a reordered list may still bind and quietly
			/// send the wrong values.
			/// </summary>
			public int SetOutlineRemoteDestination(int OutlineID, string FileName, int OpenPage, int Zoom, int DestType, double PntLeft, double PntTop, double PntRight, double PntBottom, int NewWindow)
			{
				Type type = comType;
				string name = "SetOutlineRemoteDestination";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[10] { OutlineID, FileName, OpenPage, Zoom, DestType, PntLeft, PntTop, PntRight, PntBottom, NewWindow };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// Converts the toolkit's archival-mode result to a yes/no: only a result of exactly 1
			/// counts as accepted, and any other code, including 0 or a negative value, gives
			/// false. Unlike the other wrappers here, it never lets an exception escape, so a
			/// caller can't tell a refusal from a failed call by the return value alone.
			/// </summary>
			public bool SetPDFAMode(int NewMode)
			{
				try
				{
					Type type = comType;
					string name = "SetPDFAMode";
					BindingFlags invokeAttr = BindingFlags.InvokeMethod;
					object target = RuntimeHelpers.GetObjectValue(comObject);
					object[] args = new object[1] { NewMode };
					return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args)) == 1;
				}
				catch (Exception ex)
				{
					// Records the exception in the Visual Basic runtime's error state, the way an
					// On Error handler would. ClearProjectError below must run before returning,
					// or that state stays set for later Err checks.
					ProjectData.SetProjectError(ex);
					string message = ex.Message;
					// Turns a null Last_Error into an empty string, so the string comparison below
					// has a value to compare.
					if (Last_Error == null)
					{
						Last_Error = "";
					}
					if (Operators.CompareString(Last_Error, "", false) == 0)
					{
						Last_Error = message;
					}
					ProjectData.ClearProjectError();
					return false;
				}
			}

			/// <summary>
			/// This takes Width and Height, where the destination methods take Right and Bottom.
			/// Callers must pass a size here, not a second corner.
			/// </summary>
			public int SetPageBox(int BoxType, double Left, double Top, double Width, double Height)
			{
				Type type = comType;
				string name = "SetPageBox";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[5] { BoxType, Left, Top, Width, Height };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// Page content is sent as one byte array. Nothing here checks its length, so an empty
			/// array is forwarded as it is.
			/// </summary>
			public int SetPageContentFromVariant(byte[] NewValue)
			{
				Type type = comType;
				string name = "SetPageContentFromVariant";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { NewValue };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetPageDimensions(double NewPageWidth, double NewPageHeight)
			{
				Type type = comType;
				string name = "SetPageDimensions";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { NewPageWidth, NewPageHeight };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetPageLayout(int NewPageLayout)
			{
				Type type = comType;
				string name = "SetPageLayout";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { NewPageLayout };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetPageMode(int NewPageMode)
			{
				Type type = comType;
				string name = "SetPageMode";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { NewPageMode };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetPageSize(string PaperName)
			{
				Type type = comType;
				string name = "SetPageSize";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { PaperName };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetPageThumbnail()
			{
				// Same late-bound call as the other wrappers, written inline with no arguments.
				return Conversions.ToInteger(comType.InvokeMember("SetPageThumbnail", BindingFlags.InvokeMethod, null, RuntimeHelpers.GetObjectValue(comObject), new object[0]));
			}

			public int SetPageTransparencyGroup(int CS, int Isolate, int Knockout)
			{
				Type type = comType;
				string name = "SetPageTransparencyGroup";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[3] { CS, Isolate, Knockout };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetPageUserUnit(double UserUnit)
			{
				Type type = comType;
				string name = "SetPageUserUnit";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { UserUnit };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetPrecision(int NewPrecision)
			{
				Type type = comType;
				string name = "SetPrecision";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { NewPrecision };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// The printer settings block goes through as raw bytes, and its layout is not checked
			/// here.
			/// </summary>
			public int SetPrinterDevModeFromVariant(byte[] Source)
			{
				Type type = comType;
				string name = "SetPrinterDevModeFromVariant";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { Source };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetRenderCropType(int NewCropType)
			{
				Type type = comType;
				string name = "SetRenderCropType";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { NewCropType };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetRenderDCErasePage(int NewErasePage)
			{
				Type type = comType;
				string name = "SetRenderDCErasePage";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { NewErasePage };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// Offsets are integers, unlike the scale setters, which take doubles.
			/// </summary>
			public int SetRenderDCOffset(int NewOffsetX, int NewOffsetY)
			{
				Type type = comType;
				string name = "SetRenderDCOffset";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { NewOffsetX, NewOffsetY };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetRenderOptions(int OptionID, int NewValue)
			{
				Type type = comType;
				string name = "SetRenderOptions";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { OptionID, NewValue };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetRenderScale(double NewScale)
			{
				Type type = comType;
				string name = "SetRenderScale";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { NewScale };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetScale(double NewScale)
			{
				Type type = comType;
				string name = "SetScale";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[1] { NewScale };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// Key, NewValue and StorageType are forwarded together. How StorageType affects the
			/// stored value is decided by the toolkit, not here.
			/// </summary>
			public int SetSignProcessCustomDict(int SignProcessID, string Key, string NewValue, int StorageType)
			{
				Type type = comType;
				string name = "SetSignProcessCustomDict";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[4] { SignProcessID, Key, NewValue, StorageType };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetSignProcessCustomSubFilter(int SignProcessID, string SubFilterStr)
			{
				Type type = comType;
				string name = "SetSignProcessCustomSubFilter";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { SignProcessID, SubFilterStr };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetSignProcessField(int SignProcessID, string SignatureFieldName)
			{
				Type type = comType;
				string name = "SetSignProcessField";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[2] { SignProcessID, SignatureFieldName };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			public int SetSignProcessFieldBounds(int SignProcessID, double Left, double Top, double Width, double Height)
			{
				Type type = comType;
				string name = "SetSignProcessFieldBounds";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[5] { SignProcessID, Left, Top, Width, Height };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// The file name is passed as a string. The file is opened, or fails to open, inside
			/// the toolkit, and any error from that reaches the caller as an exception from
			/// InvokeMember.
			/// </summary>
			public int SetSignProcessFieldImageFromFile(int SignProcessID, string ImageFileName, int Options)
			{
				Type type = comType;
				string name = "SetSignProcessFieldImageFromFile";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[3] { SignProcessID, ImageFileName, Options };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}

			/// <summary>
			/// Image data goes through as a string, not a byte array, unlike the variant-based
			/// setters above.
			/// </summary>
			public int SetSignProcessFieldImageFromString(int SignProcessID, string Source, int Options)
			{
				Type type = comType;
				string name = "SetSignProcessFieldImageFromString";
				BindingFlags invokeAttr = BindingFlags.InvokeMethod;
				object target = RuntimeHelpers.GetObjectValue(comObject);
				object[] args = new object[3] { SignProcessID, Source, Options };
				return Conversions.ToInteger(type.InvokeMember(name, invokeAttr, null, target, args));
			}
		}
	}
}
