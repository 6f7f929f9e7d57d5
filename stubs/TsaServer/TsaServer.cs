// Stand-in for the RFC 3161 time-stamp authorities and the CRL distribution points that the library
// reaches over HTTP (TimestampSettings.ServerUrl, the certificate's CRL distribution point), which cannot
// be reached here. A loopback HTTP server: a POST of application/timestamp-query is answered with a
// TimeStampResp made by BouncyCastle from the TSA certificate and key it is given; a GET of a path it
// was given serves that CRL file. Tests and the example start it on 127.0.0.1.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Org.BouncyCastle.Asn1.Cmp;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;

namespace Stubs
{
    public sealed class TsaServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly TimeStampTokenGenerator tokens;
        readonly IDictionary<string, string> crlFiles;
        long serial;

        /// <summary>The server's base URL, "http://127.0.0.1:port/".</summary>
        public readonly string Url;

        /// <param name="tsaPfxPath">PFX with the TSA key and a certificate whose extendedKeyUsage is timeStamping only, critical.</param>
        /// <param name="crlFiles">URL path (such as "/ca.crl") to the CRL file served for it; the file is read at each GET.</param>
        /// <param name="port">0 finds a free port.</param>
        public TsaServer(string tsaPfxPath, string password, IDictionary<string, string> crlFiles = null, int port = 0, string policyOid = "1.2.3.4.1")
        {
            Pkcs12Store store;
            using (FileStream stream = File.OpenRead(tsaPfxPath))
                store = new Pkcs12Store(stream, password.ToCharArray());
            string alias = null;
            foreach (string name in store.Aliases)
                if (store.IsKeyEntry(name))
                    alias = name;
            X509Certificate cert = store.GetCertificate(alias).Certificate;
            tokens = new TimeStampTokenGenerator(store.GetKey(alias).Key, cert, TspAlgorithms.Sha256, policyOid);
            tokens.SetCertificates(X509StoreFactory.Create("Certificate/Collection", new X509CollectionStoreParameters(new ArrayList { cert })));
            this.crlFiles = crlFiles ?? new Dictionary<string, string>();
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string file;
            if (request.HttpMethod == "POST" && request.ContentType == "application/timestamp-query")
            {
                MemoryStream body = new MemoryStream();
                request.InputStream.CopyTo(body);
                Send(context, "application/timestamp-reply", Stamp(body.ToArray()));
            }
            else if (request.HttpMethod == "GET" && crlFiles.TryGetValue(request.Url.AbsolutePath, out file))
                Send(context, "application/pkix-crl", File.ReadAllBytes(file));
            else
                context.Response.StatusCode = 404;
        }

        byte[] Stamp(byte[] query)
        {
            TimeStampResponseGenerator responses = new TimeStampResponseGenerator(tokens, TspAlgorithms.Allowed);
            TimeStampRequest request;
            try
            {
                request = new TimeStampRequest(query);
            }
            catch (Exception ex)
            {
                return responses.GenerateFailResponse(PkiStatus.Rejection, PkiFailureInfo.BadDataFormat, ex.Message).GetEncoded();
            }
            // the generator copies the request's nonce and adds the certificate when the request asks for it
            return responses.Generate(request, BigInteger.ValueOf(Interlocked.Increment(ref serial)), DateTime.UtcNow).GetEncoded();
        }

        static void Send(HttpListenerContext context, string contentType, byte[] body)
        {
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
