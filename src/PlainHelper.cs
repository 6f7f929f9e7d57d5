using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;

/// <summary>
/// Shared helpers (a VB module) that AlviNia, EldeRia, EldeRia.EldeRia and JalroMex.NET call;
/// it stands in the global namespace so every one of them sees it. Nothing here throws.
/// </summary>
[StandardModule]
internal static class PlainHelper
{
    private static readonly object LogLock = new object();

    private static readonly Dictionary<string, string> PermCacheWerte = new Dictionary<string, string>();

    /// <summary>
    /// Name of the log file Logge appends to, shared by the whole process; a relative name lies in
    /// the temporary folder.
    /// </summary>
    public static string LogFileName = "Selravio.log";

    /// <summary>
    /// Appends one time-stamped line to LogFileName. Every caller passes false and "" for the two
    /// trailing parameters; they change nothing.
    /// </summary>
    public static void Logge(string Text, bool Flag = false, string Extra = "")
    {
        try
        {
            lock (LogLock)
            {
                System.IO.File.AppendAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), LogFileName), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + Text + "\r\n");
            }
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }
    }

    /// <summary>
    /// PermCache(key) = value: keeps the value for the rest of the process (the signer finds the
    /// card PIN there under the certificate's fingerprint).
    /// </summary>
    public static void set_PermCache(string Key, string Value)
    {
        lock (PermCacheWerte)
        {
            PermCacheWerte[Key] = Value;
        }
    }

    /// <summary>Whole seconds since midnight, local time.</summary>
    public static int SecondsFromMidnight
    {
        get
        {
            return (int)DateTime.Now.TimeOfDay.TotalSeconds;
        }
    }

    /// <summary>A new GUID as text.</summary>
    public static string GUIDstr
    {
        get
        {
            return Guid.NewGuid().ToString();
        }
    }

    /// <summary>
    /// RegistryRW_STR(path, create, 64-bit view) = value: writes the string value named by the last
    /// segment of a path like HKLM\Software\Firm\Key\ValueName. With CreateKey false the key must
    /// exist already. Errors are swallowed (callers call it from inside catch blocks).
    /// </summary>
    public static void set_RegistryRW_STR(string RegPath, bool CreateKey, bool Use64BitView, string Value)
    {
        try
        {
            int iErster = Strings.InStr(RegPath, "\\");
            int iLetzter = Strings.InStrRev(RegPath, "\\");
            string sHive = Strings.UCase(Strings.Left(RegPath, iErster - 1));
            RegistryHive hive = RegistryHive.LocalMachine;
            if (Operators.CompareString(sHive, "HKCU", false) == 0 | Operators.CompareString(sHive, "HKEY_CURRENT_USER", false) == 0)
            {
                hive = RegistryHive.CurrentUser;
            }
            using (RegistryKey basis = RegistryKey.OpenBaseKey(hive, Use64BitView ? RegistryView.Registry64 : RegistryView.Default))
            {
                string sKey = Strings.Mid(RegPath, iErster + 1, iLetzter - iErster - 1);
                using (RegistryKey key = CreateKey ? basis.CreateSubKey(sKey) : basis.OpenSubKey(sKey, true))
                {
                    key.SetValue(Strings.Mid(RegPath, iLetzter + 1), Value, RegistryValueKind.String);
                }
            }
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }
    }

    /// <summary>Bitness of the running Windows (64 or 32).</summary>
    public static int WindowsRunningMode()
    {
        return Environment.Is64BitOperatingSystem ? 64 : 32;
    }

    /// <summary>
    /// Creates the COM object of a ProgID, or returns null when it cannot be created. The last
    /// three parameters (always true, "", "") change nothing.
    /// </summary>
    public static object CreateCOMObject(string ProgID, bool Flag, string Extra1, string Extra2)
    {
        try
        {
            return Interaction.CreateObject(ProgID, "");
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            Information.Err().Clear();
            ProjectData.ClearProjectError();
            return null;
        }
    }
}

/// <summary>Event log writes, one at a time; errors (no right to create a source) are swallowed.</summary>
[StandardModule]
internal static class PlainHelperThreadSafe
{
    private static readonly object EventLogLock = new object();

    public static void WriteEventLog(string Value, string AModule, EventLogEntryType EType, int EventID = 0)
    {
        try
        {
            lock (EventLogLock)
            {
                if (!EventLog.SourceExists(AModule))
                {
                    EventLog.CreateEventSource(AModule, "Application");
                }
                EventLog.WriteEntry(AModule, Value, EType, EventID);
            }
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }
    }

    /// <summary>An error of the INI object model (the event id marks where), under source "Solar".</summary>
    public static void WriteEventLog4Solar(string Value, int EventID)
    {
        WriteEventLog(Value, "Solar", EventLogEntryType.Error, EventID);
    }
}
