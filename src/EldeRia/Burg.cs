using System.Security.Cryptography.X509Certificates;
using EldeRia.QuavaVan.CAdES;

namespace EldeRia
{
    /// <summary>
    /// CMS/CAdES signing for JalroMexNewLib.SignData, through CadesSignature.
    /// </summary>
    internal static class Burg
    {
        /// <summary>
        /// Signs Data with Cert (detached unless Encapsulate); with a TSA address the signature gets
        /// a time stamp from it. The certificate CadesSignature used comes back through Cert.
        /// </summary>
        public static byte[] CAdESSign(ref X509Certificate2 Cert, byte[] Data, string TSAURL, QuavaVan.HashAlgorithm HashAlg, QuavaVan.SignatureStandard Standard, string DocumentName, string DocumentDescription, ref string LastError, bool IncludeCRL, bool Encapsulate, string PIN)
        {
            CadesSignature cs = new CadesSignature();
            cs.DigitalSignatureCertificate = Cert;
            cs.HashAlgorithm = HashAlg;
            cs.SignatureStandard = Standard;
            // CadesSignature asks for a time stamp whenever ServerUrl is not null
            if (!string.IsNullOrEmpty(TSAURL))
            {
                cs.TimeStamping.ServerUrl = TSAURL;
            }
            byte[] signature = cs.ApplyDigitalSignature(Data, DocumentName, DocumentDescription, ref LastError, IncludeCRL, Encapsulate, PIN);
            Cert = cs.DigitalSignatureCertificate;
            return signature;
        }
    }
}
