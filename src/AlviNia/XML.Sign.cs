/*
 * Produces signed files and forwards PDF signing, with every entry point first passing
 * CheckLicense. SignXML loads the XML and builds an enveloped RSA-SHA256 signature that carries
 * the certificate in KeyInfo. It appends that signature to the root and returns the saved bytes,
 * or an empty array after recording the reason in Last_Error. Sign_XML wraps SignXML with an
 * overwrite check and a file write, and treats an empty array as failure. SignPDF hands every
 * argument to PDF.SignLicensed and keeps Last_Error and LastErrorSTR in step when it fails.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Microsoft.VisualBasic.CompilerServices;

namespace AlviNia
{
    internal partial class XML
    {
        /// <summary>
        /// The XML signed with an enveloped XML signature (RSA-SHA256 over the whole document) by
        /// the certificate of thumbprint CertHash in CurrentUser\My, else LocalMachine\My; XMLData
        /// gives back the Signature element. Empty on failure, with Last_Error.
        /// </summary>
        public byte[] SignXML(string XMLPath, string CertHash, [Optional, DefaultParameterValue(null)] ref XmlElement XMLData, [Optional, DefaultParameterValue("")] string Licensekey)
        {
            if (!CheckLicense(Licensekey))
            {
                // An empty array, not null, is the failure value on every path here, so callers
                // test Length == 0, as Sign_XML does.
                return new byte[0];
            }
            try
            {
                X509Certificate2 cert = new EldeRia.SelravioCrypto().get_CertObj("", CertHash ?? "");
                // A certificate can be found without its private key, but then it could not sign,
                // so it is rejected before the XML file is read.
                if (cert == null || !cert.HasPrivateKey)
                {
                    Last_Error = "no certificate with a private key for " + CertHash;
                    return new byte[0];
                }
                // Whitespace is kept so the saved bytes match what was digested; if it were
                // normalised after signing, verification would fail.
                XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
                doc.Load(XMLPath);
                SignedXml signed = new SignedXml(doc) { SigningKey = cert.PrivateKey };
                signed.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA256Url;
                // An empty URI references the whole document that will contain the signature.
                Reference reference = new Reference("") { DigestMethod = SignedXml.XmlDsigSHA256Url };
                // The enveloped transform leaves the Signature element out of the digest. Without
                // it, appending the signature to the same root it signs would change the digested
                // content, and the signature could never verify.
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                signed.AddReference(reference);
                signed.KeyInfo = new KeyInfo();
                // Embedding the certificate lets a verifier check the signature without access to
                // the signer's certificate store.
                signed.KeyInfo.AddClause(new KeyInfoX509Data(cert));
                signed.ComputeSignature();
                // GetXml returns an element that doc does not own, so it must be imported before
                // AppendChild; the appended copy is what XMLData receives.
                XMLData = (XmlElement)doc.DocumentElement.AppendChild(doc.ImportNode(signed.GetXml(), true));
                MemoryStream ms = new MemoryStream();
                doc.Save(ms);
                return ms.ToArray();
            }
            catch (Exception ex)
            {
                // This is VB-style error bookkeeping: the exception is registered in Err and then
                // cleared, so only Last_Error keeps the message.
                ProjectData.SetProjectError(ex);
                Last_Error = ex.Message;
                ProjectData.ClearProjectError();
                return new byte[0];
            }
        }

        /// <summary>
        /// SignXML's result written to XMLOutPutPath; an existing file is replaced only with
        /// DoOverWrite.
        /// </summary>
        public bool Sign_XML(string XMLInputPath, string XMLOutPutPath, string CertHash, [Optional, DefaultParameterValue(false)] bool DoOverWrite, [Optional, DefaultParameterValue("")] string LicenseKey)
        {
            // The check runs before signing, so a refused overwrite costs no certificate lookup
            // and no signature.
            if (File.Exists(XMLOutPutPath) && !DoOverWrite)
            {
                Last_Error = "file exists: " + XMLOutPutPath;
                return false;
            }
            XmlElement signature = null;
            // The Signature element returned through the ref is not needed here and is dropped.
            byte[] signedXml = SignXML(XMLInputPath, CertHash, ref signature, LicenseKey);
            if (signedXml.Length == 0)
            {
                // On its certificate and exception failures, SignXML has already put the reason in
                // Last_Error.
                return false;
            }
            try
            {
                File.WriteAllBytes(XMLOutPutPath, signedXml);
                return true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Last_Error = ex.Message;
                ProjectData.ClearProjectError();
                return false;
            }
        }

        /// <summary>
        /// AlviNia.PDF's SignPDF with every argument, after this object's licence check; the ref
        /// values come back from it.
        /// </summary>
        public bool SignPDF(string InputPDFPath, string Licensekey, [Optional, DefaultParameterValue("")] string CertificateSerialNumber, [Optional, DefaultParameterValue(2)] int SignatureHashtype, [Optional, DefaultParameterValue("I have seen this document")] string SignReason, [Optional, DefaultParameterValue("")] string SignContact, [Optional, DefaultParameterValue("")] string SignLocation, [Optional, DefaultParameterValue("")] string OutputPDFPath, [Optional, DefaultParameterValue("")] string SignatureImagePath, [Optional, DefaultParameterValue(0d)] double SignatureLeft, [Optional, DefaultParameterValue(0d)] double SignatureTop, [Optional, DefaultParameterValue(0d)] double SignatureWidth, [Optional, DefaultParameterValue(0d)] double SignatureHeight, [Optional, DefaultParameterValue(1)] int SignPage, [Optional, DefaultParameterValue("")] string InputPDFPassword, [Optional, DefaultParameterValue(true)] bool DoOverWrite, [Optional, DefaultParameterValue("")] string TSAURL, [Optional, DefaultParameterValue(30000)] int signatureLength, [Optional, DefaultParameterValue(false)] bool SizeIsPercent, [Optional, DefaultParameterValue(false)] bool ForceSettingsGUI, [Optional, DefaultParameterValue(false)] bool StopIfCertNotFound, [Optional, DefaultParameterValue("")] ref string LastErrorSTR, [Optional, DefaultParameterValue(false)] bool DoCAdES, [Optional, DefaultParameterValue(false)] bool IncludeCRL, [Optional, DefaultParameterValue("")] string PIN, [Optional, DefaultParameterValue("")] ref string CertificateEmailAddress, [Optional, DefaultParameterValue("")] string RenderText, [Optional, DefaultParameterValue(false)] bool RenderOnImage, [Optional, DefaultParameterValue(true)] bool StichOnTopOfEachOther, [Optional, DefaultParameterValue(null)] ref X509Certificate2 Usedx509)
        {
            if (!CheckLicense(Licensekey))
            {
                // Copying Last_Error into the ref string lets callers that read only LastErrorSTR
                // see why the call stopped.
                LastErrorSTR = Last_Error;
                return false;
            }
            // Every argument passes straight through, ref ones included, so the certificate and
            // e-mail address the signer used reach the caller.
            bool result = new PDF().SignLicensed(InputPDFPath, Licensekey, CertificateSerialNumber, SignatureHashtype, SignReason, SignContact, SignLocation, OutputPDFPath, SignatureImagePath, SignatureLeft, SignatureTop, SignatureWidth, SignatureHeight, SignPage, InputPDFPassword, DoOverWrite, TSAURL, signatureLength, SizeIsPercent, ForceSettingsGUI, StopIfCertNotFound, ref LastErrorSTR, DoCAdES, IncludeCRL, PIN, ref CertificateEmailAddress, RenderText, RenderOnImage, StichOnTopOfEachOther, ref Usedx509);
            if (!result)
            {
                // The copy runs the other way on failure, so Last_Error and LastErrorSTR agree
                // whichever one a caller reads.
                Last_Error = LastErrorSTR;
            }
            return result;
        }
    }
}
