/*
 * Parses a time-stamp token's DER bytes with BouncyCastle and copies its generation time, imprint
 * algorithm, imprint digest and accuracy into public fields, all in the constructor.
 */
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;

namespace EldeRia.QuavaVan.Timestamping
{
    /// <summary>
    /// An RFC 3161 time-stamp token found in a signature.
    /// </summary>
    [Serializable()]
    class TimestampInfo
    {
        public DateTime Time;
        public Oid HashAlgorithm;
        public byte[] HashedMessage;
        public TimestampAccuracy Accuracy;

        /// <summary>
        /// Reads a DER time-stamp token; anything else throws.
        /// </summary>
        public TimestampInfo(byte[] encodedToken)
        {
            // The bytes are read as CMS signed data first, and TimeStampToken then takes its
            // TSTInfo content.
            TimeStampTokenInfo info = new TimeStampToken(new CmsSignedData(encodedToken)).TimeStampInfo;
            Time = info.GenTime;
            HashAlgorithm = new Oid(info.MessageImprintAlgOid);
            HashedMessage = info.GetMessageImprintDigest();
            Accuracy = new TimestampAccuracy();
            // Accuracy is optional in a token; without it, the TimestampAccuracy fields are left
            // unset.
            if (info.GenTimeAccuracy != null)
            {
                // Each part is stored as decimal text.
                Accuracy.Seconds = info.GenTimeAccuracy.Seconds.ToString();
                Accuracy.Milliseconds = info.GenTimeAccuracy.Millis.ToString();
                Accuracy.Microseconds = info.GenTimeAccuracy.Micros.ToString();
            }
        }
    }
}
