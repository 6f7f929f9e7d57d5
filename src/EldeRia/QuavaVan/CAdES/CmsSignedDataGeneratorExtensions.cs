using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;

namespace EldeRia.QuavaVan.CAdES
{
    /// <summary>
    /// The AddSigner and Generate forms that CadesBouncyCastleSignature calls with a .NET certificate
    /// and CRL bytes, over BouncyCastle's own.
    /// </summary>
    static class CmsSignedDataGeneratorExtensions
    {
        public static void AddSigner(this CmsSignedDataGenerator generator, X509Certificate2 signerCert, Org.BouncyCastle.X509.X509Certificate cert, string digestOID, AttributeTable signedAttr, AttributeTable unsignedAttr)
        {
            generator.AddSigner(DotNetUtilities.GetKeyPair(signerCert.PrivateKey).Private, cert, digestOID, signedAttr, unsignedAttr);
        }

        /// <summary>
        /// Embeds the CRLs (DER or PEM; null for none) and generates the signed data. The signer was
        /// added by AddSigner, and BouncyCastle always adds the default signed attributes.
        /// </summary>
        public static CmsSignedData Generate(this CmsSignedDataGenerator generator, X509Certificate2 signerCert, bool addDefaultAttributes, string signedContentType, CmsProcessable content, bool encapsulate, List<byte[]> crls)
        {
            if (crls != null)
            {
                IList crlList = new ArrayList();
                foreach (byte[] crl in crls)
                    crlList.Add(new X509CrlParser().ReadCrl(crl));
                generator.AddCrls(X509StoreFactory.Create("CRL/Collection", new X509CollectionStoreParameters(crlList)));
            }
            return generator.Generate(signedContentType, content, encapsulate);
        }
    }
}
