/*
 * Keeps key/value settings in INI files and also mirrors file content into named shared memory
 * that any process using the same fixed prefix can read. The outer class sends each write, key
 * delete and section delete down one of three paths. The first is an in-memory IniFile flushed to
 * disk later, the second a stream cache flushed by DoWriteCacheFlush, and the third direct Win32
 * profile calls wrapped in WaitForLock and RemoveLockFile. IniFile parses text into a Hashtable of
 * IniSection objects, each holding a Hashtable of IniKey objects. It saves through a temp file
 * that is copied over the target and then to a .backup copy, and loading falls back to that backup
 * when the file is missing or tiny. Win32Cache stores serialized values in named page-file
 * mappings, each guarded by a named mutex built from the cache prefix and a cleaned key;
 * Win32Mutex and ApiHelper wrap the kernel calls behind this.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.Devices;
using System.Threading;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace EldeRia
{
    [Serializable]
    partial class INIDatei
    {

        /// <summary>
        /// Shared-memory cache, created on the first Add2Memcache or GetFromMemCache call and then
        /// reused. Each of those calls passes it by reference into a temporary IniFile that does
        /// the actual store or lookup.
        /// </summary>
        private Win32Cache MemCache;

        /// <summary>
        /// When true, only the direct ANSI write path in WertSchreiben turns every comma of the
        /// value into a dot, so 3,5 is written as 3.5. The object-cache, stream-cache and Unicode
        /// paths store the value with its commas.
        /// </summary>
        private bool ReplaceCommaWithDot;

        /// <summary>
        /// Full path of the INI file used by every write, delete, backup and flush. An empty string
        /// makes those methods set LastError, or do nothing, and return. SektionLöschen passes it
        /// by reference to the Win32 section delete.
        /// </summary>
        public string Pfad;

        /// <summary>
        /// Message of the most recent failure. Methods set it instead of throwing and nothing here
        /// clears it, so a caller who wants to know whether one call failed has to empty it before
        /// that call.
        /// </summary>
        public string LastError;

        public string Filename;

        /// <summary>
        /// Must be true for DoWriteCacheFlush to write the stream cache; the flush resets it once
        /// the stream is written and closed.
        /// </summary>
        private bool LastStreamChanged;

        /// <summary>
        /// Read by FlushObject2Disk and Flush_Object2Disk to decide whether the object cache needs
        /// saving; while it is false, both return without touching the disk.
        /// </summary>
        private bool DataChanged;

        /// <summary>
        /// Reader over the stream-cache content. It is replaced by the result of each
        /// WertSchreibenSTREAM, SchlüsselLöschenSTREAM or SektionLöschenSTREAM call, and
        /// DoWriteCacheFlush closes and clears it after writing.
        /// </summary>
        private System.IO.StreamReader LastStream;

        /// <summary>
        /// When true and UseObjectCache is false, writes and deletes go into LastStream instead of
        /// the file and reach disk only through DoWriteCacheFlush.
        /// </summary>
        private bool UseStreamWriteCache;

        private bool UseStreamReadCache;

        /// <summary>
        /// Busy flag for Flush_Object2Disk. It is set while a save runs, so an overlapping call
        /// returns false, and FlushObject2DiskTHREAD then waits and tries again instead of saving
        /// at the same time.
        /// </summary>
        private bool FlushObject2Disk_Lock;

        private string LastWertLesenResult;

        private string LastWertLesenSection;

        private string LastWertLesenValue;

        private string LastWertLesenPfad;

        private long ConstMaxLockWaitTimeMilliSEC;
        public bool NoAutoFlush;

        /// <summary>
        /// ANSI and Unicode profile readers. The section, key, default and file name go in by
        /// reference as VB-style strings, and the value is written into lpReturnedString, bounded
        /// by nSize characters. The int result is the number of characters copied.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileStringA([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSchlüsselName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDefault, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpReturnedString, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetPrivateProfileStringW([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpSchlüsselName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDefault, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpReturnedString, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        /// <summary>
        /// ANSI and Unicode writers for one key. Windows writes Unicode text only into a file that
        /// already starts with a Unicode byte order mark, and WertSchreiben creates such a file
        /// first when UseUniCode is set.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int WritePrivateProfileStringA([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpString, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int WritePrivateProfileStringW([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpString, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        /// <summary>
        /// Same entry point as WritePrivateProfileStringA, declared with int key and value
        /// arguments. SektionLöschen passes 0 for both, which the call reads as null pointers, and
        /// a null key name makes Windows remove the whole section with all its keys.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int DeletePrivateProfileSection([MarshalAs(UnmanagedType.VBByRefStr)] ref string Section, int NoKey, int NoSetting, [MarshalAs(UnmanagedType.VBByRefStr)] ref string FileName);

        /// <summary>
        /// Fills the byte buffer with the file's section names. Each name ends with a null byte and
        /// the list ends with a second one; the result is the number of bytes copied, not counting
        /// the final null.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSectionNamesA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileSectionNames(byte[] lpszReturnBuffer, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        /// <summary>
        /// Section readers in ANSI and Unicode form. The buffer receives every key=value line of
        /// one section, separated by nulls, as raw bytes that the caller has to decode with the
        /// matching encoding.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSectionA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileSectionString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, byte[] lpszReturnBuffer, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSectionA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileSectionStringA([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, byte[] lpszReturnBuffer, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSectionW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetPrivateProfileSectionStringW([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, byte[] lpszReturnBuffer, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        /// <summary>
        /// The IniFile that Flush_Object2Disk saves and FlushObject2Disk returns. The setter is
        /// marked Synchronized, so assignments lock on this INIDatei instance, while reads take no
        /// lock.
        /// </summary>
        private IniFile LastIniFileObject
        {
            [DebuggerNonUserCode()]
            get
            {
                return _LastIniFileObject;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _LastIniFileObject = value;
            }
        }

        [AccessedThroughProperty("LastIniFileObject")]
        private IniFile _LastIniFileObject;

        /// <summary>
        /// When true, writes and deletes go to the in-memory IniFile through the ...OBJ methods,
        /// and DoWriteCacheFlush saves them through FlushObject2Disk. This mode is checked before
        /// the stream cache, so it wins when both are on.
        /// </summary>
        private bool UseObjectCache;

        /// <summary>
        /// Cached answer of CheckEnecsys. While it is false, every memcache call asks again; once
        /// it is true, it is not asked again for this instance.
        /// </summary>
        bool CacheServiceRunning;

        /// <summary>
        /// Set back to false right before each CheckEnecsys call in the memcache methods.
        /// </summary>
        bool DoNotUseMemCache;

        public bool DoNotRetryWhenRead;

        /// <summary>
        /// Switched on by a ForceUnicode argument of 1 in WertSchreiben and then kept for all later
        /// calls. In the direct write path it makes a missing file start as UTF-16 instead of going
        /// through the ANSI branch.
        /// </summary>
        public bool UseUniCode;

        /// <summary>
        /// Stores a value in the shared cache under a section and key, both trimmed and lowercased,
        /// so later lookups ignore case and surrounding blanks. If only one of them is given it is
        /// used for both: ("", "Host") is stored under host/host, and if both are empty nothing is
        /// stored. CacheName defaults to MemCache. Every exception is swallowed, so the caller
        /// cannot tell whether the value arrived.
        /// </summary>
        public void Add2Memcache(string sSection, string sKey, string sValue, string CacheName = "")
        {
            try
            {
                {
                    // Created lazily with a fixed name prefix. All mapping and mutex names derive
                    // from this prefix, so instances in different processes that use it reach the
                    // same shared objects.
                    if (this.MemCache == null)
                    {
                        this.MemCache = new Win32Cache("Selravio.ini.Cache_");
                    }
                    if (!(this.MemCache == null))
                    {
                        // CheckEnecsys is asked only while the cached answer is false; if it
                        // answers false again, the method ends without storing.
                        if (!this.CacheServiceRunning)
                        {
                            this.DoNotUseMemCache = false;
                            this.CacheServiceRunning = this.CheckEnecsys();
                        }
                        if (this.CacheServiceRunning)
                        {
                            // A temporary IniFile bound to the shared cache performs the store and
                            // is dropped right after.
                            var lfobj = new IniFile(ref MemCache);
                            if (!(lfobj == null))
                            {
                                if (string.Compare(CacheName, "", false) == 0)
                                {
                                    CacheName = "MemCache";
                                }
                                // Only one of the two substitutions can apply: after the first one
                                // has filled the section from the key, both values are non-empty
                                // and the second test fails.
                                if (string.Compare(sSection, "", false) == 0 & string.Compare(sKey, "", false) != 0)
                                {
                                    sSection = sKey;
                                }
                                if (string.Compare(sKey, "", false) == 0 & string.Compare(sSection, "", false) != 0)
                                {
                                    sKey = sSection;
                                }
                                if (!((string.Compare(sSection, "", false) == 0) | (string.Compare(sKey, "", false) == 0)))
                                {
                                    lfobj.Add2Memcache(Strings.LCase(Strings.Trim(sSection)), Strings.LCase(Strings.Trim(sKey)), sValue, CacheName);
                                }
                                if (!(lfobj == null))
                                {
                                    lfobj = null;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded in the VB error state and cleared at once, leaving
                // nothing for the caller to see.
                ProjectData.SetProjectError(ex);
                string sError = ex.Message;

                Information.Err().Clear();
                ProjectData.ClearProjectError();
            }

        }
        /// <summary>
        /// Reads a value back using the same name rules as Add2Memcache: section and key are
        /// trimmed, lowercased and substituted for each other when one is empty. It returns an
        /// empty string when the cache cannot be created, when CheckEnecsys answers false, or on
        /// any exception. An empty result therefore cannot be told apart from a stored empty value.
        /// </summary>
        public string GetFromMemCache(string sSection, string sKey, string CacheName = "")
        {
            string sReturn;
            try
            {
                if (this.MemCache == null)
                {
                    this.MemCache = new Win32Cache("Selravio.ini.Cache_");
                }
                if (this.MemCache == null)
                {
                    sReturn = "";
                }
                else
                {
                    if (!this.CacheServiceRunning)
                    {
                        this.DoNotUseMemCache = false;
                        this.CacheServiceRunning = this.CheckEnecsys();
                    }
                    if (!this.CacheServiceRunning)
                    {
                        sReturn = "";
                    }
                    else
                    {

                        var lfobj = new IniFile(ref MemCache);
                        string sTemp = "";
                        sReturn = "";
                        if (!(lfobj == null))
                        {
                            if (string.Compare(CacheName, "", false) == 0)
                            {
                                CacheName = "MemCache";
                            }
                            if (string.Compare(sSection, "", false) == 0 & string.Compare(sKey, "", false) != 0)
                            {
                                sSection = sKey;
                            }
                            if (string.Compare(sKey, "", false) == 0 & string.Compare(sSection, "", false) != 0)
                            {
                                sKey = sSection;
                            }
                            // The lookup runs with the same lowercase, trimmed names that
                            // Add2Memcache stored under, so "Host " and "host" find the same
                            // entry.
                            sTemp = (lfobj.GetFromMemCache(Strings.LCase(Strings.Trim(sSection)), Strings.LCase(Strings.Trim(sKey)), CacheName));
                        }
                        sReturn = sTemp;

                        if (!(lfobj == null))
                        {
                            lfobj = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                string sError = ex.Message;
                sReturn = "";

                Information.Err().Clear();
                ProjectData.ClearProjectError();
            }


            return sReturn;
        }
        /// <summary>
        /// Writes pending cached changes to disk. In object-cache mode it hands over to
        /// FlushObject2Disk and returns. In stream-cache mode it writes LastStream only when
        /// LastStreamChanged is set. Exceptions are swallowed, so afterwards the file holds either
        /// the new content or the restored previous content.
        /// </summary>
        public void DoWriteCacheFlush()
        {
            try
            {
                string sPfadBevorSchreiben = "";
                string sBakPfad = "";
                if (UseObjectCache == true)
                {
                    FlushObject2Disk();
                    return;
                }
                if (UseStreamWriteCache == true & LastStreamChanged == true)
                {
                    // The flush target is Pfad as it stands when the flush starts.
                    if (string.Equals(sPfadBevorSchreiben, "") == true)
                    {
                        sPfadBevorSchreiben = this.Pfad;
                    }
                    if (string.Equals(sPfadBevorSchreiben, "") == false)
                    {
                        this.Pfad = sPfadBevorSchreiben;
                    }


                    if (LastStream != null)
                    {
                        // The current file is renamed to the same path plus .backup, replacing any
                        // older backup, so the previous content still exists while the stream is
                        // written. For example, x.ini becomes x.ini.backup.
                        if (System.IO.File.Exists(sPfadBevorSchreiben) == true)
                        {


                            sBakPfad = sPfadBevorSchreiben + ".backup";
                            if (System.IO.File.Exists(sBakPfad) == true)
                            {
                                System.IO.File.Delete(sBakPfad);

                            }
                            System.IO.File.Move(sPfadBevorSchreiben, sBakPfad);
                        }
                        FlushStream2Disk(ref LastStream, sPfadBevorSchreiben);
                        // If FlushStream2Disk left no file at the target, the backup is moved back
                        // so the previous content is not lost. sBakPfad stays empty when no file
                        // existed before the flush, and then nothing is restored.
                        if (string.Compare(sBakPfad, "", false) != 0 & System.IO.File.Exists(sPfadBevorSchreiben) == false & System.IO.File.Exists(sBakPfad) == true)
                        {
                            System.IO.File.Move(sBakPfad, sPfadBevorSchreiben);
                        }
                        // The reader is closed and cleared and the change flag reset, so the next
                        // stream-cache write starts from a new stream.
                        LastStream.Close();
                        LastStream = null;
                        LastStreamChanged = false;
                    }
                }
            }

            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);

                string sError = ex.Message;
                ProjectData.ClearProjectError();
            }

        }
        public void WertSchreiben(string Sektion, string Schlüssel, string Wert, [Optional, DefaultParameterValue("")] ref string ForceUnicode)
        {
            // An argument of 1 switches the instance to Unicode for this call and every later one;
            // any other value leaves UseUniCode as it was.
            if (string.Compare(ForceUnicode, "1", false) == 0)
            {
                this.UseUniCode = true;
            }
            Wert = Strings.Replace(Wert, "\"", "@@chr34@@", 1, -1, CompareMethod.Binary);
            if (UseObjectCache)
            {
                WertSchreibenOBJ(Sektion, Schlüssel, Wert);
            }
            else if (UseStreamWriteCache == true)
            {
                // The stream method returns the stream to use from now on, and that stream
                // replaces LastStream.
                this.LastStream = WertSchreibenSTREAM(Sektion, Schlüssel, Wert, ref this.LastStream, this.Pfad);
            }
            else
            {
                try
                {

                    // On the direct path any stream-cache reader is dropped here without being
                    // closed.
                    if (LastStream != null)
                    {
                        LastStream = null;
                    }
                    System.IO.StreamReader srLesen = null;
                    // The current value is read first, and the write is skipped when it already
                    // equals the new one. This saves a lock and a file write. The comparison is
                    // case-sensitive and uses the value after quote replacement.
                    string sWert2 = this.WertLesen(Sektion, Schlüssel, "", 1024, ref srLesen, ref ForceUnicode);
                    if (string.Compare(sWert2, Wert, false) != 0) 
                    {
                        if (this.UseUniCode)
                        {
                            // A missing file is created holding only the bytes FF FE, the UTF-16
                            // little-endian byte order mark. This makes the Windows profile writer
                            // store Unicode text in it.
                            if (string.Compare(this.Pfad, "", false) != 0)
                            {
                                if (System.IO.File.Exists(this.Pfad) == false)
                                {
                                    byte[] bContent = new byte[0];
                                    Array.Resize(ref bContent, 2);
                                    bContent[0] = 0xff;
                                    bContent[1] = 0xfe;
                                    System.IO.File.WriteAllBytes(this.Pfad, bContent);
                                }

                            }
                        }
                        else
                        {
                            // In the ANSI branch a missing file is only noted in LastError; the
                            // write still goes on, and the open below creates the file.
                            if (System.IO.File.Exists(this.Pfad) == false)
                            {
                                LastError = "Die Datei " + this.Pfad + "existiert nicht und wird neu angelegt";
                            }
                            int FNr = Microsoft.VisualBasic.FileSystem.FreeFile();
                            // Comma replacement happens here, after the unchanged-value check. A
                            // value such as 3,5 is therefore compared as 3,5 and written as 3.5.
                            if (this.ReplaceCommaWithDot)
                            {
                                if (Strings.InStr(Wert, ",", CompareMethod.Binary) > 0)
                                {

                                    Wert = Strings.Replace(Wert, ",", ".", 1, -1, CompareMethod.Binary);
                                }
                            }
                            // Opening the file in binary mode with a read-write lock and closing
                            // it at once creates the file if it is missing. It throws if another
                            // handle holds the file in a conflicting way, and the catch below
                            // turns that into LastError.
                            Microsoft.VisualBasic.FileSystem.FileOpen(FNr, this.Pfad, OpenMode.Binary, OpenAccess.ReadWrite, OpenShare.LockReadWrite, -1);
                            Microsoft.VisualBasic.FileSystem.FileClose(new int[]
                            {
                    FNr
                            });
                        }
                        if (string.Compare(this.Pfad, "", false) == 0)
                        {
                            LastError = "Pfad zur INI-Datei fehlt";
                            return;
                        }

                        // A missing parent folder ends the call with LastError set and nothing
                        // written.
                        if (string.Compare(this.Pfad, "", false) != 0)
                        {
                            string sverzeichnis = System.IO.Path.GetDirectoryName(this.Pfad);
                            if (System.IO.Directory.Exists(sverzeichnis) == false)
                            {
                                LastError = "Pfad zur INI-Datei existiet nicht";
                                return;
                            }
                            // WaitForLock and RemoveLockFile bracket the profile write, so other
                            // users of the same lock file see the INI file as busy during the
                            // write.
                            WaitForLock(Pfad);
                            this.WritePrivateProfileString(Sektion, Schlüssel, Wert, this.Pfad, ref ForceUnicode);
                            RemoveLockFile(Pfad);

                        }
                    }
                }

                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    this.LastError = ex.Message;

                    ProjectData.ClearProjectError();
                }
            }

            // The VB error state is cleared on every path, including after a failed write.
            Information.Err().Clear();


        }

        /// <summary>
        /// Deletes one key, routed like WertSchreiben: object cache first, then the stream cache,
        /// otherwise a direct call. Errors on the object-cache path are swallowed without touching
        /// LastError, while errors on the direct path are stored in it.
        /// </summary>
        public void SchlüsselLöschen(string Sektion, string Schlüssel)
        {
            if (UseObjectCache == true)
            {
                try
                {

                    SchlüsselLöschenOBJ(Sektion, Schlüssel);
                    return;
                }
                catch (Exception ex3)
                {
                    ProjectData.SetProjectError(ex3);
                    ProjectData.ClearProjectError();
                    return;
                }
            }
            if (this.UseStreamWriteCache == true)
            {
                this.LastStream = SchlüsselLöschenSTREAM(Sektion, Schlüssel, ref this.LastStream, Pfad);

            }
            else
            {
                try
                {
                    if (string.Compare(Pfad, "", false) == 0)
                    {
                        LastError = "Pfad zur INI-Datei fehlt";
                        return;
                    }

                    if (string.Compare(Pfad, "", false) != 0)
                    {
                        string sverzeichnis = System.IO.Path.GetDirectoryName(Pfad);
                        if (System.IO.Directory.Exists(sverzeichnis) == false)
                        {
                            LastError = "Pfad zur INI-Datei existiert nicht";
                            return;
                        }
                        WaitForLock(Pfad);
                        string sForceUnicode = "";
                        // A null value is passed to the same write wrapper WertSchreiben uses,
                        // inside the file lock.
                        WritePrivateProfileString(Sektion, Schlüssel, null, this.Pfad, ref sForceUnicode);
                        RemoveLockFile(Pfad);

                    }
                }


                catch (Exception ex4)
                {
                    ProjectData.SetProjectError(ex4);
                    this.LastError = ex4.Message;

                    ProjectData.ClearProjectError();
                }

            }

        }

        /// <summary>
        /// Deletes a whole section, routed like WertSchreiben. Unlike key deletion, the direct path
        /// requires the file itself to exist. Failures on the object-cache and direct paths are
        /// also written to the event log as information entries.
        /// </summary>
        public void SektionLöschen(string Sektion)
        {
            if (UseObjectCache == true)
            {
                try
                {

                    SektionLöschenObj(Sektion);
                    return;
                }
                catch (Exception ex3)
                {
                    ProjectData.SetProjectError(ex3);
                    PlainHelperThreadSafe.WriteEventLog("Problem 1 in Sektion Loeschen: " + ex3.Message, "Selravio", EventLogEntryType.Information);

                    ProjectData.ClearProjectError();

                    return;
                }
            }
            if (this.UseStreamWriteCache == true)
            {
                this.LastStream = SektionLöschenSTREAM(Sektion, ref this.LastStream, this.Pfad);

            }
            else
            {
                try
                {
                    if (string.Compare(Pfad, "", false) == 0)
                    {
                        LastError = "Pfad zur INI-Datei fehlt";
                        return;
                    }
                    if (System.IO.File.Exists(Pfad) == false)
                    {
                        LastError = "Pfad zur INI-Datei fehlt";
                        return;
                    }
                    if (string.Compare(Pfad, "", false) != 0)
                    {
                        WaitForLock(Pfad);
                        // Sektion and Pfad go in by reference as the declaration requires; with
                        // the key passed as null, Windows removes the section together with all
                        // its keys.
                        DeletePrivateProfileSection(ref Sektion, 0, 0, ref Pfad);
                        RemoveLockFile(Pfad);
                    }
                    // After a direct delete, any stream-cache reader is dropped without being
                    // closed.
                    if (LastStream == null)
                    {
                        return;
                    }
                    LastStream = null;
                }


                catch (Exception ex4)
                {
                    ProjectData.SetProjectError(ex4);
                    LastError = ex4.Message;
                    PlainHelperThreadSafe.WriteEventLog("Problem 2 in Sektion Loeschen: " + ex4.Message, "Selravio", EventLogEntryType.Information);

                    ProjectData.ClearProjectError();
                }

            }

        }

        /// <summary>
        /// Copies the INI file to Zielpfad, overwriting any file already there. Pending cache
        /// changes are flushed first so the copy contains them. A missing source file or target
        /// folder makes File.Copy throw, and the message ends up in LastError.
        /// </summary>
        public void BackupAnlegen(string Zielpfad)
        {
            DoWriteCacheFlush();
            try
            {
                if (string.Compare(Pfad, "", false) == 0)
                {
                    LastError = "Pfad zur INI-Datei fehlt";
                    return;
                }

                if (string.Compare(Pfad, "", false) != 0)
                {
                    string sverzeichnis = System.IO.Path.GetDirectoryName(Pfad);
                    if (System.IO.Directory.Exists(sverzeichnis) == false)
                    {
                        LastError = "Zielordner existiert nicht";
                        return;
                    }
                    WaitForLock(Pfad);
                    // The copy runs inside the file lock so no profile write through WertSchreiben
                    // can change the file halfway through the copy.
                    System.IO.File.Copy(this.Pfad, Zielpfad, true);
                    RemoveLockFile(Pfad);

                }
            }


            catch (Exception ex4)
            {
                ProjectData.SetProjectError(ex4);
                this.LastError = ex4.Message;

                ProjectData.ClearProjectError();
            }

        }

        /// <summary>
        /// Deletes the INI file after flushing pending cache changes. A file already missing before
        /// the lock sets LastError. The .backup file is left in place.
        /// </summary>
        public void DateiLöschen()
        {
            if (string.Compare(Pfad, "", false) == 0)
            {
                LastError = "Pfad zur INI-Datei fehlt";
                return;
            }

            if (string.Compare(Pfad, "", false) != 0)
            {
                DoWriteCacheFlush();
                try
                {
                    if (System.IO.File.Exists(Pfad) == true)
                    {
                        WaitForLock(Pfad);
                        // The existence check is repeated after WaitForLock because the file may
                        // have been removed while this call was waiting.
                        if (System.IO.File.Exists(Pfad) == true)
                        {
                            System.IO.File.Delete(Pfad);
                        }
                        RemoveLockFile(Pfad);
                    }
                    else
                    {
                        LastError = "Datei existiert nicht mehr";
                        return;
                    }


                }


                catch (Exception ex4)
                {
                    ProjectData.SetProjectError(ex4);
                    LastError = ex4.Message;

                    ProjectData.ClearProjectError();
                }
            }

        }

        /// <summary>
        /// Saves the object cache when DataChanged is set and returns LastIniFileObject, or null on
        /// an unexpected exception. The loop makes up to 100 passes. A pass whose flush throws
        /// sleeps 99 ms and tries again, and a pass that finishes ends the loop. While DataChanged
        /// is false, every pass does nothing until the count runs out. An empty Pfad skips the
        /// loop.
        /// </summary>
        public IniFile FlushObject2Disk()
        {
            int jReTry = 0;
            bool bDataChanged = false;
            try
            {
                if (string.Compare(Pfad, "", false) != 0)
                {

                    bDataChanged = false;
                    jReTry = 1;
                    do
                    {
                        try
                        {


                            // DataChanged is read fresh on every pass, so a change made by another
                            // caller between passes is still picked up.
                            bDataChanged = this.DataChanged;

                        }
                        catch (Exception ex9)
                        {
                            ProjectData.SetProjectError(ex9);
                            bDataChanged = false;
                            ProjectData.ClearProjectError();
                        }

                        if (bDataChanged == true)
                        {
                            try
                            {
                                FlushObject2DiskTHREAD();
                                break;

                            }
                            catch (Exception ex9)
                            {
                                ProjectData.SetProjectError(ex9);
                                string sError = ex9.Message;
                                Thread.Sleep(99);
                                ProjectData.ClearProjectError();
                            }
                        }

                        jReTry += 1;
                    }
                    while (jReTry <= 100);
                }
                return this.LastIniFileObject;
            }
            catch (Exception ex3)
            {
                ProjectData.SetProjectError(ex3);
                string sError = ex3.Message;
                ProjectData.ClearProjectError();
                return null;
            }

        }

        /// <summary>
        /// Calls Flush_Object2Disk until it reports true, at most 50 times with 19 ms pauses in
        /// between. A save blocked by the busy flag is therefore retried for about 950 ms in all.
        /// Nothing is attempted when Pfad is empty, and failures are swallowed, so the caller
        /// cannot see whether the save happened.
        /// </summary>
        private void FlushObject2DiskTHREAD()
        {
            int iReTry = 0;
            string sTxt = "";
            try
            {
                bool working = false;
                bool TestPfad = false;
                string sPfad = "";
                try
                {
                    if (string.Compare(Pfad, "", false) != 0)
                    {

                        sPfad = Pfad;
                        TestPfad = true;
                    }

                 
                }
                catch (Exception ex9)
                {
                    ProjectData.SetProjectError(ex9);
                    string sError = ex9.Message;
                    ProjectData.ClearProjectError();
                }
                if (TestPfad == true)
                {
                    iReTry = 1;
                    do
                    {
                        try
                        {
                            working = this.Flush_Object2Disk();

                        }
                        catch (Exception ex8)
                        {
                            ProjectData.SetProjectError(ex8);
                            working = false;
                            string sError = ex8.Message;
                            ProjectData.ClearProjectError();
                        }

                        if (working == true)
                        {
                            break;
                        }
                        Thread.Sleep(19);
                        iReTry = checked(iReTry + 1);
                    }
                    while (iReTry <= 50);
                }
            }

            catch (Exception ex8)
            {
                ProjectData.SetProjectError(ex8);
                string sError = ex8.Message;
                ProjectData.ClearProjectError();
            }

        }

        /// <summary>
        /// Returns true when there is nothing to save or the save succeeded. It returns false when
        /// another save holds the busy flag or when the save threw. Writing happens only with
        /// UseObjectCache set, LastIniFileObject present and a rooted Pfad; in every other case it
        /// returns true without writing.
        /// </summary>
        private bool Flush_Object2Disk()
        {
            bool Flush_Object2Disk = true;

            if (this.DataChanged == false)
            {
                Flush_Object2Disk = true;

            }
            if (this.FlushObject2Disk_Lock == true)
            {
                Flush_Object2Disk = false;
            }

            if (this.FlushObject2Disk_Lock == false
                &
                this.DataChanged == true
                )



            {
                // The flag is set before the save and cleared after it, so overlapping calls see
                // the object as busy and return false.
                FlushObject2Disk_Lock = true;
                if (DataChanged == true)
                {
                    string sBakPfad = "";
                    if (this.UseObjectCache == true)
                    {
                        if (LastIniFileObject != null)
                        {
                            if (string.Compare(Pfad, "") != 0 & System.IO.Path.IsPathRooted(Pfad))
                            {
                                try
                                {
                                    // Backup rule. With no .backup present, the current file is
                                    // copied only if its text has something besides blanks, so an
                                    // empty or blank file never becomes the backup. An existing
                                    // backup is refreshed only when it is zero bytes long and the
                                    // current file is not. A non-empty backup is otherwise left as
                                    // it is.
                                    sBakPfad = Pfad + ".backup";

                                    if (System.IO.File.Exists(sBakPfad) == false)
                                    {
                                        if (System.IO.File.Exists(Pfad) == true)
                                        {
                                            if (new System.IO.FileInfo(Pfad).Length > 0L)
                                            {
                                                if (System.IO.File.Exists(sBakPfad) == false)
                                                {
                                                    string sText = System.IO.File.ReadAllText(Pfad);
                                                    if (string.Compare(Strings.Trim(sText), "", false) != 0)
                                                    {


                                                        System.IO.File.Copy(Pfad, sBakPfad, true);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The VB error state is cleared so the Err().Number check
                                        // in the next line starts from zero.
                                        Information.Err().Clear();
                                        if (new System.IO.FileInfo(sBakPfad).Length == 0 & Information.Err().Number == 0 & System.IO.File.Exists(Pfad) == true)
                                        {
                                            if (new System.IO.FileInfo(Pfad).Length > 0)
                                            {
                                                System.IO.File.Copy(Pfad, sBakPfad, true);
                                            }
                                        }
                                    }




                                    // The save runs whether or not a backup was made. An exception
                                    // here makes the method return false, and
                                    // FlushObject2DiskTHREAD then retries.
                                    LastIniFileObject.Save(Pfad);

                                }
                                catch (Exception ex82)
                                {
                                    ProjectData.SetProjectError(ex82);
                                    string sError = ex82.Message;
                                    Flush_Object2Disk = false;
                                    ProjectData.ClearProjectError();
                                }

                            }
                        }
                    }
                }

                // The flag is cleared after every attempt, successful or not; the catch around the
                // save keeps exceptions from skipping this line.
                this.FlushObject2Disk_Lock = false;
            }

            return Flush_Object2Disk;

        }

        public partial class IniFile
        {
            /// <summary>
            /// Handler type for FileSaved; the saved path is passed by reference.
            /// </summary>
            public delegate void FileSavedEventHandler(ref string IniFileName);

            /// <summary>
            /// Raised by SaveOld only after the temp file has been copied over the target and the
            /// target is longer than 5 bytes.
            /// </summary>
            public event FileSavedEventHandler FileSaved;
            private Win32Cache Memcache;
            private bool IsLoadingSaving;
            /// <summary>
            /// Text this object last pushed to the shared cache from LoadOld or SaveOld. A new push
            /// is skipped when the text matches it after trimming and lowercasing, so unchanged
            /// content is not serialized again.
            /// </summary>
            private string LastAddedMemcache;
            private const bool Debugging = false;
            /// <summary>
            /// Sections keyed by name. IniSection.SetName re-keys entries here directly, and
            /// RemoveSection removes them by the section's current name.
            /// </summary>
            private System.Collections.Hashtable m_sections;
            /// <summary>
            /// Path used by LoadOld and Save when they are given an empty file name; Save fills it
            /// from its argument while it is still empty.
            /// </summary>
            private string LastFileName;
            /// <summary>
            /// Set by edits such as RemoveSection and IniSection.RemoveKey. SaveOld writes only
            /// while it is true and clears it after a successful save, and LoadOld clears it after
            /// parsing.
            /// </summary>
            private bool DataChanged;
            private bool FileExistedOnOpen;
            /// <summary>
            /// Number of sections after the last read from disk; set to zero whenever LoadOld
            /// replaces the sections.
            /// </summary>
            private int DebugSectionCount;
            /// <summary>
            /// Save calls Load while this is false and writes only once it is true.
            /// </summary>
            private bool FileLoaded;
            private bool SaveLock;
            private bool LoadLock;
            private bool FolderCleanUpDone;
            private bool DoNotUseMemCache;
            /// <summary>
            /// Remembered section and key, reset by ClearCaches; RemoveSection calls it so that
            /// neither can still refer to a removed section.
            /// </summary>
            private IniSection lastSection;
            private IniSection.IniKey lastKey;
            // the encoding the file was read in (by its byte order mark, else the ANSI code page), written back the same
            private System.Text.Encoding FileEncoding = System.Text.Encoding.GetEncoding(1252);

            /// <summary>
            /// Forgets lastSection and lastKey, clearing the VB error state before and after.
            /// </summary>
            public void ClearCaches()
            {
                Information.Err().Clear();

                lastSection = null;
                lastKey = null;
                Information.Err().Clear();
            }

            /// <summary>
            /// Fills m_sections from the shared cache if it holds a copy for this file name,
            /// otherwise from the file on disk, and returns true when at least one section was
            /// read. With bMerge the existing sections stay and new ones are added; without it they
            /// are removed first. Both paths update the LastSecond key of a fixed marker section
            /// after loading. Any exception writes 1 to a registry value, writes an event log
            /// entry, and leaves the result as far as it had got.
            /// </summary>
            private bool LoadOld(string sFileName, bool bMerge = false, bool AllowNewFile = false)
            {
                string sFirstLine = "";
                int iThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
                bool bDoFileLoad = false, bDataLoaded = false;
                string sError = "", SavedMemCache = "";
                System.IO.StreamReader sr = null;
                try
                {
                    string sCurSection = "", sTemplate = "", sLastContent = "";
                    IniSection pCurSection = null;
                    // re1 matches comment lines, which start with # after optional blanks. re2
                    // matches a bracketed name whose first and last characters are not blanks or
                    // brackets; this needs at least two characters, so [A] fails it and reaches
                    // the bracket fallback below. re3 matches key=value lines, with group 1 the
                    // key without trailing blanks and group 2 the text after the =.
                    Regex re1 = new Regex("^([\\s]*#.*)", (RegexOptions.IgnoreCase | RegexOptions.Singleline));
                    Regex re2 = new Regex("^[\\s]*\\[[\\s]*([^\\[\\s].*[^\\s\\]])[\\s]*\\][\\s]*$", (RegexOptions.IgnoreCase | RegexOptions.Singleline));
                    Regex re3 = new Regex("^\\s*([^=]*[^\\s])[^=]*=(.*)", (RegexOptions.IgnoreCase | RegexOptions.Singleline));


                    // An empty name means the file last loaded or saved by this object.
                    if (string.Compare(sFileName, "", false) == 0)
                    {
                        sFileName = LastFileName;
                    }
                    {
                        if (DoNotUseMemCache == false)
                        {
                            // The shared copy is looked up with the file path as cache name and
                            // has the form seconds|process|content. For 3600|app|[A] followed by a
                            // line break and k=v, the first split yields 3600 and the text is cut
                            // by 4+1 characters. The second split yields app, and the remaining
                            // two lines are parsed.
                            SavedMemCache = Convert.ToString(GetFromMemCache("MemFile", "Cache", sFileName));
                        }
                        else { SavedMemCache = ""; }
                        string LastChanging = "";
                        string sProcName = "";
                        if (string.Compare(SavedMemCache, "", false) != 0 & Strings.InStr(SavedMemCache, "|") > 0)
                        {
                            LastChanging = Strings.Split(SavedMemCache, "|")[0];
                            if (string.Compare(LastChanging, "", false) != 0)
                            {
                                SavedMemCache = Strings.Right(SavedMemCache, Strings.Len(SavedMemCache) - Strings.Len(LastChanging) - 1);

                                if (Strings.InStr(SavedMemCache, "|") > 0)
                                {
                                    sProcName = Strings.Split(SavedMemCache, "|")[0];
                                    if (string.Compare(sProcName, "", false) != 0)
                                    {
                                        SavedMemCache = Strings.Right(SavedMemCache, Strings.Len(SavedMemCache) - Strings.Len(sProcName) - 1);

                                        if (Strings.InStr(SavedMemCache, "\r\n") > 0)
                                        {
                                            string[] LinesSaved2 = Strings.Split(SavedMemCache, "\r\n");

                                            if (LinesSaved2.Length > 0)
                                            {
                                                if (bMerge == false)
                                                {
                                                    DebugSectionCount = 0;
                                                    // Without bMerge the old sections are removed before
                                                    // the shared copy is parsed. A shared copy that
                                                    // yields no section therefore leaves the object
                                                    // empty, and the file is read next.
                                                    this.RemoveAllSections();
                                                }

                                                foreach (var LineSaved in LinesSaved2)
                                                {

                                                    // DataChanged is reset on each line and again after
                                                    // the loop, so content taken from the shared copy
                                                    // does not count as an edit.
                                                    DataChanged = false;
                                                    string sLine = LineSaved;
                                                    // Null characters and stray line-break characters
                                                    // are stripped. Lines from the shared copy are not
                                                    // trimmed first, but the leading \s* in re1, re2 and
                                                    // re3 accepts leading blanks.
                                                    sLine = Strings.Replace(sLine, '\0'.ToString(), "", 1, -1, CompareMethod.Binary);
                                                    sLine = Strings.Replace(sLine, '\n'.ToString(), "", 1, -1, CompareMethod.Binary);
                                                    sLine = Strings.Replace(sLine, '\r'.ToString(), "", 1, -1, CompareMethod.Binary);
                                                    if (string.Compare(Strings.Trim(sFirstLine), "", false) == 0)
                                                    {
                                                        sFirstLine = sLine;
                                                    }


                                                    if (string.Compare(sLine, string.Empty, false) != 0)
                                                    {

                                                        Match _Match = null;
                                                        if (re1.Match(sLine).Success)
                                                        {
                                                            _Match = re1.Match(sLine);
                                                            // A comment line changes only sCurSection.
                                                            // pCurSection stays as it was, so keys after a
                                                            // comment still go into the section before it.
                                                            sCurSection = _Match.Groups[0].Value;
                                                        }
                                                        else if (re2.Match(sLine).Success)
                                                        {
                                                            _Match = re2.Match(sLine);
                                                            sCurSection = _Match.Groups[1].Value.Trim();
                                                            pCurSection = this.AddSection(sCurSection);
                                                        }
                                                        else if (string.Compare(Strings.Left(Strings.Trim(sLine), 1), "[", false) == 0 & string.Compare(Strings.Right(Strings.Trim(sLine), 1), "]", false) == 0)
                                                        {
                                                            sTemplate = "";
                                                            sTemplate = Strings.Trim(sLine);
                                                            if (string.Compare(sTemplate, "", false) != 0)
                                                            {

                                                                if (string.Compare(Strings.Left(sTemplate, 1), "[", false) == 0)
                                                                {
                                                                    sTemplate = Strings.Trim(Strings.Right(sTemplate, Strings.Len(sTemplate) - 1));
                                                                }
                                                                if (string.Compare(Strings.Right(sTemplate, 1), "]", false) == 0)
                                                                {
                                                                    sTemplate = Strings.Trim(Strings.Left(sTemplate, Strings.Len(sTemplate) - 1));
                                                                }
                                                                sCurSection = sTemplate;

                                                                pCurSection = this.AddSection(sTemplate);


                                                            }
                                                        }
                                                        else if (re3.Match(sLine).Success & pCurSection != null)
                                                        {
                                                            string sKey = "";
                                                            string sValue = "";
                                                            int SplitCount = 0;
                                                            SplitCount = Strings.Split(sLine, "=").Length;
                                                            // With exactly one = the regex groups give the key
                                                            // and value. With more, the key is the text before
                                                            // the first = and the value is everything after it.
                                                            // For url=a=b, length 7 minus position 4 of the
                                                            // first = leaves the last 3 characters, so the key
                                                            // is url and the value a=b.
                                                            if (SplitCount == 2)
                                                            {
                                                                _Match = re3.Match(sLine);
                                                                sKey = Strings.Trim(_Match.Groups[1].Value);
                                                                sValue = Strings.Trim(_Match.Groups[2].Value);

                                                            }
                                                            else
                                                            {
                                                                sKey = Strings.Trim(Strings.Split(sLine, "=")[0]);
                                                                sValue = Strings.Trim(Strings.Right(sLine, Strings.Len(sLine) - Strings.InStr(sLine, "=")));
                                                            }
                                                            pCurSection.AddKey(sKey).Value = sValue;


                                                            sLastContent = sLastContent + sLine + "\r\n";
                                                        }
                                                    }
                                                }

                                                // The shared copy counts only if it produced at
                                                // least one section; in that case the file on disk
                                                // is not read at all.
                                                if (this.m_sections.Count > 0)
                                                {
                                                    bDataLoaded = true;
                                                    bDoFileLoad = true;
                                                    DataChanged = false;

                                                    SetKeyValue("Selravio", "LastSecond", Convert.ToString(PlainHelper.SecondsFromMidnight));
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }

                    // Fallback to the file on disk when the shared copy was missing, malformed or
                    // produced no section.
                    if (bDataLoaded == false)
                    {
                        if (string.Compare(sFileName, "", false) == 0)
                        {
                            sFileName = LastFileName;
                        }
                        if (bMerge == false)
                        {
                            DebugSectionCount = 0;
                            this.RemoveAllSections();
                        }
                        sCurSection = "";
                        // A file counts as empty when it is missing or at most 10 bytes long.
                        bool filesize0 = false;
                        if (System.IO.File.Exists(sFileName))
                        {
                            if (new System.IO.FileInfo(sFileName).Length > 10L)
                            {
                                filesize0 = false;
                            }
                            else { filesize0 = true; }

                        }
                        else { filesize0 = true; }

                        FileExistedOnOpen = true;

                        Information.Err().Clear();

                        // For an empty file the .backup is restored, but only if it contains both
                        // the fixed marker section header and its LastSecond= key, compared in
                        // lowercase. Otherwise, when a backup exists but fails this check and
                        // AllowNewFile is set, a stub holding only that section is written.
                        if (filesize0)
                        {
                            string sBakInhalt = "";
                            if (System.IO.File.Exists(sFileName + ".backup") == true)
                            {
                                sBakInhalt = System.IO.File.ReadAllText(sFileName + ".backup");
                                if (sBakInhalt == null)
                                {
                                    sBakInhalt = "";
                                }
                                if (string.Compare(sBakInhalt, "", false) != 0)
                                {
                                    if (Strings.InStr(Strings.LCase(sBakInhalt), Strings.LCase("[Selravio]"), CompareMethod.Binary) > 0)
                                    {
                                        if (Strings.InStr(Strings.LCase(sBakInhalt), Strings.LCase("LastSecond="), CompareMethod.Binary) <= 0)
                                        {
                                            sBakInhalt = "";
                                        }
                                    }
                                    else
                                    {
                                        sBakInhalt = "";
                                    }
                                }
                                if (string.Compare(sBakInhalt, "", false) != 0)
                                {
                                    System.IO.File.Copy(sFileName + ".backup", sFileName, true);
                                }
                                else if (AllowNewFile == true)
                                {
                                    System.IO.File.WriteAllText(sFileName, "[Selravio]\r\nLastSecond=" + PlainHelper.SecondsFromMidnight + "\r\n");
                                }
                            }
                        }

                        // Whatever happened above, a file still missing or at most 10 bytes long
                        // is replaced by the stub. The reading below therefore always has a file
                        // with at least one section.
                        if (System.IO.File.Exists(sFileName))
                        {
                            if (new System.IO.FileInfo(sFileName).Length > 10L)
                            {
                                filesize0 = false;
                            }
                            else
                            {
                                System.IO.File.WriteAllText(sFileName, "[Selravio]\r\nLastSecond=" + PlainHelper.SecondsFromMidnight + "\r\n");
                            }
                        }
                        else
                        {
                            System.IO.File.WriteAllText(sFileName, "[Selravio]\r\nLastSecond=" + PlainHelper.SecondsFromMidnight + "\r\n");
                        }

                        if (new System.IO.FileInfo(sFileName).Length > 10L)
                        {
                            // Opening is tried up to 5 times with 19 ms pauses. If another process
                            // keeps the file locked, the method gives up after about 95 ms with no
                            // sections read.
                            int iReTry = 1;
                            do
                            {

                                if (sr != null)
                                {
                                    sr.Close();
                                    sr = null;
                                }

                                Information.Err().Clear();
                                try
                                {
                                    sr = new System.IO.StreamReader(sFileName, System.Text.Encoding.GetEncoding(1252));
                                }
                                catch (Exception ex1)
                                {
                                    ProjectData.SetProjectError(ex1);
                                    sr = null;
                                    ProjectData.ClearProjectError();
                                }
                                if (sr != null && Information.Err().Number == 0)
                                {
                                    break;
                                }
                                System.Threading.Thread.Sleep(19);
                                iReTry++;
                            }
                            while (iReTry <= 5);
                            if (sr != null)
                            {
                                while (sr.EndOfStream == false)
                                {
                                    DataChanged = false;
                                    // Each line is trimmed and cleared of null and line-break
                                    // characters before it is matched.
                                    string sTxt = sr.ReadLine().Trim().Replace("\0", "").Replace("\n", "").Replace("\r", "");

                                    if (string.Compare(Strings.Trim(sFirstLine), "", false) == 0)
                                    {
                                        sFirstLine = sTxt;
                                    }


                                    if (string.Compare(sTxt, string.Empty, false) != 0)
                                    {

                                        Match _Match = null;
                                        if (re1.Match(sTxt).Success)
                                        {
                                            _Match = re1.Match(sTxt);
                                            sCurSection = _Match.Groups[0].Value;
                                        }
                                        else if (re2.Match(sTxt).Success)
                                        {
                                            _Match = re2.Match(sTxt);
                                            sCurSection = _Match.Groups[1].Value.Trim();
                                            pCurSection = this.AddSection(sCurSection);
                                            // Section headers go into sLastContent exactly as
                                            // read, together with key lines. The text pushed to
                                            // the shared cache therefore has the same shape that
                                            // the shared-copy branch parses.
                                            sLastContent = sLastContent + sTxt + "\r\n";
                                        }
                                        else if (string.Compare(Strings.Left(Strings.Trim(sTxt), 1), "[", false) == 0 & string.Compare(Strings.Right(Strings.Trim(sTxt), 1), "]", false) == 0)
                                        {
                                            sTemplate = "";
                                            sTemplate = Strings.Trim(sTxt);
                                            if (string.Compare(sTemplate, "", false) != 0)
                                            {

                                                if (string.Compare(Strings.Left(sTemplate, 1), "[", false) == 0)
                                                {
                                                    sTemplate = Strings.Trim(Strings.Right(sTemplate, Strings.Len(sTemplate) - 1));
                                                }
                                                if (string.Compare(Strings.Right(sTemplate, 1), "]", false) == 0)
                                                {
                                                    sTemplate = Strings.Trim(Strings.Left(sTemplate, Strings.Len(sTemplate) - 1));
                                                }
                                                sCurSection = sTemplate;

                                                pCurSection = this.AddSection(sTemplate);
                                                sLastContent = sLastContent + sTxt + "\r\n";

                                            }
                                        }
                                        else if (re3.Match(sTxt).Success & pCurSection != null)
                                        {
                                            string sKey = "";
                                            string sValue = "";
                                            int SplitCount = 0;
                                            SplitCount = Strings.Split(sTxt, "=").Length;
                                            if (SplitCount == 2)
                                            {
                                                _Match = re3.Match(sTxt);
                                                sKey = Strings.Trim(_Match.Groups[1].Value);
                                                sValue = Strings.Trim(_Match.Groups[2].Value);

                                            }
                                            else
                                            {
                                                sKey = Strings.Trim(Strings.Split(sTxt, "=")[0]);
                                                sValue = Strings.Trim(Strings.Right(sTxt, Strings.Len(sTxt) - Strings.InStr(sTxt, "=")));
                                            }
                                            pCurSection.AddKey(sKey).Value = sValue;


                                            sLastContent = sLastContent + sTxt + "\r\n";
                                        }
                                    }
                                }
                                FileEncoding = sr.CurrentEncoding;
                                sr.Close();
                                // The parsed text is pushed to the shared cache only when it
                                // differs from what this object pushed last, comparing trimmed,
                                // lowercased text. Comments and unmatched lines are not part of
                                // it.
                                if (DoNotUseMemCache == false && ((string.Compare(Strings.Trim(Strings.LCase(LastAddedMemcache)), "", false) == 0) | (string.Compare(Strings.Trim(Strings.LCase(LastAddedMemcache)), Strings.Trim(Strings.LCase(sLastContent)), false) != 0)))
                                {
                                    // Stored as seconds since midnight, the current process name
                                    // and the text, separated by |, which is the form the top of
                                    // this method splits apart.
                                    Add2Memcache("MemFile", "Cache", Convert.ToString(PlainHelper.SecondsFromMidnight) + "|" + System.Diagnostics.Process.GetCurrentProcess().ProcessName + "|" + sLastContent);
                                    LastAddedMemcache = sLastContent;
                                }
                                DebugSectionCount = this.m_sections.Count;
                                sr = null;
                                Information.Err().Clear();
                                if (this.m_sections.Count > 0)
                                {
                                    SetKeyValue("Selravio", "LastSecond", Convert.ToString(PlainHelper.SecondsFromMidnight));
                                    bDataLoaded = true ;
                                    // DataChanged is cleared after the LastSecond update, so a
                                    // freshly loaded file does not count as changed.
                                    DataChanged = false;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex2)
                {
                    ProjectData.SetProjectError(ex2);
                    // The reader is closed on failure so the file is not left open for the next
                    // attempt.
                    if (sr != null)
                    {
                        sr.Close();
                    }

                    sError = ex2.Message;

                    PlainHelper.set_RegistryRW_STR(@"HKLM\Software\Selravio\Solar\restart", true, true, "1");
                    PlainHelperThreadSafe.WriteEventLog4Solar("loadold: " + sError, 324);
                    ProjectData.ClearProjectError();

                }

                Information.Err().Clear();
                return bDataLoaded;
            }
            /// <summary>
            /// Saves through SaveTHREAD when the file is loaded and has changes, loading it first
            /// if necessary. An empty sFileName falls back to LastFileName, and the first name used
            /// becomes LastFileName. Exceptions are swallowed.
            /// </summary>
            public void Save(string sFileName = "")
            {
                if (this.FileLoaded == false)
                {
                    this.Load();
                }
                if (this.FileLoaded & this.DataChanged == true)
                {
                    if (string.Compare(sFileName, "", false) == 0)
                    {
                        sFileName = this.LastFileName;
                    }
                    if (string.Compare(LastFileName, "", false) == 0)
                    {
                        LastFileName = sFileName;
                    }
                    try
                    {
                        SaveTHREAD(sFileName);

                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        string sError = ex.Message;
                        ProjectData.ClearProjectError();
                    }
                }
            }

            /// <summary>
            /// Writes the sections to a temp file next to the target, copies it over the target,
            /// copies the target to .backup and deletes the temp file. Returns true when there was
            /// nothing to write (no sections, not loaded or unchanged) or when the new target is
            /// longer than 5 bytes. Returns false after an exception, when the temp writer could
            /// not be opened, or when the copied file is too short.
            /// </summary>
            private bool SaveOld(string sFileName = "")
            {
                string sTxt = "";
                string sInhalt = "";

                Information.Err().Clear();
                bool SaveOld = false;

                if (Sections.Count == 0 | this.FileLoaded == false | this.DataChanged == false)
                {
                    SaveOld = true;
                }
                if (Sections.Count > 0 & this.FileLoaded == true & this.DataChanged == true)
                {
                    if (Information.Err().Number == 0)
                    {
                        // LastSecond is set from PlainHelper.SecondsFromMidnight before writing,
                        // so each saved file carries the value from its last save.
                        SetKeyValue("Selravio", "LastSecond", Convert.ToString(PlainHelper.SecondsFromMidnight));
                        string sTextAppend = "";
                        if (string.Compare(sFileName, "", false) == 0)
                        {
                            sFileName = this.LastFileName;
                        }
                        int iReTry = 0;

                        if (DataChanged == false)
                        {
                            SaveOld = true;
                        }
                        else
                        {
                            // The temp name is the target path, a dot and GUIDstr with spaces and
                            // dashes removed.
                            string sGuid = PlainHelper.GUIDstr;
                            sGuid = Strings.Replace(sGuid, " ", "", 1, -1, CompareMethod.Binary);
                            sGuid = Strings.Replace(sGuid, "-", "", 1, -1, CompareMethod.Binary);
                            string sTmpFileName = sFileName + "." + sGuid;
                            try
                            {
                                CleanupFolder(ref sTmpFileName);

                                if (System.IO.Path.IsPathRooted(sFileName))
                                {
                                    System.IO.StreamWriter sw1 = null;
                                    iReTry = 1;
                                    // The writer is opened up to 5 times with 199 ms pauses, about
                                    // one second in all, always in the encoding the file was read
                                    // with.
                                    do
                                    {
                                        if (sw1 != null)
                                        {
                                            sw1.Close();
                                            sw1 = null;
                                        }


                                        Information.Err().Clear();

                                        try
                                        {
                                            sw1 = new System.IO.StreamWriter(sTmpFileName, false, FileEncoding);
                                        }
                                        catch (Exception ex1)
                                        {
                                            ProjectData.SetProjectError(ex1);
                                            sw1 = null;
                                            ProjectData.ClearProjectError();
                                        }
                                        if ( sw1 != null && Information.Err().Number == 0)
                                        {
                                            break;
                                        }
                                        Thread.Sleep(199);
                                        iReTry = iReTry + 1;
                                    }
                                    while (iReTry <= 5);


                                    if (sw1 == null)
                                    {
                                        // With no writer, nothing is written, the method returns
                                        // false and DataChanged stays set.
                                        Information.Err().Clear();
                                    }
                                    else
                                    {
                                        // The writer was created with append off, so the file is
                                        // already empty and writing starts at its beginning.
                                        sw1.BaseStream.Seek(0L, System.IO.SeekOrigin.Begin);
                                        Information.Err().Clear();
                                        foreach (IniSection IS in Sections)
                                        {
                                            sTxt = "";

                                            sTxt = string.Format("[{0}]", IS.Name);
                                            if (string.Compare(sTxt, "", false) != 0)
                                            {
                                                sInhalt = sInhalt + sTxt + "\r\n";
                                                sw1.WriteLine(sTxt);

                                            }

                                            foreach (IniSection.IniKey IK in IS.Keys)
                                            {
                                                // Keys with an empty value are not written, so
                                                // saving drops them from the file.
                                                if (string.Compare(IK.Value, string.Empty, false) != 0)
                                                {

                                                    sTxt = "";
                                                    sTxt = string.Format("{0}={1}", IK.Name, IK.Value);
                                                    if (string.Compare(sTxt, "", false) != 0)
                                                    {
                                                        // Key lines go into the shared-cache text only while
                                                        // the cache is in use; section headers are always
                                                        // added.
                                                        if (DoNotUseMemCache == false)
                                                        {
                                                            sInhalt = sInhalt + sTxt + "\r\n";

                                                        }
                                                        sw1.WriteLine(sTxt);

                                                    }

                                                }
                                            }
                                        }

                                        sw1.Flush();
                                        sw1.Close();
                                        sw1 = null;

                                        if (DoNotUseMemCache == false && ((string.Compare(Strings.Trim(Strings.LCase(LastAddedMemcache)), "", false) == 0) | (string.Compare(Strings.Trim(Strings.LCase(LastAddedMemcache)), Strings.Trim(Strings.LCase(sInhalt)), false) != 0)))
                                        {
                                            Add2Memcache("MemFile", "Cache", Convert.ToString(PlainHelper.SecondsFromMidnight) + "|" + System.Diagnostics.Process.GetCurrentProcess().ProcessName + "|" + sInhalt);
                                            LastAddedMemcache = sInhalt;
                                        }
                                        // Order matters. The target is replaced only after the
                                        // temp file is complete, and then the new target is copied
                                        // to .backup. The backup is therefore the file just saved,
                                        // and LoadOld can restore it if the target later turns up
                                        // empty.
                                        if (System.IO.File.Exists(sTmpFileName) == true)
                                        {
                                            System.IO.File.Copy(sTmpFileName, sFileName, true);

                                            System.IO.File.Copy(sFileName, sFileName + ".backup", true);

                                            if (System.IO.File.Exists(sTmpFileName) == true)
                                            {
                                                System.IO.File.Delete(sTmpFileName);

                                            }
                                            if (System.IO.File.Exists(sFileName) == true)
                                            {
                                                // More than 5 bytes counts as a successful save.
                                                // Only then is DataChanged cleared and FileSaved
                                                // raised with the path, which a handler may change.
                                                if (new System.IO.FileInfo(sFileName).Length > 5L)
                                                {
                                                    DataChanged = false;
                                                    SaveOld = true;

                                                    // The event is copied to a local before the null
                                                    // check, so a handler removed in between cannot lead
                                                    // to a call on null.
                                                    FileSavedEventHandler loFileSavedEvent = FileSaved;
                                                    if (loFileSavedEvent != null)
                                                    {
                                                        loFileSavedEvent(ref sFileName);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            PlainHelperThreadSafe.WriteEventLog4Solar("File Does not exist :" + sFileName, 6000);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex24)
                            {
                                // On failure the temp file is removed and false returned;
                                // DataChanged stays set, so the next save writes again.
                                ProjectData.SetProjectError(ex24);
                                PlainHelperThreadSafe.WriteEventLog4Solar("Write exception" + ex24.Message, 1000);

                                CleanupFolder(ref sTmpFileName);
                                if (System.IO.File.Exists(sTmpFileName) == true)
                                {

                                    System.IO.File.Delete(sTmpFileName);

                                }

                                SaveOld = false;
                                ProjectData.ClearProjectError();
                            }
                        }
                    }
                    else
                    {
                        Information.Err().Clear();
                    }
                }
                else
                {
                    Information.Err().Clear();

                }

                Information.Err().Clear();
                return SaveOld;
            }



            /// <summary>
            /// Removes a section by its current name. Returns true unless the argument is null or
            /// the removal throws. Hashtable.Remove does nothing for a name that is not present, so
            /// that case also returns true. DataChanged is set before the removal.
            /// </summary>
            public bool RemoveSection(IniSection Section)
            {
                if (Section != null)

                {
                    if (this.m_sections == null)
                    {
                        this.Load();
                    }
                    DataChanged = true;
                    try
                    {
                        this.m_sections.Remove(Section.Name);
                        ClearCaches();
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
            public partial class IniSection
            {

                /// <summary>
                /// Owning file. Key removal sets its DataChanged, and renaming re-keys this section
                /// in its m_sections.
                /// </summary>
                private INIDatei.IniFile m_pIniFile;

                private string m_sSection;

                /// <summary>
                /// Keys by name. The field is public so that IniKey.SetName can re-key its own
                /// entry.
                /// </summary>
                public System.Collections.Hashtable m_keys;

                /// <summary>
                /// Removes a key by name and marks the owning file as changed. Returns false for
                /// null or when the removal throws; a name that is not present still returns true.
                /// </summary>
                public bool RemoveKey(IniKey Key)
                {
                    if (Key != null)

                    {
                        try
                        {
                            this.m_keys.Remove(Key.Name);
                            this.m_pIniFile.DataChanged = true;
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

                /// <summary>
                /// Renames the section and re-keys it in the owner's table. The name is trimmed. An
                /// empty name, or one already used by a different section, returns false. A lookup
                /// that returns this same section passes the check, so renaming to its own name
                /// works.
                /// </summary>
                public bool SetName(string sSection)
                {

                    sSection = sSection.Trim();

                    if (sSection.Length != 0)

                    {
                        INIDatei.IniFile.IniSection pSection = this.m_pIniFile.GetSection(sSection);

                        if (((object)pSection != (object)this) && (pSection != null)) return false;

                        try
                        {
                            // The old entry is removed, the section is inserted under the new
                            // name, and only then does m_sSection change, so the table key and the
                            // stored name agree afterwards.
                            this.m_pIniFile.m_sections.Remove(this.m_sSection);

                            this.m_pIniFile.m_sections[sSection] = this;

                            this.m_sSection = sSection;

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

                    private INIDatei.IniFile.IniSection m_section;

                    /// <summary>
                    /// Same rules as IniSection.SetName, applied to the owning section's key table:
                    /// the name is trimmed, must not be empty, and must not be taken by another
                    /// key.
                    /// </summary>
                    public bool SetName(string sKey)
                    {

                        sKey = sKey.Trim();

                        if (sKey.Length != 0)
                        {
                            INIDatei.IniFile.IniSection.IniKey pKey = this.m_section.GetKey(sKey);

                            if (((object)pKey != (object)this) && (pKey != null)) return false;

                            try
                            {
                                this.m_section.m_keys.Remove(this.m_sKey);

                                this.m_section.m_keys[sKey] = this;

                                this.m_sKey = sKey;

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
        }

        #region Nur ein Wrinigmat

        /// <summary>
        /// Access flags for MapViewOfFile, combinable with bitwise OR. FILE_MAP_ALL_ACCESS has the
        /// same value as the local constant in Win32Cache.Assign.
        /// </summary>
        [Flags()]
        internal enum Win32FileMapAccess
        {

            FILE_MAP_COPY = 1,
            FILE_MAP_WRITE = 2,
            FILE_MAP_READ = 4,
            FILE_MAP_ALL_ACCESS = 983071
        }

        /// <summary>
        /// Win32 structures, constants and imports for mutexes, shared memory, security descriptors
        /// and error text. Win32Mutex and Win32Cache use the mutex, mapping, handle and message
        /// parts.
        /// </summary>
        internal class ApiHelper
        {
            internal struct ACCESS_ALLOWED_ACE
            {

                internal ACE_HEADER Header;

                internal int Mask;

                internal int SidStart;

            }

            /// <summary>
            /// Page protection passed to CreateFileMapping so that views of the mapping can be
            /// written.
            /// </summary>
            internal const int PAGE_READWRITE = 0x4;

            internal struct ACCESS_DENIED_ACE
            {

                internal ACE_HEADER Header;

                internal int Mask;

                internal int SidStart;

            }

            internal const int SECURITY_WORLD_RID = 0x0;

            internal const byte ACL_REVISION = 0x2;

            internal struct ACE_HEADER
            {

                internal byte AceStructure;

                internal byte AceFlags;

                internal short AceSize;

            }

            internal const int WRITE_DAC = 0x40000;

            internal const int WRITE_OWNER = 0x80000;

            internal const int GENERIC_ALL = 0x10000000;

            internal struct ACL
            {

                internal byte AclRevision;

                internal byte Sbz1;

                internal short AclSize;

                internal short AceCount;

                internal short Sbz2;

            }

            internal const int SECURITY_DESCRIPTOR_REVISION = 0x1;

            /// <summary>
            /// nLength must hold the structure size. A zero descriptor gives the object default
            /// security, and a zero bInheritHandle keeps the handle from being inherited by child
            /// processes.
            /// </summary>
            internal struct SECURITY_ATTRIBUTES
            {

                internal int nLength;

                internal int lpSecurityDescriptor;

                internal int bInheritHandle;

            }

            internal const int SYNCHRONIZE = 0x100000;

            internal const int STANDARD_RIGHTS_REQUIRED = 0xF0000;

            internal const int MUTANT_QUERY_STATE = 0x1;

            /// <summary>
            /// Combination of standard, synchronize and mutex rights; a C# constant may use
            /// constants declared after it, such as MUTEX_MODIFY_STATE.
            /// </summary>
            internal const int MUTEX_ALL_ACCESS = SYNCHRONIZE | STANDARD_RIGHTS_REQUIRED | MUTANT_QUERY_STATE | MUTEX_MODIFY_STATE;

            internal const int MUTEX_MODIFY_STATE = 0x1;

            internal struct SECURITY_DESCRIPTOR
            {

                internal byte Revision;

                internal byte Sbz1;

                internal int Control;

                internal int Owner;

                internal int Group;

                internal ACL Sacl;

                internal ACL Dacl;

            }

            /// <summary>
            /// Marshalled as exactly 6 bytes stored inline in the structure.
            /// </summary>
            internal struct SID_IDENTIFIER_AUTHORITY
            {

                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.U1)]
                internal byte[] Value;

            }

            /// <summary>
            /// Results of WaitForSingleObject that Win32Mutex.Wait tells apart. INFINITE, passed as
            /// the wait time, makes the wait never time out.
            /// </summary>
            internal const int WAIT_TIMEOUT = 0x102;

            internal const int INFINITE = -1;

            internal const int WAIT_ABANDONED = 0x80;

            internal const int STATUS_ABANDONED_WAIT_0 = 0x80;

            internal const int WAIT_OBJECT_0 = 0x0;

            internal const int STATUS_WAIT_0 = 0x0;

            [DllImport("advapi32.dll", EntryPoint = "InitializeSecurityDescriptor", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern int InitializeSecurityDescriptor(ref SECURITY_DESCRIPTOR pSecurityDescriptor, int dwRevision);

            [DllImport("advapi32.dll", EntryPoint = "SetSecurityDescriptorDacl", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern int SetSecurityDescriptorDacl(ref SECURITY_DESCRIPTOR pSecurityDescriptor, int bDaclPresent, IntPtr pDacl, int bDaclDefaulted);

            [DllImport("advapi32.dll", EntryPoint = "AllocateAndInitializeSid", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern int AllocateAndInitializeSid(ref SID_IDENTIFIER_AUTHORITY pIdentifierAuthority, byte nSubAuthorityCount, int nSubAuthority0, int nSubAuthority1, int nSubAuthority2, int nSubAuthority3, int nSubAuthority4, int nSubAuthority5, int nSubAuthority6, int nSubAuthority7, ref IntPtr lpPSid);

            [DllImport("advapi32.dll", EntryPoint = "GetLengthSid", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern int GetLengthSid(ref IntPtr pSid);

            [DllImport("advapi32.dll", EntryPoint = "IsValidSid", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern int IsValidSid(IntPtr pSid);

            [DllImport("advapi32.dll", EntryPoint = "InitializeAcl", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern int InitializeAcl(ref byte pAcl, int nAclLength, int dwAclRevision);

            [DllImport("advapi32.dll", EntryPoint = "AddAccessDeniedAce", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern int AddAccessDeniedAce(ref byte pAcl, int dwAceRevision, int AccessMask, IntPtr pSid);

            [DllImport("advapi32.dll", EntryPoint = "AddAccessAllowedAce", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern int AddAccessAllowedAce(ref byte pAcl, int dwAceRevision, int AccessMask, IntPtr pSid);

            /// <summary>
            /// Creates a named mutex, or opens the existing one if the name is already in use; the
            /// handle is returned as int, 0 on failure.
            /// </summary>
            [DllImport("kernel32", EntryPoint = "CreateMutexA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern int CreateMutex(ref SECURITY_ATTRIBUTES lpMutexAttributes, int bInitialOwner, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpName);

            [DllImport("advapi32.dll", EntryPoint = "FreeSid", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern void FreeSid(ref IntPtr pSid);

            [DllImport("advapi32.dll", EntryPoint = "GetSidIdentifierAuthority", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern IntPtr GetSidIdentifierAuthority(ref IntPtr pSid);

            [DllImport("kernel32", EntryPoint = "ReleaseMutex", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern int ReleaseMutex(int hMutex);

            [DllImport("kernel32", EntryPoint = "OpenMutexA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern int OpenMutex(int dwDesiredAccess, int bInheritHandle, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpName);

            [DllImport("kernel32", EntryPoint = "WaitForSingleObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal static extern int WaitForSingleObject(int hHandle, int dwMilliseconds);

            /// <summary>
            /// With hFile set to the invalid handle value -1, the mapping is backed by the paging
            /// file instead of a disk file. Its name makes it reachable from other processes.
            /// </summary>
            [DllImport("kernel32", EntryPoint = "CreateFileMappingA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            public static extern int CreateFileMapping(IntPtr hFile, ref SECURITY_ATTRIBUTES lpFileMappigAttributes, int flProtect, int dwMaximumSizeHigh, int dwMaximumSizeLow, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpName);

            [DllImport("kernel32", EntryPoint = "OpenFileMappingA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            public static extern int OpenFileMapping(int dwDesiredAccess, int bInheritHandle, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpName);

            [DllImport("kernel32", EntryPoint = "MapViewOfFile", CharSet = CharSet.Auto, SetLastError = true)]
            public static extern IntPtr MapViewOfFile(int hFileMappingObject, int dwDesiredAccess, int dwFileOffsetHigh, int dwFileOffsetLow, int dwNumberOfBytesToMap);

            /// <summary>
            /// Unmaps one view. The mapping object itself lives on as long as some handle to it is
            /// open.
            /// </summary>
            [DllImport("kernel32", EntryPoint = "UnmapViewOfFile")]
                internal static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

            [DllImport("kernel32", EntryPoint = "CloseHandle", SetLastError = true)]
            internal static extern bool CloseHandle(IntPtr hFile);

            [DllImport("kernel32", EntryPoint = "FormatMessage")]
            private static extern int FormatMessage(int dwFlags, IntPtr lpSource, int dwMessageId, int dwLanguageId, StringBuilder lpBuffer, int nSize, IntPtr Arguments);

            internal static int VarPtr(object o)
            {
                GCHandle h = default(GCHandle);

                h = GCHandle.Alloc(RuntimeHelpers.GetObjectValue(o), GCHandleType.Pinned);

                System.IntPtr Ptr = h.AddrOfPinnedObject();

                int result = Ptr.ToInt32();

                h.Free();

                return result;

            }

            private const int FORMAT_MESSAGE_FROM_SYSTEM = 0x1000;

            /// <summary>
            /// Turns a Win32 error code into the system message text, with language 0 letting the
            /// system choose, at most 1024 characters. FormatMessage returns 0 on failure, which
            /// yields an empty string.
            /// </summary>
            internal static string GetWin32ErrorMessage(int lcError)
            {
                StringBuilder Buffer = new StringBuilder(1024);

                int Length = FormatMessage(FORMAT_MESSAGE_FROM_SYSTEM, IntPtr.Zero, lcError, 0, Buffer, 1024, IntPtr.Zero);

                return Buffer.ToString(0, Length);

            }

        }

        /// <summary>
        /// Named Win32 mutex for locking across processes. Each Wait opens or creates the mutex and
        /// blocks until this thread owns it; Release gives up ownership and closes the handle.
        /// Win32Cache pairs Wait with Release and then Close in its finally blocks.
        /// </summary>
        internal sealed class Win32Mutex : IDisposable
        {
            /// <summary>
            /// Only the name is stored; no handle exists until Wait.
            /// </summary>
            public Win32Mutex(string lcName)
            {
                mMutex = 0;

                mName = "";

                mName = lcName;

            }

            private int mMutex;

            private string mName;

            /// <summary>
            /// Opens the mutex if it exists, or creates it without taking ownership (bInitialOwner
            /// 0), so ownership comes only from the wait in Wait. Each Wait calls this, and mMutex
            /// then holds the new handle.
            /// </summary>
            private void Create()
            {
                INIDatei.ApiHelper.SECURITY_ATTRIBUTES pSA = default(INIDatei.ApiHelper.SECURITY_ATTRIBUTES);

                pSA.nLength = System.Runtime.InteropServices.Marshal.SizeOf(pSA);

                pSA.bInheritHandle = 0;

                pSA.lpSecurityDescriptor = 0;
                mMutex = INIDatei.ApiHelper.CreateMutex(ref pSA, 0, ref mName);
                if (mMutex == 0)
                {
                    throw (new Exception("CreateMutex failed: " + System.Runtime.InteropServices.Marshal.GetLastWin32Error()));
                }
            }

            /// <summary>
            /// Blocks with no time limit. An abandoned mutex, left by a thread that ended while
            /// owning it, is reported as an exception instead of being treated as acquired.
            /// </summary>
            public void Wait()
            {
                Create();

                int ret = INIDatei.ApiHelper.WaitForSingleObject(mMutex, INIDatei.ApiHelper.INFINITE);

                switch (ret)
                {

                    case INIDatei.ApiHelper.WAIT_OBJECT_0:
                        return;

                    case INIDatei.ApiHelper.WAIT_TIMEOUT:
                        throw (new Exception("Timed out waiting for mutex-ownership."));

                    case INIDatei.ApiHelper.WAIT_ABANDONED:
                        throw (new Exception("WAIT_ABANDONED returned by WaitForSingleObject"));

                    default:
                        throw (new Exception("Unexpected result returned by WaitForSingleObject"));

                }

            }

            /// <summary>
            /// Does nothing when no handle is open. If ReleaseMutex fails, for example because the
            /// calling thread does not own the mutex, it throws with the Win32 error code and
            /// leaves the handle open.
            /// </summary>
            public void Release()
            {
                if (this.mMutex != 0)
                {

                    if (INIDatei.ApiHelper.ReleaseMutex(this.mMutex) == 0)
                    {
                        throw (new Exception("ReleaseMutex failed: " + System.Runtime.InteropServices.Marshal.GetLastWin32Error()));
                    }
                    INIDatei.ApiHelper.CloseHandle(new System.IntPtr(this.mMutex));
                    this.mMutex = 0;
                }
            }

            /// <summary>
            /// Closes a handle that is still open, without releasing ownership; the monitor on this
            /// object keeps two Dispose calls from closing the same handle twice.
            /// </summary>
            private void Dispose(bool lcDisposing)
            {
                Monitor.Enter(this);
                try
                {
                    if (this.mMutex != 0)
                    {

                        System.IntPtr pMutex = default(System.IntPtr);
                        pMutex = new System.IntPtr(this.mMutex);
                        INIDatei.ApiHelper.CloseHandle(pMutex);
                        this.mMutex = 0;
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this)             ;
                }
            }

            public void Dispose()
            {
                GC.SuppressFinalize(this);
                Dispose(true);
            }

            public void Close()
            {
                Dispose();
            }
        }

        /// <summary>
        /// Named shared-memory store for serializable values. Assign writes a value into a
        /// page-file mapping named from the cache prefix and the cleaned key, and keeps the mapping
        /// handle in m_objCache, because Windows destroys a named mapping once its last handle
        /// closes. Contents reads the value from any process while the mapping exists, and Remove
        /// and Dispose close the kept handles. Every access to a key is serialized by a named mutex
        /// built from the same prefix and key.
        /// </summary>
        public sealed class Win32Cache : IDisposable
        {

            public Win32Cache(string lcCacheName)
            {
                m_strCacheName = "";

                m_objCache = new System.Collections.Hashtable();

                m_strCacheName = lcCacheName;
            }

            /// <summary>
            /// Prefix for every mapping and mutex name of this cache.
            /// </summary>
            private string m_strCacheName;

            /// <summary>
            /// Maps each mapping name to the open mapping handle for values this instance assigned;
            /// Remove and Dispose close only these.
            /// </summary>
            private System.Collections.Hashtable m_objCache;

            /// <summary>
            /// Removes @, =, backslash and colon and trims the rest, so a:b=c becomes abc; the
            /// result goes into both object names. Null or empty input throws
            /// ArgumentNullException. A key made only of removed characters comes out empty, and
            /// ValidateKey rejects it in Assign and Contents.
            /// </summary>
            private void FormatLKEY(ref string lcKey)
            {
                if (object.Equals(lcKey, null) || (lcKey.Length == 0))

                {
                    throw (new System.ArgumentNullException("lcKey is null or empty."));
                }

                lcKey = Strings.Trim(Strings.Replace(lcKey, "@", "", 1, -1, CompareMethod.Binary));

                lcKey = Strings.Replace(lcKey, "=", "", 1, -1, CompareMethod.Binary);

                lcKey = Strings.Replace(lcKey, @"\", "", 1, -1, CompareMethod.Binary);

                lcKey = Strings.Trim(Strings.Replace(lcKey, ":", "", 1, -1, CompareMethod.Binary));
                lcKey = lcKey.Trim();

            }

            /// <summary>
            /// Rejects null or empty keys and keys longer than 100 characters after trimming; the
            /// trim is local and does not change the caller's key.
            /// </summary>
            private void ValidateKey(string lcKey)
            {
                if (object.Equals(lcKey, null) || (lcKey.Length == 0))

                {
                    throw (new System.ArgumentNullException("lcKey is null or empty."));
                }

                lcKey = lcKey.Trim();

                if (lcKey.Length > 100)
                {
                    throw (new System.ArgumentException("lcKey is too long."));
                }
            }

            /// <summary>
            /// Serializes lcData with BinaryFormatter and copies it into a new mapping laid out as
            /// a 4-byte length followed by the bytes: a 300-byte serialization gives a 304-byte
            /// mapping whose first int is 300. All of this runs while the key's mutex is held, so a
            /// reader never sees a half-written value. A value this instance already assigned under
            /// the key is removed first, and a null value throws.
            /// </summary>
            public void Assign(string lcKey, object lcData)
            {

                System.IntPtr dataPtr = default(System.IntPtr);

                System.IO.MemoryStream memStream = null;

                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binSerializer = null;

                Win32Mutex mutex = null;

                int hFileMapping = 0;

                FormatLKEY(ref lcKey);

                ValidateKey(lcKey);

                if (object.Equals(RuntimeHelpers.GetObjectValue(lcData), null))
                {
                    throw (new ArgumentNullException("lcData is null."));
                }

                try
                {

                    memStream = new System.IO.MemoryStream();

                    binSerializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                    binSerializer.Serialize(memStream, lcData);

                    memStream.Seek(0L, System.IO.SeekOrigin.Begin);

                    mutex = new Win32Mutex(GetMutexHandleName(lcKey));

                    mutex.Wait();

                    string sFileMapping = GetFileMappingName(lcKey);

                    if (this.m_objCache.ContainsKey(sFileMapping))
                    {

                        // Remove takes the same named mutex again. Win32 mutexes can be reacquired
                        // by the thread that already owns them, so this does not block, and
                        // Remove's release leaves this call's ownership in place.
                        Remove(lcKey);
                    }

                    ApiHelper.SECURITY_ATTRIBUTES sa = default(INIDatei.ApiHelper.SECURITY_ATTRIBUTES);

                    sa.nLength = System.Runtime.InteropServices.Marshal.SizeOf(sa);

                    sa.bInheritHandle = 0;
                    sa.lpSecurityDescriptor = 0;

                    // The handle value -1 asks for a mapping backed by the paging file.
                    System.IntPtr pDaclEx = new System.IntPtr(-1);

                    hFileMapping = INIDatei.ApiHelper.CreateFileMapping(pDaclEx, ref sa, INIDatei.ApiHelper.PAGE_READWRITE, 0, ((int)memStream.Length + 4), ref sFileMapping);

                    if (hFileMapping == 0)
                    {
                        throw (new System.IO.IOException("CreateFileMapping failed: " + INIDatei.ApiHelper.GetWin32ErrorMessage(System.Runtime.InteropServices.Marshal.GetLastWin32Error())));
                    }

                    // The handle stays open in m_objCache; closing it would destroy the mapping if
                    // no other process had it open.
                    this.m_objCache[sFileMapping] = hFileMapping;

                    const int FILE_MAP_ALL_ACCESS = 983071;

                    dataPtr = INIDatei.ApiHelper.MapViewOfFile(hFileMapping, FILE_MAP_ALL_ACCESS, 0, 0, ((int)memStream.Length + 4));

                    if (object.Equals(dataPtr, System.IntPtr.Zero))
                    {
                        throw (new System.IO.IOException("MapViewOfFile failed: " + INIDatei.ApiHelper.GetWin32ErrorMessage(System.Runtime.InteropServices.Marshal.GetLastWin32Error())));
                    }

                    // The length prefix goes at offset 0, and the serialized bytes follow from
                    // offset 4.
                    System.Runtime.InteropServices.Marshal.WriteInt32(dataPtr, 0, (int)memStream.Length);

                    int memPos = 4;

                    byte[] buffer = new byte[1024];

                    int n;

                    // Copies in 1024-byte chunks until a read returns less than a full chunk: 2500
                    // bytes take reads of 1024, 1024 and 452, while 2048 bytes end with a read of
                    // 0 that copies nothing.
                    do
                    {

                        n = memStream.Read(buffer, 0, buffer.Length);
                        if (n > 0)
                        {
                            System.Runtime.InteropServices.Marshal.Copy(buffer, 0, System.IntPtr.Add(dataPtr, memPos), n);
                            memPos = (memPos + n);
                        }
                    } while (n == buffer.Length);

                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);

                    string sError = ex.Message;

                    // Errors are passed on to the caller; the finally below still unmaps the view,
                    // releases and closes the mutex, and closes the stream.
                    throw;
                }
                finally
                {
                    // Only the view is unmapped here; the mapping handle itself stays open for
                    // later readers.
                    if (!object.Equals(dataPtr, System.IntPtr.Zero))
                    {
                        INIDatei.ApiHelper.UnmapViewOfFile(dataPtr);
                    }
                    if (!object.Equals(mutex, null))
                    {
                        mutex.Release();

                        mutex.Close();
                    }
                    if (!object.Equals(memStream, null))
                    {
                        memStream.Close();
                    }
                }

                return;
            }

            /// <summary>
            /// Returns the deserialized value for a key, or null when its stored length is 0. It
            /// holds the key's mutex for the whole read. It maps the first 4 bytes to learn the
            /// length, closes that view and handle, then opens the mapping again and maps length
            /// plus 4 bytes. A key with no mapping in any process throws IOException instead of
            /// returning null.
            /// </summary>
            public object Contents(string lcKey)
            {

                System.IntPtr dataPtr = default(System.IntPtr);

                Win32Mutex mutex = null;

                FormatLKEY(ref lcKey);

                ValidateKey(lcKey);

                mutex = new Win32Mutex(GetMutexHandleName(lcKey));
                string sFileMapping;

                int hFileMapping = default(int);

                System.IO.MemoryStream memStream = null;

                try
                {

                    mutex.Wait();

                    const int FILE_MAP_READ = 0x4;

                    const int bInheritHandle = 0;

                    sFileMapping = GetFileMappingName(lcKey);
                    hFileMapping = INIDatei.ApiHelper.OpenFileMapping(FILE_MAP_READ, bInheritHandle, ref sFileMapping);

                    // OpenFileMapping returns 0 when no mapping with that name exists in any
                    // process.
                    if (!(hFileMapping > 0))
                    {
                        throw (new System.IO.IOException("No cache named " + lcKey + " was found: " + INIDatei.ApiHelper.GetWin32ErrorMessage(System.Runtime.InteropServices.Marshal.GetLastWin32Error())));
                    }

                    System.IntPtr pHandle = default(System.IntPtr);

                    int Length = 0;

                    try
                    {

                        // Only the 4-byte header is mapped first, because the full size is not
                        // known until it has been read.
                        dataPtr = INIDatei.ApiHelper.MapViewOfFile(hFileMapping, FILE_MAP_READ, 0, 0, 4);

                        if (object.Equals(dataPtr, System.IntPtr.Zero))
                        {
                            throw (new System.IO.IOException("MapViewOfFailed failed: " + INIDatei.ApiHelper.GetWin32ErrorMessage(System.Runtime.InteropServices.Marshal.GetLastWin32Error())));
                        }

                        Length = System.Runtime.InteropServices.Marshal.ReadInt32(dataPtr);

                    }
                    finally
                    {
                        if (!object.Equals(memStream, null))
                        {
                            memStream.Close();
                        }

                        pHandle = new System.IntPtr(hFileMapping);

                        INIDatei.ApiHelper.CloseHandle(pHandle);
                        if (!object.Equals(dataPtr, System.IntPtr.Zero))
                        {
                            INIDatei.ApiHelper.UnmapViewOfFile(dataPtr);
                        }
                    }

                    if (Length == 0)
                    {
                        return null;
                    }

                    sFileMapping = GetFileMappingName(lcKey);
                    hFileMapping = INIDatei.ApiHelper.OpenFileMapping(FILE_MAP_READ, bInheritHandle, ref sFileMapping);

                    if (!(hFileMapping > 0))
                    {
                        throw (new System.IO.IOException("OpenFileMapping failed: " + INIDatei.ApiHelper.GetWin32ErrorMessage(System.Runtime.InteropServices.Marshal.GetLastWin32Error())));
                    }

                    try
                    {

                        dataPtr = INIDatei.ApiHelper.MapViewOfFile(hFileMapping, FILE_MAP_READ, 0, 0, Length + 4);

                        if (object.Equals(dataPtr, System.IntPtr.Zero))
                        {

                            int lastWin32Error = System.Runtime.InteropServices.Marshal.GetLastWin32Error();

                            throw (new System.IO.IOException(lastWin32Error.ToString()));
                        }

                        byte[] bContent = new byte[Length + 1];

                        pHandle = System.IntPtr.Add(dataPtr, 4);

                        // Exactly Length bytes are copied from offset 4, past the length prefix.
                        System.Runtime.InteropServices.Marshal.Copy(pHandle, bContent, 0, Length);

                        memStream = new System.IO.MemoryStream(bContent);

                        memStream.Seek(0L, System.IO.SeekOrigin.Begin);

                        // Deserialization goes through CacheValueBinder, so a stored value of a
                        // type it does not allow ends in SerializationException.
                        object oValue = RuntimeHelpers.GetObjectValue(new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter() { Binder = new CacheValueBinder() }.Deserialize(memStream));

                        memStream.Close();

                        return oValue;
                    }
                    finally
                    {

                        pHandle = new System.IntPtr(hFileMapping);

                        INIDatei.ApiHelper.CloseHandle(pHandle);
                        if (!object.Equals(dataPtr, System.IntPtr.Zero))
                        {
                            INIDatei.ApiHelper.UnmapViewOfFile(dataPtr);
                        }
                    }

                }
                finally
                {

                    mutex.Release();

                    mutex.Close();

                }

            }

            /// <summary>
            /// Closes the handle this instance holds for the key's mapping and forgets it. The
            /// mapping disappears only when no other handle, in this or another process, keeps it
            /// open. Keys this instance never assigned are ignored, and a key that cleans down to
            /// empty throws while the mutex name is built.
            /// </summary>
            public void Remove(string lcKey)
            {
                Win32Mutex mutex = null;

                FormatLKEY(ref lcKey);
                mutex = new Win32Mutex(GetMutexHandleName(lcKey));

                try
                {
                    string fileMapping;

                    mutex.Wait();

                    fileMapping = GetFileMappingName(lcKey);
                    if (this.m_objCache.ContainsKey(fileMapping))
                    {
                        System.IntPtr pHandle = default(System.IntPtr);

                        int lValue;
                        // m_objCache stores handles as boxed ints; they are converted back to an
                        // IntPtr for CloseHandle.
                        lValue = Conversions.ToInteger(this.m_objCache[fileMapping]);

                        pHandle = new System.IntPtr(lValue);

                        INIDatei.ApiHelper.CloseHandle(pHandle);

                        this.m_objCache.Remove(fileMapping);
                    }
                }
                finally
                {

                    mutex.Release();

                    mutex.Close();

                }

            }

            public void Dispose()
            {

                GC.SuppressFinalize(this);
                Dispose(true);

            }

            /// <summary>
            /// Removes every assigned key while holding a monitor on this object. The names are
            /// copied out first because Remove changes m_objCache during the loop. Each mapping
            /// name is cut back to its key by skipping the prefix plus mmf_: with prefix C_, the
            /// name C_mmf_abc is read from position 7 and gives abc.
            /// </summary>
            private void Dispose(bool lcDisposing)
            {
                Monitor.Enter(this);
                try
                {
                    if (lcDisposing && this.m_objCache.Count > 0)
                    {
                        string[] cacheKeys = new string[this.m_objCache.Count];

                        this.m_objCache.Keys.CopyTo(cacheKeys, 0);
                        int i = default(int);
                        for (i = 0; i <= cacheKeys.Length - 1; i++)
                            this.Remove(Strings.Mid(cacheKeys[i], Strings.Len(m_strCacheName + "mmf_") + 1));
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this)             ;
                }
            }

            /// <summary>
            /// Both name builders clean the key again, so a raw key and its cleaned form yield the
            /// same mapping and mutex names.
            /// </summary>
            private string GetFileMappingName(string lcKey)
            {
                FormatLKEY(ref lcKey);
                return m_strCacheName + "mmf_" + lcKey;
            }

            private string GetMutexHandleName(string lcKey)
            {
                FormatLKEY(ref lcKey);
                return m_strCacheName + "mutex_" + lcKey;

            }

            // lässt beim Lesen aus dem gemeinsamen Speicher nur einfache Werte zu
            private sealed class CacheValueBinder : System.Runtime.Serialization.SerializationBinder
            {
                /// <summary>
                /// Resolves the type from the type and assembly names in the stream and accepts it
                /// only when it is a primitive, string, decimal or DateTime. A type that cannot be
                /// found, or any other type, throws, which makes Deserialize fail.
                /// </summary>
                public override Type BindToType(string assemblyName, string typeName)
                {
                    Type found = Type.GetType(typeName + ", " + assemblyName, false);
                    if (found != null && (found.IsPrimitive || found == typeof(string) || found == typeof(decimal) || found == typeof(DateTime)))
                    {
                        return found;
                    }
                    throw new System.Runtime.Serialization.SerializationException("Type not allowed in cache: " + typeName);
                }
            }

        }
        #endregion
    }

}
