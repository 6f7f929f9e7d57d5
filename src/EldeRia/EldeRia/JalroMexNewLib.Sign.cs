/*
 * SignFile signs a PDF in two passes around a temporary copy. First the engine's sign process
 * writes a prepared copy that reserves room for the signature and reports the byte range around
 * it. Next, the bytes outside that room are signed by SignData. Finally,
 * ApplySignature2PreparedPDF writes the hex signature into the copy and saves it as OutputPDF,
 * reading the reserved offsets from a small INI file. All of this runs under SignLicenseLock on
 * the shared pdf engine, errors land in Last_Error, and EndSignProcessToFile is a late-bound COM
 * call on that engine.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia.EldeRia
{
    internal partial class JalroMexNewLib
    {
        /// <summary>
        /// Signs InputPDF into OutputPDF (replaced when it exists) with x509Cert: the engine's sign
        /// process in pass-through mode reserves signatureLength bytes of /Contents and gives the byte
        /// range, SignData signs those bytes, and ApplySignature2PreparedPDF writes the signature as hex
        /// into /Contents. SignatureField names an empty signature field to sign; else a rectangle
        /// (top-left corner at Left/Top, in points or, with SizeIsPercent, in percent of the page) on
        /// SignPage makes the signature visible, all four 0 leave it invisible. Errors in Last_Error.
        /// </summary>
        public bool SignFile(string InputPDF, string OutputPDF, string Password, ref X509Certificate2 x509Cert, HashTypes SignatureHashtype, string SignReason, string SignContact, string SignLocation, string SignatureImagePath, double SignatureLeft, double SignatureTop, double SignatureWidth, double SignatureHeight, int SignPage, bool SizeIsPercent, string TSAURL, int signatureLength, bool DoCAdES, bool IncludeCRL, string PIN, string SignatureField = "")
        {
            bool result = false;
            // A GUID name keeps concurrent or leftover temp files apart; the INI shares that name
            // with another extension, so the finally block can find both.
            string prepared = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            string ini = Path.ChangeExtension(prepared, ".ini");
            // The lock spans the sign process and the LoadPDF/Close pair, since both drive the one
            // shared pdf engine.
            lock (SignLicenseLock)
            {
                try
                {
                    // An id of 0 means the engine could not open the input, for instance because
                    // of a wrong Password.
                    int id = pdf.NewSignProcessFromFile(InputPDF, Password);
                    if (id == 0)
                    {
                        Last_Error = "could not open " + InputPDF;
                        return false;
                    }
                    pdf.SetSignProcessInfo(id, SignReason, SignLocation, SignContact);
                    if (DoCAdES)
                    {
                        pdf.SetSignProcessCustomSubFilter(id, "ETSI.CAdES.detached");
                    }
                    if (Operators.CompareString(SignatureField, "", false) != 0)
                    {
                        pdf.SetSignProcessField(id, SignatureField);
                    }
                    else if (SignatureLeft != 0 | SignatureTop != 0 | SignatureWidth != 0 | SignatureHeight != 0)
                    {
                        // Percent becomes points by scaling with one hundredth of the page size:
                        // on a 595-point-wide page, Left 10 becomes 59.5 and Width 20 becomes 119.
                        if (SizeIsPercent && LoadPDF(InputPDF, Password))
                        {
                            pdf.SelectPage(SignPage);
                            double w = pdf.PageWidth() / 100, h = pdf.PageHeight() / 100;
                            Close();
                            SignatureLeft *= w;
                            SignatureWidth *= w;
                            SignatureTop *= h;
                            SignatureHeight *= h;
                        }
                        pdf.SetSignProcessFieldPage(id, SignPage);
                        pdf.SetSignProcessFieldBounds(id, SignatureLeft, SignatureTop, SignatureWidth, SignatureHeight);
                    }
                    if (Operators.CompareString(SignatureImagePath, "", false) != 0)
                    {
                        pdf.SetSignProcessFieldImageFromFile(id, SignatureImagePath, 0);
                    }
                    // Pass-through mode leaves the signing to this method, so the engine only
                    // reserves space and does not sign the prepared copy.
                    pdf.SetSignProcessPassthrough(id, signatureLength);
                    int ended = pdf.EndSignProcessToFile(id, prepared);
                    // The byte ranges are read before ReleaseSignProcess frees id, and ended is
                    // checked only afterwards, so the process is released on both paths.
                    int[] range = new int[4];
                    for (int i = 0; i < 4; i++)
                    {
                        // The index is 1-based, giving offset, length, offset, length; with {0,
                        // 1000, 9194, 500}, data holds 1500 bytes, namely 0..999 then 9194..9693.
                        range[i] = pdf.GetSignProcessByteRange(id, i + 1);
                    }
                    pdf.ReleaseSignProcess(id);
                    if (ended != 1)
                    {
                        Last_Error = "could not prepare the signature of " + InputPDF;
                        return false;
                    }
                    byte[] file = File.ReadAllBytes(prepared);
                    byte[] data = new byte[range[1] + range[3]];
                    Array.Copy(file, range[0], data, 0, range[1]);
                    Array.Copy(file, range[2], data, range[1], range[3]);
                    string CadesError = "";
                    byte[] signature = SignData(ref data, ref x509Cert, SignatureHashtype, TSAURL, DoCAdES, false, IncludeCRL, ref CadesError, PIN, ref BackupCS);
                    if (signature.Length == 0)
                    {
                        Last_Error = "signing failed: " + CadesError;
                        return false;
                    }
                    // A signature longer than the reserved room could not be written into
                    // /Contents, so it fails here rather than in the apply step.
                    if (signature.Length > signatureLength)
                    {
                        Last_Error = "the signature has " + signature.Length + " bytes, more than signatureLength";
                        return false;
                    }
                    // start is the offset of /Contents' "<", as ApplySignature2PreparedPDF reads it
                    File.WriteAllText(ini, "[Sigobject]\r\nstart=" + (range[0] + range[1]) + "\r\nend=" + range[2] + "\r\n");
                    if (File.Exists(OutputPDF))
                    {
                        File.Delete(OutputPDF);
                    }
                    // The hex string is what goes into /Contents between the start and end offsets
                    // in the INI.
                    result = ApplySignature2PreparedPDF(prepared, ByteArrayToHexString(signature), OutputPDF, ini);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    // Only the message is kept, and result stays false.
                    Last_Error = ex.Message;
                    ProjectData.ClearProjectError();
                }
                finally
                {
                    // The temp files are removed on every path, including the early returns;
                    // File.Delete does not throw for a missing file.
                    File.Delete(prepared);
                    File.Delete(ini);
                }
            }
            return result;
        }

        private partial class PDFLibrary
        {
            public int EndSignProcessToFile(int SignProcessID, string OutputFile)
            {
                // The member is invoked by name on the COM object; SignFile treats 1 as success.
                return Conversions.ToInteger(comType.InvokeMember("EndSignProcessToFile", BindingFlags.InvokeMethod, null, comObject, new object[] { SignProcessID, OutputFile }));
            }
        }
    }
}
