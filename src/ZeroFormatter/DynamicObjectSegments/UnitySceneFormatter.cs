/*
 * Reads and writes the UnityScene enum as its integer value. The plain formatter uses four bytes.
 * The nullable formatter uses five: one presence flag, then the integer. The comparer matches and
 * hashes by the integer. Each formatter's GetLength, Serialize return value and Deserialize
 * byteSize state one fixed size, so they must stay in step.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments
{
    public class UnitySceneFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityScene>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UnitySceneFormatter()
        {
        }
    


        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UnityScene value)
        {
            // The enum is written as an int at offset. Since the array is passed by ref, the
            // helper can enlarge it, and its return value is passed back.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::UnityScene Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::UnityScene)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableUnitySceneFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UnityScene?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableUnitySceneFormatter()
        {
        }


        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UnityScene? value)
        {
            // The flag occupies offset and the integer follows it. Offset 12 gives the flag at 12,
            // the value at 13 to 16, and the slot's end at 17.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, (offset + 1), (int)value);
            }
            else
            {
                // On null, the integer is skipped, but the array is still sized to reach offset +
                // 5, keeping the five-byte slot intact.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::UnityScene? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The size is five in both outcomes, the same as Serialize returns.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return new global::UnityScene?((global::UnityScene)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    public class UnitySceneEqualityComparer : System.Collections.Generic.IEqualityComparer<global::UnityScene>
    {
        public UnitySceneEqualityComparer()
        {
        }

        public bool Equals(global::UnityScene x, global::UnityScene y)
        {
            return x == y;
        }

        public int GetHashCode(global::UnityScene x)
        {
            // Using the integer as the hash matches the == check in Equals.
            return (int)x;
        }
    }
}
