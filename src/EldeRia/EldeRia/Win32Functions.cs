using System.Runtime.InteropServices;

namespace EldeRia.EldeRia
{
    /// <summary>
    /// kernel32 file functions, the fallbacks JalroMexNewLib uses when File.Copy or File.Exists throw.
    /// </summary>
    internal static class Win32Functions
    {
        [DllImport("kernel32", EntryPoint = "CopyFileW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool CopyFile(string lpExistingFileName, string lpNewFileName, bool bFailIfExists);

        // -1 when the file is not there; bit 16 marks a folder
        [DllImport("kernel32", EntryPoint = "GetFileAttributesW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int GetFileAttributes(string lpFileName);
    }

    /// <summary>
    /// Registers a COM server DLL (DllRegisterServer), which LoadLib_old tries before creating the
    /// engine. Windows-only: here nothing is registered and the answer is false, so the loader goes
    /// on to Interaction.CreateObject.
    /// </summary>
    internal class RegCOMServer
    {
        public bool RegisterServer(ref string DllPath, ref bool Register, bool Silent)
        {
            return false;
        }
    }
}

namespace SelravioCreateCOMObject
{
    /// <summary>
    /// Creates a COM object straight from its DLL, without registry entries (LoadPDFCOM). Windows-only:
    /// here nothing is loaded and get_COMObject answers null, so LoadPDFCOM unlocks the object it
    /// already holds or goes on to Interaction.CreateObject.
    /// </summary>
    internal static class ComLoader
    {
        public static bool DllRegister(string DllPath)
        {
            return false;
        }

        public static object get_COMObject(string ProgID, string DllPath, string ClassName, bool Silent)
        {
            return null;
        }
    }
}
