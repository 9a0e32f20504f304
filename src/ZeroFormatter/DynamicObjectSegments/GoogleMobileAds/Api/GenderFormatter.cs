/*
 * Converts the Gender enum to and from bytes using its integer value. The plain formatter uses
 * four bytes. The nullable formatter uses five: a presence flag, then the integer. A matching
 * comparer compares and hashes by the same integer. The size each formatter's GetLength reports is
 * the size its Serialize returns and its Deserialize reads, so none can change alone.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.GoogleMobileAds.Api
{
    public class GenderFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GoogleMobileAds.Api.Gender>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public GenderFormatter()
        {
        }
    


        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GoogleMobileAds.Api.Gender value)
        {
            // The enum is cast to int and written at offset. Because bytes is a ref parameter, the
            // helper may replace the array when it needs more room.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::GoogleMobileAds.Api.Gender Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::GoogleMobileAds.Api.Gender)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableGenderFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::GoogleMobileAds.Api.Gender?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableGenderFormatter()
        {
        }


        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::GoogleMobileAds.Api.Gender? value)
        {
            // The presence flag is written at offset whatever the value. The integer, when there
            // is one, starts one byte later: offset 0 gives a flag at 0 and the value at 1 to 4.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, (offset + 1), (int)value);
            }
            else
            {
                // No integer is written for null, yet capacity is ensured up to offset + 5, so the
                // null slot is as long as a filled one.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::GoogleMobileAds.Api.Gender? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The size is fixed at five before the flag is read, so callers step over the slot
            // even when null comes back.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return new global::GoogleMobileAds.Api.Gender?((global::GoogleMobileAds.Api.Gender)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    public class GenderEqualityComparer : System.Collections.Generic.IEqualityComparer<global::GoogleMobileAds.Api.Gender>
    {
        public GenderEqualityComparer()
        {
        }

        public bool Equals(global::GoogleMobileAds.Api.Gender x, global::GoogleMobileAds.Api.Gender y)
        {
            return x == y;
        }

        public int GetHashCode(global::GoogleMobileAds.Api.Gender x)
        {
            // Hashing by the underlying integer keeps GetHashCode consistent with the == test in
            // Equals.
            return (int)x;
        }
    }
}
