using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia
{
    [Serializable]
    [StandardModule]
    internal sealed class asn
    {
        // Methods
        static asn()
        {
            // DER-encoded object identifier: byte 6 is the objectIdentifier tag and the next byte
            // is the content length. Here 11 content bytes follow, so the whole array is 13 bytes
            // long.
            TimeStampTokenOID = new byte[] { 6, 11, 42, 0x86, 0x48, 0x86, 0xf7, 13, 1, 9, 0x10, 2, 14 };
            // Same layout as TimeStampTokenOID: tag 6, then length 9, then 9 content bytes.
            // Matching compares these raw bytes, so a change to any byte breaks lookup.
            SignedDataOID = new byte[] { 6, 9, 42, 0x86, 0x48, 0x86, 0xf7, 13, 1, 7, 2 };
        }

        // Fields
        public static byte[] TimeStampTokenOID;
        public static byte[] SignedDataOID;

        // Nested Types
        public enum Header_Byte
        {
            any = 0,
            /// <summary>
            /// 48 is 0x30, the constructed SEQUENCE tag.
            /// </summary>
            sequence = 48,
            /// <summary>
            /// 160 is 0xA0, context-specific constructed tag [0].
            /// </summary>
            context = 160,
            objectIdentifier = 6,
            OctectIdentifier = 4
        }
    }
}
