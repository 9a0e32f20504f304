/*
 * Stores ZenmeVo.GameMode as its integer value. The plain formatter uses four bytes. The nullable
 * formatter uses five: a presence flag, then the integer. A comparer matches and hashes values by
 * the same integer. GetLength, the Serialize return and the Deserialize byteSize of each formatter
 * describe one fixed layout and must move together.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.ZenmeVo
{
    public class GameModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ZenmeVo.GameMode>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public GameModeFormatter()
        {
        }
    


        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.GameMode value)
        {
            // The enum is cast to int and written at offset. The array, passed by ref, may be
            // grown by the helper, whose count is returned.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ZenmeVo.GameMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::ZenmeVo.GameMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableGameModeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ZenmeVo.GameMode?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableGameModeFormatter()
        {
        }


        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.GameMode? value)
        {
            // The presence flag is at offset, and the integer starts at offset + 1. Offset 6 puts
            // the value in bytes 7 to 10, ending the slot at 11.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, (offset + 1), (int)value);
            }
            else
            {
                // For null, room is still ensured to offset + 5, so the slot keeps the same
                // five-byte width.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::ZenmeVo.GameMode? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Always five, the width Serialize gives every entry, null or not.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return new global::ZenmeVo.GameMode?((global::ZenmeVo.GameMode)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    public class GameModeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::ZenmeVo.GameMode>
    {
        public GameModeEqualityComparer()
        {
        }

        public bool Equals(global::ZenmeVo.GameMode x, global::ZenmeVo.GameMode y)
        {
            return x == y;
        }

        public int GetHashCode(global::ZenmeVo.GameMode x)
        {
            // The integer doubles as the hash, which stays consistent with Equals.
            return (int)x;
        }
    }
}
