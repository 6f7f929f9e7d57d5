using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace Security.Tests
{
    /// <summary>
    /// Self-signed test certificates with their keys, made once per run and kept as PFX files in a
    /// folder of the run.
    /// </summary>
    static class TestCertificates
    {
        public const string Password = "test";
        public static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "security-tests-" + Guid.NewGuid().ToString("N"))).FullName;
        static readonly Lazy<string> signer = new Lazy<string>(() => WritePfx("signer.pfx", "CN=Test Signer", false));
        static readonly Lazy<string> tsa = new Lazy<string>(() => WritePfx("tsa.pfx", "CN=Test TSA", true));

        public static string SignerPfxPath => signer.Value;
        // extendedKeyUsage critical, timeStamping only, as a TSA certificate needs it
        public static string TsaPfxPath => tsa.Value;

        // Mono reads the CurrentUser stores from XDG_CONFIG_HOME/.mono, once, at the process's first store use
        static TestCertificates()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
        }

        // a signer with this serial number (hex), put into the CurrentUser My store of the run
        // with its key by Mono's certmgr; returns its PFX path
        public static string InMyStore(string file, string serialHex)
        {
            string path = WritePfx(file, "CN=Test Stored " + file, false, serial: new BigInteger(serialHex, 16));
            // written again by Mono, whose certmgr reads no BouncyCastle PFX
            File.WriteAllBytes(path, new X509Certificate2(path, Password, X509KeyStorageFlags.Exportable).Export(X509ContentType.Pkcs12, Password));
            foreach (string action in new[] { "-add -c", "-importKey -c" })
            {
                ProcessStartInfo start = new ProcessStartInfo("certmgr", action + " -p " + Password + " My \"" + path + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
                start.EnvironmentVariables["HOME"] = Folder;
                start.EnvironmentVariables["XDG_CONFIG_HOME"] = Folder;
                using (Process certmgr = Process.Start(start))
                {
                    certmgr.StandardOutput.ReadToEnd();
                    certmgr.WaitForExit();
                }
            }
            return path;
        }

        public static X509Certificate2 Signer() => new X509Certificate2(SignerPfxPath, Password, X509KeyStorageFlags.Exportable);

        // a signer whose CRL distribution point is crlUrl; its CRL, signed by its own key, is written to crlPath
        public static X509Certificate2 SignerWithCrl(string crlUrl, string crlPath) => new X509Certificate2(WritePfx("crl-signer.pfx", "CN=Test CRL Signer", false, crlUrl, crlPath), Password, X509KeyStorageFlags.Exportable);

        static bool FullLength(RsaPrivateCrtKeyParameters key) => key.Exponent.BitLength > key.Modulus.BitLength - 8 && new[] { key.P, key.Q, key.DP, key.DQ, key.QInv }.All(part => part.BitLength > key.Modulus.BitLength / 2 - 8);

        static string WritePfx(string file, string subject, bool timeStamping, string crlUrl = null, string crlPath = null, BigInteger serial = null)
        {
            SecureRandom random = new SecureRandom();
            RsaKeyPairGenerator keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(random, 2048));
            // Mono loses an RSA key from a PKCS#12 file it wrote (the stored signer's way into certmgr) when a
            // private part is shorter than full length, so such keys are made again
            AsymmetricCipherKeyPair pair;
            do
                pair = keys.GenerateKeyPair();
            while (!FullLength((RsaPrivateCrtKeyParameters)pair.Private));
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(serial ?? new BigInteger(64, random).Add(BigInteger.One));
            generator.SetIssuerDN(new X509Name(subject));
            generator.SetSubjectDN(new X509Name(subject));
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generator.SetPublicKey(pair.Public);
            if (timeStamping)
                generator.AddExtension(X509Extensions.ExtendedKeyUsage, true, new ExtendedKeyUsage(KeyPurposeID.IdKPTimeStamping));
            if (crlUrl != null)
                generator.AddExtension(X509Extensions.CrlDistributionPoints, false, new CrlDistPoint(new[] { new DistributionPoint(new DistributionPointName(new GeneralNames(new GeneralName(GeneralName.UniformResourceIdentifier, crlUrl))), null, null) }));
            Org.BouncyCastle.X509.X509Certificate cert = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", pair.Private, random));
            if (crlPath != null)
            {
                X509V2CrlGenerator crl = new X509V2CrlGenerator();
                crl.SetIssuerDN(new X509Name(subject));
                crl.SetThisUpdate(DateTime.UtcNow);
                crl.SetNextUpdate(DateTime.UtcNow.AddDays(7));
                crl.AddCrlEntry(BigInteger.ValueOf(4711), DateTime.UtcNow, CrlReason.KeyCompromise);
                File.WriteAllBytes(crlPath, crl.Generate(new Asn1SignatureFactory("SHA256WITHRSA", pair.Private, random)).GetEncoded());
            }
            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            store.SetKeyEntry("key", new AsymmetricKeyEntry(pair.Private), new[] { new X509CertificateEntry(cert) });
            string path = Path.Combine(Folder, file);
            using (FileStream stream = File.Create(path))
                store.Save(stream, Password.ToCharArray(), random);
            return path;
        }
    }
}
