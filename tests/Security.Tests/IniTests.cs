/*
 * Tests INIDatei in two modes. Plain mode gets a null IniFile and works on the file directly.
 * Object mode gets an IniFile instance and keeps the content in memory, with a backup and with
 * writes deferred under NoAutoFlush. The tests compare the exact bytes on disk, in ANSI
 * (Windows-1252) and in UTF-16 with a byte-order mark. They also cover lock files, backups and
 * deletion. Environment variables set in the static constructor send Mono's registry and event log
 * into the run's folder. The MemProperty test starts the Enecsys process and a second copy of this
 * assembly, whose Main prints the value it reads.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using EldeRia;
using Microsoft.VisualBasic.CompilerServices;
using Xunit;

namespace Security.Tests
{
    public class IniTests
    {
        /// <summary>
        /// Each test gets its own subfolder through NewPath, so leftover files and lock files
        /// cannot leak from one test into another.
        /// </summary>
        static readonly string Folder = Directory.CreateDirectory(Path.Combine(TestCertificates.Folder, "ini")).FullName;
        /// <summary>
        /// The folder of the assembly that defines INIDatei. Enecsys and Security.Tests.exe are
        /// started from there.
        /// </summary>
        static readonly string Beside = Path.GetDirectoryName(typeof(INIDatei).Assembly.Location);

        /// <summary>
        /// A static constructor runs before any test in this class, so the variables are in place
        /// before the first registry or event-log call.
        /// </summary>
        static IniTests()
        {
            // the error paths write HKLM (MONO_REGISTRY_PATH, read on Mono's first registry use) and the
            // event log: both go into the run's folder, nothing under /etc or the user's home
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
            Environment.SetEnvironmentVariable("HOME", Folder);
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Folder, "eventlog"));
        }

        static string NewPath(string name)
        {
            // A fresh GUID-named folder per call means two tests can use the same file name
            // without sharing it.
            return Path.Combine(Directory.CreateDirectory(Path.Combine(Folder, Guid.NewGuid().ToString("N"))).FullName, name);
        }

        static INIDatei Plain(string path, bool unicode = false)
        {
            // A null IniFile passed by ref selects plain mode. An IniFile instance selects object
            // mode, as in the object-mode tests below.
            INIDatei.IniFile none = null;
            return new INIDatei(path, unicode, false, ref none);
        }

        static string Read(INIDatei ini, string section, string key, string def = "none")
        {
            StreamReader reader = null;
            string force = "";
            // Reads at most 1024 characters, with no shared reader and an empty force string.
            // Missing values come back as the given default, "none" unless another is passed.
            return ini.WertLesen(section, key, def, 1024, ref reader, ref force);
        }

        static void Write(INIDatei ini, string section, string key, string value)
        {
            string force = "";
            ini.WertSchreiben(section, key, value, ref force);
        }

        static byte[] AsWindowsWrites(string text, bool unicode)
        {
            // The Unicode form is UTF-16 little-endian after the FF FE byte-order mark. The ANSI
            // form uses ASCII, so it suits only ASCII text.
            return unicode ? new byte[] { 0xFF, 0xFE }.Concat(Encoding.Unicode.GetBytes(text)).ToArray() : Encoding.ASCII.GetBytes(text);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Plain_mode_writes_reads_and_deletes_keys_and_sections_into_a_file_as_Windows_writes_it(bool unicode)
        {
            string path = NewPath("plain.ini");
            INIDatei ini = Plain(path, unicode);
            Write(ini, "A", "k1", "v1");
            Write(ini, "B", "x", "1");
            Write(ini, "B", "z", "2");
            Write(ini, "A", "k2", "v2");
            // Section "b" and key "X" match [B] and x regardless of case. The existing line is
            // overwritten and keeps its original spelling, while the quotes in the value are
            // stored as @@chr34@@.
            Write(ini, "b", "X", "say \"hi\"");
            // Keys are appended to their own section in the order written, even when the writes to
            // A and B are interleaved.
            Assert.Equal(AsWindowsWrites("[A]\r\nk1=v1\r\nk2=v2\r\n[B]\r\nx=say @@chr34@@hi@@chr34@@\r\nz=2\r\n", unicode), File.ReadAllBytes(path));
            // The section name is trimmed and matched regardless of case, and the stored @@chr34@@
            // is turned back into quotes.
            Assert.Equal("say \"hi\"", Read(ini, " b ", "x"));

            ini.SchlüsselLöschen("B", "z");
            // Deleting "a" removes section [A] and all its keys, so only [B] with x stays in the
            // file.
            ini.SektionLöschen("a");
            Assert.Equal("none", Read(ini, "B", "z"));
            Assert.Equal("none", Read(ini, "A", "k2"));
            Assert.Equal(AsWindowsWrites("[B]\r\nx=say @@chr34@@hi@@chr34@@\r\n", unicode), File.ReadAllBytes(path));
            // The write and delete calls take a lock file and remove it again afterwards.
            Assert.False(File.Exists(path + ".lock"));
        }

        [Fact]
        public void Plain_mode_reads_and_writes_umlauts_and_euro_in_an_ANSI_file_as_single_Windows_1252_bytes()
        {
            string path = NewPath("ansi.ini");
            byte[] müller = { 0x5B, 0x4B, 0x5D, 0x0D, 0x0A, 0x46, 0x3D, 0x4D, 0xFC, 0x6C, 0x6C, 0x65, 0x72, 0x0D, 0x0A };   // [K]\r\nF=Müller\r\n
            File.WriteAllBytes(path, müller);
            INIDatei ini = Plain(path);
            Assert.Equal("Müller", Read(ini, "K", "F"));

            Write(ini, "K", "U", "äöüß€");
            // Each character of the new value is stored as a single Windows-1252 byte after "U=",
            // appended behind the existing line.
            Assert.Equal(müller.Concat(new byte[] { 0x55, 0x3D, 0xE4, 0xF6, 0xFC, 0xDF, 0x80, 0x0D, 0x0A }), File.ReadAllBytes(path));
            Assert.Equal("äöüß€", Read(ini, "K", "U"));

            // values whose UTF-8 bytes a character count cuts inside a character: no error, no lock left
            path = NewPath("grüße.ini");
            // File.WriteAllText writes UTF-8 without a byte-order mark, and "[K]\r\n" is the same
            // in ASCII, so the file starts as plain ANSI.
            File.WriteAllText(path, "[K]\r\n");
            ini = Plain(path);
            Write(ini, "K", "G", "Grüße");
            Write(ini, "K", "Größe", "Maß");
            Assert.Equal("", ini.LastError);
            Assert.False(File.Exists(path + ".lock"));
            Assert.Equal(Encoding.GetEncoding(1252).GetBytes("[K]\r\nG=Grüße\r\nGröße=Maß\r\n"), File.ReadAllBytes(path));
            Assert.Equal("Maß", Read(ini, "K", "Größe"));
            // A missing key with a non-ASCII default returns the default unchanged.
            Assert.Equal("Grüße", Read(ini, "K", "fehlt", "Grüße"));
            Assert.Equal("", ini.LastError);
        }

        [Fact]
        public void Plain_mode_in_Unicode_writes_and_reads_Tokyo_and_Maß_as_UTF_16_without_an_error_or_a_left_over_lock()
        {
            string path = NewPath("unicode.ini");
            INIDatei ini = Plain(path, true);
            Write(ini, "K", "Stadt", "東京");
            Write(ini, "K", "Größe", "Maß");
            Assert.Equal("", ini.LastError);
            Assert.False(File.Exists(path + ".lock"));
            // Without a byte-order mark in the file, the Unicode flag alone decides the encoding.
            // The whole file, the section line included, comes out as UTF-16 with FF FE.
            Assert.Equal(AsWindowsWrites("[K]\r\nStadt=東京\r\nGröße=Maß\r\n", true), File.ReadAllBytes(path));
            Assert.Equal("東京", Read(ini, "K", "Stadt"));
            Assert.Equal("Maß", Read(ini, "K", "Größe"));
            Assert.Equal("東京", Read(ini, "K", "fehlt", "東京"));
            Assert.Equal("", ini.LastError);
        }

        [Fact]
        public void BackupAnlegen_copies_the_file_and_DateiLöschen_deletes_it_once()
        {
            string path = NewPath("backup.ini");
            INIDatei ini = Plain(path);
            Write(ini, "S", "k", "v");
            ini.BackupAnlegen(path + ".copy");
            Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(path + ".copy"));

            // Deleting removes only the INI and leaves the copy. A second delete sets LastError
            // instead of throwing.
            ini.DateiLöschen();
            Assert.False(File.Exists(path));
            Assert.True(File.Exists(path + ".copy"));
            ini.DateiLöschen();
            Assert.Equal("Datei existiert nicht mehr", ini.LastError);
        }

        [Fact]
        public void Object_mode_writes_a_deleted_key_at_once_and_with_NoAutoFlush_keeps_changes_until_FlushObject2Disk()
        {
            string path = NewPath("object.ini");
            File.WriteAllText(path, "[Sigobject]\r\nstart=1\r\nend=2\r\n");
            INIDatei.IniFile content = new INIDatei.IniFile();
            // Passing an IniFile instance selects object mode: the file is read into content once.
            INIDatei ini = new INIDatei(path, false, false, ref content);
            // Section and key are matched regardless of case in object mode too.
            Assert.Equal("1", Read(ini, "sigobject", "START"));
            ini.SchlüsselLöschen("Sigobject", "end");
            // A fresh plain reader sees the deletion, so a key deletion reaches the file at once
            // in object mode.
            Assert.Equal("none", Read(Plain(path), "Sigobject", "end"));

            // From here on, writes stay in memory: the object reads "10" while the file still has
            // "1".
            ini.NoAutoFlush = true;
            Write(ini, "Sigobject", "start", "10");
            Write(ini, "New", "k", "v");
            Assert.Equal("10", Read(ini, "Sigobject", "start"));
            Assert.Equal("1", Read(Plain(path), "Sigobject", "start"));

            ini.FlushObject2Disk();
            INIDatei file = Plain(path);
            Assert.Equal("10", Read(file, "Sigobject", "start"));
            Assert.Equal("v", Read(file, "New", "k"));
            // Flushing also writes a Selravio section with LastSecond, which plain reads did not
            // find before.
            Assert.NotEqual("none", Read(file, "Selravio", "LastSecond"));
        }

        [Fact]
        public void Object_mode_restores_an_emptied_INI_from_its_backup()
        {
            string path = NewPath("emptied.ini");
            // An empty INI beside a non-empty .backup makes object mode load the backup's content.
            File.WriteAllText(path, "");
            File.WriteAllText(path + ".backup", "[Selravio]\r\nLastSecond=1\r\n[S]\r\nk=restored\r\n");
            INIDatei.IniFile content = new INIDatei.IniFile();
            Assert.Equal("restored", Read(new INIDatei(path, false, false, ref content), "S", "k"));
        }

        [Fact]
        public void Object_mode_keeps_umlauts_of_an_ANSI_file_it_restores_and_writes_and_Tokyo_of_a_Unicode_file()
        {
            string path = NewPath("ansi.ini");
            File.WriteAllText(path, "");
            File.WriteAllBytes(path + ".backup", Encoding.GetEncoding(1252).GetBytes("[Selravio]\r\nLastSecond=1\r\n[K]\r\nF=Müller\r\n"));
            INIDatei.IniFile content = new INIDatei.IniFile();
            INIDatei ini = new INIDatei(path, false, false, ref content);
            Assert.Equal("Müller", Read(ini, "K", "F"));
            Write(ini, "K", "G", "Grüße");
            // The restored ANSI content and the newly written key come back as the same text
            // through a plain ANSI reader.
            Assert.Equal("Müller", Read(Plain(path), "K", "F"));
            Assert.Equal("Grüße", Read(Plain(path), "K", "G"));

            path = NewPath("unicode.ini");
            Write(Plain(path, true), "K", "Stadt", "東京");
            content = new INIDatei.IniFile();
            // The Unicode flag is false, yet afterwards a Unicode plain reader still reads both
            // keys. So object mode keeps the UTF-16 encoding the file already has.
            Write(new INIDatei(path, false, false, ref content), "K", "G", "Maß");
            Assert.Equal("東京", Read(Plain(path, true), "K", "Stadt"));
            Assert.Equal("Maß", Read(Plain(path, true), "K", "G"));
        }

        [Fact]
        public void Sigobject_start_and_end_read_as_ApplySignature2PreparedPDF_reads_them_and_0_when_missing()
        {
            string path = NewPath("hash.ini");
            File.WriteAllText(path, "[Sigobject]\r\nstart=1234\r\n");
            // A null IniFile gives plain mode here as well. Setting UseUniCode after construction
            // switches the reads to Unicode, as the caller named in the test does.
            INIDatei.IniFile content = null;
            INIDatei ini = new INIDatei(path, false, false, ref content);
            ini.UseUniCode = true;
            StreamReader reader = null;
            string comment = "";
            // Reads allow up to 10240 (0x2800) characters. The missing end key returns the default
            // "0", so the conversion gives 0, not an error.
            Assert.Equal(1234L, Conversions.ToLong(ini.WertLesen("Sigobject", "start", "0", 0x2800, ref reader, ref comment)));
            Assert.Equal(0L, Conversions.ToLong(ini.WertLesen("Sigobject", "end", "0", 0x2800, ref reader, ref comment)));
        }

        [Fact]
        public void MemProperty_is_seen_by_another_process_while_Enecsys_runs_and_is_empty_without_it()
        {
            string section = "IniTests", key = "Wert";
            // Runs only when no Enecsys process exists at the start. Otherwise the first part
            // could not show that values are lost without it.
            Assert.Empty(Process.GetProcessesByName("Enecsys"));
            AlviNia.EasyIniDatei.set_MemProperty(section, key, "without service");
            // Without the service, the value just set is not kept, and reading gives an empty
            // string.
            Assert.Equal("", AlviNia.EasyIniDatei.get_MemProperty(section, key));

            Process service = Process.Start(Path.Combine(Beside, "Enecsys"));
            try
            {
                // Polls every 20 ms until the process shows up, with no upper limit on the wait.
                while (Process.GetProcessesByName("Enecsys").Length == 0)
                    Thread.Sleep(20);
                AlviNia.EasyIniDatei.set_MemProperty(section, key, "42 from the test");
                // A separate process reads the value, so it must live outside this process while
                // Enecsys runs.
                Assert.Equal("42 from the test", MemPropertyInOtherProcess(section, key));
            }
            finally
            {
                // Killing the service and waiting for it leaves no Enecsys process behind for a
                // later run of the check above.
                service.Kill();
                service.WaitForExit();
            }
        }

        [Fact]
        public void Win32Cache_gives_back_a_string_and_refuses_to_read_an_object_of_another_type()
        {
            INIDatei.Win32Cache cache = new INIDatei.Win32Cache("IniTests.Cache_");
            // A string round-trips through the cache.
            cache.Assign("wert", "Maß");
            Assert.Equal("Maß", cache.Contents("wert"));
            cache.Assign("liste", new System.Collections.ArrayList { "Maß" });
            // An ArrayList stored under a name cannot be read back through Contents, which throws
            // SerializationException instead of returning another type.
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => cache.Contents("liste"));
        }

        // get_MemProperty in a second process: this assembly's Main
        static string MemPropertyInOtherProcess(string section, string key)
        {
            // Starts this test assembly under mono with section and key as arguments. Its
            // MemPropertyReader.Main does the reading.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Beside, "Security.Tests.exe") + "\" " + section + " " + key);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process child = Process.Start(start))
            {
                // Reading all the output before WaitForExit keeps the child from blocking on a
                // full output pipe.
                string output = child.StandardOutput.ReadToEnd();
                child.WaitForExit();
                // A non-zero exit code means the child failed, for example with an exception, so
                // its output is not trusted.
                Assert.Equal(0, child.ExitCode);
                return output;
            }
        }

        [Fact]
        public void A_lock_file_left_behind_delays_a_write_by_the_lock_timeout_and_is_then_taken_over_and_removed()
        {
            string path = NewPath("locked.ini");
            // An empty lock file left over from a process that is gone.
            File.WriteAllText(path + ".lock", "");
            INIDatei ini = Plain(path);
            Stopwatch watch = Stopwatch.StartNew();
            Write(ini, "S", "k", "v");
            // The write waits at least 2 s for the lock and at most 10 s, then goes ahead.
            Assert.InRange(watch.ElapsedMilliseconds, 2000, 10000);
            Assert.Equal("v", Read(ini, "S", "k"));
            // Once the write is done the old lock file is gone too, so later writes do not wait
            // again.
            Assert.False(File.Exists(path + ".lock"));
        }

        [Fact]
        public void Object_mode_on_an_INI_that_cannot_be_made_sets_the_HKLM_restart_flag_and_reads_defaults()
        {
            // The folder does not exist, so the INI cannot be created. Reads still return the
            // default instead of throwing.
            string path = Path.Combine(Folder, "missing-folder", "x.ini");
            INIDatei.IniFile content = new INIDatei.IniFile();
            INIDatei ini = new INIDatei(path, false, false, ref content);
            Assert.Equal("none", Read(ini, "S", "k"));
            // Mono's file-based registry, redirected by the static constructor, stores HKLM values
            // in values.xml under a lower-case key path. The restart flag must appear there.
            string values = Path.Combine(Folder, "registry", "LocalMachine", "software", "selravio", "solar", "values.xml");
            Assert.Contains("restart", File.ReadAllText(values));
        }
    }

    /// <summary>
    /// The test assembly's entry point, run as the second process by MemPropertyInOtherProcess.
    /// </summary>
    static class MemPropertyReader
    {
        // the second process of the MemProperty test: prints get_MemProperty(section, key)
        static void Main(string[] args)
        {
            // Console.Write adds no line break, so the parent's output equals the stored value
            // exactly. The arguments are the section, then the key.
            Console.Write(EasyIniDatei.get_MemProperty(args[0], args[1]));
        }
    }
}
