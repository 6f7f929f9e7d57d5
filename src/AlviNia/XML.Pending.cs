using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace AlviNia
{
    // Placeholders for members that open issues fill; each answers its neutral result.
    internal partial class XML
    {
        // issue 20
        public XmlDocument LoadXML(string XMLPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string LicenseKey)
        {
            Last_Error = "not available yet";
                return null;
        }

        public iXML.ZUGFeRD get_ZUGFeRDStructure(string InputFile)
        {
            Last_Error = "not available yet";
                return default(iXML.ZUGFeRD);
        }

        public bool FillZUGFeRD_Structure(string XMLPath)
        {
            Last_Error = "not available yet";
                return false;
        }

    }
}
