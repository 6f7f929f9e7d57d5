using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace EldeRia.QuavaVan.Timestamping
{
    /// <summary>
    /// The RFC 3161 time-stamp authority that CadesSignature asks for a signature time stamp.
    /// </summary>
    [Serializable()]
    class TimestampSettings
    {
        // null means no time stamp is requested
        public string ServerUrl = null;
        // milliseconds
        public int ServerTimeout = 100000;
        public string UserName = "";
        public string Password = "";
        public X509Certificate AuthenticationCertificate = null;
        // hash of the signature value that is sent as the imprint
        public global::EldeRia.QuavaVan.HashAlgorithm HashAlgorithm = global::EldeRia.QuavaVan.HashAlgorithm.SHA256;
        public Oid PolicyOid = null;
        public bool UseNonce = true;
    }
}
