/*
 * Reads and writes INI settings in one of three ways, chosen by flags and checked in the same
 * order everywhere: an in-memory IniFile object (UseObjectCache), a held stream
 * (UseStreamWriteCache), or the Win32 profile functions called directly on the file at Pfad, with
 * WaitForLock and RemoveLockFile around each disk step. A shared-memory cache built on Win32Cache
 * holds the last known file text, stamped with seconds since midnight and the process name, so
 * IniFile.LoadOld can rebuild its sections without reading the disk. FlushObject2Disk pushes the
 * in-memory object to disk with retries and keeps a ".backup" copy. IniFile.LoadOld uses that
 * backup to restore a missing or near-empty file. Most errors are caught and end up in LastError
 * or the event log instead of reaching the caller.
 */
#define TRACE

using System;
using System.Diagnostics;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Text;
using System.Collections;

namespace AlviNia
{
    //**********************************************************************************
    //** Class INIDatei
    //**********************************************************************************
    [Serializable()]
    internal partial class INIDatei
    {

        /// <summary>
        /// ANSI profile reader. VBByRefStr passes each string by reference so the native call can
        /// write into the caller's string, and lpReturnedString must already hold nSize characters.
        /// The return value is the number of characters copied, not counting the terminating null.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileStringA([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSchlüsselName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDefault, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpReturnedString, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);


        /// <summary>
        /// Wide-character version of the reader above, with the same parameters and the same
        /// by-reference string marshalling.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetPrivateProfileStringW([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSchlüsselName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDefault, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpReturnedString, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);


        /// <summary>
        /// ANSI profile writer. The Win32 function returns nonzero on success and zero on failure.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int WritePrivateProfileStringA([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpString, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        /// <summary>
        /// Wide-character writer. The profile API writes Unicode text only if the file already
        /// starts with a UTF-16 byte order mark, which is why WertSchreiben creates such a file
        /// first when UseUniCode is set.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int WritePrivateProfileStringW([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpString, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        /// <summary>
        /// Binds to WritePrivateProfileStringA again, but passes the key and the value as integer
        /// zero, i.e. null pointers. With a null key name the profile API removes the whole
        /// section, and SektionLöschen relies on this.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int DeletePrivateProfileSection([MarshalAs(UnmanagedType.VBByRefStr)] ref string Section, int NoKey, int NoSetting, [MarshalAs(UnmanagedType.VBByRefStr)] ref string FileName);


        /// <summary>
        /// Fills the byte buffer with ANSI section names. Each name ends with a null character and
        /// the list ends with an extra null.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSectionNamesA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileSectionNames(byte[] lpszReturnBuffer, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);


        /// <summary>
        /// Reads a whole section into the byte buffer as null-separated "key=value" entries in ANSI
        /// bytes.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSectionA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileSectionString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, byte[] lpszReturnBuffer, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        /// <summary>
        /// Same entry point as the declaration above, under a second name that carries the A
        /// suffix.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSectionA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileSectionStringA([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, byte[] lpszReturnBuffer, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);


        /// <summary>
        /// Unicode variant that fills a byte buffer, so each character takes two bytes and nSize
        /// counts characters, not bytes.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSectionW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetPrivateProfileSectionStringW([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, byte[] lpszReturnBuffer, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);



        /// <summary>
        /// Shared-memory cache, created on first use by Add2Memcache or GetFromMemCache with a
        /// fixed name prefix and then reused by this instance.
        /// </summary>
        private Win32Cache MemCache;
        /// <summary>
        /// When set, the ANSI branch of the direct-file write in WertSchreiben turns every comma in
        /// the value into a dot before writing.
        /// </summary>
        private bool ReplaceCommaWithDot;
        /// <summary>
        /// Target INI path for all direct-file operations. When it is empty, each of them sets
        /// LastError and does nothing on disk.
        /// </summary>
        public string Pfad;
        /// <summary>
        /// Text of the latest failure. Methods overwrite it when something fails but do not reset
        /// it on success, so it can hold an old message.
        /// </summary>
        public string LastError;
        public string Filename;
        /// <summary>
        /// Stream-mode dirty flag. DoWriteCacheFlush writes the stream only while this is true and
        /// clears it afterwards.
        /// </summary>
        private bool LastStreamChanged;
        /// <summary>
        /// Dirty flag for the object cache. Flush_Object2Disk only saves while this is true.
        /// </summary>
        private bool DataChanged;
        /// <summary>
        /// Stream used in stream-cache mode. Direct writes and direct section deletes drop this
        /// reference.
        /// </summary>
        private System.IO.StreamReader LastStream;
        private bool UseStreamWriteCache;
        private bool UseStreamReadCache;
        /// <summary>
        /// Re-entry guard for Flush_Object2Disk. While it is set, another call returns false at
        /// once so that FlushObject2DiskTHREAD retries it.
        /// </summary>
        private bool FlushObject2Disk_Lock;
        private string LastWertLesenResult;
        private string LastWertLesenSection;
        private string LastWertLesenValue;
        private string LastWertLesenPfad;
        private long ConstMaxLockWaitTimeMilliSEC;
        public bool NoAutoFlush;
        private INIDatei.IniFile _LastIniFileObject;
        /// <summary>
        /// First-choice path in WertSchreiben, SchlüsselLöschen, SektionLöschen and
        /// DoWriteCacheFlush. When true, every change goes to the IniFile object instead of the
        /// disk.
        /// </summary>
        private bool UseObjectCache;
        /// <summary>
        /// Caches the result of the availability check. Once true, the cache methods skip the
        /// check. While false, every cache call runs the check again.
        /// </summary>
        private bool CacheServiceRunning;
        private bool DoNotUseMemCache;
        public bool DoNotRetryWhenRead;
        /// <summary>
        /// Set to true by WertSchreiben when ForceUnicode is "1". When the target file is missing,
        /// it makes WertSchreiben create it as an empty UTF-16 LE file with a byte order mark.
        /// </summary>
        public bool UseUniCode;

        /// <summary>
        /// The setter is marked Synchronized, so assignments lock on this instance. The getter
        /// takes no lock, and flush code reads it from whatever thread calls it.
        /// </summary>
        private INIDatei.IniFile LastIniFileObject
        {
            get
            {
                return _LastIniFileObject;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _LastIniFileObject = value;
            }
        }

        /// <summary>
        /// Stores a value in the shared-memory cache through an IniFile bound to MemCache. If only
        /// one of section and key is given, it is used for both, and both are trimmed and
        /// lowercased. For example, section "" and key " Path " are stored as section "path", key
        /// "path". If both are empty, nothing is stored, and every exception is swallowed.
        /// </summary>
        public void Add2Memcache(string sSection, string sKey, string sValue, string CacheName = "")
        {

            try
            {

                // The cache object is built lazily on first use and then kept for all later calls
                // on this instance.
                if (MemCache == null)
                {
                    MemCache = new Win32Cache("Selravio.ini.Cache_");
                }

                if (MemCache != null)
                {

                    // check if serivce is running
                    if (CacheServiceRunning == false)
                    {
                        // Each re-check first allows the memory cache again, so a later successful
                        // check can turn caching back on.
                        DoNotUseMemCache = false;
                        CacheServiceRunning = CheckEnecsys();
                    }

                    if (CacheServiceRunning == true)
                    {
                        IniFile memObj = new IniFile(ref MemCache);
                        if (memObj != null)
                        {

                            // An empty cache name falls back to the default name "MemCache". Reads
                            // and writes use the same default, so they meet in the same slot.
                            if (Operators.CompareString(CacheName, "", false) == 0)
                            {
                                CacheName = "MemCache";
                            }

                            // wenn sektion leer ist aber Schlüssel dann wird Schlüssel zur Sektion
                            if ((Operators.CompareString(sSection, "", false) == 0 & !(Operators.CompareString(sKey, "", false) == 0)))
                            {
                                sSection = sKey;
                            }
                            // wenn Schlüssel leer ist aber sektion dann wird sektion zum Schlüssel
                            if (Operators.CompareString(sKey, "", false) == 0 & !(Operators.CompareString(sSection, "", false) == 0))
                            {
                                sKey = sSection;
                            }

                            // Only reached with both names non-empty. After the swaps above this
                            // fails only when both were empty.
                            if (!(Operators.CompareString(sSection, "", false) == 0) & !(Operators.CompareString(sKey, "", false) == 0))
                            {
                                memObj.Add2Memcache(Strings.LCase(Strings.Trim(sSection)), Strings.LCase(Strings.Trim(sKey)), sValue, CacheName);
                            }

                            if (memObj != null)
                            {
                                memObj = null;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the cache is ignored, and the VB error state is cleared so
                // callers that check Err see no error.
                ProjectData.SetProjectError(ex);
                // Fehler wird ignoriert
                var sErrMsg = ex.Message;
                Information.Err().Clear();
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Reads a value back from the shared-memory cache, swapping and normalizing section and
        /// key exactly as Add2Memcache does, so the same pair of arguments reaches the same entry.
        /// It returns "" when the cache object is missing, when the availability check fails, or
        /// when any exception is thrown. This means a missing entry and a failure look the same to
        /// the caller.
        /// </summary>
        public string GetFromMemCache(string sSection, string sKey, string CacheName = "")
        {
            string result;
            try
            {

                if (MemCache == null)
                {
                    MemCache = new Win32Cache("Selravio.ini.Cache_");
                }

                if (MemCache == null)
                {
                    result = "";
                    return result;
                }

                // check if serivce is running
                if (CacheServiceRunning == false)
                {
                    DoNotUseMemCache = false;
                    CacheServiceRunning = CheckEnecsys();
                }

                // When the check fails, the method returns "" without touching the cache, and the
                // next call runs the check again.
                if (CacheServiceRunning == false)
                {
                    result = "";
                    return result;
                }


                IniFile memObj = new IniFile(ref MemCache);

                string ret = "";

                result = "";

                if (memObj != null)
                {

                    if (Operators.CompareString(CacheName, "", false) == 0)
                    {
                        CacheName = "MemCache";
                    }

                    // wenn sektion leer ist aber Schlüssel dann wird Schlüssel zur Sektion
                    if ((Operators.CompareString(sSection, "", false) == 0 & !(Operators.CompareString(sKey, "", false) == 0)))
                    {
                        sSection = sKey;
                    }
                    // wenn Schlüssel leer ist aber sektion dann wird sektion zum Schlüssel
                    if (Operators.CompareString(sKey, "", false) == 0 & !(Operators.CompareString(sSection, "", false) == 0))
                    {
                        sKey = sSection;
                    }

                    // Section and key are trimmed and lowercased, so "Foo" and " foo " read the
                    // same entry.
                    ret = memObj.GetFromMemCache(Strings.LCase(Strings.Trim(sSection)), Strings.LCase(Strings.Trim(sKey)), CacheName);

                }

                result = ret;

                if (memObj != null)
                {
                    memObj = null;
                }
            }
            catch (Exception ex)
            {
                // The result is reset to "" in the catch block, so a failure in the middle never
                // returns a partial value.
                ProjectData.SetProjectError(ex);
                // Fehler wird ignoriert
                var sErrMsg = ex.Message;
                result = "";
                Information.Err().Clear();
                ProjectData.ClearProjectError();
            }

            return result;
        }

        /// <summary>
        /// Writes any pending change to disk. In object-cache mode it calls FlushObject2Disk. In
        /// stream mode it writes only when LastStreamChanged is set, moving the current file to
        /// "&lt;path&gt;.backup" first and moving it back if no target file exists after the write.
        /// All exceptions are swallowed. BackupAnlegen and DateiLöschen call this before they touch
        /// the file.
        /// </summary>
        public void DoWriteCacheFlush()
        {
            try
            {
                var Filename = "";
                var Filename2 = "";

                if (UseObjectCache == true)
                {
                    FlushObject2Disk();

                }
                else
                if (UseStreamWriteCache == true && LastStreamChanged == true)
                {
                    // The local Filename declared above starts out empty, so the target here is
                    // always Pfad.
                    if (Operators.CompareString(Filename, "", false) == 0)
                    {
                        Filename = Pfad;
                    }
                    if (Operators.CompareString(Filename, "", false) != 0)
                    {
                        Pfad = Filename;
                    }
                    if (LastStream != null)
                    {
                        // File.Move throws if the destination exists, so an older backup is
                        // deleted before the current file is moved into its place. For example,
                        // a.ini becomes a.ini.backup.
                        if (File.Exists(Filename) == true)
                        {
                            Filename2 = Filename + ".backup";
                            if (File.Exists(Filename2) == true)
                            {
                                File.Delete(Filename2);
                            }
                            File.Move(Filename, Filename2);
                        }

                        // wir schreiben auf die Platte
                        FlushStream2Disk(ref LastStream, Filename);

                        // falls etwas schief gegangne ist, stellen wir die backupdatei wieder her
                        if ((Operators.CompareString(Filename2, "", false) != 0))
                        {
                            // The backup is moved back only if one was made and no target file
                            // exists after the write. If FlushStream2Disk throws, the catch below
                            // skips this step and the content stays under the .backup name.
                            if (File.Exists(Filename) == false)
                            {
                                if (File.Exists(Filename2) == true)
                                {
                                    File.Move(Filename2, Filename);
                                }
                            }
                        }
                        // The stream is closed and the dirty flag cleared, so the next flush in
                        // stream mode does nothing until the stream changes again.
                        LastStream.Close();
                        LastStream = null;
                        LastStreamChanged = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // Fehler wird ignoriert
                var sErrMsg = ex.Message;
                ProjectData.ClearProjectError();
            }
        }

        //die interne schreibmethode
        public void WertSchreiben(string Sektion, string Schlüssel, string Wert, [Optional, DefaultParameterValue("")] ref string ForceUnicode)
        {
            // Every double quote in the value is replaced by the marker "@@chr34@@" before any
            // path runs, so a value a"b is stored as a@@chr34@@b. In direct-file mode the method
            // reads the current value first and touches the disk only if it differs. It then makes
            // sure the file can be created and opened, checks the folder, and writes through the
            // profile API between WaitForLock and RemoveLockFile.
            var Result = default(string);
            // ForceUnicode "1" switches this instance to Unicode for this call and for later
            // calls.
            if (Operators.CompareString(ForceUnicode, "1", false) == 0)
            {
                UseUniCode = true;
            }

            // 0.0.7.4 DD 15.04.2014 wir wollen die Anführungszeichen in der .ini nicht; sonst fliegt das uns in Vergleichen um die Ohren!
            Wert = Strings.Replace(Wert, "\"", "@@chr34@@", 1, -1, CompareMethod.Binary);


            if ((UseObjectCache))
            {
                //Schreibt den Schlüsselwert in das geladene INI - Object
                WertSchreibenOBJ(Sektion, Schlüssel, Wert);
            }
            else if ((UseStreamWriteCache))
            {
                //Schreibt den Schlüsselwert in den geladenen Stream 
                LastStream = WertSchreibenSTREAM(Sektion, Schlüssel, Wert, ref LastStream, Pfad);
            }
            else
            {
                //Schreibt den Schlüsselwert in eine Datei
                try
                {
                    // Direct writes drop the stream-cache reference, so a later switch to stream
                    // mode does not reuse it.
                    if (LastStream != null)
                    {
                        LastStream = null;
                    }

                    System.IO.StreamReader ReadStream = null;
                    Result = WertLesen(Sektion, Schlüssel, "", 1024, ref ReadStream, ref ForceUnicode);

                    // The comparison uses the value after the quote replacement, so a value that
                    // is already stored in escaped form is not written again.
                    if ((Operators.CompareString(Result, Wert, false) != 0)) //* Teure, schreibende Operation (Festplattenzugriff)
                    {

                        // falls unicode aktiviert ist, legen wir direckt eine solche datei an
                        if ((UseUniCode))
                        {
                            // A missing file is first created holding only the two bytes FF FE,
                            // the UTF-16 LE byte order mark, so that the wide profile writer keeps
                            // the file in Unicode.
                            if ((Operators.CompareString(Pfad, "", false) != 0))
                            {
                                if ((File.Exists(Pfad) == false))
                                {
                                    // UTF-16 LSB - Datei legen wir an
                                    byte[] arrByte = new byte[0];
                                    Array.Resize(ref arrByte, 1 + 1);
                                    arrByte[0] = 0xFF;
                                    arrByte[1] = 0xFE;
                                    File.WriteAllBytes(Pfad, arrByte);
                                }
                            }
                        }
                        else
                        {

                            // 12122015 SG ergänzt
                            if (File.Exists(Pfad) == false)
                            {
                                // This only leaves a note in LastError and does not stop the
                                // write. The file gets created further down.
                                LastError = "Die Datei " + Pfad + "existiert nicht und wird neu angelegt";
                            }


                            // 0.0.5.9 erzwungene umwandlung von , nach . 64
                            if (ReplaceCommaWithDot == true && Strings.InStr(Wert, ",", CompareMethod.Binary) > 0)
                            {

                                Wert = Strings.Replace(Wert, ",", ".", 1, -1, CompareMethod.Binary);
                            }

                            // 21.09.2015 sonst hängt der FESTPLATTEN Cache
                            // und das macht sich mit Locks 162 die man nicht mehr lösen kann bemerkbar
                            int Handle;
                            // The file is opened in binary read/write mode with an exclusive share
                            // lock and closed at once. A missing file gets created this way. If
                            // another handle blocks the exclusive open, FileOpen throws, the catch
                            // below records the message, and no profile write is attempted.
                            Handle = FileSystem.FreeFile();
                            FileSystem.FileOpen(Handle, Pfad, OpenMode.Binary, OpenAccess.ReadWrite, OpenShare.LockReadWrite);
                            FileSystem.FileClose(new int[] { Handle });
                        }

                        //ggf. INI-Pfad merken
                        if ((Operators.CompareString(Pfad, "", false) == 0) == true)
                        {
                            LastError = "Pfad zur INI-Datei fehlt";
                            return;
                        }
                        else
                        {
                            if ((Operators.CompareString(Pfad, "", false) != 0) == true)
                            {

                                // Only the folder has to exist. A missing file is acceptable at
                                // this point because the profile writer creates it.
                                string Verzeichnis = Path.GetDirectoryName(Pfad);

                                if (Directory.Exists(Verzeichnis) == false)
                                {
                                    LastError = "Pfad zur INI-Datei existiet nicht";
                                    return;
                                }
                                else
                                {
                                    // The profile write is placed between WaitForLock and
                                    // RemoveLockFile for this path. Every direct disk operation in
                                    // this class uses the same pairing.
                                    WaitForLock(Pfad);
                                    //24.10.2014 wenn File noch nciht existiert muss legacy angelegt werden!!
                                    WritePrivateProfileString(Sektion, Schlüssel, Wert, Pfad, ref ForceUnicode);
                                    RemoveLockFile(Pfad);
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Failures in the direct path end up in LastError and are not rethrown.
                    ProjectData.SetProjectError(ex);
                    LastError = ex.Message;
                    ProjectData.ClearProjectError();
                }
            }

            // Clears the VB error state on the normal exit. The early returns for a missing path
            // or folder skip this line.
            Information.Err().Clear();
        }


        // die interne, löschmethode
        public void SchlüsselLöschen(string Sektion, string Schlüssel)
        {

            //* Sub-Methode DeleteKey - Löscht einen Schlüssel aus der INI-Datei
            //* Übergabeparameter: Section: => Name der entsprechenden Sektion
            //* Key:     => Name des zu löschenden Schlüssels
            //* Rückgabeparameter: LastError  bei Fehler in öffentlicher Property gespeichert

            if ((UseObjectCache))
            {
                // In object-cache mode, failures are ignored and LastError stays unchanged, unlike
                // the direct path below.
                try
                {
                    SchlüsselLöschenOBJ(Sektion, Schlüssel);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    //ignore
                    ProjectData.ClearProjectError();
                }
            }
            else if ((UseStreamWriteCache))
            {
                // The stream helper returns the stream that holds the change, and it replaces the
                // one held until now.
                LastStream = SchlüsselLöschenSTREAM(Sektion, Schlüssel, ref LastStream, Pfad);
            }
            else
            {
                try
                {
                    //ggf. INI-Pfad merken
                    if ((Operators.CompareString(Pfad, "", false) == 0) == true)
                    {
                        LastError = "Pfad zur INI-Datei fehlt";
                    }
                    else
                    {

                        if ((Operators.CompareString(Pfad, "", false) != 0) == true)
                        {
                            string Verzeichnis = Path.GetDirectoryName(Pfad);
                            if (Directory.Exists(Verzeichnis) == false)
                            {
                                LastError = "Pfad zur INI-Datei existiert nicht";
                            }
                            else
                            {
                                WaitForLock(Pfad);
                                // The wrapper takes ForceUnicode by reference, so a local empty
                                // string is passed to keep the call in its default mode.
                                string ForceUnicode = "";
                                WritePrivateProfileString(Sektion, Schlüssel, null, Pfad, ref ForceUnicode);
                                RemoveLockFile(Pfad);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    LastError = ex.Message;
                    ProjectData.ClearProjectError();
                }
            }
        }

        // die interne, löschmethode
        public void SektionLöschen(string Sektion)
        {

            //Sub-Methode SektionLöschen - Löscht eine Sektion aus der INI-Datei
            //* Übergabeparameter: Section: => Name der entsprechenden Sektion
            //Rückgabeparameter: LastError  bei Fehler in öffentlicher Property gespeichert
            if ((UseObjectCache))
            {
                // In object-cache mode, failures go to the event log only and LastError is left
                // unchanged.
                try
                {
                    SektionLöschenObj(Sektion);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    PlainHelperThreadSafe.WriteEventLog("Problem 1 in Sektion Loeschen: " + ex.Message, "Selravio", EventLogEntryType.Information, 0);
                    ProjectData.ClearProjectError();
                }
            }
            else if ((UseStreamWriteCache))
            {
                // As with key deletion, the stream helper returns the stream that replaces the
                // held one.
                LastStream = SektionLöschenSTREAM(Sektion, ref LastStream, Pfad);
            }
            else
            {
                try
                {

                    //ggf. INI-Pfad merken
                    if ((Operators.CompareString(Pfad, "", false) == 0) == true)
                    {
                        LastError = "Pfad zur INI-Datei fehlt";
                        return;
                    }

                    // Unlike the other direct methods, a missing file also stops the deletion
                    // here, and it reports the same message as an empty path.
                    if (!File.Exists(Pfad))
                    {
                        LastError = "Pfad zur INI-Datei fehlt";
                        return;
                    }

                    if ((Operators.CompareString(Pfad, "", false) != 0) == true)
                    {
                        WaitForLock(Pfad);
                        // Section and path are passed by reference because of the VBByRefStr
                        // marshalling. The null key and value inside this import remove the whole
                        // section.
                        DeletePrivateProfileSection(ref Sektion, 0, 0, ref Pfad);
                        RemoveLockFile(Pfad);
                    }

                    // After a direct deletion the stream-cache reference is dropped, so no stale
                    // stream content is written later.
                    if (LastStream != null)
                    {
                        LastStream = null;
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    LastError = ex.Message;
                    PlainHelperThreadSafe.WriteEventLog("Problem 2 in Sektion Loeschen: " + ex.Message, "Selravio", EventLogEntryType.Information, 0);

                    ProjectData.ClearProjectError();
                }

            }
        }

        //Public Functions
        /// <summary>
        /// Sub-Methode BackupAnlegen - Kopiert den ggf. geladenen INI-Strom auf die Festplatte in den übergebenen Zielpfad
        /// </summary>
        /// <param name="Zielpfad">Übergabeparameter: Dateipfad mit Dateinamen.
        ///  Rückgabeparameter: LastError  bei Fehler in öffentlicher Property gespeichert
        /// </param>
        public void BackupAnlegen(string Zielpfad)
        {

            //macht ggf. vor dem Sichern noch einen Flush
            DoWriteCacheFlush();

            // The flush above runs first so that the copy includes changes still held in the
            // object or the stream. The copy overwrites an existing file at Zielpfad and only
            // checks that the folder of the source file exists.
            try
            {
                //ggf. INI-Pfad merken
                if ((Operators.CompareString(Pfad, "", false) == 0) == true)
                {
                    LastError = "Pfad zur INI-Datei fehlt";
                }
                else
                {
                    if ((Operators.CompareString(Pfad, "", false) != 0) == true)
                    {

                        string Ordner = Path.GetDirectoryName(Pfad);
                        if (Directory.Exists(Ordner) == false)
                        {
                            LastError = "Zielordner existiert nicht";
                        }
                        else
                        {
                            WaitForLock(Pfad);
                            File.Copy(Pfad, Zielpfad, true);
                            RemoveLockFile(Pfad);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // Sichern fehlgeschlagen der INI-Datei
                LastError = ex.Message;
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Sub-Methode DateiLöschen - Löscht den ggf. geladenen INI-Strom und die INI-Datei
        /// Übergabeparameter: FilePath in der Propterty Pfad
        /// </summary>
        public void DateiLöschen()
        {
            //ggf. INI-Pfad merken
            if ((Operators.CompareString(Pfad, "", false) == 0) == true)
            {
                // With no path there is nothing to delete, so the method returns before the flush.
                LastError = "Pfad zur INI-Datei fehlt";
                // steht der dateipfad nicht zur verfügung muß auch nichts gelöscht werden
                return;
            }

            if ((Operators.CompareString(Pfad, "", false) != 0) == true)
            {

                // Pending changes are flushed before the file is deleted, so any backup step
                // inside the flush still runs.
                DoWriteCacheFlush();

                try
                {
                    //denn löschen einer nicht vorhandenen Datei macht Kummer
                    // daher müssen wir das sicherstellen...
                    if (!File.Exists(Pfad))
                    {
                        LastError = "Datei existiert nicht mehr";
                    }
                    else
                    {

                        WaitForLock(Pfad);

                        // The existence check is repeated after WaitForLock because the file can
                        // disappear while this call waits for the lock.
                        if (File.Exists(Pfad) == true)
                        {
                            File.Delete(Pfad);
                        }

                        RemoveLockFile(Pfad);
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    //Löschung fehlgeschlagen der INI-Datei
                    LastError = ex.Message;
                    ProjectData.ClearProjectError();
                }
            }
        }




        /// <summary>
        /// Sub-Methode FlushObject2Disk schreibt das gefüllte INI-Objekt auf die Platte
        /// </summary>
        /// <returns>das INI-Objekt</returns>
        public INIDatei.IniFile FlushObject2Disk()
        {
            // LG 29.06.2016: Ggf. bei Fehlschlagen nochmal probieren.
            INIDatei.IniFile result;
            // Returns LastIniFileObject whether or not a write happened, and null only when an
            // exception escapes. With a path set it makes up to 100 passes: each pass reads
            // DataChanged and, if it is true, calls FlushObject2DiskTHREAD and stops as soon as
            // that call returns without throwing. After a throw it waits 99 ms, so retries alone
            // take about 9.9 s at most. When DataChanged is false, the passes run without writing
            // anything.
            try
            {

                int ErrCount = 0;

                if (Operators.CompareString(Pfad, "", false) != 0)
                {
                    var bDataChanged = true;
                    ErrCount = 1;
                    do
                    {
                        try
                        {
                            // DataChanged is read again on every pass because another thread may
                            // finish a save and clear it between passes.
                            bDataChanged = DataChanged;
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            bDataChanged = false;
                            ProjectData.ClearProjectError();
                        }

                        if (bDataChanged)
                        {
                            try
                            {
                                FlushObject2DiskTHREAD();
                                break;
                            }

                            catch (Exception ex)
                            {
                                ProjectData.SetProjectError(ex);
                                var sErrMsg = ex.Message;
                                System.Threading.Thread.Sleep(99);
                                ProjectData.ClearProjectError();
                            }
                        }

                        ErrCount += 1;
                    }
                    while (ErrCount <= 100);
                }
                result = LastIniFileObject;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var sErrMsg = ex.Message;
                result = null;
                ProjectData.ClearProjectError();
            }

            return result;
        }

        private void FlushObject2DiskTHREAD()
        {
            // Calls Flush_Object2Disk up to 50 times, as ErrCount runs from 1 to 50, and waits 19
            // ms after each false result, so the waits add up to 950 ms at most. It stops at the
            // first true result, which includes the case where nothing has changed. Nothing
            // happens without a path, and every exception is swallowed.
            int ErrCount = 0;

            string Result = "";

            try
            {
                bool OK = false;
                bool SaveFilePath = false;

                string PfadToUse = "";

                try
                {
                    // The path is checked once here. The actual save inside Flush_Object2Disk
                    // reads Pfad again.
                    if (Operators.CompareString(Pfad, "", false) != 0)
                    {
                        PfadToUse = Pfad;
                        SaveFilePath = true;
                    }

                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    // ignore
                    string sErrMsg = ex.Message;
                    ProjectData.ClearProjectError();
                }

                if (SaveFilePath == true)
                {
                    // ++ 01.06.2016 DD mehrfach versuchen

                    ErrCount = 1;
                    do
                    {
                        try
                        {
                            OK = Flush_Object2Disk();
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            OK = false;
                            string sErrMsg = ex.Message;
                            ProjectData.ClearProjectError();
                        }

                        if (!OK == true)
                        {
                            // ++ 26.06.2016 DD bevor wir es nochmal versuchen kurz warten
                            System.Threading.Thread.Sleep(19);

                            ErrCount += 1;
                        }
                        else
                        {
                            break;
                        }
                    }
                    while (ErrCount <= 50);

                }

            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                var sErrMsg = ex.Message;
                ProjectData.ClearProjectError();
            }

        }
        /// <summary>
        /// Sub-Methode Flush_Object2Disk schreibt das gefüllte INI-Objekt auf die Platte
        /// </summary>
        private bool Flush_Object2Disk()
        {
            // Returns true when there is nothing to do and false when another flush holds the lock
            // or the save throws. Saving needs UseObjectCache, a loaded object, and a path
            // containing both ":" and "\". With a relative "a.ini" it returns true without
            // writing. Before saving it makes sure a non-empty "<path>.backup" exists, copying the
            // current file when there is no backup or the backup is empty.
            var OK = default(bool);
            var sText = "";
            OK = true;

            if (!(DataChanged))
            {
                OK = true;
            }

            if (FlushObject2Disk_Lock == true)
            {

                OK = false;

            }

            // The lock is set only when data has changed, so a call with nothing to save never
            // blocks other callers.
            if (FlushObject2Disk_Lock == false & DataChanged == true)
            {
                FlushObject2Disk_Lock = true;

                if ((DataChanged == true))
                {
                    string sBakPfad = "";


                    if (UseObjectCache == true)
                    {

                        if (LastIniFileObject != null)
                        {
                            if ((Operators.CompareString(Pfad, "", false) != 0 & Strings.InStr(Pfad, "\\", CompareMethod.Binary) > 0 & Strings.InStr(Pfad, ":", CompareMethod.Binary) > 0))
                            {
                                try
                                {
                                    sBakPfad = Pfad + ".backup";

                                    if (File.Exists(sBakPfad) == false)
                                    {
                                        if (File.Exists(Pfad) == true)
                                        {

                                            // A backup is created only from a non-empty file that
                                            // holds more than whitespace, so an empty file never
                                            // replaces the backup.
                                            if (new FileInfo(Pfad).Length > 0 && File.Exists(sBakPfad) == false)
                                            {
                                                sText = File.ReadAllText(Pfad);

                                                // schaue ob es etwas zu sichern gibt.
                                                if (Operators.CompareString(Strings.Trim(sText), "", false) != 0)
                                                {
                                                    File.Copy(Pfad, sBakPfad, true);
                                                }
                                            }

                                        }

                                    }
                                    else
                                    {
                                        // ist die Datei leer, überschreiben wir sie.
                                        Information.Err().Clear();
                                        // An existing but empty backup is overwritten with the
                                        // current file, provided that file exists and is not
                                        // empty.
                                        if (new FileInfo(sBakPfad).Length == 0 & Information.Err().Number == 0 & File.Exists(Pfad) == true && new FileInfo(Pfad).Length > 0)
                                        {
                                            File.Copy(Pfad, sBakPfad, true);
                                        }
                                    }

                                    // The object writes itself to Pfad. A throw here sets the
                                    // result to false, and the retry loop in
                                    // FlushObject2DiskTHREAD uses that result.
                                    LastIniFileObject.Save(Pfad);
                                }
                                catch (Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    string exm = ex.Message;
                                    OK = false;
                                    ProjectData.ClearProjectError();
                                }
                            }
                        }
                    }


                }

                // The lock is released even when the save failed, because that failure is caught
                // inside the block above.
                FlushObject2Disk_Lock = false;
            }

            return OK;
        }


        public partial class IniFile
        {

            /// <summary>
            /// Raised by SaveOld after a file was written with more than 5 bytes. The file name is
            /// passed by reference.
            /// </summary>
            public event FileSavedEventHandler FileSaved;
            public delegate void FileSavedEventHandler(ref string IniFileName);


            private Win32Cache Memcache;


            private bool IsLoadingSaving;

            /// <summary>
            /// The text last pushed to the shared cache. LoadOld and SaveOld skip another push when
            /// the new text matches it after trimming and lowercasing.
            /// </summary>
            private string LastAddedMemcache;


            // Debugzwecke
            private const bool Debugging = false;

            /// <summary>
            /// Maps each section name to its IniSection. IniSection.SetName changes the key of its
            /// entry here, and RemoveSection removes entries by name.
            /// </summary>
            private Hashtable m_sections;

            // the encoding the file was read in (by its byte order mark, else the ANSI code page), written back the same
            private Encoding FileEncoding = Encoding.GetEncoding(1252);

            /// <summary>
            /// Resets the shortcut references to the last used section and key. RemoveSection calls
            /// it so that a removed section is not found through them.
            /// </summary>
            public void ClearCaches()
            {
                // setzt die schnellzugriffe auf letzten INI schlüssel auf null 
                Information.Err().Clear();
                lastSection = null;
                lastKey = null;
                Information.Err().Clear();
            }

            /// <summary>
            /// Fills the sections from the shared cache or from disk and returns true when at least
            /// one section was loaded. A cache entry of the form "seconds|process|text" is parsed
            /// line by line. Otherwise a missing file, or one of 10 bytes or less, is restored from
            /// a valid backup or rewritten as a minimal file and then read. Without bMerge,
            /// existing sections are cleared first. Any exception is logged, a restart flag is set
            /// in the registry, and the method returns.
            /// </summary>
            private bool LoadOld(string sFileName, bool bMerge = false, bool AllowNewFile = false)
            {
                string LastChanging = "";

                int iThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;

                bool NewFileIsUsed = false;
                bool blnLoaded = false;
                string sBuffer = "";
                string sProcName = "";
                string NewMemCon = "";
                string MemCon = "";
                StreamReader objStream = null;


                try
                {
                    string strCache = "";
                    string strSection = "";
                    IniSection objSection = null;

                    // Lines whose first non-space character is "#" count as comments. They are
                    // matched and dropped without being added to any section.
                    Regex pCatchComment = new Regex(@"^([\s]*#.*)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    // Group 1 is the section name without brackets or surrounding spaces. The
                    // pattern needs at least two characters between the brackets, so "[A]" fails
                    // here and goes to the fallback branch below.
                    Regex OldRegExp3 = new Regex(@"^[\s]*\[[\s]*([^\[\s].*[^\s\]])[\s]*\][\s]*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    // Group 1 is the key up to its last non-space character before the first "=",
                    // and group 2 is everything after that "=". For example, "  Port = 80 " gives
                    // key "Port" and value " 80 ", which is trimmed to "80".
                    Regex OldRegExp2 = new Regex(@"^\s*([^=]*[^\s])[^=]*=(.*)", RegexOptions.IgnoreCase | RegexOptions.Singleline);

                    bool MemCacheHit = false;

                    if (Operators.CompareString(sFileName, "", false) == 0)
                    {
                        // An empty file name means the file name remembered from the last call is
                        // used.
                        sFileName = LastFileName;
                    }

                    if ((DoNotUseMemCache == false))
                    {
                        //** 26.07.2012 der Memcache wird mit Value "MemFile" abgerufen...
                        MemCon = GetFromMemCache("MemFile", "Cache", sFileName);

                    }
                    else
                    {
                        MemCon = "";
                    }

                    // The cached entry must contain "|". The text before the first "|" is the time
                    // stamp and is removed with its separator. For example, "300|app|[s]\r\nk=v"
                    // becomes "app|[s]\r\nk=v".
                    if (Operators.CompareString(MemCon, "", false) != 0 && Strings.InStr(MemCon, "|", CompareMethod.Binary) > 0)
                    {
                        // ein wert ist im memcache

                        // 1Value - timestamp
                        LastChanging = Strings.Split(MemCon, "|", -1, CompareMethod.Binary)[0];

                        if (Operators.CompareString(LastChanging, "", false) != 0)
                        {
                            MemCon = Strings.Right(MemCon, Strings.Len(MemCon) - Strings.Len(LastChanging) - 1);

                            // 2Value - who run
                            if (Strings.InStr(MemCon, "|", CompareMethod.Binary) > 0)
                            {
                                sProcName = Strings.Split(MemCon, "|")[0];

                                if (Operators.CompareString(sProcName, "", false) != 0)
                                {

                                    // alles bis zum Header von der Variablen entfernen
                                    MemCon = Strings.Right(MemCon, Strings.Len(MemCon) - Strings.Len(sProcName) - 1);

                                    // The rest must contain CRLF, so a cached text of a single
                                    // line is ignored and the file is read from disk instead.
                                    if (Strings.InStr(MemCon, "\r\n", CompareMethod.Binary) > 0)
                                    {
                                        string[] arrLines = Strings.Split(MemCon, "\r\n", -1, CompareMethod.Binary);

                                        if (arrLines.Length > 0)
                                        {
                                            // wenn nicht Mergemode, dann löschen
                                            if ((bMerge == false))
                                            {
                                                DebugSectionCount = 0;
                                                RemoveAllSections();
                                            }

                                            foreach (string strLine_loopVariable in arrLines)
                                            {
                                                var strLine = strLine_loopVariable;
                                                // DataChanged is cleared on every line so that
                                                // building sections from the cache does not count as
                                                // a change.
                                                DataChanged = false;

                                                // NUL, LF and CR characters are removed so that
                                                // stray control characters from the cached text
                                                // cannot break the patterns.
                                                strLine = Strings.Replace(strLine, "\0", "", 1, -1, CompareMethod.Binary);
                                                strLine = Strings.Replace(strLine, "\n", "", 1, -1, CompareMethod.Binary);
                                                strLine = Strings.Replace(strLine, "\r", "", 1, -1, CompareMethod.Binary);

                                                if ((Operators.CompareString(Strings.Trim(sBuffer), "", false) == 0))
                                                {
                                                    sBuffer = strLine;
                                                }

                                                // Blank lines are skipped and start nothing.
                                                if ((Operators.CompareString(strLine, string.Empty, false) != 0))
                                                {
                                                    Match _Match;
                                                    if ((pCatchComment.Match(strLine).Success))
                                                    {
                                                        // Kommentare
                                                        _Match = pCatchComment.Match(strLine);
                                                        strCache = _Match.Groups[0].Value;
                                                    }
                                                    else if ((OldRegExp3.Match(strLine).Success))
                                                    {
                                                        // hier Sektionen...(Neue Sektion beginnt)
                                                        _Match = OldRegExp3.Match(strLine);
                                                        strSection = Strings.Trim(_Match.Groups[1].Value);
                                                        objSection = AddSection(strSection);
                                                    }

                                                    else if (Operators.CompareString(Strings.Left(Strings.Trim(strLine), 1), "[", false) == 0 & Operators.CompareString(Strings.Right(Strings.Trim(strLine), 1), "]", false) == 0)
                                                    {

                                                        // alternatives einscannen wenn exp nicht geht 

                                                        // hier Sektionen...(Neue Sektion begint)
                                                        string strOldValueSection = "";

                                                        strOldValueSection = "";

                                                        // Fallback for bracket lines that the section
                                                        // pattern rejects, such as "[A]". One leading "["
                                                        // and one trailing "]" are removed and the rest is
                                                        // trimmed, so "[A]" gives section "A".
                                                        strOldValueSection = Strings.Trim(strLine);
                                                        if ((Operators.CompareString(strOldValueSection, "", false) != 0))
                                                        {
                                                            // entfernen den ersten
                                                            if ((Operators.CompareString(Strings.Left(strOldValueSection, 1), "[", false) == 0))
                                                            {
                                                                strOldValueSection = Strings.Trim(Strings.Right(strOldValueSection, Strings.Len(strOldValueSection) - 1));
                                                            }

                                                            // entfernen den letzten
                                                            if ((Operators.CompareString(Strings.Right(strOldValueSection, 1), "]", false) == 0))
                                                            {
                                                                strOldValueSection = Strings.Trim(Strings.Left(strOldValueSection, Strings.Len(strOldValueSection) - 1));
                                                            }

                                                            strSection = strOldValueSection;
                                                            objSection = AddSection(strOldValueSection);
                                                        }
                                                    }

                                                    else if (OldRegExp2.Match(strLine).Success && objSection != null)
                                                    {
                                                        // hier die Schlüssel...(Neue Wert-Zuweisung beginnt)
                                                        //Key=Value

                                                        string sKeyName_ = "";
                                                        // Key lines count only after a section header has
                                                        // set objSection, so lines before the first header
                                                        // are dropped.
                                                        string sKeyValue = "";
                                                        int SplitCount = 0;

                                                        // With exactly one "=" the regex groups are used.
                                                        // With more, the key is taken before the first "="
                                                        // and the value after it, so "u=a=b" gives key "u"
                                                        // and value "a=b". Both ways split at the first "=".
                                                        SplitCount = Strings.Split(strLine, "=", -1, CompareMethod.Binary).Length;
                                                        if (SplitCount == 2)
                                                        {
                                                            _Match = OldRegExp2.Match(strLine);
                                                            sKeyName_ = Strings.Trim(_Match.Groups[1].Value);
                                                            sKeyValue = Strings.Trim(_Match.Groups[2].Value);
                                                        }
                                                        else
                                                        {
                                                            sKeyName_ = Strings.Trim(Strings.Split(strLine, "=", -1, CompareMethod.Binary)[0]);
                                                            sKeyValue = Strings.Trim(Strings.Right(strLine, Strings.Len(strLine) - Strings.InStr(strLine, "=", CompareMethod.Binary)));
                                                        }

                                                        //Addkey prüft ob der key neu ist oder schon existiert und setzt es dann entsprechend
                                                        objSection.AddKey(sKeyName_).Value = sKeyValue;
                                                        NewMemCon = NewMemCon + strLine + "\r\n";

                                                        // Else bedeutet falsches Format - ignoriert aber Datei korrekt lesbar.
                                                    }

                                                }

                                            }

                                            // Counts as a cache hit only when at least one section
                                            // resulted. Otherwise the disk read below runs as
                                            // well.
                                            if (m_sections.Count > 0)
                                            {
                                                MemCacheHit = true;
                                                NewFileIsUsed = true;

                                                DataChanged = false;

                                                // A successful load writes the current seconds since
                                                // midnight to LastSecond in the fixed section.
                                                SetKeyValue("Selravio", "LastSecond", Conversions.ToString(PlainHelper.SecondsFromMidnight));

                                            }


                                        }


                                    }



                                }
                            }


                        }

                    }

                    // Disk path, used whenever the shared cache gave no sections.
                    if (MemCacheHit == false)
                    {


                        if (Operators.CompareString(sFileName, "", false) == 0)
                        {
                            sFileName = LastFileName;
                        }



                        // wenn nicht Mergemode, dann löschen
                        if ((bMerge == false))
                        {
                            DebugSectionCount = 0;
                            RemoveAllSections();
                        }

                        sBuffer = "";

                        if (File.Exists(sFileName) == true)
                        {

                            // A file of 10 bytes or less counts as empty, in the same way as a
                            // missing file. For example, an 8-byte file sets blnLoaded to true and
                            // starts the repair steps below.
                            if (new FileInfo(sFileName).Length > 10)
                            {
                                blnLoaded = false;
                            }
                            else
                            {
                                blnLoaded = true;
                            }
                        }
                        else
                            blnLoaded = true;


                        FileExistedOnOpen = true;

                        Information.Err().Clear();


                        //** 01.06.2014 wenn datei leer ist, stellen wir sie aus dem Backup wieder her.
                        if ((blnLoaded))
                        {
                            string ContentBackup = "";
                            // A backup is accepted only if it contains both the fixed section
                            // header and "LastSecond=", compared case-insensitively. Any other
                            // backup is treated as empty.
                            if (File.Exists(sFileName + ".backup") == true)
                            {
                                ContentBackup = File.ReadAllText(sFileName + ".backup");


                                // schaue ob es etwas zu sichern gibt.
                                if (ContentBackup == null)
                                {
                                    ContentBackup = "";
                                }
                                if (Operators.CompareString(ContentBackup, "", false) != 0)
                                {

                                    if (Strings.InStr(Strings.LCase(ContentBackup), Strings.LCase("[Selravio]"), CompareMethod.Binary) > 0)
                                    {
                                        if ((Strings.InStr(Strings.LCase(ContentBackup), Strings.LCase("LastSecond="), CompareMethod.Binary) <= 0) == true)
                                        {
                                            // sicherung muss ungültig sein
                                            ContentBackup = "";
                                        }
                                    }
                                    else
                                    {
                                        // "[Selravio]" nicht gefunden
                                        ContentBackup = "";
                                    }
                                }

                                if (Operators.CompareString(ContentBackup, "", false) != 0)
                                {
                                    // A valid backup replaces the empty or tiny file.
                                    File.Copy(sFileName + ".backup", sFileName, true);
                                }
                                else if (true == (AllowNewFile))
                                {
                                    // Without a valid backup, and only with AllowNewFile set, a
                                    // minimal file with just the fixed section and the current
                                    // LastSecond is written.
                                    File.WriteAllText(sFileName, "[Selravio]" + "\r\n" + "LastSecond=" + Conversions.ToString(PlainHelper.SecondsFromMidnight) + "\r\n");
                                }
                            }
                        }


                        // falls die Datei leer ist, neu anlegen
                        if ((blnLoaded))
                        {

                            // This check runs whether or not AllowNewFile is set. A file that is
                            // still missing or no more than 10 bytes is replaced by the minimal
                            // two-line file, which is longer than 10 bytes and so gets read below.
                            if (File.Exists(sFileName) == true)
                            {
                                if (new FileInfo(sFileName).Length > 10)
                                {
                                    blnLoaded = false;
                                }
                                else
                                {
                                    File.WriteAllText(sFileName, "[Selravio]" + "\r\n" + "LastSecond=" + Conversions.ToString(PlainHelper.SecondsFromMidnight) + "\r\n");
                                }
                            }
                            else
                            {
                                File.WriteAllText(sFileName, "[Selravio]" + "\r\n" + "LastSecond=" + Conversions.ToString(PlainHelper.SecondsFromMidnight) + "\r\n");
                            }
                        }

                        if (false == File.Exists(sFileName))
                        {
                            // DD 19.11.2013
                        }
                        else if (new FileInfo(sFileName).Length > 10)
                        {
                            // jetzt  OPENen und einlesen

                            int xloopcount = 0;

                            xloopcount = 1;
                            // Up to 5 attempts to open the file, 19 ms apart, to get past brief
                            // locks held by other writers.
                            do
                            {
                                if (objStream == null)
                                {
                                }
                                else
                                {
                                    objStream = null;
                                }
                                Information.Err().Clear();

                                try
                                {
                                    // Code page 1252 applies only when no byte order mark is
                                    // found. This StreamReader constructor detects a byte order
                                    // mark on its own.
                                    objStream = new StreamReader(sFileName, Encoding.GetEncoding(1252));
                                }
                                catch (Exception ex1)
                                {
                                    ProjectData.SetProjectError(ex1);
                                    objStream = null;
                                    ProjectData.ClearProjectError();
                                }
                                //try to solve locking problems
                                if (objStream != null & Information.Err().Number == 0)
                                {
                                    break;
                                }
                                System.Threading.Thread.Sleep(19);

                                xloopcount += 1;
                            }
                            while (xloopcount <= 5);


                            // If all five attempts failed, nothing is read and the method returns
                            // false.
                            if (objStream != null)
                            {
                                while ((objStream.EndOfStream == false))
                                {
                                    DataChanged = false;
                                    // Unlike the cache path, each line is trimmed before control
                                    // characters are removed.
                                    string strLine = Strings.Replace(Strings.Trim(objStream.ReadLine()), "\0", "", 1, -1, CompareMethod.Binary);

                                    strLine = Strings.Replace(strLine, "\n", "", 1, -1, CompareMethod.Binary);
                                    strLine = Strings.Replace(strLine, "\r", "", 1, -1, CompareMethod.Binary);

                                    if (Operators.CompareString(Strings.Trim(sBuffer), "", false) == 0)
                                    {
                                        sBuffer = strLine;
                                    }

                                    if ((Operators.CompareString(strLine, string.Empty, false) != 0))
                                    {
                                        Match _Match;
                                        if ((pCatchComment.Match(strLine).Success))
                                        {
                                            // Kommentare
                                            _Match = pCatchComment.Match(strLine);
                                            strCache = _Match.Groups[0].Value;
                                        }
                                        else if ((OldRegExp3.Match(strLine).Success))
                                        {
                                            // hier Sektionen...(Neue Sektion begint)
                                            _Match = OldRegExp3.Match(strLine);
                                            strSection = Strings.Trim(_Match.Groups[1].Value);
                                            objSection = AddSection(strSection);
                                            // The cache text is rebuilt from section headers and
                                            // key lines only. Comments and blank lines are left
                                            // out, so the cached copy is a normalized version of
                                            // the file.
                                            NewMemCon = NewMemCon + strLine + "\r\n";
                                        }

                                        else if (Operators.CompareString(Strings.Left(Strings.Trim(strLine), 1), "[", false) == 0 & Operators.CompareString(Strings.Right(Strings.Trim(strLine), 1), "]", false) == 0)
                                        {

                                            // alternatives einscannen wenn exp nicht geht 

                                            // hier Sektionen...(Neue Sektion begint)
                                            string strOldValueSection = "";

                                            strOldValueSection = "";

                                            strOldValueSection = Strings.Trim(strLine);
                                            if ((Operators.CompareString(strOldValueSection, "", false) != 0))
                                            {
                                                // entfernen den ersten
                                                if ((Operators.CompareString(Strings.Left(strOldValueSection, 1), "[", false) == 0))
                                                {
                                                    strOldValueSection = Strings.Trim(Strings.Right(strOldValueSection, Strings.Len(strOldValueSection) - 1));
                                                }

                                                // entfernen den letzten
                                                if ((Operators.CompareString(Strings.Right(strOldValueSection, 1), "]", false) == 0))
                                                {
                                                    strOldValueSection = Strings.Trim(Strings.Left(strOldValueSection, Strings.Len(strOldValueSection) - 1));
                                                }

                                                strSection = strOldValueSection;
                                                objSection = AddSection(strOldValueSection);
                                                NewMemCon = NewMemCon + strLine + "\r\n";
                                            }


                                        }

                                        else if (OldRegExp2.Match(strLine).Success && objSection != null)
                                        {
                                            // hier die Schlüssel...(Neue Wert-Zuweisung beginnt)
                                            //Key=Value

                                            string sKeyName_ = "";
                                            string sKeyValue = "";
                                            int SplitCount = 0;

                                            SplitCount = Strings.Split(strLine, "=", -1, CompareMethod.Binary).Length;
                                            if (SplitCount == 2)
                                            {
                                                _Match = OldRegExp2.Match(strLine);
                                                sKeyName_ = Strings.Trim(_Match.Groups[1].Value);
                                                sKeyValue = Strings.Trim(_Match.Groups[2].Value);
                                            }
                                            else
                                            {
                                                sKeyName_ = Strings.Trim(Strings.Split(strLine, "=", -1, CompareMethod.Binary)[0]);
                                                sKeyValue = Strings.Trim(Strings.Right(strLine, Strings.Len(strLine) - Strings.InStr(strLine, "=", CompareMethod.Binary)));
                                            }

                                            //Addkey prüft ob der key neu ist oder schon existiert und setzt es dann entsprechend
                                            objSection.AddKey(sKeyName_).Value = sKeyValue;
                                            NewMemCon = NewMemCon + strLine + "\r\n";

                                            // Else bedeutet falsches Format - ignoriert aber Datei korrekt lesbar.
                                        }
                                    }
                                }

                                // CurrentEncoding is final only after reading has started, so it
                                // is taken after the loop. SaveOld writes back with this encoding.
                                FileEncoding = objStream.CurrentEncoding;
                                objStream.Close();

                                // The text is pushed to the shared cache as
                                // "seconds|process|text", and only when it differs from the last
                                // pushed text after trimming and lowercasing.
                                if (((DoNotUseMemCache == false) && ((Operators.CompareString(Strings.Trim(Strings.LCase(LastAddedMemcache)), "", false) == 0) || !(Operators.CompareString(Strings.Trim(Strings.LCase(LastAddedMemcache)), Strings.Trim(Strings.LCase(NewMemCon)), false) == 0))))
                                {
                                    // Zeitstempel | Prozess | Inhalt
                                    Add2Memcache("MemFile", "Cache", Conversions.ToString(PlainHelper.SecondsFromMidnight) + "|" + System.Diagnostics.Process.GetCurrentProcess().ProcessName + "|" + NewMemCon, "");
                                    LastAddedMemcache = NewMemCon;

                                }

                                DebugSectionCount = m_sections.Count;
                            }

                            objStream = null;
                            Information.Err().Clear();

                            // As with a cache hit, at least one section means success: LastSecond
                            // is stamped and DataChanged cleared.
                            if (m_sections.Count > 0)
                            {
                                SetKeyValue("Selravio", "LastSecond", Conversions.ToString(PlainHelper.SecondsFromMidnight));

                                NewFileIsUsed = true;
                                DataChanged = false;

                            }

                        }

                    }

                }
                catch (Exception ex)
                {
                    // On any failure the stream is closed, a restart flag is set in the registry,
                    // and an event is logged with id 324. NewFileIsUsed keeps whatever value it
                    // had reached.
                    ProjectData.SetProjectError(ex);
                    if (objStream != null)
                    {
                        objStream.Close();
                    }
                    // neu, damit wir im Fehlerfall ein Backup erhalten!
                    PlainHelper.set_RegistryRW_STR(@"HKLM\Software\Selravio\Solar\restart", true, true, "1");
                    string x = ex.Message;
                    PlainHelperThreadSafe.WriteEventLog4Solar(@"loadold: " + x, 324);
                    ProjectData.ClearProjectError();
                }


                // wichtig - Reihenfolge beachten
                Information.Err().Clear();
                return NewFileIsUsed;
            }

            /// <summary>
            ///    Schreibt die Datei
            /// </summary>
            /// <param name='sFileName' />
            public void Save(string sFileName = "")
            {

                //* Datei im Speicher auf die Platte schreiben
                //* Übergabeparameter: sFileName, Filename

                if (((FileLoaded) == false))
                {
                    //## 29.10.2012 versuch die Datei ggf. zu laden und dann zu überschreiben
                    Load();
                }

                // Writes only when the file is loaded and has changes. Saving an unloaded object
                // first tries Load, and the write still does not happen if that leaves FileLoaded
                // false. An empty name means LastFileName, and the first name given becomes
                // LastFileName. Exceptions from SaveTHREAD are swallowed.
                if ((FileLoaded == true) & (DataChanged == true))
                {
                    if (Operators.CompareString(sFileName, "", false) == 0)
                    {
                        sFileName = LastFileName;
                    }

                    if (Operators.CompareString(LastFileName, "", false) == 0)
                    {
                        LastFileName = sFileName;
                    }

                    try
                    {
                        // LG 29.06.2016: Schreiben in separatem Thread

                        SaveTHREAD(sFileName);
                    }

                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        string exm = ex.Message;
                        ProjectData.ClearProjectError();
                    }
                }


            }

            /// <summary>
            /// Schreibt die Datei physikalisch auf die Platte
            /// </summary>
            /// <param name='sFileName'></param>
            /// <returns></returns>
            private bool SaveOld(string sFileName = "")
            {

                string MemCon = "";

                Information.Err().Clear();

                bool TempResult = false;

                if (((Sections.Count == 0) | (FileLoaded == false) | (DataChanged == false)))
                {
                    TempResult = true;
                }

                // All three conditions must hold, and any VB error still pending blocks the write.
                if ((Sections.Count > 0) & (FileLoaded == true) & (DataChanged == true))
                {
                    if (Information.Err().Number == 0)
                    {

                        // Setze den letzten Zeitstempel auf jetzt

                        SetKeyValue("Selravio", "LastSecond", Conversions.ToString(PlainHelper.SecondsFromMidnight));


                        // At this point LastSecond has just been updated, so each save stamps the
                        // file with the current seconds since midnight.
                        string ConstFeIniLine4 = "";
                        string Zeile = "";

                        if (Operators.CompareString(sFileName, "", false) == 0)
                        {
                            sFileName = LastFileName;
                        }

                        int iFF = 0;

                        // DataChanged is checked again after the stamp has been set.
                        if (DataChanged == false)
                        {
                            TempResult = true;
                        }
                        else
                        {
                            string hGUID = PlainHelper.GUIDstr;

                            hGUID = Strings.Replace(hGUID, " ", "", 1, -1, CompareMethod.Binary);
                            hGUID = Strings.Replace(hGUID, "-", "", 1, -1, CompareMethod.Binary);

                            // Spaces and dashes are removed from the GUID, so "a.ini" gets a temp
                            // name of "a.ini." followed by the plain GUID. Because the name is
                            // unique, two writers never share a temp file.
                            string TMPFilePath = ((sFileName + ".") + hGUID);

                            try
                            {
                                CleanupFolder(ref TMPFilePath);


                                //** Jetzt drüberschreiben

                                if ((Strings.InStr(sFileName, ":", CompareMethod.Binary) > 0 & Strings.InStr(sFileName, "\\", CompareMethod.Binary) > 0))
                                {

                                    // Only drive-qualified paths containing ":" and "\" are
                                    // written. For any other path nothing is written and the
                                    // result stays false.
                                    StreamWriter objStream = null;

                                    iFF = 1;
                                    // Up to 5 attempts to create the temp writer, 199 ms apart, so
                                    // waits take about one second at most.
                                    do
                                    {
                                        if (objStream == null)
                                        {
                                        }
                                        else
                                        {
                                            objStream = null;
                                        }
                                        Information.Err().Clear();


                                        try
                                        {
                                            objStream = new StreamWriter(TMPFilePath, false, FileEncoding);
                                        }
                                        catch (Exception ex1)
                                        {
                                            ProjectData.SetProjectError(ex1);
                                            objStream = null;
                                            ProjectData.ClearProjectError();
                                        }


                                        //try to solve locking problems
                                        if (objStream != null & Information.Err().Number == 0)
                                        {
                                            break;
                                        }
                                        System.Threading.Thread.Sleep(199);
                                        iFF += 1;
                                    }
                                    while (iFF <= 5);




                                    // If no writer could be created, nothing is written and the
                                    // result stays false.
                                    if (objStream == null)
                                    {
                                        Information.Err().Clear();
                                    }
                                    else
                                    {
                                        // 06.08.2011 Wir positionieren den stream an den Anfang
                                        objStream.BaseStream.Seek(0, SeekOrigin.Begin);

                                        Information.Err().Clear();

                                        foreach (IniSection section_loopVariable in Sections)
                                        {
                                            var section = section_loopVariable;

                                            Zeile = "";

                                            // Section header line, for example "[A]". Headers
                                            // always go into the cache text.
                                            Zeile = string.Format("[{0}]", section.Name);

                                            if ((Operators.CompareString(Zeile, "", false) != 0))
                                            {
                                                MemCon = MemCon + Zeile + "\r\n";
                                                //Die Headerzeile
                                                objStream.WriteLine(Zeile);
                                            }


                                            foreach (IniSection.IniKey vbstrKey_loopVariable in section.Keys)
                                            {
                                                // leere Werte werden nicht geschrieben
                                                var vbstrKey = vbstrKey_loopVariable;
                                                // Keys whose value is empty are skipped, so setting
                                                // a key to "" removes it from the file at the next
                                                // save.
                                                if (!(Operators.CompareString(vbstrKey.Value, string.Empty, false) == 0))
                                                {
                                                    Zeile = "";
                                                    Zeile = string.Format("{0}={1}", vbstrKey.Name, vbstrKey.Value);
                                                    if ((Operators.CompareString(Zeile, "", false) != 0))
                                                    {
                                                        // Key lines go into the cache text only while the
                                                        // shared cache is in use.
                                                        if ((DoNotUseMemCache == false))
                                                        {
                                                            MemCon = MemCon + Zeile + "\r\n";
                                                        }
                                                        //Schlüssel/Value - Zeile
                                                        objStream.WriteLine(Zeile);
                                                    }
                                                }
                                            }
                                        }



                                        objStream.Flush();
                                        objStream.Close();
                                        objStream = null;

                                        // The same rule as in LoadOld: the text is pushed only
                                        // when it differs from the last pushed text.
                                        if (((DoNotUseMemCache == false) && ((Operators.CompareString(Strings.Trim(Strings.LCase(LastAddedMemcache)), "", false) == 0) || !(Operators.CompareString(Strings.Trim(Strings.LCase(LastAddedMemcache)), Strings.Trim(Strings.LCase(MemCon)), false) == 0))))
                                        {
                                            // Zeitstempel | Prozess | Inhalt
                                            Add2Memcache("MemFile", "Cache", Conversions.ToString(PlainHelper.SecondsFromMidnight) + "|" + System.Diagnostics.Process.GetCurrentProcess().ProcessName + "|" + MemCon, "");
                                            LastAddedMemcache = MemCon;
                                        }

                                        if ((File.Exists(TMPFilePath) == true))
                                        {
                                            // The temp file is copied over the target and the
                                            // target is then copied to ".backup", so after a
                                            // successful save the backup matches the new content
                                            // that LoadOld can restore from.
                                            File.Copy(TMPFilePath, sFileName, true);
                                            // 01.06.2014 copy backup
                                            File.Copy(sFileName, sFileName + ".backup", true);

                                            if (File.Exists(TMPFilePath))
                                            {
                                                File.Delete(TMPFilePath);
                                            }

                                            if (File.Exists(sFileName))
                                            {
                                                // More than 5 bytes counts as a written file. Only
                                                // then are changes marked saved and FileSaved
                                                // raised.
                                                if (new FileInfo(sFileName).Length > 5)
                                                {
                                                    DataChanged = false;
                                                    TempResult = true;

                                                    // The handler is copied to a local first so that a
                                                    // handler removed between the check and the call
                                                    // cannot cause a null call.
                                                    FileSavedEventHandler FileSavedEvent = FileSaved;
                                                    if (FileSavedEvent != null)
                                                    {
                                                        FileSavedEvent(ref sFileName);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // es hat etwas nicht geklapt
                                            PlainHelperThreadSafe.WriteEventLog4Solar("File Does not exist :" + sFileName, 6000);
                                        }

                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // On failure the event is logged, the temp file is cleaned up and
                                // deleted, and the method returns false.
                                ProjectData.SetProjectError(ex);
                                string exm = ex.Message;
                                PlainHelperThreadSafe.WriteEventLog4Solar("Write exception" + exm, 1000);
                                CleanupFolder(ref TMPFilePath);

                                if (File.Exists(TMPFilePath))
                                {
                                    File.Delete(TMPFilePath);
                                }

                                TempResult = false;
                                ProjectData.ClearProjectError();
                            }
                        }
                    }
                }
                else
                {
                    Information.Err().Clear();
                }

                Information.Err().Clear();
                return TempResult;

            }

            /// <summary>
            /// Returns false for null. Otherwise it marks the file changed before removing the
            /// section by name, and returns true even if no section had that name, because
            /// Hashtable.Remove ignores keys it does not contain. It loads the file first when the
            /// table does not exist yet.
            /// </summary>
            public bool RemoveSection(IniSection Section)
            {

                if (Section != null)
                {
                    if (m_sections == null)
                    {
                        Load();
                    }

                    DataChanged = true;
                    try
                    {
                        m_sections.Remove(Section.Name);

                        // zwischenspeicher zwischendurch freigeben
                        ClearCaches();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        var sErrMsg = ex.Message;
                        ProjectData.ClearProjectError();
                    }

                }
                return false;
            }

            public partial class IniSection
            {


                /// <summary>
                /// The owning file. SetName uses it to check the new name and to change the key of
                /// this section's entry in that file's table.
                /// </summary>
                private IniFile m_pIniFile;
                private string m_sSection;

                /// <summary>
                /// Maps key names to IniKey objects. It is public so that IniKey.SetName can change
                /// the key an entry is stored under.
                /// </summary>
                public Hashtable m_keys;

                /// <summary>Löscht den Schlüssel</summary>
                public bool RemoveKey(IniKey Key)
                {
                    // Returns true whenever Remove does not throw, including for a key whose name
                    // is not in the table. Failures are written to the trace output.
                    if (Key != null)
                    {
                        try
                        {
                            m_keys.Remove(Key.Name);
                            return true;
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            Trace.WriteLine(ex.Message);
                            ProjectData.ClearProjectError();
                        }
                    }
                    return false;
                }

                /// <summary>Kann die Sektion umbenennen</summary>
                public bool SetName(string sSection)
                {

                    // The name is trimmed, and an empty result returns false. A name used by
                    // another section also returns false, while renaming to the current name is
                    // allowed. For example, " B " renames section A to "B". The entry under the
                    // old name is removed before the new one is stored.
                    sSection = sSection.Trim();

                    if ((sSection.Length != 0))
                    {
                        IniSection pSection = m_pIniFile.GetSection(sSection);

                        // sektion exisitiert?
                        if ((object.ReferenceEquals(pSection, this) == false & pSection != null))
                        {
                            return false;
                        }
                        try
                        {
                            m_pIniFile.m_sections.Remove(m_sSection);
                            // Assigning through the indexer adds the entry or replaces one with
                            // the same name.
                            m_pIniFile.m_sections[sSection] = this;
                            m_sSection = sSection;
                            return true;
                        }

                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            ProjectData.ClearProjectError();
                        }

                    }
                    return false;
                }

                public partial class IniKey
                {
                    private string m_sKey;
                    private string m_sValue;
                    private IniSection m_section;


                    /// <summary>Benennt den Schlüssel um</summary>
                    public bool SetName(string sKey)
                    {
                        // Same rules as the section rename, applied to the table of the parent
                        // section: the name is trimmed, empty or taken names return false, the old
                        // entry is removed, and the key is stored under its new name.
                        sKey = sKey.Trim();
                        if ((sKey.Length != 0))
                        {
                            IniKey key = m_section.GetKey(sKey);

                            // neuer Key ist schon vorhanden, das geht nicht
                            if ((object.ReferenceEquals(key, this) == false & key != null))
                            {
                                return false;
                            }
                            try
                            {
                                m_section.m_keys.Remove(m_sKey);
                                m_section.m_keys[sKey] = this;
                                m_sKey = sKey;
                                return true;
                            }
                            catch (Exception ex)
                            {
                                ProjectData.SetProjectError(ex);
                                Trace.WriteLine(ex.Message);
                                ProjectData.ClearProjectError();
                            }

                        }
                        return false;
                    }

                }

            }


            /// <summary>
            /// Gates Save and SaveOld. RemoveSection sets it, a successful load clears it, and a
            /// save that wrote more than 5 bytes clears it.
            /// </summary>
            private bool DataChanged;
            private bool FileExistedOnOpen;


            // 17.08.2011 wie viele INI sections haben wir 

            private int DebugSectionCount;

            /// <summary>
            /// Default file name used by Save, SaveOld and LoadOld when they are given an empty
            /// name. Save sets it from the first name it is given.
            /// </summary>
            private string LastFileName;
            /// <summary>
            /// Save calls Load when this is false before it decides whether to write.
            /// </summary>
            private bool FileLoaded;

            // Um gleichzeitiges Laden oder Speichern zu verhindern
            private bool SaveLock;
            private bool LoadLock;



            private bool FolderCleanUpDone;

            /// <summary>
            /// When true, LoadOld skips the cache lookup, and both LoadOld and SaveOld skip pushing
            /// text to the shared cache.
            /// </summary>
            private bool DoNotUseMemCache;

            /// <summary>
            /// Shortcut references to the last used key and section. ClearCaches resets them.
            /// </summary>
            private IniSection.IniKey lastKey;
            private IniSection lastSection;
        }

    }
}
