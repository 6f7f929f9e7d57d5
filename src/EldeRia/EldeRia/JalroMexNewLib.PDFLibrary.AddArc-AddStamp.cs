/*
 * Loads a late-bound COM PDF component and exposes its path, link, annotation, font, image and
 * page methods as typed C# methods. LoadLib_old fills the shared comType and comObject fields: it
 * picks a ProgID by process bitness, registers the DLL at DLLPath through RegCOMServer when the
 * ProgID is not found, creates the instance, then calls UnlockKey and sets Licensed. Each wrapper
 * passes its arguments, in order, to the COM method of the same name through Type.InvokeMember on
 * comObject and converts the reply with Conversions.ToInteger, so a load must succeed before any
 * wrapper is called. Failures are reported through Last_Error, and an earlier message there is
 * kept rather than overwritten.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia
{
	namespace EldeRia
	{
		partial class JalroMexNewLib
		{
			partial class PDFLibrary
			{
				/// <summary>
				/// Returns true only when a COM object was created and a key was accepted, or when
				/// the creation and license fallbacks below succeed; on failure it leaves comObject
				/// and comType null and explains why in Last_Error.
				/// </summary>
				private bool LoadLib_old(string DLLPath = "", string LicenseKey = "")
				{
					// Clears the shared type first, so a result left over from an earlier load
					// cannot make the "not found" test below pass.
					comType = null;
					bool result = false;
					
					string exceptionMsg = "";
					try
					{
						// Null arguments are turned into empty strings so the VB string
						// comparisons and File.Exists below never get null.
						if (DLLPath == null)
						{
							DLLPath = "";
						}
						if (LicenseKey == null)
						{
							LicenseKey = "";
						}
						
						// IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so exactly
						// one of the two ProgIDs is tried. For example, a 64-bit process looks up
						// only the second ProgID.
						if (IntPtr.Size == 4)
						{
							comType = Type.GetTypeFromProgID("DebenuPDFLibraryAX1115.PDFLibrary");
						}
						
						if (IntPtr.Size == 8)
						{
							comType = Type.GetTypeFromProgID("DebenuPDFLibrary64AX1115.PDFLibrary");
						}
						
						// A null type here means the ProgID is not registered on this machine, so
						// the code falls back to registering the DLL named by DLLPath.
						if (comType == null)
						{
							if (DLLPath == null)
							{
								DLLPath = "";
							}
							if (Operators.CompareString(DLLPath, "", false) == 0)
							{
								// Last_Error is set only while it is empty, so the first message
								// wins. For example, an empty DLLPath stores "dllpath is empty",
								// and the later "COM not loaded" does not replace it.
								if (Last_Error == null)
								{
									Last_Error = "";
								}
								if (Operators.CompareString(Last_Error, "", false) == 0)
								{
									Last_Error = "dllpath is empty";
								}
							}
							// Only a non-empty path is checked on disk; a missing file records
							// "cannot find dll" and skips registration.
							if (Operators.CompareString(DLLPath, "", false) != 0)
							{
								if (!File.Exists(DLLPath))
								{
									if (Last_Error == null)
									{
										Last_Error = "";
									}
									if (Operators.CompareString(Last_Error, "", false) == 0)
									{
										Last_Error = "cannot find dll";
									}
								}
								if (File.Exists(DLLPath))
								{
									RegCOMServer regCOMServer = new RegCOMServer();
									bool register = true;
									// DLLPath and register are passed by ref. The ProgID lookup is
									// repeated only when RegisterServer reports success, because
									// it can only find a type once registration has taken effect.
									if (regCOMServer.RegisterServer(ref DLLPath, ref register, true))
									{
										if (IntPtr.Size == 4)
										{
											comType = Type.GetTypeFromProgID("DebenuPDFLibraryAX1115.PDFLibrary");
										}
										if (IntPtr.Size == 8)
										{
											comType = Type.GetTypeFromProgID("DebenuPDFLibrary64AX1115.PDFLibrary");
										}
									}
									// The registration helper is used only for this one call and
									// is released here.
									regCOMServer = null;
								}
							}
						}
						// With a known type, the instance is created directly from it. Otherwise
						// Interaction.CreateObject is tried by ProgID, and the type is then read
						// back from the created object so that the wrappers have a type to call
						// InvokeMember on.
						if (comType != null)
						{
							comObject = RuntimeHelpers.GetObjectValue(Activator.CreateInstance(comType));
						}
						else
						{
							if (IntPtr.Size == 4)
							{
								comObject = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("DebenuPDFLibraryAX1115.PDFLibrary", ""));
								if (comObject != null)
								{
									comType = Type.GetTypeFromHandle(Type.GetTypeHandle(RuntimeHelpers.GetObjectValue(comObject)));
								}
							}
							if (IntPtr.Size == 8)
							{
								comObject = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("DebenuPDFLibrary64AX1115.PDFLibrary", ""));
								if (comObject != null)
								{
									comType = Type.GetTypeFromHandle(Type.GetTypeHandle(RuntimeHelpers.GetObjectValue(comObject)));
								}
							}
						}
						// Clears the VB Err object so that an error left by the CreateObject
						// attempts does not carry over into later code.
						Information.Err().Clear();
						// If the earlier steps produced no object, CreateObject is attempted once
						// more with the ProgID for the current bitness.
						if (comObject == null)
						{
							if (IntPtr.Size == 4)
							{
								comObject = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("DebenuPDFLibraryAX1115.PDFLibrary", ""));
								if (comObject != null)
								{
									comType = Type.GetTypeFromHandle(Type.GetTypeHandle(RuntimeHelpers.GetObjectValue(comObject)));
								}
							}
							if (IntPtr.Size == 8)
							{
								comObject = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("DebenuPDFLibrary64AX1115.PDFLibrary", ""));
								if (comObject != null)
								{
									comType = Type.GetTypeFromHandle(Type.GetTypeHandle(RuntimeHelpers.GetObjectValue(comObject)));
								}
							}
						}
						Information.Err().Clear();
						// With no object at this point, the method returns false and marks the
						// instance unlicensed.
						if (comObject == null)
						{
							if (Last_Error == null)
							{
								Last_Error = "";
							}
							if (Operators.CompareString(Last_Error, "", false) == 0)
							{
								Last_Error = "COM not loaded";
							}
							Licensed = false;
						}
						else
						{
							// Creating the object is enough to return true here; the license
							// checks below can still reset it to false.
							result = true;
							// An empty key is replaced by the fixed key string literal before it
							// is passed to UnlockKey.
							if (Operators.CompareString(LicenseKey, "", false) == 0)
							{
								LicenseKey = "YOUR-LICENSE-KEY";
							}
							// A return value of 1 from UnlockKey counts as accepted. If the given
							// key fails, the fixed key literal is tried next.
							if (UnlockKey(LicenseKey) == 1)
							{
								Licensed = true;
							}
							else if (UnlockKey("YOUR-LICENSE-KEY") != 1)
							{
								// Reached only when both keys fail. The object is dropped and the
								// method returns false, so the wrappers cannot be used without a
								// license.
								if (Last_Error == null)
								{
									Last_Error = "";
								}
								if (Operators.CompareString(Last_Error, "", false) == 0)
								{
									Last_Error = "license problem";
								}
								result = false;
								Licensed = false;
								comObject = null;
								comType = null;
							}
						}
					}
					catch (Exception Exc)
					{
						// Any exception in the steps above leads to a second route, which needs a
						// non-empty DLLPath to load the component through LoadPDFCOM.
						ProjectData.SetProjectError(Exc);
						Exception ex = Exc;
						try
						{
							if (DLLPath == null)
							{
								DLLPath = "";
							}
							if (Operators.CompareString(DLLPath, "", false) != 0)
							{
								// The object is loaded straight from the DLL file, and its type is
								// taken from the instance so that InvokeMember can target it.
								comObject = RuntimeHelpers.GetObjectValue(LoadPDFCOM(DLLPath, ""));
								if (comObject != null)
								{
									comType = Type.GetTypeFromHandle(Type.GetTypeHandle(RuntimeHelpers.GetObjectValue(comObject)));
								}
								// Uses the non-short-circuit |, but both operands are plain null
								// checks, so either one being null leads to the failure branch.
								if (comObject == null | comType == null)
								{
									// The message of the first exception is reported here, not any
									// error from LoadPDFCOM itself.
									exceptionMsg = ex.Message;
									if (Last_Error == null)
									{
										Last_Error = "";
									}
									if (Operators.CompareString(Last_Error, "", false) == 0)
									{
										Last_Error = "exception in Loadlib (please try debugging in 32 bit): " + exceptionMsg;
										// Both Replace calls use start 1, count -1 (all
										// occurrences) and a binary, case-sensitive comparison.
										// They swap one name substring for another and remove a
										// digit substring from the message.
										Last_Error = Strings.Replace(Last_Error, "Debenu", "Selravio", 1, -1, CompareMethod.Binary);
										Last_Error = Strings.Replace(Last_Error, "1115", "", 1, -1, CompareMethod.Binary);
									}
									Licensed = false;
									comObject = null;
									comType = null;
									// Forces a collection after the references are dropped, so the
									// released COM object can be finalised sooner.
									GC.Collect();
								}
								else
								{
									// On this route only the caller's key is tried, with no
									// fallback to the fixed literal. A success also clears
									// Last_Error.
									if (UnlockKey(LicenseKey) == 1)
									{
										Licensed = true;
										result = true;
										Last_Error = "";
									}
									else
									{
										Licensed = false;
										Last_Error = "Licensing failed";
									}
								}
							}
							else
							{
								// When the exception happens with no DLL path, there is no
								// fallback, so the exception text is recorded and the state is
								// cleared.
								exceptionMsg = ex.Message;
								if (Last_Error == null)
								{
									Last_Error = "";
								}
								if (Operators.CompareString(Last_Error, "", false) == 0)
								{
									Last_Error = "exception in Loadlib (please try debugging in 32 bit): " + exceptionMsg;
									Last_Error = Strings.Replace(Last_Error, "Debenu", "Selravio", 1, -1, CompareMethod.Binary);
									Last_Error = Strings.Replace(Last_Error, "1115", "", 1, -1, CompareMethod.Binary);
								}
								Licensed = false;
								comObject = null;
								comType = null;
								GC.Collect();
							}
						}
						catch (Exception Exc2)
						{
							// An exception inside the fallback itself ends in the same cleared,
							// unlicensed state, with that inner exception's message recorded.
							ProjectData.SetProjectError(Exc2);
							Exception ex2 = Exc2;
							exceptionMsg = ex2.Message;
							if (Last_Error == null)
							{
								Last_Error = "";
							}
							if (Operators.CompareString(Last_Error, "", false) == 0)
							{
								Last_Error = "exception in Loadlib (please try debugging in 32 bit): " + exceptionMsg;
								Last_Error = Strings.Replace(Last_Error, "Debenu", "Selravio", 1, -1, CompareMethod.Binary);
								Last_Error = Strings.Replace(Last_Error, "1115", "", 1, -1, CompareMethod.Binary);
							}
							Licensed = false;
							comObject = null;
							comType = null;
							GC.Collect();
							ProjectData.ClearProjectError();
						}
						// Resets the VB project error that SetProjectError recorded at the start
						// of the outer catch.
						ProjectData.ClearProjectError();
					}
					// Stays false on every failure path. It is true after a normal creation unless
					// both keys were refused, or after the fallback when UnlockKey accepted the
					// key.
					return result;
				}

				/// <summary>
				/// Each wrapper below needs comType and comObject set by a successful load; if
				/// comType is null, calling InvokeMember on it throws a NullReferenceException.
				/// </summary>
				public int AddArcToPath(double CenterX, double CenterY, double TotalAngle)
				{
					// The COM reply arrives as object and is converted with Conversions.ToInteger,
					// which throws if the reply cannot be read as an integer.
					return Conversions.ToInteger(comType.InvokeMember("AddArcToPath", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						CenterX,
						CenterY,
						TotalAngle
					}));
				}

				/// <summary>
				/// Sends the box as four doubles in the order Left, Top, Width, Height.
				/// </summary>
				public int AddBoxToPath(double Left, double Top, double Width, double Height)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddBoxToPath", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height
					}));
				}

				/// <summary>
				/// The font ID goes through unchanged; the integer returned is whatever the COM
				/// method replies.
				/// </summary>
				public int AddCJKFont(int CJKFontID)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddCJKFont", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						CJKFontID
					}));
				}

				/// <summary>
				/// The six coordinates are passed in declaration order, as two control points
				/// followed by the end point.
				/// </summary>
				public int AddCurveToPath(double CtAX, double CtAY, double CtBX, double CtBY, double EndX, double EndY)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddCurveToPath", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						CtAX,
						CtAY,
						CtBX,
						CtBY,
						EndX,
						EndY
					}));
				}

				/// <summary>
				/// Offset and DataLength are passed as ints, so they cover only values up to
				/// int.MaxValue.
				/// </summary>
				public int AddImageFromFileOffset(string FileName, int Offset, int DataLength, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddImageFromFileOffset", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						FileName,
						Offset,
						DataLength,
						Options
					}));
				}

				/// <summary>
				/// The byte array is placed as one element of the argument array, so COM receives
				/// it as a single argument and not as separate bytes.
				/// </summary>
				public int AddImageFromVariant(byte[] SourceData, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddImageFromVariant", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						SourceData,
						Options
					}));
				}

				/// <summary>
				/// The dictionary text is passed as a single string argument.
				/// </summary>
				public int AddLGIDictToPage(string DictContent)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddLGIDictToPage", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						DictContent
					}));
				}

				/// <summary>
				/// Only the end point is given here.
				/// </summary>
				public int AddLineToPath(double EndX, double EndY)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddLineToPath", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						EndX,
						EndY
					}));
				}

				/// <summary>
				/// DestID is an integer passed on as it is, beside the four box values and Options.
				/// </summary>
				public int AddLinkToDestination(double Left, double Top, double Width, double Height, int DestID, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddLinkToDestination", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						DestID,
						Options
					}));
				}

				/// <summary>
				/// The parameter name Transpareny is sent only by position, so its spelling has no
				/// effect on the call.
				/// </summary>
				public int AddLinkToEmbeddedFile(double Left, double Top, double Width, double Height, int EmbeddedFileID, string Title, string Contents, int IconType, int Transpareny)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddLinkToEmbeddedFile", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						EmbeddedFileID,
						Title,
						Contents,
						IconType,
						Transpareny
					}));
				}

				/// <summary>
				/// The nine arguments keep their declared order because InvokeMember binds by
				/// position and not by name.
				/// </summary>
				public int AddLinkToFile(double Left, double Top, double Width, double Height, string FileName, int Page, double Position, int NewWindow, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddLinkToFile", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						FileName,
						Page,
						Position,
						NewWindow,
						Options
					}));
				}

				public int AddLinkToFileDest(double Left, double Top, double Width, double Height, string FileName, string NamedDest, double Position, int NewWindow, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddLinkToFileDest", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						FileName,
						NamedDest,
						Position,
						NewWindow,
						Options
					}));
				}

				/// <summary>
				/// Fourteen arguments are sent; the four Dest doubles follow DestType in the order
				/// left, top, right, bottom.
				/// </summary>
				public int AddLinkToFileEx(double Left, double Top, double Width, double Height, string FileName, int DestPage, int NewWindow, int Options, int Zoom, int DestType, double DestLeft, double DestTop, double DestRight, double DestBottom)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddLinkToFileEx", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						FileName,
						DestPage,
						NewWindow,
						Options,
						Zoom,
						DestType,
						DestLeft,
						DestTop,
						DestRight,
						DestBottom
					}));
				}

				/// <summary>
				/// The script text is passed as a single string argument.
				/// </summary>
				public int AddLinkToJavaScript(double Left, double Top, double Width, double Height, string JavaScript, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddLinkToJavaScript", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						JavaScript,
						Options
					}));
				}

				public int AddLinkToLocalFile(double Left, double Top, double Width, double Height, string FileName, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddLinkToLocalFile", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						FileName,
						Options
					}));
				}

				public int AddLinkToPage(double Left, double Top, double Width, double Height, int Page, double Position, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddLinkToPage", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						Page,
						Position,
						Options
					}));
				}

				public int AddLinkToWeb(double Left, double Top, double Width, double Height, string Link, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddLinkToWeb", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						Link,
						Options
					}));
				}

				/// <summary>
				/// The colour is given as three separate doubles, Red, Green and Blue, and Open is
				/// passed as an int.
				/// </summary>
				public int AddNoteAnnotation(double Left, double Top, int AnnotType, double PopupLeft, double PopupTop, double PopupWidth, double PopupHeight, string Title, string Contents, double Red, double Green, double Blue, int Open)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddNoteAnnotation", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						AnnotType,
						PopupLeft,
						PopupTop,
						PopupWidth,
						PopupHeight,
						Title,
						Contents,
						Red,
						Green,
						Blue,
						Open
					}));
				}

				/// <summary>
				/// The font is loaded from a file path, while the next wrapper takes the font data
				/// as a string.
				/// </summary>
				public int AddOpenTypeFontFromFile(string FileName, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddOpenTypeFontFromFile", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						FileName,
						Options
					}));
				}

				public int AddOpenTypeFontFromString(string Source, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddOpenTypeFontFromString", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Source,
						Options
					}));
				}

				public int AddPageLabels(int Start, int Style, int Offset, string Prefix)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddPageLabels", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Start,
						Style,
						Offset,
						Prefix
					}));
				}

				/// <summary>
				/// The scale values come before the offsets, in the order xscale, yscale, xoffset,
				/// yoffset.
				/// </summary>
				public int AddPageMatrix(double xscale, double yscale, double xoffset, double yoffset)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddPageMatrix", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						xscale,
						yscale,
						xoffset,
						yoffset
					}));
				}

				/// <summary>
				/// Takes the same arguments in the same order as AddLinkToFile but calls the COM
				/// method AddRelativeLinkToFile.
				/// </summary>
				public int AddRelativeLinkToFile(double Left, double Top, double Width, double Height, string FileName, int Page, double Position, int NewWindow, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddRelativeLinkToFile", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						FileName,
						Page,
						Position,
						NewWindow,
						Options
					}));
				}

				public int AddRelativeLinkToFileDest(double Left, double Top, double Width, double Height, string FileName, string NamedDest, double Position, int NewWindow, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddRelativeLinkToFileDest", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						FileName,
						NamedDest,
						Position,
						NewWindow,
						Options
					}));
				}

				/// <summary>
				/// Matches AddLinkToFileEx argument for argument; only the COM method name differs.
				/// </summary>
				public int AddRelativeLinkToFileEx(double Left, double Top, double Width, double Height, string FileName, int DestPage, int NewWindow, int Options, int Zoom, int DestType, double DestLeft, double DestTop, double DestRight, double DestBottom)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddRelativeLinkToFileEx", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						FileName,
						DestPage,
						NewWindow,
						Options,
						Zoom,
						DestType,
						DestLeft,
						DestTop,
						DestRight,
						DestBottom
					}));
				}

				public int AddRelativeLinkToLocalFile(double Left, double Top, double Width, double Height, string FileName, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddRelativeLinkToLocalFile", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						FileName,
						Options
					}));
				}

				/// <summary>
				/// The SVG wrapper and the SWF wrapper below share the box-and-file layout; the SWF
				/// one adds a Title before Options.
				/// </summary>
				public int AddSVGAnnotationFromFile(double Left, double Top, double Width, double Height, string FileName, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddSVGAnnotationFromFile", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						FileName,
						Options
					}));
				}

				public int AddSWFAnnotationFromFile(double Left, double Top, double Width, double Height, string FileName, string Title, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddSWFAnnotationFromFile", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						FileName,
						Title,
						Options
					}));
				}

				/// <summary>
				/// The colour name comes first, followed by the four C, M, Y, K doubles and then
				/// Options.
				/// </summary>
				public int AddSeparationColor(string ColorName, double C, double M, double Y, double K, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddSeparationColor", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						ColorName,
						C,
						M,
						Y,
						K,
						Options
					}));
				}

				/// <summary>
				/// StampType takes the place where the next two wrappers pass a FileName string or
				/// an ImageID int.
				/// </summary>
				public int AddStampAnnotation(double Left, double Top, double Width, double Height, int StampType, string Title, string Contents, double Red, double Green, double Blue, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddStampAnnotation", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						StampType,
						Title,
						Contents,
						Red,
						Green,
						Blue,
						Options
					}));
				}

				/// <summary>
				/// Takes the same arguments in the same order as AddStampAnnotation, except that an
				/// image file path takes the place of StampType.
				/// </summary>
				public int AddStampAnnotationFromImage(double Left, double Top, double Width, double Height, string FileName, string Title, string Contents, double Red, double Green, double Blue, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddStampAnnotationFromImage", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						FileName,
						Title,
						Contents,
						Red,
						Green,
						Blue,
						Options
					}));
				}

				/// <summary>
				/// Uses an integer image ID where the previous wrapper takes a file name; all other
				/// arguments keep the same order.
				/// </summary>
				public int AddStampAnnotationFromImageID(double Left, double Top, double Width, double Height, int ImageID, string Title, string Contents, double Red, double Green, double Blue, int Options)
				{
					return Conversions.ToInteger(comType.InvokeMember("AddStampAnnotationFromImageID", BindingFlags.InvokeMethod, null, comObject, new object[]
					{
						Left,
						Top,
						Width,
						Height,
						ImageID,
						Title,
						Contents,
						Red,
						Green,
						Blue,
						Options
					}));
				}
			}
		}
	}
}
