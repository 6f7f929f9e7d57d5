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
        // issue 22


        public bool SignPDF(string InputPDFPath, string Licensekey, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string CertificateSerialNumber, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(2)] int SignatureHashtype, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("I have seen this document")] string SignReason, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string SignContact, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string SignLocation, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string OutputPDFPath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string SignatureImagePath, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureLeft, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureTop, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureWidth, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue((double)0)] double SignatureHeight, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(1)] int SignPage, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string InputPDFPassword, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(true)] bool DoOverWrite, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string TSAURL, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(30000)] int signatureLength, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool SizeIsPercent, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool ForceSettingsGUI, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool StopIfCertNotFound, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string LastErrorSTR, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool DoCAdES, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool IncludeCRL, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string PIN, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string CertificateEmailAddress, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string RenderText, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(false)] bool RenderOnImage, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(true)] bool StichOnTopOfEachOther, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(null)] ref X509Certificate2 Usedx509)
        {
            Last_Error = "not available yet";
                return false;
        }

    }
}
