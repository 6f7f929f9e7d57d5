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
        static asn()
        {
            // DER-encoded object identifier: byte 6 is the objectIdentifier tag and the next byte
            // is the content length. Here 11 content bytes follow, so the whole array is 13 bytes
            // long.
            TimeStampTokenOID = new byte[] { 6, 11, 42, 0x86, 0x48, 0x86, 0xf7, 13, 1, 9, 0x10, 2, 14 };
            // Same layout as TimeStampTokenOID: tag 6, then length 9, then 9 content bytes.
            // PreAddData writes these raw bytes in front of the data, so a change to any byte changes the encoding.
            SignedDataOID = new byte[] { 6, 9, 42, 0x86, 0x48, 0x86, 0xf7, 13, 1, 7, 2 };
        }

        public static byte[] TimeStampTokenOID;
        public static byte[] SignedDataOID;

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
            OctectIdentifier = 4,
            /// <summary>
            /// 49 is 0x31, the constructed SET tag.
            /// </summary>
            set = 49,
            /// <summary>
            /// 161 is 0xA1, context-specific constructed tag [1] (the unsigned attributes).
            /// </summary>
            contextoptional = 161
        }

        // DER with definite lengths only. Anything else (indefinite length, truncated data, a
        // wrong tag) gives an empty array or false, never an exception.

        /// <summary>
        /// The top-level elements of data as {start, header length, value length}; null when data
        /// is not a whole run of elements.
        /// </summary>
        private static System.Collections.Generic.List<int[]> Elements(byte[] data)
        {
            System.Collections.Generic.List<int[]> list = new System.Collections.Generic.List<int[]>();
            int pos = 0;
            while (data != null && pos < data.Length)
            {
                if (pos + 2 > data.Length)
                    return null;
                int header = 2;
                long length = data[pos + 1];
                if (length > 0x84 || length == 0x80)
                    return null;
                if (length > 0x80)
                {
                    header += (int)length - 0x80;
                    if (pos + header > data.Length)
                        return null;
                    length = 0;
                    for (int i = pos + 2; i < pos + header; i++)
                        length = (length << 8) | data[i];
                }
                if (pos + header + length > data.Length)
                    return null;
                list.Add(new int[] { pos, header, (int)length });
                pos += header + (int)length;
            }
            return list;
        }

        private static byte[] Part(byte[] data, int start, int length)
        {
            byte[] part = new byte[length];
            Array.Copy(data, start, part, 0, length);
            return part;
        }

        /// <summary>
        /// For a constructed first element of the given tag (any: every tag) its value; for a
        /// primitive one (an object identifier) what follows it. data itself is not changed.
        /// </summary>
        public static byte[] StripOffCapsule(ref byte[] data, Header_Byte tag, bool Flag)
        {
            System.Collections.Generic.List<int[]> elements = Elements(data);
            if (elements == null || elements.Count == 0 || (tag != Header_Byte.any && data[0] != (byte)tag))
                return new byte[0];
            int[] first = elements[0];
            if ((data[0] & 0x20) != 0)
                return Part(data, first[1], first[2]);
            return Part(data, first[1] + first[2], data.Length - first[1] - first[2]);
        }

        /// <summary>
        /// From the contents of a SignedData: the signature value of its first SignerInfo (the
        /// last OCTET STRING in it).
        /// </summary>
        public static byte[] Get_RSAEncryptionBlock(ref byte[] data)
        {
            System.Collections.Generic.List<int[]> elements = Elements(data);
            if (elements == null || elements.Count == 0)
                return new byte[0];
            int[] signerInfos = elements[elements.Count - 1];
            byte[] set = Part(data, signerInfos[0] + signerInfos[1], signerInfos[2]);
            byte[] signerInfo = StripOffCapsule(ref set, Header_Byte.sequence, false);
            System.Collections.Generic.List<int[]> fields = Elements(signerInfo);
            if (data[signerInfos[0]] != (byte)Header_Byte.set || fields == null)
                return new byte[0];
            for (int i = fields.Count - 1; i >= 0; i--)
                if (signerInfo[fields[i][0]] == (byte)Header_Byte.OctectIdentifier)
                    return Part(signerInfo, fields[i][0] + fields[i][1], fields[i][2]);
            return new byte[0];
        }

        /// <summary>
        /// Splits the contents of a SignedData with one SignerInfo into what comes before the
        /// signerInfos SET and the contents of the SignerInfo, without unsigned attributes.
        /// </summary>
        public static bool SplitPKCS7(ref byte[] data, ref byte[] head, ref byte[] signerInfo)
        {
            System.Collections.Generic.List<int[]> elements = Elements(data);
            if (elements == null || elements.Count < 2)
                return false;
            int[] signerInfos = elements[elements.Count - 1];
            byte[] set = Part(data, signerInfos[0] + signerInfos[1], signerInfos[2]);
            System.Collections.Generic.List<int[]> signers = Elements(set);
            if (data[signerInfos[0]] != (byte)Header_Byte.set || signers == null || signers.Count != 1)
                return false;
            byte[] contents = StripOffCapsule(ref set, Header_Byte.sequence, false);
            System.Collections.Generic.List<int[]> fields = Elements(contents);
            if (fields == null || fields.Count == 0)
                return false;
            int[] last = fields[fields.Count - 1];
            head = Part(data, 0, signerInfos[0]);
            signerInfo = contents[last[0]] == (byte)Header_Byte.contextoptional ? Part(contents, 0, last[0]) : contents;
            return head.Length > 0 && signerInfo.Length > 0;
        }

        /// <summary>
        /// The last top-level element of data, header included.
        /// </summary>
        public static byte[] GetLastBlock(ref byte[] data)
        {
            System.Collections.Generic.List<int[]> elements = Elements(data);
            if (elements == null || elements.Count == 0)
                return new byte[0];
            int[] last = elements[elements.Count - 1];
            return Part(data, last[0], last[1] + last[2]);
        }

        /// <summary>
        /// data becomes one element of the given tag holding data.
        /// </summary>
        public static void Encapsule(ref byte[] data, Header_Byte tag)
        {
            byte[] length;
            if (data.Length < 0x80)
                length = new byte[] { (byte)data.Length };
            else
            {
                byte[] big = BitConverter.GetBytes(data.Length);
                Array.Reverse(big);
                int skip = 0;
                while (big[skip] == 0)
                    skip++;
                length = new byte[5 - skip];
                length[0] = (byte)(0x80 + 4 - skip);
                Array.Copy(big, skip, length, 1, 4 - skip);
            }
            PreAddData(ref data, length);
            PreAddData(ref data, new byte[] { (byte)tag });
        }

        /// <summary>
        /// Puts prefix in front of data.
        /// </summary>
        public static void PreAddData(ref byte[] data, byte[] prefix)
        {
            byte[] joined = new byte[prefix.Length + data.Length];
            Array.Copy(prefix, joined, prefix.Length);
            Array.Copy(data, 0, joined, prefix.Length, data.Length);
            data = joined;
        }
    }
}
