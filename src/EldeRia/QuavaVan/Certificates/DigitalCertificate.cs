using System;
using System.IO;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;

namespace EldeRia.QuavaVan.Certificates
{
    /// <summary>
    /// Revocation lists and smart-card PINs of signing certificates.
    /// </summary>
    static class DigitalCertificate
    {
        public static string SmartCardPin = "";
        public static bool useSmartCardPIN = false;

        /// <summary>
        /// Downloads the CRL named in the certificate's CRL distribution point (2.5.29.31) and returns
        /// it DER encoded; an empty array when there is none or nothing could be fetched.
        /// </summary>
        public static byte[] get_Crl_BA_fromURL(ref X509Certificate2 cert)
        {
            try
            {
                // The extension is read from its raw DER: Mono's Format() does not print the URLs.
                System.Security.Cryptography.X509Certificates.X509Extension cdp = cert.Extensions["2.5.29.31"];
                if (cdp == null)
                    return new byte[0];
                foreach (DistributionPoint point in CrlDistPoint.GetInstance(Asn1Object.FromByteArray(cdp.RawData)).GetDistributionPoints())
                {
                    if (point.DistributionPointName == null || point.DistributionPointName.PointType != DistributionPointName.FullName)
                        continue;
                    foreach (GeneralName name in GeneralNames.GetInstance(point.DistributionPointName.Name).GetNames())
                    {
                        string url = name.Name.ToString();
                        if (name.TagNo != GeneralName.UniformResourceIdentifier || !url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                            continue;
                        try
                        {
                            WebRequest request = WebRequest.Create(url);
                            request.Timeout = 10000;
                            using (WebResponse response = request.GetResponse())
                            using (MemoryStream ms = new MemoryStream())
                            {
                                response.GetResponseStream().CopyTo(ms);
                                // DER or PEM; anything else gives null or throws, and the next URL is tried
                                X509Crl crl = new X509CrlParser().ReadCrl(ms.ToArray());
                                if (crl != null)
                                    return crl.GetEncoded();
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return new byte[0];
        }

        /// <summary>
        /// Opens the certificate's key container with the PIN, so that signing does not prompt for it.
        /// Only a named CSP container (a smart card or token on Windows) can take a PIN.
        /// </summary>
        public static bool LogOnEToken(X509Certificate2 cert, string pin)
        {
            try
            {
                RSACryptoServiceProvider rsa = cert.PrivateKey as RSACryptoServiceProvider;
                if (rsa == null || string.IsNullOrEmpty(rsa.CspKeyContainerInfo.KeyContainerName))
                    return false;
                SecureString password = new SecureString();
                foreach (char c in pin)
                    password.AppendChar(c);
                CspParameters csp = new CspParameters(rsa.CspKeyContainerInfo.ProviderType, rsa.CspKeyContainerInfo.ProviderName, rsa.CspKeyContainerInfo.KeyContainerName, null, password);
                csp.Flags = CspProviderFlags.NoPrompt | CspProviderFlags.UseExistingKey;
                new RSACryptoServiceProvider(csp);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
