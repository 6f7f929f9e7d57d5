/*
 * Groups delegate slots for native PDF library entry points with a last-error string and an
 * exception handler that only resets Visual Basic error state. Invoking any slot that was never
 * assigned throws NullReferenceException.
 */
using Microsoft.VisualBasic;
using System;

namespace EldeRia.EldeRia
{
    partial class JalroMexNewLib
    {
         partial class DLL
        {
            /// <summary>
            /// Backing store for LastError; it stays null until a caller sets it.
            /// </summary>
            private string Last_Error;

            // Entry points of the engine's native DLL that PDFLibraryDLL calls (the first argument is
            // the instance ID); nothing loads the DLL here, so they stay unset.
            public Func<int, double, double, int> DebenuPDFLibraryStartPath;
            public Func<int, string, string, int, int, int> DebenuPDFLibraryStoreCustomDataFromFile;
            /// <summary>
            /// The IntPtr returned here has the same type as the pointer parameters of
            /// DebenuPDFLibraryAddToBuffer and DebenuPDFLibraryReleaseBuffer.
            /// </summary>
            public Func<int, int, IntPtr> DebenuPDFLibraryCreateBuffer;
            public Func<int, IntPtr, IntPtr, int, int> DebenuPDFLibraryAddToBuffer;
            public Func<int, string, IntPtr, int, int, int> DebenuPDFLibraryStoreCustomDataFromString;
            public Func<int, IntPtr, int> DebenuPDFLibraryReleaseBuffer;
            public Func<int, int> DebenuPDFLibraryStringResultLength;
            public Func<int, int> DebenuPDFLibraryTestTempPath;
            public Func<int, string, string, string, int, int, int> DebenuPDFLibraryTransformFile;
            public Func<int, string, int> DebenuPDFLibraryUnlockKey;
            public Func<int, int> DebenuPDFLibraryUnlocked;
            public Func<int, int, int> DebenuPDFLibraryUpdateAndFlattenFormField;
            public Func<int, int, int> DebenuPDFLibraryUpdateAppearanceStream;
            public Func<int, string, int> DebenuPDFLibraryUpdateTrueTypeSubsettedFont;
            public Func<int, int, int> DebenuPDFLibraryUseKerning;
            public Func<int, int, int> DebenuPDFLibraryUseUnsafeContentStreams;

            /// <summary>
            /// Plain pass-through with no validation, so null or empty values are stored as given.
            /// </summary>
            public string LastError
            {
                get { return Last_Error; }
                set { Last_Error = value; }
            }



            /// <summary>
            /// Matches UnhandledExceptionEventHandler; it clears the Err object but neither records
            /// the exception in LastError nor stops the process from terminating.
            /// </summary>
            public void MyHandler(object sender, UnhandledExceptionEventArgs args)
            {
                Information.Err().Clear();
            }
        }
    }
}
