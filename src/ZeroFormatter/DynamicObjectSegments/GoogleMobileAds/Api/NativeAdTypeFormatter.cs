/*
 * Serializes the NativeAdType enum as its integer value in a fixed-size layout. The plain
 * formatter takes four bytes. The nullable variant takes five: a leading presence flag, then the
 * same four-byte integer. The equality comparer works on that integer too. Each formatter's
 * GetLength must equal the count its Serialize returns and its Deserialize reports, because no
 * length is written into the data itself.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.GoogleMobileAds.Api
{
    public class NativeAdTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GoogleMobileAds.Api.NativeAdType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NativeAdTypeFormatter()
        {
        }
    


        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GoogleMobileAds.Api.NativeAdType value)
        {
            // The enum becomes an int and is written at offset. The helper's return value passes
            // through unchanged as the byte count.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GoogleMobileAds.Api.NativeAdType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::GoogleMobileAds.Api.NativeAdType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableNativeAdTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GoogleMobileAds.Api.NativeAdType?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableNativeAdTypeFormatter()
        {
        }


        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GoogleMobileAds.Api.NativeAdType? value)
        {
            // A presence flag goes at offset first. With offset 20, the flag is at byte 20 and any
            // value fills bytes 21 to 24.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, (offset + 1), (int)value);
            }
            else
            {
                // With no value, the buffer is still made to reach offset + 5. This keeps the
                // five-byte width constant, so the next item lands at the same place either way.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::GoogleMobileAds.Api.NativeAdType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The same five bytes that Serialize always returns are reported here, even when the
            // flag says null.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return new global::GoogleMobileAds.Api.NativeAdType?((global::GoogleMobileAds.Api.NativeAdType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    public class NativeAdTypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::GoogleMobileAds.Api.NativeAdType>
    {
        public NativeAdTypeEqualityComparer()
        {
        }

        public bool Equals(global::GoogleMobileAds.Api.NativeAdType x, global::GoogleMobileAds.Api.NativeAdType y)
        {
            return x == y;
        }

        public int GetHashCode(global::GoogleMobileAds.Api.NativeAdType x)
        {
            // Equal enum values have equal integers, so the hash matches Equals.
            return (int)x;
        }
    }
}
