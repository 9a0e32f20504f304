// Stand-in for the ZeroFormatter library: ZeroFormatter.Internal.BinaryUtil, the little-endian
// reads and writes into a growable byte buffer that the generated formatters call.
using System;
using System.Buffers.Binary;

namespace ZeroFormatter.Internal
{
    public static class BinaryUtil
    {
        /// <summary>
        /// Makes bytes hold at least offset + appendLength bytes: allocates when null, grows
        /// (at least doubling) when short, never shrinks. The serializer trims the result.
        /// </summary>
        public static void EnsureCapacity(ref byte[] bytes, int offset, int appendLength)
        {
            int needed = offset + appendLength;
            if (bytes == null)
            {
                bytes = new byte[needed];
                return;
            }
            if (bytes.Length < needed)
            {
                int size = Math.Max(needed, bytes.Length * 2);
                Array.Resize(ref bytes, size);
            }
        }

        public static int WriteInt32(ref byte[] bytes, int offset, int value)
        {
            EnsureCapacity(ref bytes, offset, 4);
            BinaryPrimitives.WriteInt32LittleEndian(bytes.AsSpan(offset, 4), value);
            return 4;
        }

        public static int ReadInt32(ref byte[] bytes, int offset)
        {
            return BinaryPrimitives.ReadInt32LittleEndian(bytes.AsSpan(offset, 4));
        }

        /// <summary>One byte, 1 for true and 0 for false.</summary>
        public static int WriteBoolean(ref byte[] bytes, int offset, bool value)
        {
            EnsureCapacity(ref bytes, offset, 1);
            bytes[offset] = value ? (byte)1 : (byte)0;
            return 1;
        }

        /// <summary>Any non-zero byte reads as true.</summary>
        public static bool ReadBoolean(ref byte[] bytes, int offset)
        {
            return bytes[offset] != 0;
        }

        internal static int WriteInt64(ref byte[] bytes, int offset, long value)
        {
            EnsureCapacity(ref bytes, offset, 8);
            BinaryPrimitives.WriteInt64LittleEndian(bytes.AsSpan(offset, 8), value);
            return 8;
        }

        internal static long ReadInt64(ref byte[] bytes, int offset)
        {
            return BinaryPrimitives.ReadInt64LittleEndian(bytes.AsSpan(offset, 8));
        }
    }
}
