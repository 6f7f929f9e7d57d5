using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia
{
    partial class INIDatei
    {
        // The profile functions with plain string arguments. Mono copies a VBByRefStr back after the
        // call by decoding as many bytes as the string has characters as UTF-8, which throws when that
        // cut falls inside a character such as ß or 東 (after the file was written). Plain strings go in
        // as UTF-8 (A) or UTF-16 (W, CharSet.Unicode) and are not copied back; the text read comes back
        // in a buffer decoded after the call.
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileStringAnsi(string lpApplicationName, string lpSchlüsselName, string lpDefault, byte[] lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int WritePrivateProfileStringAnsi(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetPrivateProfileStringUnicode(string lpApplicationName, string lpSchlüsselName, string lpDefault, byte[] lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int WritePrivateProfileStringUnicode(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);

        // WritePrivateProfileStringA with a NULL value (deletes the key)
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int DeletePrivateProfileKey(string Section, string Key, int NoSetting, string FileName);

        public INIDatei()
        {
            Pfad = "";
            Filename = "";
            LastError = "";
            ConstMaxLockWaitTimeMilliSEC = 2000;
        }

        /// <summary>
        /// Opens the INI file Pfad. Without IniContent (null) every call goes to the file (plain mode);
        /// with an IniFile object it is loaded from Pfad and the calls work on it (object mode, written
        /// back by FlushObject2Disk). FileFromResource changes nothing.
        /// </summary>
        public INIDatei(string Pfad, bool UseUniCode, bool FileFromResource, ref IniFile IniContent) : this()
        {
            this.Pfad = Pfad;
            this.Filename = Pfad;
            this.UseUniCode = UseUniCode;
            if (IniContent != null)
            {
                IniContent.Load(Pfad, false, true);
                this.LastIniFileObject = IniContent;
                this.UseObjectCache = true;
            }
        }

        /// <summary>
        /// Value of [Sektion] Schlüssel, or Default when the key is missing or reading fails (the error
        /// goes to LastError). Unicode (W) is read when UseUniCode, ForceUnicode "1" or
        /// IniFileCache.DoForceUniCode is set. @@chr34@@ written by WertSchreiben comes back as ".
        /// </summary>
        public string WertLesen(string Sektion, string Schlüssel, string Default, int BufferSize, ref System.IO.StreamReader Stream, ref string ForceUnicode)
        {
            string sWert = Default;
            try
            {
                if (UseObjectCache)
                {
                    IniFile.IniSection pSection = LastIniFileObject.GetSection(Sektion);
                    IniFile.IniSection.IniKey pKey = pSection == null ? null : pSection.GetKey(Schlüssel);
                    if (pKey != null)
                    {
                        sWert = pKey.Value;
                    }
                }
                else if (UseStreamReadCache | UseStreamWriteCache)
                {
                    if (Stream == null)
                    {
                        Stream = LastStream;
                    }
                    string sGelesen = null;
                    IniTextBearbeiten(StreamText(ref Stream, Pfad), Sektion, Schlüssel, null, true, ref sGelesen);
                    if (sGelesen != null)
                    {
                        sWert = sGelesen;
                    }
                }
                else
                {
                    int iLänge;
                    if (UseUniCode | string.Compare(ForceUnicode, "1", false) == 0 | IniFileCache.DoForceUniCode)
                    {
                        byte[] aPuffer = new byte[2 * BufferSize];
                        iLänge = GetPrivateProfileStringUnicode(Sektion, Schlüssel, Default, aPuffer, BufferSize, Pfad);
                        sWert = Encoding.Unicode.GetString(aPuffer, 0, 2 * iLänge);
                    }
                    else
                    {
                        byte[] aPuffer = new byte[BufferSize];
                        iLänge = GetPrivateProfileStringAnsi(Sektion, Schlüssel, Default, aPuffer, BufferSize, Pfad);
                        sWert = Encoding.UTF8.GetString(aPuffer, 0, iLänge);
                    }
                }
                sWert = Strings.Replace(sWert, "@@chr34@@", "\"", 1, -1, CompareMethod.Binary);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                LastError = ex.Message;
                sWert = Default;
                ProjectData.ClearProjectError();
            }
            return sWert;
        }

        /// <summary>Writes (Wert null: deletes) the key through the profile API, W when Unicode is wanted.</summary>
        private void WritePrivateProfileString(string Sektion, string Schlüssel, string Wert, string Pfad, ref string ForceUnicode)
        {
            int iErgebnis;
            if (Wert == null)
            {
                iErgebnis = DeletePrivateProfileKey(Sektion, Schlüssel, 0, Pfad);
            }
            else if (UseUniCode | string.Compare(ForceUnicode, "1", false) == 0 | IniFileCache.DoForceUniCode)
            {
                iErgebnis = WritePrivateProfileStringUnicode(Sektion, Schlüssel, Wert, Pfad);
            }
            else
            {
                iErgebnis = WritePrivateProfileStringAnsi(Sektion, Schlüssel, Wert, Pfad);
            }
            if (iErgebnis == 0)
            {
                LastError = "WritePrivateProfileString: Fehler " + Marshal.GetLastWin32Error() + " bei " + Pfad;
            }
        }

        /// <summary>
        /// Takes the lock file Pfad.lock (created atomically, so one process at a time). A lock older
        /// than ConstMaxLockWaitTimeMilliSEC is left over from a process that ended: it is taken over.
        /// </summary>
        private void WaitForLock(string Pfad)
        {
            string sLockDatei = Pfad + ".lock";
            DateTime dStart = DateTime.Now;
            do
            {
                try
                {
                    new System.IO.FileStream(sLockDatei, System.IO.FileMode.CreateNew).Close();
                    return;
                }
                catch (System.IO.IOException ex)
                {
                    ProjectData.SetProjectError(ex);
                    Thread.Sleep(19);
                    ProjectData.ClearProjectError();
                }
            }
            while ((DateTime.Now - dStart).TotalMilliseconds <= ConstMaxLockWaitTimeMilliSEC);
            new System.IO.FileStream(sLockDatei, System.IO.FileMode.Create).Close();
        }

        private void RemoveLockFile(string Pfad)
        {
            try
            {
                System.IO.File.Delete(Pfad + ".lock");
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>Is the cache service (a process named Enecsys) running.</summary>
        private bool CheckEnecsys()
        {
            try
            {
                return Process.GetProcessesByName("Enecsys").Length > 0;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
                return false;
            }
        }

        private void WertSchreibenOBJ(string Sektion, string Schlüssel, string Wert)
        {
            LastIniFileObject.SetKeyValue(Sektion, Schlüssel, Wert);
            ObjektGeändert();
        }

        private void SchlüsselLöschenOBJ(string Sektion, string Schlüssel)
        {
            IniFile.IniSection pSection = LastIniFileObject.GetSection(Sektion);
            if (pSection != null && pSection.RemoveKey(pSection.GetKey(Schlüssel)))
            {
                ObjektGeändert();
            }
        }

        private void SektionLöschenObj(string Sektion)
        {
            if (LastIniFileObject.RemoveSection(LastIniFileObject.GetSection(Sektion)))
            {
                ObjektGeändert();
            }
        }

        // the object differs from the file now; written at once unless NoAutoFlush
        private void ObjektGeändert()
        {
            DataChanged = true;
            if (!NoAutoFlush)
            {
                FlushObject2Disk();
            }
        }

        private System.IO.StreamReader WertSchreibenSTREAM(string Sektion, string Schlüssel, string Wert, ref System.IO.StreamReader s, string Pfad)
        {
            return StreamÄndern(ref s, Pfad, Sektion, Schlüssel, Wert);
        }

        private System.IO.StreamReader SchlüsselLöschenSTREAM(string Sektion, string Schlüssel, ref System.IO.StreamReader s, string Pfad)
        {
            return StreamÄndern(ref s, Pfad, Sektion, Schlüssel, null);
        }

        private System.IO.StreamReader SektionLöschenSTREAM(string Sektion, ref System.IO.StreamReader s, string Pfad)
        {
            return StreamÄndern(ref s, Pfad, Sektion, null, null);
        }

        /// <summary>Writes the whole INI text of the stream to the file.</summary>
        private void FlushStream2Disk(ref System.IO.StreamReader s, string file)
        {
            System.IO.File.WriteAllText(file, StreamText(ref s, file), UseUniCode ? Encoding.Unicode : Encoding.Default);
        }

        // a new reader over the edited INI text (from s, or from the file when s is null)
        private System.IO.StreamReader StreamÄndern(ref System.IO.StreamReader s, string Pfad, string Sektion, string Schlüssel, string Wert)
        {
            string sGelesen = null;
            string sText = IniTextBearbeiten(StreamText(ref s, Pfad), Sektion, Schlüssel, Wert, false, ref sGelesen);
            LastStreamChanged = true;
            return new System.IO.StreamReader(new System.IO.MemoryStream(Encoding.UTF8.GetBytes(sText)), Encoding.UTF8);
        }

        private static string StreamText(ref System.IO.StreamReader s, string Pfad)
        {
            if (s == null)
            {
                return System.IO.File.Exists(Pfad) ? System.IO.File.ReadAllText(Pfad, Encoding.Default) : "";
            }
            s.BaseStream.Position = 0;
            s.DiscardBufferedData();
            return s.ReadToEnd();
        }

        /// <summary>
        /// Edits INI text as the profile API edits the file (names without regard to case): sets the
        /// key, appending it to its section or a new section; Wert null deletes the key, Schlüssel null
        /// the section. sGelesen gets the key's current value (null if there is none).
        /// </summary>
        private static string IniTextBearbeiten(string sText, string Sektion, string Schlüssel, string Wert, bool NurLesen, ref string sGelesen)
        {
            List<string> Zeilen = new List<string>(Strings.Split(Strings.Replace(sText, "\r\n", "\n", 1, -1, CompareMethod.Binary), "\n"));
            if (Zeilen.Count > 0 && string.Compare(Zeilen[Zeilen.Count - 1], "", false) == 0)
            {
                Zeilen.RemoveAt(Zeilen.Count - 1);
            }
            int iSektion = -1, iEnde = Zeilen.Count, iSchlüssel = -1;
            for (int i = 0; i < Zeilen.Count; i++)
            {
                string sZeile = Strings.Trim(Zeilen[i]);
                if (sZeile.StartsWith("[") & sZeile.EndsWith("]"))
                {
                    if (iSektion >= 0)
                    {
                        iEnde = i;
                        break;
                    }
                    if (string.Compare(Strings.Trim(Strings.Mid(sZeile, 2, sZeile.Length - 2)), Strings.Trim(Sektion), true) == 0)
                    {
                        iSektion = i;
                    }
                }
                else if (iSektion >= 0 & iSchlüssel < 0 & Schlüssel != null && Strings.InStr(sZeile, "=") > 0 && string.Compare(Strings.Trim(Strings.Left(sZeile, Strings.InStr(sZeile, "=") - 1)), Strings.Trim(Schlüssel), true) == 0)
                {
                    iSchlüssel = i;
                    sGelesen = Strings.Trim(Strings.Mid(sZeile, Strings.InStr(sZeile, "=") + 1));
                }
            }
            if (NurLesen)
            {
                return sText;
            }
            if (Schlüssel == null)
            {
                if (iSektion >= 0)
                {
                    Zeilen.RemoveRange(iSektion, iEnde - iSektion);
                }
            }
            else if (Wert == null)
            {
                if (iSchlüssel >= 0)
                {
                    Zeilen.RemoveAt(iSchlüssel);
                }
            }
            else if (iSchlüssel >= 0)
            {
                Zeilen[iSchlüssel] = Schlüssel + "=" + Wert;
            }
            else if (iSektion >= 0)
            {
                while (iEnde - 1 > iSektion && string.Compare(Strings.Trim(Zeilen[iEnde - 1]), "", false) == 0)
                {
                    iEnde--;
                }
                Zeilen.Insert(iEnde, Schlüssel + "=" + Wert);
            }
            else
            {
                Zeilen.Add("[" + Sektion + "]");
                Zeilen.Add(Schlüssel + "=" + Wert);
            }
            return Zeilen.Count == 0 ? "" : string.Join("\r\n", Zeilen) + "\r\n";
        }

        public partial class IniFile
        {
            public IniFile()
            {
                m_sections = new System.Collections.Hashtable(StringComparer.OrdinalIgnoreCase);
                LastFileName = "";
                LastAddedMemcache = "";
            }

            public IniFile(ref Win32Cache Cache) : this()
            {
                Memcache = Cache;
            }

            /// <summary>Reads sFileName (or the file read last) into the object; false if nothing could be read.</summary>
            public bool Load(string sFileName = "", bool bMerge = false, bool AllowNewFile = false)
            {
                if (string.Compare(sFileName, "", false) != 0)
                {
                    LastFileName = sFileName;
                }
                if (LoadLock)
                {
                    return false;
                }
                LoadLock = true;
                IsLoadingSaving = true;
                try
                {
                    FileLoaded = LoadOld(LastFileName, bMerge, AllowNewFile);
                }
                finally
                {
                    LoadLock = false;
                    IsLoadingSaving = false;
                }
                return FileLoaded;
            }

            // written at once, like FlushObject2DiskTHREAD: the callers go on with the written file
            private void SaveTHREAD(string sFileName)
            {
                if (SaveLock)
                {
                    return;
                }
                SaveLock = true;
                IsLoadingSaving = true;
                try
                {
                    SaveOld(sFileName);
                }
                finally
                {
                    SaveLock = false;
                    IsLoadingSaving = false;
                }
            }

            public System.Collections.ICollection Sections
            {
                get
                {
                    return m_sections.Values;
                }
            }

            public IniSection AddSection(string sSection)
            {
                sSection = Strings.Trim(sSection);
                IniSection pSection = (IniSection)m_sections[sSection];
                if (pSection == null)
                {
                    pSection = new IniSection(this, sSection);
                    m_sections[sSection] = pSection;
                    DataChanged = true;
                }
                return pSection;
            }

            public IniSection GetSection(string sSection)
            {
                return (IniSection)m_sections[Strings.Trim(sSection)];
            }

            public void RemoveAllSections()
            {
                m_sections.Clear();
                ClearCaches();
            }

            public bool SetKeyValue(string sSection, string sKey, string sValue)
            {
                AddSection(sSection).AddKey(sKey).Value = sValue;
                return true;
            }

            /// <summary>
            /// Deletes temporary files (&lt;ini&gt;.&lt;32 hex digits&gt;) that an interrupted save left beside
            /// the INI file; once per object. The file itself and its .backup stay.
            /// </summary>
            private void CleanupFolder(ref string tmpPath)
            {
                if (FolderCleanUpDone)
                {
                    return;
                }
                FolderCleanUpDone = true;
                try
                {
                    string sOrdner = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(tmpPath));
                    foreach (string sDatei in System.IO.Directory.GetFiles(sOrdner, System.IO.Path.GetFileNameWithoutExtension(tmpPath) + ".*"))
                    {
                        if (System.Text.RegularExpressions.Regex.IsMatch(System.IO.Path.GetExtension(sDatei), "^\\.[0-9a-fA-F]{32}$"))
                        {
                            System.IO.File.Delete(sDatei);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }

            /// <summary>
            /// Puts the value into the shared memory cache; CacheName "" stands for this object's file.
            /// Not without a cache (Memcache) or with DoNotUseMemCache; errors are swallowed.
            /// </summary>
            public void Add2Memcache(string sSection, string sKey, string sValue, string CacheName = "")
            {
                try
                {
                    if (DoNotUseMemCache == false && Memcache != null)
                    {
                        Memcache.Assign(MemcacheKey(sSection, sKey, CacheName), sValue);
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }

            /// <summary>The value from the shared memory cache, "" when there is none.</summary>
            public string GetFromMemCache(string sSection, string sKey, string CacheName = "")
            {
                try
                {
                    if (DoNotUseMemCache == false && Memcache != null)
                    {
                        return Conversions.ToString(Memcache.Contents(MemcacheKey(sSection, sKey, CacheName)));
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
                return "";
            }

            // Win32Cache takes keys up to 100 characters without @ = \ : (CacheName may be a path),
            // so the key is the SHA-256 of cache name, section and key in hex
            private string MemcacheKey(string sSection, string sKey, string CacheName)
            {
                if (string.Compare(CacheName, "", false) == 0)
                {
                    CacheName = LastFileName;
                }
                using (System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create())
                {
                    byte[] bHash = sha.ComputeHash(Encoding.UTF8.GetBytes(Strings.LCase(CacheName + "|" + sSection + "|" + sKey)));
                    return BitConverter.ToString(bHash).Replace("-", "");
                }
            }

            public partial class IniSection
            {
                public IniSection(IniFile Parent, string sSection)
                {
                    m_pIniFile = Parent;
                    m_sSection = sSection;
                    m_keys = new System.Collections.Hashtable(StringComparer.OrdinalIgnoreCase);
                }

                public string Name
                {
                    get
                    {
                        return m_sSection;
                    }
                }

                public System.Collections.ICollection Keys
                {
                    get
                    {
                        return m_keys.Values;
                    }
                }

                /// <summary>The key of that name; a new, empty one when the section has none.</summary>
                public IniKey AddKey(string sKey)
                {
                    sKey = Strings.Trim(sKey);
                    IniKey pKey = (IniKey)m_keys[sKey];
                    if (pKey == null)
                    {
                        pKey = new IniKey(this, sKey);
                        m_keys[sKey] = pKey;
                        m_pIniFile.DataChanged = true;
                    }
                    return pKey;
                }

                public IniKey GetKey(string sKey)
                {
                    return (IniKey)m_keys[Strings.Trim(sKey)];
                }

                public partial class IniKey
                {
                    public IniKey(IniSection Parent, string sKey)
                    {
                        m_section = Parent;
                        m_sKey = sKey;
                        m_sValue = "";
                    }

                    public string Name
                    {
                        get
                        {
                            return m_sKey;
                        }
                    }

                    public string Value
                    {
                        get
                        {
                            return m_sValue;
                        }
                        set
                        {
                            if (string.Compare(m_sValue, value, false) != 0)
                            {
                                m_sValue = value;
                                m_section.m_pIniFile.DataChanged = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
