using System;

namespace AlviNia
{
    internal partial class XML
    {
        public string LastError { get { return Last_Error; } set { Last_Error = value; } }
    }
}
