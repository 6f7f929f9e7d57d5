using System;
using System.Diagnostics;
using System.Reflection;
using Microsoft.VisualBasic.CompilerServices;

/// <summary>
/// The product licence key. No key is valid in this build: LicenseValid is false for every key.
/// Global namespace, so AlviNia.XML, JalroMex.NET.PDF and EldeRia.EldeRia.JalroMexNewLib see it.
/// </summary>
internal class LicKey
{
    /// <summary>File name of the executable the library runs in ("" when it cannot be told).</summary>
    public static string Calling_exe
    {
        get
        {
            try
            {
                // a .NET program is its entry assembly (under Mono the process itself is mono);
                // a COM client has none, then the process image is the caller
                Assembly entry = Assembly.GetEntryAssembly();
                return System.IO.Path.GetFileName(entry != null ? entry.Location : Process.GetCurrentProcess().MainModule.FileName);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
                return "";
            }
        }
    }

    /// <summary>LicenseValid(key): false for every key.</summary>
    public bool get_LicenseValid(string LicenseKey)
    {
        return false;
    }
}
