using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;

namespace AlviNia
{
	internal partial class PDF
	{
		public bool ConvertDOC2PDFA(string InputDOC, string OutputPDF, string Licensekey, [Optional, DefaultParameterValue("")] ref string FunctionError)
		{
			if (!this.CheckLicense(Licensekey))
			{
				FunctionError = this._LastError;
				return false;
			}
			if (!WordToPDFA(InputDOC, OutputPDF, ref FunctionError))
			{
				this._LastError = FunctionError;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Converts a Word document to PDF/A through Word automation: opens it read-only, exports it
		/// as PDF (17) with UseISO19005_1, closes it unsaved and quits Word, also after an error.
		/// Word's error text goes to FunctionError. The licence is checked by the caller.
		/// </summary>
		internal static bool WordToPDFA(string InputDOC, string OutputPDF, ref string FunctionError)
		{
			if (InputDOC == null || !File.Exists(InputDOC))
			{
				FunctionError = "file not found: " + InputDOC;
				return false;
			}
			object word = PlainHelper.CreateCOMObject("Word.Application", false, "", "");
			if (word == null)
			{
				FunctionError = "Word.Application is not available";
				return false;
			}
			object doc = null;
			try
			{
				object documents = NewLateBinding.LateGet(word, null, "Documents", new object[0], null, null, null);
				// Open(FileName, ConfirmConversions, ReadOnly)
				doc = NewLateBinding.LateGet(documents, null, "Open", new object[] { InputDOC, false, true }, null, null, null);
				// ExportAsFixedFormat(OutputFileName, ExportFormat, OpenAfterExport, OptimizeFor, Range, From, To, Item,
				// IncludeDocProps, KeepIRM, CreateBookmarks, DocStructureTags, BitmapMissingFonts, UseISO19005_1)
				NewLateBinding.LateCall(doc, null, "ExportAsFixedFormat", new object[] { OutputPDF, 17, false, 0, 0, 1, 1, 0, true, true, 0, true, true, true }, null, null, null, true);
				return true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				FunctionError = ex.Message;
				ProjectData.ClearProjectError();
				return false;
			}
			finally
			{
				try
				{
					if (doc != null)
					{
						// wdDoNotSaveChanges
						NewLateBinding.LateCall(doc, null, "Close", new object[] { 0 }, null, null, null, true);
					}
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
				try
				{
					NewLateBinding.LateCall(word, null, "Quit", new object[0], null, null, null, true);
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
			}
		}
	}
}
