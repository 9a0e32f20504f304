/*
 * Turns ZenmeVo.CameraMode into bytes and back using its integer value. A plain value fills four
 * bytes. A nullable value fills five: one presence flag, then the integer. The comparer equates
 * and hashes on that integer. Each formatter's GetLength, Serialize return and Deserialize
 * byteSize express a single fixed size that the two directions share.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.ZenmeVo
{
    public class CameraModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ZenmeVo.CameraMode>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CameraModeFormatter()
        {
        }
    


        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.CameraMode value)
        {
            // The enum's int value is written at offset. The ref parameter allows the array to be
            // replaced by a larger one, and the helper's count is returned.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ZenmeVo.CameraMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::ZenmeVo.CameraMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableCameraModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ZenmeVo.CameraMode?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableCameraModeFormatter()
        {
        }


        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.CameraMode? value)
        {
            // A flag is written at offset before anything else. For offset 30, the value occupies
            // 31 to 34, and the next slot starts at 35.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, (offset + 1), (int)value);
            }
            else
            {
                // Without a value, the buffer is still ensured to offset + 5, so a null takes five
                // bytes like any other entry.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::ZenmeVo.CameraMode? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Five bytes are reported for both null and non-null, in line with Serialize.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return new global::ZenmeVo.CameraMode?((global::ZenmeVo.CameraMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    public class CameraModeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::ZenmeVo.CameraMode>
    {
        public CameraModeEqualityComparer()
        {
        }

        public bool Equals(global::ZenmeVo.CameraMode x, global::ZenmeVo.CameraMode y)
        {
            return x == y;
        }

        public int GetHashCode(global::ZenmeVo.CameraMode x)
        {
            // Hashing by the integer agrees with the == comparison in Equals.
            return (int)x;
        }
    }
}
