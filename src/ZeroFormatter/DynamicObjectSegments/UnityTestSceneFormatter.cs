/*
 * Serializes the UnityTestScene enum through its integer value. Four bytes hold a plain value.
 * Five bytes hold a nullable one, as a presence flag followed by the integer. An equality comparer
 * works on the integer too. For each formatter, the fixed GetLength, the count Serialize returns,
 * and the byteSize Deserialize reports are one agreed size.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments
{
    public class UnityTestSceneFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityTestScene>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UnityTestSceneFormatter()
        {
        }
    


        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UnityTestScene value)
        {
            // The enum is cast to int and written at offset. The ref array may be swapped for a
            // bigger one, and the helper's count is returned.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::UnityTestScene Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::UnityTestScene)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableUnityTestSceneFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityTestScene?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableUnityTestSceneFormatter()
        {
        }


        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UnityTestScene? value)
        {
            // The flag byte is written at offset, and the integer goes one byte after it. For
            // offset 3, the value fills bytes 4 through 7.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, (offset + 1), (int)value);
            }
            else
            {
                // When the value is null, the buffer is still extended to offset + 5, so null and
                // non-null slots have the same width.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::UnityTestScene? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Five bytes are reported whether a value follows the flag or not, matching what
            // Serialize reserves.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return new global::UnityTestScene?((global::UnityTestScene)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    public class UnityTestSceneEqualityComparer : System.Collections.Generic.IEqualityComparer<global::UnityTestScene>
    {
        public UnityTestSceneEqualityComparer()
        {
        }

        public bool Equals(global::UnityTestScene x, global::UnityTestScene y)
        {
            return x == y;
        }

        public int GetHashCode(global::UnityTestScene x)
        {
            // The hash is the enum's integer, so it agrees with Equals for every value.
            return (int)x;
        }
    }
}
