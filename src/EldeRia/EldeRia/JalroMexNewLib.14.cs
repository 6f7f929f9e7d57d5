using Microsoft.VisualBasic;
using System;

namespace EldeRia.EldeRia
{
    partial class JalroMexNewLib
    {
         partial class DLL
        {
            /// <summary>
            /// Reads and writes Last_Error directly, with no check or copy.
            /// </summary>
            public string LastError
            {
                get { return Last_Error; }
                set { Last_Error = value; }
            }



            /// <summary>
            /// Fits the UnhandledExceptionEventHandler signature; it only clears the Visual Basic
            /// Err state and leaves the exception unhandled.
            /// </summary>
            public void MyHandler(object sender, UnhandledExceptionEventArgs args)
            {
                Information.Err().Clear();
            }
        }
    }
}
