/*
 * Converts ADF_MovieStatus to and from ZeroFormatter bytes through its int value. The plain
 * formatter writes 4 bytes. The nullable formatter writes a has-value flag at the offset and the
 * int at offset + 1, so it always uses 5 bytes, even for null. The comparer tests equality by
 * value and hashes by the int.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments
{
    public class AdfurikunMovieRewardUtility_ADF_MovieStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::AdfurikunMovieRewardUtility.ADF_MovieStatus>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public AdfurikunMovieRewardUtility_ADF_MovieStatusFormatter()
        {
        }
    


        /// <summary>
        /// Every value takes 4 bytes, so the length is known without looking at the value.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::AdfurikunMovieRewardUtility.ADF_MovieStatus value)
        {
            // Passes on the byte count from WriteInt32 as this value's size.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::AdfurikunMovieRewardUtility.ADF_MovieStatus Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Whatever int is stored is cast straight to the enum, including numbers no status is
            // named for.
            byteSize = 4;
            return (global::AdfurikunMovieRewardUtility.ADF_MovieStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableAdfurikunMovieRewardUtility_ADF_MovieStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::AdfurikunMovieRewardUtility.ADF_MovieStatus?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableAdfurikunMovieRewardUtility_ADF_MovieStatusFormatter()
        {
        }


        /// <summary>
        /// The flag byte plus the int. Null keeps this size, so the reported length holds for every
        /// value.
        /// </summary>
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::AdfurikunMovieRewardUtility.ADF_MovieStatus? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, (offset + 1), (int)value);
            }
            else
            {
                // Null writes only the flag, but capacity still covers the full 5 bytes. For
                // example, null at offset 0 sets the flag at 0 and leaves bytes 1 to 4 as they
                // were.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::AdfurikunMovieRewardUtility.ADF_MovieStatus? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            // The int is read from one byte past the flag, where Serialize put it.
            return new global::AdfurikunMovieRewardUtility.ADF_MovieStatus?((global::AdfurikunMovieRewardUtility.ADF_MovieStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    public class AdfurikunMovieRewardUtility_ADF_MovieStatusEqualityComparer : System.Collections.Generic.IEqualityComparer<global::AdfurikunMovieRewardUtility.ADF_MovieStatus>
    {
        public AdfurikunMovieRewardUtility_ADF_MovieStatusEqualityComparer()
        {
        }

        public bool Equals(global::AdfurikunMovieRewardUtility.ADF_MovieStatus x, global::AdfurikunMovieRewardUtility.ADF_MovieStatus y)
        {
            return x == y;
        }

        public int GetHashCode(global::AdfurikunMovieRewardUtility.ADF_MovieStatus x)
        {
            // Hashing by the int value agrees with Equals, which compares values.
            return (int)x;
        }
    }
}
