/*
 * Shares serialized values between processes through named shared memory. Assign serializes a
 * value with BinaryFormatter, locks a named mutex derived from the key, and creates a mapping
 * backed by the page file. It stores a 4-byte length followed by the bytes. Contents opens the
 * same name under the same mutex, reads the length and then the payload, and deserializes through
 * a binder that accepts only simple value types. The Win32Cache instance that created a mapping
 * keeps its handle in m_objCache so the mapping stays alive, and Remove or Dispose closes those
 * handles. Win32Mutex wraps the named mutex, and ApiHelper holds the native declarations and
 * helpers.
 */
using System;
using System.Collections;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.VisualBasic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;


namespace AlviNia
{
    internal partial class INIDatei
    {
        // ''' <summary>
        // ''' Win32-Deklarationen für Mutex und Memory Mapped Files
        // ''' wird bei uns als ram-backup der ini genutzt 
        // ''' </summary>
        internal class ApiHelper
        {
            #region  Konstanten 


            /// <summary>
            /// Page protection for CreateFileMapping, so views of the mapping can be written by
            /// Assign and read by Contents.
            /// </summary>
            internal const int PAGE_READWRITE = 4;

            internal const int SECURITY_WORLD_RID = 0;
            internal const byte ACL_REVISION = 2;
            internal const int WRITE_DAC = 262144;
            internal const int WRITE_OWNER = 524288;
            internal const int GENERIC_ALL = 268435456;
            /// <summary>
            /// Revision passed to InitializeSecurityDescriptor by both Win32Mutex.Create and
            /// Win32Cache.Assign.
            /// </summary>
            internal const int SECURITY_DESCRIPTOR_REVISION = 1;

            internal const int SYNCHRONIZE = 1048576;
            internal const int STANDARD_RIGHTS_REQUIRED = 983040;

            internal const int MUTANT_QUERY_STATE = 1;

            internal const int MUTEX_ALL_ACCESS = 2031617;
            internal const int MUTEX_MODIFY_STATE = 1;


            // * 30.08.2004 DD in Konstanten geändert, war überall hardcode.

            internal const int STATUS_ABANDONED_WAIT_0 = 128;
            internal const int STATUS_WAIT_0 = 0;
            internal const int WAIT_TIMEOUT = 258;

            /// <summary>
            /// WAIT_ABANDONED and STATUS_ABANDONED_WAIT_0 have the same value. Win32Mutex.Wait
            /// matches the latter.
            /// </summary>
            internal const int WAIT_ABANDONED = 128;
            internal const int WAIT_OBJECT_0 = 0;
            /// <summary>
            /// Passed as the timeout to WaitForSingleObject, so Wait blocks until the mutex is
            /// acquired or abandoned.
            /// </summary>
            internal const int INFINITE = -1;


            private const int FORMAT_MESSAGE_FROM_SYSTEM = 4096;


            /// <summary>
            /// nLength is set from Marshal.SizeOf of this struct, and lpSecurityDescriptor receives
            /// the pinned address returned by VarPtr.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]internal struct SECURITY_ATTRIBUTES
            {
                internal int nLength;
                internal int lpSecurityDescriptor;
                internal int bInheritHandle;
            }

            /// <summary>
            /// Filled by InitializeSecurityDescriptor and SetSecurityDescriptorDacl, then boxed and
            /// pinned so its address can go into SECURITY_ATTRIBUTES.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]internal struct SECURITY_DESCRIPTOR
            {
                internal byte Revision;
                internal byte Sbz1;
                internal int Control;
                internal int Owner;
                internal int Group;
                internal ACL Sacl;
                internal ACL Dacl;
            }

            [StructLayout(LayoutKind.Sequential)]internal struct ACL
            {
                internal byte AclRevision;
                internal byte Sbz1;
                internal short AclSize;
                internal short AceCount;
                internal short Sbz2;
            }

            [StructLayout(LayoutKind.Sequential)]internal struct SID_IDENTIFIER_AUTHORITY
            {
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.U1)]
                internal byte[] Value;
            }



            [StructLayout(LayoutKind.Sequential)]internal struct ACE_HEADER
            {
                internal byte AceStructure;
                internal byte AceFlags;
                internal short AceSize;
            }

            [StructLayout(LayoutKind.Sequential)]internal struct ACCESS_ALLOWED_ACE
            {

                internal ACE_HEADER Header;
                internal int Mask;
                internal int SidStart;
            }
            [StructLayout(LayoutKind.Sequential)]internal struct ACCESS_DENIED_ACE
            {
                internal ACE_HEADER Header;
                internal int Mask;
                internal int SidStart;
            }

            #endregion





            #region  Win32 Methods 
            /// <summary>
            /// Returns zero on failure. Callers then throw, using the text from
            /// GetWin32ErrorMessage.
            /// </summary>
            [DllImport("advapi32.dll", EntryPoint = "InitializeSecurityDescriptor", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]internal extern static int InitializeSecurityDescriptor(ref SECURITY_DESCRIPTOR pSecurityDescriptor, int dwRevision);
            /// <summary>
            /// Called with the present flag 1 and a zero ACL pointer. In Win32 this is a null DACL,
            /// which grants all access, so processes under other accounts can open the object.
            /// </summary>
            [DllImport("advapi32.dll", EntryPoint = "SetSecurityDescriptorDacl", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]internal extern static int SetSecurityDescriptorDacl(ref SECURITY_DESCRIPTOR pSecurityDescriptor, int bDaclPresent, IntPtr pDacl, int bDaclDefaulted);


            [DllImport("advapi32.dll", EntryPoint = "AllocateAndInitializeSid", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            internal extern static int AllocateAndInitializeSid(ref SID_IDENTIFIER_AUTHORITY pIdentifierAuthority, byte nSubAuthorityCount, int nSubAuthority0, int nSubAuthority1, int nSubAuthority2, int nSubAuthority3, int nSubAuthority4, int nSubAuthority5, int nSubAuthority6, int nSubAuthority7, ref IntPtr lpPSid);
            [DllImport("advapi32.dll", EntryPoint = "GetLengthSid", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]internal extern static int GetLengthSid(ref IntPtr pSid);
            [DllImport("advapi32.dll", EntryPoint = "IsValidSid", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]internal extern static int IsValidSid(IntPtr pSid);

            [DllImport("advapi32.dll", EntryPoint = "InitializeAcl", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]internal extern static int InitializeAcl(ref byte pAcl, int nAclLength, int dwAclRevision);
            [DllImport("advapi32.dll", EntryPoint = "AddAccessDeniedAce", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]internal extern static int AddAccessDeniedAce(ref byte pAcl, int dwAceRevision, int AccessMask, IntPtr pSid);
            [DllImport("advapi32.dll", EntryPoint = "AddAccessAllowedAce", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]internal extern static int AddAccessAllowedAce(ref byte pAcl, int dwAceRevision, int AccessMask, IntPtr pSid);

            /// <summary>
            /// If a mutex with this name already exists, the existing one is opened, so every
            /// process using the same key shares one mutex. The handle is returned as an int, and 0
            /// means failure.
            /// </summary>
            [DllImport("kernel32", EntryPoint = "CreateMutexA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]internal extern static int CreateMutex(ref SECURITY_ATTRIBUTES lpMutexAttributes, int bInitialOwner, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpName);
            [DllImport("advapi32.dll", EntryPoint = "FreeSid", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]internal extern static void FreeSid(ref IntPtr pSid);

            [DllImport("advapi32.dll", EntryPoint = "GetSidIdentifierAuthority", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]internal extern static IntPtr GetSidIdentifierAuthority(ref IntPtr pSid);

            /// <summary>
            /// Returns zero when the calling thread does not own the mutex.
            /// </summary>
            [DllImport("kernel32", EntryPoint = "ReleaseMutex", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]internal extern static int ReleaseMutex(int hMutex);

            [DllImport("kernel32", EntryPoint = "OpenMutexA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]internal extern static int OpenMutex(int dwDesiredAccess, int bInheritHandle, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpName);
            [DllImport("kernel32", EntryPoint = "WaitForSingleObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]internal extern static int WaitForSingleObject(int hHandle, int dwMilliseconds);


            /// <summary>
            /// A file handle of -1 makes the mapping use the page file instead of a disk file. For
            /// a name that already exists, the existing mapping is returned.
            /// </summary>
            [DllImport("kernel32", EntryPoint = "CreateFileMappingA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            public extern static int CreateFileMapping(System.IntPtr hFile, ref SECURITY_ATTRIBUTES lpFileMappigAttributes, int flProtect, int dwMaximumSizeHigh, int dwMaximumSizeLow, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpName);

            /// <summary>
            /// Returns 0 when no mapping with that name exists, for example after all of its
            /// handles have been closed.
            /// </summary>
            [DllImport("kernel32", EntryPoint = "OpenFileMappingA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            public extern static int OpenFileMapping(int dwDesiredAccess, int bInheritHandle, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpName);

            /// <summary>
            /// Maps dwNumberOfBytesToMap bytes from the start of the mapping and returns
            /// IntPtr.Zero on failure.
            /// </summary>
            [DllImport("kernel32", EntryPoint = "MapViewOfFile", SetLastError = true, CharSet = CharSet.Auto)]
            public static extern IntPtr MapViewOfFile(int hFileMappingObject, int dwDesiredAccess, int dwFileOffsetHigh, int dwFileOffsetLow, int dwNumberOfBytesToMap);

            [DllImport("kernel32", EntryPoint = "UnmapViewOfFile")]internal static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

            [DllImport("kernel32", EntryPoint = "CloseHandle", SetLastError = true)]internal static extern bool CloseHandle(IntPtr hFile);

            /// <summary>
            /// With FORMAT_MESSAGE_FROM_SYSTEM it writes the system text for an error code into the
            /// buffer and returns the number of characters, or 0 on failure.
            /// </summary>
            [DllImport("kernel32", EntryPoint = "FormatMessage")]private static extern int FormatMessage(int dwFlags, System.IntPtr lpSource, int dwMessageId, int dwLanguageId, System.Text.StringBuilder lpBuffer, int nSize, System.IntPtr Arguments);


            // Hilfe-Methoden 
            // ''' <summary>
            // ''' gibt die Adresse einer festgehaltenen Kopie der Variablen zurück;
            // ''' der Aufrufer gibt res nach dem API-Aufruf frei
            // ''' </summary>
            internal static int VarPtr(object o, out GCHandle res)
            {
                // Boxes the value and pins the boxed copy, so changes to the original struct after
                // this call do not reach the pinned copy. The address is cut down to 32 bits by
                // ToInt32.
                res = GCHandle.Alloc(o, GCHandleType.Pinned);
                IntPtr addr = res.AddrOfPinnedObject();
                int ret = addr.ToInt32();
                return ret;
            }


            // ''' <summary>
            // ''' gibt eine Zeichenkette zurück, die zu einem Win32 - Fehler gehört
            // ''' </summary>
            internal static string GetWin32ErrorMessage(int lcError)
            {
                System.Text.StringBuilder sMessage = new System.Text.StringBuilder(1024);
                // When FormatMessage fails, nSize is 0 and the result is an empty string.
                int nSize = FormatMessage(FORMAT_MESSAGE_FROM_SYSTEM, System.IntPtr.Zero, lcError, 0, sMessage, 1024, System.IntPtr.Zero);
                return sMessage.ToString(0, nSize);
            }


            #endregion

        }


        // ''' <summary>
        // ''' benannter Win32-Mutex; verhält sich wie ein lock über Prozessgrenzen hinweg
        // ''' </summary>
        internal sealed class Win32Mutex : IDisposable
        {
            /// <summary>
            /// Native mutex handle as an int. Zero means there is no open handle.
            /// </summary>
            private int mMutex;
            private string mName;



            /// <summary>
            /// Only stores the name. No native handle exists until Wait calls Create.
            /// </summary>
            public Win32Mutex(string lcName)
            {
                mMutex = 0;
                mName = "";
                mName = lcName;
            }

            /// <summary>
            /// Opens or creates the named mutex with a null DACL and no initial owner. The
            /// descriptor is pinned only for the CreateMutex call and released right after it,
            /// because Windows reads the attributes only during that call. Every failure throws
            /// with the Win32 error attached.
            /// </summary>
            private void Create()
            {
                ApiHelper.SECURITY_DESCRIPTOR ApiSecDesc = default(ApiHelper.SECURITY_DESCRIPTOR);
                int nRet = 0;
                ApiHelper.SECURITY_ATTRIBUTES lpSecurityAttributes = default(ApiHelper.SECURITY_ATTRIBUTES);

                // Initialize the security descriptor.
                nRet = ApiHelper.InitializeSecurityDescriptor(ref ApiSecDesc, ApiHelper.SECURITY_DESCRIPTOR_REVISION);

                if ((nRet == 0))
                {
                    throw new System.Exception("InitializeSecurityDescriptor failed: " + ApiHelper.GetWin32ErrorMessage(Marshal.GetLastWin32Error()));
                }

                // Add a NULL Dacl to the security descriptor. 
                int bDaclPresent = 1;
                System.IntPtr aclPtr = new IntPtr(0);
                nRet = ApiHelper.SetSecurityDescriptorDacl(ref ApiSecDesc, bDaclPresent, aclPtr, 0);

                if ((nRet == 0))
                {
                    throw new System.Exception("SetSecurityDescriptorDacl failed: " + ApiHelper.GetWin32ErrorMessage(Marshal.GetLastWin32Error()));
                }

                lpSecurityAttributes = new ApiHelper.SECURITY_ATTRIBUTES();
                lpSecurityAttributes.nLength = Marshal.SizeOf(lpSecurityAttributes);
                lpSecurityAttributes.bInheritHandle = 0;
                GCHandle pinSecDesc;
                lpSecurityAttributes.lpSecurityDescriptor = ApiHelper.VarPtr(ApiSecDesc, out pinSecDesc);

                mMutex = ApiHelper.CreateMutex(ref lpSecurityAttributes, /* bInitialOwner */0, ref mName);
                pinSecDesc.Free();

                if ((mMutex == 0))
                {
                    throw new System.Exception("CreateMutex failed: " + Marshal.GetLastWin32Error().ToString());
                }
            }

            /// <summary>
            /// Each call creates or opens the handle again and then waits without a time limit.
            /// Only WAIT_OBJECT_0 returns normally, and an abandoned mutex or any other result
            /// throws.
            /// </summary>
            public void Wait()
            {
                Create();
                int retWait = ApiHelper.WaitForSingleObject(mMutex, ApiHelper.INFINITE);

                switch (retWait)
                {
                    case ApiHelper.WAIT_OBJECT_0:

                        // *** Das angeforderte Objekt hatte das Signal.
                        break;

                    case ApiHelper.WAIT_TIMEOUT:

                        // *** Jemand anders hat den Zugriff länger als erlaubt belegt
                        throw new System.Exception("Timed out waiting for mutex-ownership.");

                    case ApiHelper.STATUS_ABANDONED_WAIT_0:

                        // *** Der besitzende Thread wurde beendet, ohne den Mutex freizugeben
                        throw new System.Exception("WAIT_ABANDONED returned by WaitForSingleObject");

                    default:

                        // *** Hierher kann die Routine normalerweise nie gelangen.
                        throw new System.Exception("Unexpected result returned by WaitForSingleObject");
                }
            }

            /// <summary>
            /// Gives up ownership and then closes the handle. A second call finds mMutex at 0 and
            /// does nothing. If ReleaseMutex fails, it throws before the handle is closed.
            /// </summary>
            public void Release()
            {
                if ((mMutex != 0))
                {

                    if ((ApiHelper.ReleaseMutex(mMutex) == 0))
                    {
                        throw new System.Exception("ReleaseMutex failed: " + Marshal.GetLastWin32Error());
                    }
                    ApiHelper.CloseHandle(new System.IntPtr(mMutex));
                    mMutex = 0;
                }
            }


            /// <summary>
            /// Closes the handle under a Monitor lock on this object without releasing ownership.
            /// Callers call Release before Close.
            /// </summary>
            private void Dispose(bool lcDisposing)
            {
                Monitor.Enter(this);
                try
                {
                    if ((mMutex != 0))
                    {
                        System.IntPtr hArg = new System.IntPtr(mMutex);
                        ApiHelper.CloseHandle(hArg);
                        mMutex = 0;
                    }
                }

                finally
                {
                    Monitor.Exit(this);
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


        // ''' <summary>
        // ''' Zugriffsrechte für MapViewOfFile / OpenFileMapping
        // ''' </summary>
        [Flags()]
        internal enum Win32FileMapAccess
        {
            // * 21.08.2008 DD geändert
            FILE_MAP_COPY = 0x1,
            /// <summary>
            /// Assign maps its view with FILE_MAP_ALL_ACCESS, and Contents opens and maps with
            /// FILE_MAP_READ.
            /// </summary>
            FILE_MAP_WRITE = 0x2,
            FILE_MAP_READ = 0x4,
            FILE_MAP_ALL_ACCESS = 0xF001F
        }


        // ''' <summary>
        // ''' diese klasse ist nicht threadsicher und wird genutzt um via memcache INI-Dateien
        // ''' zwischen Prozessen zu beschleunigen
        // ''' </summary>
        public sealed class Win32Cache : IDisposable
        {

            /// <summary>
            /// Prefix for both the mutex name and the mapping name of every key, so caches with
            /// different prefixes never share memory.
            /// </summary>
            private string m_strCacheName;
            /// <summary>
            /// Maps each mapping name to the int handle this instance created. Keeping that handle
            /// open keeps the named mapping alive for other processes.
            /// </summary>
            private Hashtable m_objCache;


            public Win32Cache(string lcCacheName)
            {
                m_strCacheName = "";
                m_objCache = new Hashtable();
                m_strCacheName = lcCacheName;
            }


            /// <summary>
            /// Throws for null or empty input, then removes "@", "=", "\" and ":" and trims. For
            /// example, "C:\x\a.ini" becomes "Cxa.ini". A key made only of these characters becomes
            /// empty and is then rejected by ValidateKey.
            /// </summary>
            private void FormatLKEY(ref string lcKey)
            {
                if (((lcKey == null)) || lcKey.Length == 0)
                {
                    throw new System.ArgumentNullException("lcKey is null or empty.");

                }
                lcKey = Strings.Trim(Strings.Replace(lcKey, "@", "", 1, -1, CompareMethod.Binary));

                // Wichtig fürs hashen.
                lcKey = Strings.Replace(lcKey, "=", "", 1, -1, CompareMethod.Binary);
                lcKey = Strings.Replace(lcKey, @"\", "", 1, -1, CompareMethod.Binary);

                lcKey = Strings.Trim(Strings.Replace(lcKey, ":", "", 1, -1, CompareMethod.Binary));


                lcKey = lcKey.Trim();
            }




            /// <summary>
            /// Throws when the key is null or empty, or longer than 100 characters after trimming.
            /// The trim changes only the local copy.
            /// </summary>
            private void ValidateKey(string lcKey)
            {
                if (((lcKey == null)) || lcKey.Length == 0)
                {
                    throw new System.ArgumentNullException("lcKey is null or empty.");

                }
                lcKey = lcKey.Trim();
                if (lcKey.Length > 100)
                {
                    throw new System.ArgumentException("lcKey is too long.");
                }
            }



            /// <summary>
            /// Serializes first, then locks the key's mutex. If this instance already holds a
            /// mapping for the key, it closes that mapping, then creates a new one exactly payload
            /// plus 4 bytes long and writes the length and the bytes. The mapping handle stays open
            /// in m_objCache, and the view, the mutex and the memory stream are released in
            /// finally.
            /// </summary>
            public void Assign(string lcKey, object lcData)
            {
                ApiHelper.SECURITY_DESCRIPTOR ApiSecDesc = default(ApiHelper.SECURITY_DESCRIPTOR);

                IntPtr pMem = default(IntPtr);
                MemoryStream objMem = null;
                BinaryFormatter objBinFmt = null;
                Win32Mutex MutexMemFile = null;

                int m_pFileMap_FileMappingCache = 0;

                // The key is normalized before it is validated, so the 100-character limit applies
                // to the stripped key.
                FormatLKEY(ref lcKey);
                ValidateKey(lcKey);
                if (lcData == null)
                {
                    throw new System.ArgumentNullException("lcData is null.");
                }
                try
                {
                    // Serialisieren
                    objMem = new System.IO.MemoryStream();
                    objBinFmt = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    objBinFmt.Serialize(objMem, lcData);
                    // The stream is rewound because Serialize leaves the position at the end, and
                    // the copy loop below reads from the start.
                    objMem.Seek(0, System.IO.SeekOrigin.Begin);

                    // Mutex holen und sperren
                    MutexMemFile = new Win32Mutex(GetMutexHandleName(lcKey));
                    MutexMemFile.Wait();


                    string FileMappingName = GetFileMappingName(lcKey);

                    // Ist der Key noch im Cache?
                    if ((m_objCache.ContainsKey(FileMappingName)))
                    {
                        // Falls alt vorhanden, als erstes löschen.
                        Remove(lcKey);
                    }


                    // Initialize the security descriptor.
                    int nRet = ApiHelper.InitializeSecurityDescriptor(ref ApiSecDesc, ApiHelper.SECURITY_DESCRIPTOR_REVISION);

                    if ((nRet == 0))
                    {
                        throw new System.Exception("InitializeSecurityDescriptor failed: " + ApiHelper.GetWin32ErrorMessage(Marshal.GetLastWin32Error()));
                    }

                    bool bDaclPresent = true;

                    // Add a NULL Dacl to the security descriptor. 
                    System.IntPtr aclPtr = new System.IntPtr(0);

                    // Null DACL, as in Win32Mutex.Create, so other accounts can open the mapping.
                    nRet = ApiHelper.SetSecurityDescriptorDacl(ref ApiSecDesc, System.Convert.ToInt32(bDaclPresent), aclPtr, 0);

                    if ((nRet == 0))
                    {
                        throw new System.Exception("SetSecurityDescriptorDacl failed: " + ApiHelper.GetWin32ErrorMessage(Marshal.GetLastWin32Error()));
                    }


                    // Description of the FileMapObject
                    ApiHelper.SECURITY_ATTRIBUTES lpSecurityAttributes = new ApiHelper.SECURITY_ATTRIBUTES();
                    lpSecurityAttributes.nLength = Marshal.SizeOf(lpSecurityAttributes);
                    lpSecurityAttributes.bInheritHandle = 0;
                    GCHandle pinSecDesc;
                    lpSecurityAttributes.lpSecurityDescriptor = ApiHelper.VarPtr(ApiSecDesc, out pinSecDesc);


                    // INVALID_HANDLE_VALUE (-1): Mapping im PageFile
                    aclPtr = new System.IntPtr(-1);

                    // Size is the payload plus a 4-byte length prefix. For example, a 300-byte
                    // payload gives a 304-byte mapping, and the high size word 0 limits it below 4
                    // GB.
                    m_pFileMap_FileMappingCache = ApiHelper.CreateFileMapping(aclPtr, ref lpSecurityAttributes, ApiHelper.PAGE_READWRITE, 0, Convert.ToInt32(objMem.Length + 4), ref FileMappingName);
                    pinSecDesc.Free();

                    // Falsche Handles werden von Mappping abgelehnt -> returns Zero 0
                    if ((m_pFileMap_FileMappingCache == 0))
                    {
                        throw new System.IO.IOException("CreateFileMapping failed: " + ApiHelper.GetWin32ErrorMessage(Marshal.GetLastWin32Error()));
                    }


                    // The handle is stored before the view is mapped, so even if mapping fails,
                    // Remove or Dispose can still close it.
                    m_objCache[FileMappingName] = m_pFileMap_FileMappingCache;

                    pMem = ApiHelper.MapViewOfFile(m_pFileMap_FileMappingCache, /* Kann lesen und schreiben */Convert.ToInt32(Win32FileMapAccess.FILE_MAP_ALL_ACCESS), 0, 0, Convert.ToInt32(objMem.Length + 4));




                    if (pMem == System.IntPtr.Zero)
                    {
                        throw new System.IO.IOException("MapViewOfFile failed: " + ApiHelper.GetWin32ErrorMessage(Marshal.GetLastWin32Error()));
                    }

                    // Länge vorne ablegen
                    Marshal.WriteInt32(pMem, 0, Convert.ToInt32(objMem.Length));


                    // Hier die Daten hinter die Länge in den Cache legen
                    nRet = 4;

                    // nRet now serves as the write offset, starting after the 4-byte prefix.
                    int nSize = 0;
                    byte[] bBuffer = new byte[1024];

                    do
                    {
                        // Copies in 1024-byte chunks and stops at the first short read. A
                        // 2500-byte payload is written as 1024, 1024 and 452 bytes at offsets 4,
                        // 1028 and 2052. An exact multiple of 1024 ends with one extra read of 0
                        // bytes.
                        nSize = objMem.Read(bBuffer, 0, bBuffer.Length);

                        if (nSize > 0)
                        {
                            int iOffset = 0;
                            // Cache-Destination = mem-Handle + nRet
                            System.IntPtr hMem = new System.IntPtr(pMem.ToInt32() + nRet);
                            // Umkopieren des Buffers in den Cache
                            Marshal.Copy(bBuffer, iOffset, hMem, nSize);
                            nRet = nRet + nSize;
                        }

                    }
                    while (nSize == bBuffer.Length);

                }

                catch (Exception ex)
                {
                    // The exception is rethrown. The finally block below still unmaps the view and
                    // releases the mutex.
                    ProjectData.SetProjectError(ex);
                    string sErrMsg = ex.Message;
                    throw;

                }

                finally
                {
                    // Unmapping the view and closing the mutex do not close the mapping handle,
                    // which stays in m_objCache.
                    if (pMem != System.IntPtr.Zero)
                    {
                        ApiHelper.UnmapViewOfFile(pMem);
                    }
                    if ((object.ReferenceEquals(MutexMemFile, null) == false))
                    {
                        MutexMemFile.Release();
                        MutexMemFile.Close();
                    }

                    if ((object.ReferenceEquals(objMem, null) == false))
                    {
                        objMem.Close();
                    }
                }
            }


            /// <summary>
            /// Reads in two steps while holding the key's mutex. It maps 4 bytes to get the length
            /// and closes that mapping, then reopens it and maps length plus 4 bytes to copy the
            /// payload. A length of 0 returns null. A missing mapping throws IOException, and so
            /// does a payload of a type the binder rejects.
            /// </summary>
            public object Contents(string lcKey)
            {

                IntPtr pMem = default(IntPtr);
                Win32Mutex MutexMemFile = null;
                System.Int32 m_pFileMap_FileMappingCache = 0;
                object oValue = null;

                FormatLKEY(ref lcKey);
                ValidateKey(lcKey);

                //Mutex holen
                MutexMemFile = new Win32Mutex(GetMutexHandleName(lcKey));

                // zuerst immer sperren
                try
                {
                    MutexMemFile.Wait();

                    string FileMappingName = GetFileMappingName(lcKey);

                    // The mapping is opened by name only, so this finds mappings created by any
                    // process, not just by this instance.
                    m_pFileMap_FileMappingCache = ApiHelper.OpenFileMapping(Convert.ToInt32(Win32FileMapAccess.FILE_MAP_READ), 0, ref FileMappingName);

                    if ((m_pFileMap_FileMappingCache <= 0))
                    {
                        throw new System.IO.IOException("No cache named " + lcKey + " was found: " + ApiHelper.GetWin32ErrorMessage(Marshal.GetLastWin32Error()));

                    }


                    Win32FileMapAccess dwdesAccess = Win32FileMapAccess.FILE_MAP_READ;
                    int lenghtToUse = 4;

                    BinaryReader objStreamRead = null;
                    int lngLength = 0;

                    try
                    {
                        //**** Die Länge der Daten holen (4 Byte)
                        pMem = ApiHelper.MapViewOfFile(m_pFileMap_FileMappingCache, Convert.ToInt32(dwdesAccess), 0, 0, lenghtToUse);

                        if (pMem == System.IntPtr.Zero)
                        {
                            throw new System.IO.IOException("MapViewOfFailed failed: " + ApiHelper.GetWin32ErrorMessage(Marshal.GetLastWin32Error()));
                        }
                        // The first 4 bytes hold the payload length that Assign wrote.
                        lngLength = Marshal.ReadInt32(pMem);


                    }

                    finally
                    {
                        if (objStreamRead != null)
                        {
                            objStreamRead.Close();
                        }

                        // The handle is closed right after the length has been read. The mapping
                        // is opened again below for the payload.
                        IntPtr ahndlNewMemFile = new IntPtr(m_pFileMap_FileMappingCache);
                        ApiHelper.CloseHandle(ahndlNewMemFile);

                        if (pMem != System.IntPtr.Zero)
                        {
                            ApiHelper.UnmapViewOfFile(pMem);
                        }
                    }

                    if (lngLength == 0)
                    {
                        oValue = null;
                    }
                    else
                    {
                        //Dateiinhalt holen

                        FileMappingName = GetFileMappingName(lcKey);


                        // The key's mutex is still held here, so no other Assign using the same
                        // prefix and key can replace the mapping between the two opens.
                        m_pFileMap_FileMappingCache = ApiHelper.OpenFileMapping(Convert.ToInt32(Win32FileMapAccess.FILE_MAP_READ), 0, ref FileMappingName);

                        if ((m_pFileMap_FileMappingCache <= 0))
                        {
                            throw new System.IO.IOException("OpenFileMapping failed: " + ApiHelper.GetWin32ErrorMessage(Marshal.GetLastWin32Error()));

                        }

                        try
                        {


                            pMem = ApiHelper.MapViewOfFile(m_pFileMap_FileMappingCache, Convert.ToInt32(Win32FileMapAccess.FILE_MAP_READ), 0, 0, lngLength + 4);
                            IntPtr ahndlNewMemFile;

                            if (pMem == System.IntPtr.Zero)
                            {
                                ahndlNewMemFile = new IntPtr(m_pFileMap_FileMappingCache);
                                ApiHelper.CloseHandle(ahndlNewMemFile);
                                m_pFileMap_FileMappingCache = 0;
                                int lastWin32Error = Marshal.GetLastWin32Error();
                                throw new System.IO.IOException(lastWin32Error.ToString());
                            }

                            // Daten hinter der Länge kopieren
                            byte[] bContent = new byte[lngLength + 1];
                            // The copy skips the 4-byte length prefix and takes exactly lngLength
                            // bytes.
                            ahndlNewMemFile = new IntPtr(pMem.ToInt32() + 4);
                            Marshal.Copy(ahndlNewMemFile, bContent, 0, lngLength);
                            MemoryStream objMem = new MemoryStream(bContent);
                            objMem.Seek(0, SeekOrigin.Begin);

                            // Objekt erstellen und zurückgeben
                            BinaryFormatter objBinFmt = new BinaryFormatter();
                            // Deserialization goes through CacheValueBinder, so any type outside
                            // the allowed set makes Deserialize throw.
                            objBinFmt.Binder = new CacheValueBinder();
                            object objObject = objBinFmt.Deserialize(objMem);

                            objMem.Close();

                            oValue = objObject;


                        }

                        finally
                        {
                            // *** Handle auf Datei wird geschlossen.
                            IntPtr hndlNewMemFile = new IntPtr(m_pFileMap_FileMappingCache);
                            // The mapping handle is closed and the view unmapped whether the copy
                            // succeeded or threw.
                            ApiHelper.CloseHandle(hndlNewMemFile);

                            if (pMem != System.IntPtr.Zero)
                            {
                                ApiHelper.UnmapViewOfFile(pMem);
                            }
                        }
                    }


                }

                finally
                {
                    // The mutex is released and its handle closed even when reading or
                    // deserializing fails.
                    MutexMemFile.Release();
                    MutexMemFile.Close();
                }

                return oValue;
            }


            /// <summary>
            /// Closes and forgets the handle only if this instance created the mapping for the key.
            /// The system removes the named mapping once no handle or view is left. The key is
            /// normalized but not length-checked.
            /// </summary>
            public void Remove(string lcKey)
            {

                Win32Mutex MutexMemFile = null;


                // Formatierung des Schlüssels
                FormatLKEY(ref lcKey);

                // Mutex holen
                MutexMemFile = new Win32Mutex(GetMutexHandleName(lcKey));


                try
                {
                    MutexMemFile.Wait();

                    string FileMappingName = GetFileMappingName(lcKey);


                    if ((m_objCache.ContainsKey(FileMappingName) == true))
                    {
                        int lValue = (Convert.ToInt32(m_objCache[FileMappingName]));
                        System.IntPtr hndlNewMemFile = new System.IntPtr(lValue);
                        ApiHelper.CloseHandle(hndlNewMemFile);
                        m_objCache.Remove(FileMappingName);
                    }

                }

                finally
                {
                    MutexMemFile.Release();
                    MutexMemFile.Close();
                }
            }


            /// <summary>
            /// Suppresses finalization and then closes every mapping handle this instance holds.
            /// </summary>
            public void Dispose()
            {
                GC.SuppressFinalize(this);
                Dispose(true);
            }


            private void Dispose(bool lcDisposing)
            {
                Monitor.Enter(this);
                try
                {
                    // The keys are copied into an array first because Remove deletes from
                    // m_objCache, and changing a Hashtable while enumerating it throws. Mid
                    // removes the prefix plus "mmf_" to get the key back. With the prefix "P_",
                    // "P_mmf_k" gives "k".
                    if ((lcDisposing && m_objCache.Count > 0))
                    {
                        string[] laCacheKeys = new string[m_objCache.Count];
                        // alle cache-keys löschen
                        m_objCache.Keys.CopyTo(laCacheKeys, 0);
                        int uppBnd = laCacheKeys.GetUpperBound(0);
                        for (int iF = 0; iF <= uppBnd; iF++)
                        {
                            Remove(Strings.Mid(laCacheKeys[iF], Strings.Len(m_strCacheName + "mmf_") + 1));
                        }
                    }
                }


                finally
                {
                    Monitor.Exit(this);
                }
            }

            /// <summary>
            /// For the prefix "P_" and key "a:b", this gives "P_mmf_ab". Normalizing the key again
            /// leaves an already normalized key unchanged.
            /// </summary>
            private string GetFileMappingName(string lcKey)
            {
                FormatLKEY(ref lcKey);
                return m_strCacheName + "mmf_" + lcKey;
            }

            /// <summary>
            /// Mutex name built like the mapping name but with "mutex_". For the prefix "P_" and
            /// key "k", this gives "P_mutex_k".
            /// </summary>
            private string GetMutexHandleName(string lcKey)
            {
                FormatLKEY(ref lcKey);
                return m_strCacheName + "mutex_" + lcKey;
            }

            // lässt beim Lesen aus dem gemeinsamen Speicher nur einfache Werte zu
            private sealed class CacheValueBinder : SerializationBinder
            {
                /// <summary>
                /// Resolves the type from the stored assembly and type names and accepts only
                /// primitives, string, decimal and DateTime. For anything else, including a type
                /// that cannot be resolved, it throws SerializationException.
                /// </summary>
                public override Type BindToType(string assemblyName, string typeName)
                {
                    Type found = Type.GetType(typeName + ", " + assemblyName, false);
                    if (found != null && (found.IsPrimitive || found == typeof(string) || found == typeof(decimal) || found == typeof(DateTime)))
                    {
                        return found;
                    }
                    throw new SerializationException("Type not allowed in cache: " + typeName);
                }
            }
        }
    }
}
