// Signs a small file with the certificate of a PFX file (CAdES) and verifies the signature.
// mono Example.exe [file [pfx password]]
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using EldeRia.QuavaVan.CAdES;

static class Program
{
    static int Main(string[] args)
    {
        // The file to sign comes from the first argument, else example.txt beside the executable,
        // which is created with a short text when it does not exist.
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        string file = args.Length > 0 ? args[0] : Path.Combine(dir, "example.txt");
        // The PFX path and password are taken from the arguments only when at least three are
        // given; with fewer, example.pfx beside the executable and the password "example" are
        // used.
        string pfx = args.Length > 2 ? args[1] : Path.Combine(dir, "example.pfx");
        string password = args.Length > 2 ? args[2] : "example";
        if (!File.Exists(file))
            File.WriteAllText(file, "A small file to sign.\n");

        CadesSignature cs = new CadesSignature();
        cs.DigitalSignatureCertificate = new X509Certificate2(pfx, password, X509KeyStorageFlags.Exportable);
        string err = "";
        byte[] signature = cs.ApplyDigitalSignature(file, "", "", ref err);
        // An empty array is the failure signal; err then holds the reason.
        if (signature.Length == 0)
        {
            Console.WriteLine("Signing failed: " + err);
            return 1;
        }
        File.WriteAllBytes(file + ".p7m", signature);
        Console.WriteLine("Signed " + file + " into " + file + ".p7m (" + signature.Length + " bytes)");

        // The .p7m just written is read back, and each signature it contains is printed.
        foreach (CadesSignatureInfo info in new CadesVerify(file + ".p7m").Signatures)
        {
            Console.WriteLine("Signer:       " + info.SignatureCertificate.Subject);
            Console.WriteLine("Valid:        " + info.SignatureIsValid);
            // The "u" format writes the universal sortable pattern, e.g. 2020-01-31 12:00:00Z.
            Console.WriteLine("Signed at:    " + info.SignatureTime.ToString("u"));
            Console.WriteLine("Hash:         " + info.HashAlgorithm.FriendlyName);
            Console.WriteLine("Time-stamped: " + info.SignatureIsTimestamped);
        }
        return 0;
    }
}
