/*
 * Encodes ZenmeVo.BuildType values as their integer form. The plain formatter takes four bytes.
 * The nullable formatter takes five: a presence flag, then the integer. The comparer equates and
 * hashes values by that integer. Each formatter's GetLength, its Serialize return and its
 * Deserialize byteSize fix one slot size, and all three must change together.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.ZenmeVo
{
    public class BuildTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ZenmeVo.BuildType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public BuildTypeFormatter()
        {
        }
    


        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.BuildType value)
        {
            // The int value is written at offset. The ref array may be enlarged by the helper,
            // whose count becomes the result.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ZenmeVo.BuildType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::ZenmeVo.BuildType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableBuildTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ZenmeVo.BuildType?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableBuildTypeFormatter()
        {
        }


        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.BuildType? value)
        {
            // The flag goes at offset and any integer at offset + 1. With offset 16, the integer
            // takes 17 to 20, and the slot ends before 21.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, (offset + 1), (int)value);
            }
            else
            {
                // A null still has the buffer ensured out to offset + 5, so its slot is five bytes
                // like a filled one.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::ZenmeVo.BuildType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Five is reported before the flag is read, covering both the null and the non-null
            // case.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return new global::ZenmeVo.BuildType?((global::ZenmeVo.BuildType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    public class BuildTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::ZenmeVo.BuildType>
    {
        public BuildTypeEqualityComparer()
        {
        }

        public bool Equals(global::ZenmeVo.BuildType x, global::ZenmeVo.BuildType y)
        {
            return x == y;
        }

        public int GetHashCode(global::ZenmeVo.BuildType x)
        {
            // The integer value as hash keeps equal values in the same bucket.
            return (int)x;
        }
    }
}
