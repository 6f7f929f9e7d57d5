/*
 * Holds shared settings, paths and cache values as static fields that start as empty strings, 0.0
 * or false. Any code in the process reads and overwrites the same values. StandardModule lets
 * Visual Basic callers use the members without qualifying them.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Web;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Runtime.CompilerServices;

namespace EldeRia
{
    [StandardModule]
    [Serializable]
    internal sealed class PDFCache
    {
        /// <summary>
        /// As a const, this value is compiled into every assembly that uses it, so changing it
        /// requires rebuilding those assemblies.
        /// </summary>
        public const double PDF_vs_TXTFactor = 2.2;

        public static bool Registered = false;

        public static double HTMLvsTXTFactorCache = 0.0;

        public static string FormIniPathCache = "";

        public static string FormIniPathCacheFormID = "";

        public static string UploadPathCache = "";

        public static string FormIniDirectoryPathCache = "";

        public static string SettingsDirectoryPathCache = "";

        public static string LicenseKeyCache = "";

        public static string FormIDHashCache = "";

        public static string FormIDHashCacheFormID = "";

        private static string LastFontMappingResult = "";

        private static string LastFontMappingInput = "";

        /// <summary>
        /// A Microsoft.VisualBasic.Collection, whose indexes start at 1 and whose string keys match
        /// without regard to case.
        /// </summary>
        private static Collection FontMappings = new Collection();

        public static string NormalizedFormID = "";

        public static string NonNormalizedFormID = "";

        private static string EventLoggingSTR = "";

        public static string CPalletteCache = "";

        public static string ChangesPath = "";

        public static string EnforcePath = "";

        public static string Rules_Path = "";

        public static string TemplatesListIniPath = "";
    }
}
