using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.Tsp;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.Utilities.IO;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.X509.Store;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;

namespace EldeRia.QuavaVan.Timestamping
{
    /// <summary>
    /// Class to Create an IETF RFC 3161 Timestamp
    /// </summary>
    /// <remarks></remarks>
    [Serializable()]
    class CreateTimestamp
    {
        /// <summary>
        /// Creates an RFC 3161 timestamp token with the time stamping certificate and key of a PFX file
        /// </summary>
        /// <param name="HashBytes">A cryptographic hash of the data, or an RFC 3161 TimeStampRequest.</param>
        /// <param name="TSA_PFXPath">PFX file holding the TSA certificate (Extended Key Usage time stamping only, critical) and its private key; or, containing ://, the URL of a time-stamp authority the request is posted to.</param>
        /// <param name="tsaPolicyOID">The TSA policy; empty for the default policy.</param>
        /// <param name="TSA_PFX_Password">Password of the PFX file.</param>
        /// <param name="LastError">Passed by reference to determine the last error, if a timestamp could not be created.</param>
        /// <param name="isRequest">True when HashBytes is a TimeStampRequest.</param>
        /// <returns>The DER encoded TimeStampToken, or an empty array.</returns>
        public static byte[] CreateTimeStamp(byte[] HashBytes, string TSA_PFXPath, string tsaPolicyOID, string TSA_PFX_Password, ref string LastError, bool isRequest = false)
        {
            // An empty array is the failure result on every path. When the PFX holds no key entry,
            // both the result and LastError stay unchanged.
            byte[] token = new byte[0];
            try
            {
                // Any value containing "://" is treated as a TSA URL. The policy and password are
                // not used on that path, and the server's TimeStampResp is reduced to its token.
                if (TSA_PFXPath.Contains("://"))
                {
                    global::EldeRia.QuavaVan.CAdES.CadesSignature cs = new global::EldeRia.QuavaVan.CAdES.CadesSignature();
                    cs.TimeStamping.ServerUrl = TSA_PFXPath;
                    return TokenOf(cs.GetTSAResponse(HashBytes), ref LastError);
                }
                Pkcs12Store pfx;
                // A null password is read as an empty one.
                using (System.IO.FileStream stream = System.IO.File.OpenRead(TSA_PFXPath))
                    pfx = new Pkcs12Store(stream, (TSA_PFX_Password ?? "").ToCharArray());
                // Only the first alias that holds a private key is used.
                foreach (string alias in pfx.Aliases)
                {
                    if (pfx.IsKeyEntry(alias))
                    {
                        AsymmetricKeyParameter key = pfx.GetKey(alias).Key;
                        X509Certificate cert = pfx.GetCertificate(alias).Certificate;
                        // The result may already be a bare token (when the response generator
                        // threw) or empty. TokenOf passes both through unchanged, keeping the
                        // LastError set inside.
                        token = TokenOf(CreateTimeStamp_exp(HashBytes, ref key, ref cert, tsaPolicyOID, ref LastError, isRequest), ref LastError);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
            }
            return token;
        }

        /// <summary>
        /// The token of a TimeStampResp ("Timestamp refused" in LastError when it holds none).
        /// </summary>
        private static byte[] TokenOf(byte[] response, ref string LastError)
        {
            TimeStampResponse tsResponse = null;
            try
            {
                // Empty input also fails here and comes back as the same empty array.
                tsResponse = new TimeStampResponse(response);
            }
            catch (Exception ex)
            {
                // not a TimeStampResp: the engine's fallback hands back the token itself
                return response;
            }
            // A rejected response carries no token, so its status text becomes the error.
            if (tsResponse.TimeStampToken != null)
                return tsResponse.TimeStampToken.GetEncoded();
            LastError = "Timestamp refused: " + tsResponse.GetStatusString();
            return new byte[0];
        }

        /// <summary>
        /// Explicitly create a specified timestamp
        /// </summary>
        /// <param name="HashBytes">A MD5, SHA-1, SHA256, SHA384 or SHA512 cryptographic hash of the data you want to timestamp. Or an RFC 3161 TimeStampRequest containing a cryptogarphic hash of the data.</param>
        /// <param name="Key">The private key of an X509 certificate having the Extended Key Usage of time stamping.</param>
        /// <param name="cert">An X.509 certificate containing the above private key.</param>
        /// <param name="tsaPolicyOID">An optional Object id (OID) for the expected TSA (timestamp) policy.  The best practice from TSAs is to leave this OID blank and let the TSA select the appropriate timestamp policy to be used.</param>
        /// <param name="LastError">Passed by reference to determine the last error, if a timestamp could not be created.</param>
        /// <param name="isRequest">Default is false.  The routine will determine if HashBytes contains a request or a hash and set this accordingly.</param>
        /// It is faster and uses less resources to just timestamp the data hash (16, 20, 32, 48 or 64 bytes) than to timestamp the original data.  Specifying isRequest = true, forces this process.
        /// <remarks></remarks>
        private static byte[] CreateTimeStamp_exp(byte[] HashBytes, ref AsymmetricKeyParameter Key,
            ref X509Certificate cert, [Optional, DefaultParameterValue("1.3.6.1.4.1.5309.1.2.3")] string tsaPolicyOID, [Optional, DefaultParameterValue("")] ref string LastError, bool isRequest = false)
        {

            IList collectionCert = null;
            IList collectionRequests = null;
            IX509Store x509Certs = null;
            byte[] encodedTsqResp = new byte[0];
            bool requestCerts = false;
            byte[] returnBytes = encodedTsqResp;
            string hashID = "";


            // A policy with fewer than two arcs, such as "" or "1", is replaced by the default
            // policy.
            if (tsaPolicyOID == null | Microsoft.VisualBasic.Strings.Split(tsaPolicyOID, ".").Length < 2)
            {
                tsaPolicyOID = "1.3.6.1.4.1.5309.1.2.3";
            }

            // create a nonce super big random numeri using the BouncyCastle math library
            BigInteger nonce = new BigInteger(64, new SecureRandom());

            // 16, 20, 32, 48 and 64 bytes are the MD5, SHA-1, SHA-256, SHA-384 and SHA-512 digest
            // sizes. Any other length forces request parsing, and isRequest passed as true is kept
            // for these lengths too.
            if (HashBytes.Length == 16 | HashBytes.Length == 32 | HashBytes.Length == 20 | HashBytes.Length == 48 | HashBytes.Length == 64) 
            {
                // byte array appears to be a hash of the data already
            } 
            else 
            {
                // byte array appears to be an RFC 3161 TimeStampRequest
                isRequest = true;
            }

            // arbitrary hash algorithm is OK through MD5, SHA-1, SHA-256, SHA-384 and SHA-512 are OK for timestamp purposes
            if (HashBytes.Length == 16 | HashBytes.Length == 32 | HashBytes.Length == 20 | HashBytes.Length == 48 | HashBytes.Length == 64 | isRequest) 
            {
                // fabricate a timestamp request per RFC 3161
                TimeStampRequestGenerator reqGen = new TimeStampRequestGenerator();
                TimeStampRequest tsRequest = null;

                if (isRequest) 
                {
                    // if the incoming byte array appears to be a valid time stamp request, use it
                    try
                    {   
                        // An unparsable request ends here with an empty result and the parser
                        // message in LastError.
                        tsRequest = new TimeStampRequest(HashBytes);
                    }
                    catch (Exception ex)
                    {
                        LastError = ex.Message;
                        return returnBytes;
                    }

                    // check to see if the incoming request wants the certificates back, if so honor the request and return the certificates
                    // also set the hash algorithm and value, so they will match the incoming request
                    try 
                    {
                        if (tsRequest.CertReq) 
                            requestCerts = true;
                        byte[] imprintDigest = tsRequest.GetMessageImprintDigest();
                        string HashAlgOID = tsRequest.MessageImprintAlgOid;
                        // The token must use the request's imprint algorithm. With a blank OID,
                        // hashID stays empty.
                        if (Microsoft.VisualBasic.Strings.Trim(HashAlgOID) != "")
                        {
                            hashID = HashAlgOID;
                        }
                    }
                    catch (Exception ex) 
                    {
                        // error, assume cert request was not made
                    }
                } 
                else 
                {
                    // must be an incoming hash, make a timestamp request to force TSA to return certificates
                    try
                    {
                        reqGen.SetCertReq(true);
                    }
                    catch (Exception ex) 
                    {
                        // error, assuming cert request was not made.
                    }

                    // forcing cert request to true ensures the TSA will return certs back to this doc
                    requestCerts = true;

                    // generate a TimeStampRequest based on the hashBytes
                    int AlgorithmSize = HashBytes.Length;
                    // The length alone picks the algorithm. For example, any 32-byte value is
                    // labelled SHA-256.
                    if (AlgorithmSize == 16)
                    {
                        // MD5
                        tsRequest = reqGen.Generate(TspAlgorithms.MD5, HashBytes);
                        hashID = TspAlgorithms.MD5;
                    }
                    else if (AlgorithmSize == 20) 
                    {
                        // SHA-1
                        tsRequest = reqGen.Generate(TspAlgorithms.Sha1, HashBytes);
                        hashID = TspAlgorithms.Sha1;
                    }
                    else if (AlgorithmSize == 32) 
                    {
                        // SHA256
                        tsRequest = reqGen.Generate(TspAlgorithms.Sha256, HashBytes);
                        hashID = TspAlgorithms.Sha256;
                    }
                    else if (AlgorithmSize == 48) 
                    {
                        // SHA384
                        tsRequest = reqGen.Generate(TspAlgorithms.Sha384, HashBytes);
                        hashID = TspAlgorithms.Sha384;
                    }
                    else if (AlgorithmSize == 64) 
                    {
                        // SHA512
                        tsRequest = reqGen.Generate(TspAlgorithms.Sha512, HashBytes);
                        hashID = TspAlgorithms.Sha512;
                    }
                }
                // End of Else

                // construct the timestamp generator 
                TimeStampTokenGenerator timestampGen = null;
                try
                {
                    // A failure here ends the call with an empty result and the message in
                    // LastError.
                    timestampGen = new TimeStampTokenGenerator(Key, cert, hashID, tsaPolicyOID);
                }
                catch (Exception ex)
                {
                    LastError = ex.Message;
                    return returnBytes;
                }

                // if forcing cert request is true or request contained a cert request, we will
                // include the signer's certs inline within the timestamp
                if (requestCerts) 
                {
                    collectionCert = new ArrayList();
                    collectionRequests = new ArrayList();
                    try
                    {
                        // Only the TSA certificate itself is embedded, without its chain. A
                        // failure is recorded in LastError, but the token is still produced
                        // without certificates.
                        collectionCert.Add(cert);
                        x509Certs = X509StoreFactory.Create("Certificate/Collection", new X509CollectionStoreParameters(collectionCert));
                        timestampGen.SetCertificates(x509Certs);
                    }
                    catch (Exception ex)
                    {
                        LastError = ex.Message;
                    }
                }

                // get time at this instance in UTC format
                DateTime time = System.DateTime.UtcNow;
                
                // Every token declares an accuracy of 300 seconds, that is, five minutes either
                // side of the generation time.
                timestampGen.SetAccuracySeconds(300);
                // The response generator accepts only the request's own algorithm and this one
                // policy. A request naming another policy gets a rejection response, which TokenOf
                // reports as "Timestamp refused".
                IList hashIDs = new ArrayList();
                hashIDs.Add(hashID);
                
                IList policies = new ArrayList();
                policies.Add(tsaPolicyOID);
                Org.BouncyCastle.Asn1.X509.GeneralName controller = new Org.BouncyCastle.Asn1.X509.GeneralName(Org.BouncyCastle.Asn1.X509.GeneralName.DnsName, "example.com");

                TimeStampToken token = null;

                // generate a TSR (timestamp response)
                try
                {
                    TimeStampResponseGenerator responseGenerator = new TimeStampResponseGenerator(timestampGen, hashIDs, policies);

                    // nonce is passed as the token's serial number, a random value from 0 to
                    // 2^64-1. The same value is used in the fallback below.
                    TimeStampResponse tr = responseGenerator.Generate(tsRequest, nonce, DateAndTime.Now.ToUniversalTime());
                    encodedTsqResp = tr.GetEncoded();
                }
                catch (Exception ex)
                {
                    LastError = ex.Message;
                }

                // if that doesn't work make a simple timestamp, 
                if (encodedTsqResp.Length == 0)
                {
                    // generate a timestamp synchronously
                    try
                    {
                        // Reached only when the response generator threw. A rejection is still an
                        // encoded response and never gets here. This path returns a bare token,
                        // not a TimeStampResp.
                        token = timestampGen.Generate(tsRequest, nonce, time);
                        encodedTsqResp = token.GetEncoded();
                    }
                    catch (Exception ex)
                    {
                        LastError = ex.Message;
                    }
                }
                returnBytes = encodedTsqResp;
            }
            // End of If

            return returnBytes;
        }
    }
}
