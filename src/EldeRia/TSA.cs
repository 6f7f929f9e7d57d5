using System;
using EldeRia.QuavaVan.CAdES;
using Microsoft.VisualBasic.CompilerServices;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;

namespace EldeRia
{
    /// <summary>
    /// RFC 3161 client of JalroMexNewLib.SignData: asks a time-stamp authority for a token over a hash.
    /// </summary>
    internal class TSA
    {
        /// <summary>
        /// The authority's DER TimeStampResp of the last request.
        /// </summary>
        public byte[] rawTsaResponse = new byte[0];

        /// <summary>
        /// Posts a request for the hash (SHA-1, 256, 384 or 512 by its length) to url; true when the
        /// answer grants a token for this request.
        /// </summary>
        public bool SendTsaWebRequest(string url, byte[] hash)
        {
            try
            {
                string hashOid = hash.Length == 20 ? TspAlgorithms.Sha1 : hash.Length == 48 ? TspAlgorithms.Sha384 : hash.Length == 64 ? TspAlgorithms.Sha512 : TspAlgorithms.Sha256;
                TimeStampRequestGenerator generator = new TimeStampRequestGenerator();
                generator.SetCertReq(true);
                TimeStampRequest request = generator.Generate(hashOid, hash, new BigInteger(64, new SecureRandom()));
                CadesSignature cs = new CadesSignature();
                cs.TimeStamping.ServerUrl = url;
                rawTsaResponse = cs.GetTSAResponse(request.GetEncoded());
                TimeStampResponse response = new TimeStampResponse(rawTsaResponse);
                response.Validate(request);
                return response.TimeStampToken != null;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
                return false;
            }
        }
    }
}
