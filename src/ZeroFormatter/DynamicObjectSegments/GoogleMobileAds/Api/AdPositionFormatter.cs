/*
 * Writes and reads the AdPosition enum as fixed-width binary. The plain formatter stores the
 * enum's integer value in four bytes. The nullable formatter puts a one-byte presence flag before
 * those four bytes, making a five-byte slot. The comparer equates and hashes values by that same
 * integer. In each formatter, GetLength, Serialize and Deserialize must agree on one byte count,
 * or data written by one side will be misread by the other.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.GoogleMobileAds.Api
{
    public class AdPositionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GoogleMobileAds.Api.AdPosition>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public AdPositionFormatter()
        {
        }
    


        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GoogleMobileAds.Api.AdPosition value)
        {
            // The array is passed by ref so the helper can swap in a larger one; the count it
            // returns becomes this method's result.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GoogleMobileAds.Api.AdPosition Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::GoogleMobileAds.Api.AdPosition)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableAdPositionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GoogleMobileAds.Api.AdPosition?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableAdPositionFormatter()
        {
        }


        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GoogleMobileAds.Api.AdPosition? value)
        {
            // The flag byte comes first. For offset 10, the flag is at 10, the integer fills 11
            // through 14, and the next item begins at 15.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, (offset + 1), (int)value);
            }
            else
            {
                // A null writes only the flag, but the buffer is still grown out to offset + 5, so
                // null and non-null entries take the same five bytes.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::GoogleMobileAds.Api.AdPosition? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Five is reported even for null, because Serialize reserved the whole slot either
            // way.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return new global::GoogleMobileAds.Api.AdPosition?((global::GoogleMobileAds.Api.AdPosition)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    public class AdPositionEqualityComparer : System.Collections.Generic.IEqualityComparer<global::GoogleMobileAds.Api.AdPosition>
    {
        public AdPositionEqualityComparer()
        {
        }

        public bool Equals(global::GoogleMobileAds.Api.AdPosition x, global::GoogleMobileAds.Api.AdPosition y)
        {
            return x == y;
        }

        public int GetHashCode(global::GoogleMobileAds.Api.AdPosition x)
        {
            // The hash is the enum's integer value, so any two values Equals calls equal also hash
            // alike.
            return (int)x;
        }
    }
}
