using System;
using Microsoft.VisualBasic;

namespace EldeRia.QuavaVan.Timestamping
{
    [Serializable()]
    class TimestampAccuracy
    {
        public string Microseconds;
        public string Milliseconds;
        public string Seconds;
        
        public TimestampAccuracy()
        {
            AppDomain.CurrentDomain.UnhandledException +=
                  new UnhandledExceptionEventHandler(MyHandler);
        }
        //ignore errors
        public void MyHandler(Object sender, UnhandledExceptionEventArgs args)
        {
            Information.Err().Clear();
        }
    }
}
