/*
 * Forwards each call, by method name, to a late-bound object held in comType and comObject. Every
 * method packs its parameters into an object array in declared order and calls InvokeMember with
 * BindingFlags.InvokeMethod and the default binder. Visual Basic's Conversions.ToInteger then
 * turns the returned value into an int. The wrappers keep no state of their own, so comType and
 * comObject must be set before any call. Nothing here catches exceptions, so a failed dispatch or
 * an error raised by the callee reaches the caller unchanged.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace EldeRia.EldeRia
{
    partial class JalroMexNewLib
    {
        private partial class PDFLibrary
        {
            public int SetTextUnderlineDash(double DashOn, double DashOff)
            {
                // The string names the member to dispatch and must match the callee's method name
                // exactly, because a misspelling fails only at run time. DashOn goes first and
                // DashOff second, so swapping them in the array would swap their meaning at the
                // callee.
                return Conversions.ToInteger(this.comType.InvokeMember("SetTextUnderlineDash", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[2]
                {
                  (object) DashOn,
                  (object) DashOff
                }));
            }

            public int SetTextUnderlineDistance(double UnderlineDistance)
            {
                // Conversions.ToInteger rounds a fractional return to the nearest even integer, so
                // 2.5 becomes 2 and 3.5 becomes 4. A null return becomes 0.
                return Conversions.ToInteger(this.comType.InvokeMember("SetTextUnderlineDistance", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[1]
                {
                  (object) UnderlineDistance
                }));
            }

            public int SetTextUnderlineWidth(double UnderlineWidth)
            {
                // RuntimeHelpers.GetObjectValue passes a reference-type target through unchanged
                // and copies only boxed value types, so every call reaches the same object
                // instance.
                return Conversions.ToInteger(this.comType.InvokeMember("SetTextUnderlineWidth", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[1]
                {
                  (object) UnderlineWidth
                }));
            }

            public int SetTextWordSpacing(double WordSpacing)
            {
                return Conversions.ToInteger(this.comType.InvokeMember("SetTextWordSpacing", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[1]
                {
                  (object) WordSpacing
                }));
            }

            public int SetTransparency(int Transparency)
            {
                // The int is boxed as an Int32, and no range check or conversion happens here
                // before dispatch.
                return Conversions.ToInteger(this.comType.InvokeMember("SetTransparency", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[1]
                {
                  (object) Transparency
                }));
            }

            public int SetViewerPreferences(int iOption, int NewValue)
            {
                // Arguments are bound by position only, since no parameter names are supplied. The
                // callee therefore receives iOption as its first argument and NewValue as its
                // second.
                return Conversions.ToInteger(this.comType.InvokeMember("SetViewerPreferences", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[2]
                {
                  (object) iOption,
                  (object) NewValue
                }));
            }

            public int SetXFAFormFieldAccess(string XFAFieldName, int NewAccess)
            {
                return Conversions.ToInteger(this.comType.InvokeMember("SetXFAFormFieldAccess", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[2]
                {
                  (object) XFAFieldName,
                  (object) NewAccess
                }));
            }

            public int SetXFAFormFieldBorderColor(
              string XFAFieldName,
              double Red,
              double Green,
              double Blue)
            {
                // Red, Green and Blue are sent as doubles exactly as given, with no scaling or
                // clamping here. Any limits on them are left to the callee.
                return Conversions.ToInteger(this.comType.InvokeMember("SetXFAFormFieldBorderColor", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[4]
                {
                  (object) XFAFieldName,
                  (object) Red,
                  (object) Green,
                  (object) Blue
                }));
            }

            public int SetXFAFormFieldBorderPresence(string XFAFieldName, int NewPresence)
            {
                // The field name always precedes the new setting, matching the order shared by the
                // other XFA form field wrappers.
                return Conversions.ToInteger(this.comType.InvokeMember("SetXFAFormFieldBorderPresence", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[2]
                {
                  (object) XFAFieldName,
                  (object) NewPresence
                }));
            }

            public int SetXFAFormFieldBorderWidth(string XFAFieldName, double BorderWidth)
            {
                return Conversions.ToInteger(this.comType.InvokeMember("SetXFAFormFieldBorderWidth", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[2]
                {
                  (object) XFAFieldName,
                  (object) BorderWidth
                }));
            }

            public int SetXFAFormFieldValue(string XFAFieldName, string NewValue)
            {
                return Conversions.ToInteger(this.comType.InvokeMember("SetXFAFormFieldValue", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[2]
                {
                  (object) XFAFieldName,
                  (object) NewValue
                }));
            }

            public int SetupCustomPrinter(
              string CustomPrinterName,
              int Setting,
              int NewValue)
            {
                // The array length is written as 3 and must match the initializer, or the compiler
                // rejects it. Adding a parameter to this wrapper therefore means updating the size
                // and the element list together.
                return Conversions.ToInteger(this.comType.InvokeMember("SetupCustomPrinter", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[3]
                {
                  (object) CustomPrinterName,
                  (object) Setting,
                  (object) NewValue
                }));
            }

            public int SignFile(
              string InputFileName,
              string OpenPassword,
              string SignatureFieldName,
              string OutputFileName,
              string PFXFileName,
              string PFXPassword,
              string Reason,
              string Location,
              string ContactInfo)
            {
                // All nine values are strings, so reordering them would still compile and bind,
                // silently sending one value in another's place. The order here must stay exactly
                // as the callee expects.
                return Conversions.ToInteger(this.comType.InvokeMember("SignFile", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[9]
                {
                  (object) InputFileName,
                  (object) OpenPassword,
                  (object) SignatureFieldName,
                  (object) OutputFileName,
                  (object) PFXFileName,
                  (object) PFXPassword,
                  (object) Reason,
                  (object) Location,
                  (object) ContactInfo
                }));
            }

            public int SplitPageText(int Options)
            {
                return Conversions.ToInteger(this.comType.InvokeMember("SplitPageText", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[1]
                {
                  (object) Options
                }));
            }

            public int StartPath(double StartX, double StartY)
            {
                return Conversions.ToInteger(this.comType.InvokeMember("StartPath", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[2]
                {
                  (object) StartX,
                  (object) StartY
                }));
            }

            public int StoreCustomDataFromFile(
              string Key,
              string FileName,
              int Location,
              int Options)
            {
                // Location and Options are plain ints passed through untouched, and their meanings
                // are defined only by the callee.
                return Conversions.ToInteger(this.comType.InvokeMember("StoreCustomDataFromFile", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[4]
                {
                  (object) Key,
                  (object) FileName,
                  (object) Location,
                  (object) Options
                }));
            }

            public int StoreCustomDataFromVariant(
              string Key,
              byte[] NewValue,
              int Location,
              int Options)
            {
                // The byte array travels as one element of the argument array, so the callee
                // receives the whole buffer as a single value, not one argument per byte. A null
                // NewValue is sent as null.
                return Conversions.ToInteger(this.comType.InvokeMember("StoreCustomDataFromVariant", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[4]
                {
                  (object) Key,
                  (object) NewValue,
                  (object) Location,
                  (object) Options
                }));
            }

            public int TestTempPath()
            {
                // The empty argument array invokes the member with no parameters. The result still
                // goes through Conversions.ToInteger, so a string return such as "1" would be
                // parsed to 1 and a non-numeric string would throw.
                return Conversions.ToInteger(this.comType.InvokeMember("TestTempPath", BindingFlags.InvokeMethod, (System.Reflection.Binder)null, RuntimeHelpers.GetObjectValue(this.comObject), new object[0]));
            }
        }
    }
}
