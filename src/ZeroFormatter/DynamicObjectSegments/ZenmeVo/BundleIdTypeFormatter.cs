/*
 * Reads and writes ZenmeVo.BundleIdType as its integer value. The plain formatter writes four
 * bytes. The nullable formatter writes five: a presence flag before the integer. The comparer
 * tests and hashes by the integer. In each formatter, the fixed GetLength matches the count
 * Serialize returns and the byteSize Deserialize reports, and these must be kept equal.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.ZenmeVo
{
    public class BundleIdTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ZenmeVo.BundleIdType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public BundleIdTypeFormatter()
        {
        }
    


        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.BundleIdType value)
        {
            // The value is cast to int and placed at offset. The ref array lets the helper grow
            // it, and the count it returns is passed back.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ZenmeVo.BundleIdType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::ZenmeVo.BundleIdType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableBundleIdTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ZenmeVo.BundleIdType?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableBundleIdTypeFormatter()
        {
        }


        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.BundleIdType? value)
        {
            // The flag is written first, at offset. With offset 4, the flag is at 4, the integer
            // at 5 to 8, and the next slot at 9.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, (offset + 1), (int)value);
            }
            else
            {
                // For null, the integer is omitted, but capacity still reaches offset + 5, so the
                // five-byte width holds.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::ZenmeVo.BundleIdType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The size is always five, matching the space Serialize sets aside even for null.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return new global::ZenmeVo.BundleIdType?((global::ZenmeVo.BundleIdType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    public class BundleIdTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::ZenmeVo.BundleIdType>
    {
        public BundleIdTypeEqualityComparer()
        {
        }

        public bool Equals(global::ZenmeVo.BundleIdType x, global::ZenmeVo.BundleIdType y)
        {
            return x == y;
        }

        public int GetHashCode(global::ZenmeVo.BundleIdType x)
        {
            // The hash is the underlying integer, which is consistent with the == test.
            return (int)x;
        }
    }
}
