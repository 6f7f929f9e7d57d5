using System;
using Microsoft.VisualBasic;

namespace EldeRia.QuavaVan.Timestamping
{
    [Serializable()]
    class TimestampAccuracy
    {
        /// <summary>
        /// Each field stays null unless set, because the constructor only registers the domain
        /// handler.
        /// </summary>
        public string Microseconds;
        public string Milliseconds;
        public string Seconds;
        
        public TimestampAccuracy()
        {
            // static and taken off before it is added: registered once, keeping no instance alive
            AppDomain.CurrentDomain.UnhandledException -=
                  new UnhandledExceptionEventHandler(MyHandler);
            AppDomain.CurrentDomain.UnhandledException +=
                  new UnhandledExceptionEventHandler(MyHandler);
        }
        //ignore errors
        public static void MyHandler(Object sender, UnhandledExceptionEventArgs args)
        {
            // Invoked for every unhandled exception in the application domain, whichever class
            // raised it.
            Information.Err().Clear();
        }
    }
}
