// Stand-in for the ZeroFormatter library: the built-in formatters the save data needs
// (int, DateTime, IList<T>, Dictionary<TKey, TValue>), in the library's little-endian layout.
using System;
using System.Collections.Generic;
using ZeroFormatter.Internal;

namespace ZeroFormatter.Formatters
{
    internal static class BuiltinFormatters
    {
        /// <summary>The built-in formatter for T, or null when there is none.</summary>
        internal static Formatter<TTypeResolver, T> Create<TTypeResolver, T>()
            where TTypeResolver : ITypeResolver, new()
        {
            if (typeof(T) == typeof(int))
            {
                return (Formatter<TTypeResolver, T>)(object)new Int32Formatter<TTypeResolver>();
            }
            if (typeof(T) == typeof(DateTime))
            {
                return (Formatter<TTypeResolver, T>)(object)new DateTimeFormatter<TTypeResolver>();
            }
            return null;
        }
    }

    /// <summary>int32, 4 bytes.</summary>
    internal class Int32Formatter<TTypeResolver> : Formatter<TTypeResolver, int>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, int value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, value);
        }

        public override int Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    /// <summary>
    /// 12 bytes: seconds since 1970-01-01 UTC (int64), then the nanoseconds of that second (int32).
    /// Rule for kinds: a value is written as the UTC instant of its time (Local and Unspecified
    /// count as local time) and read back as local time (DateTimeKind.Local), so a value from
    /// DateTime.Now comes back equal to itself in any zone. DateTime.MinValue and MaxValue are kept
    /// as they are in both directions, so these markers never shift by the zone offset.
    /// </summary>
    internal class DateTimeFormatter<TTypeResolver> : Formatter<TTypeResolver, DateTime>
        where TTypeResolver : ITypeResolver, new()
    {
        static readonly long EpochTicks = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

        public override int? GetLength()
        {
            return 12;
        }

        public override int Serialize(ref byte[] bytes, int offset, DateTime value)
        {
            long ticks;
            if (value.Ticks == DateTime.MinValue.Ticks || value.Ticks == DateTime.MaxValue.Ticks)
            {
                ticks = value.Ticks;
            }
            else
            {
                ticks = value.ToUniversalTime().Ticks;
            }
            long sinceEpoch = ticks - EpochTicks;
            long seconds = Math.DivRem(sinceEpoch, TimeSpan.TicksPerSecond, out long rest);
            if (rest < 0)
            {
                seconds -= 1;
                rest += TimeSpan.TicksPerSecond;
            }
            BinaryUtil.EnsureCapacity(ref bytes, offset, 12);
            BinaryUtil.WriteInt64(ref bytes, offset, seconds);
            BinaryUtil.WriteInt32(ref bytes, offset + 8, (int)(rest * 100));
            return 12;
        }

        public override DateTime Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 12;
            long seconds = BinaryUtil.ReadInt64(ref bytes, offset);
            int nanos = BinaryUtil.ReadInt32(ref bytes, offset + 8);
            long ticks = checked(EpochTicks + seconds * TimeSpan.TicksPerSecond + nanos / 100);
            if (ticks == DateTime.MinValue.Ticks)
            {
                return DateTime.MinValue;
            }
            if (ticks == DateTime.MaxValue.Ticks)
            {
                return DateTime.MaxValue;
            }
            return new DateTime(ticks, DateTimeKind.Utc).ToLocalTime();
        }
    }

    /// <summary>
    /// [count: int32, -1 for null][elements one after another]. Read back as a growable List&lt;T&gt;.
    /// </summary>
    internal class ListFormatter<TTypeResolver, T> : Formatter<TTypeResolver, IList<T>>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, IList<T> value)
        {
            if (value == null)
            {
                return BinaryUtil.WriteInt32(ref bytes, offset, -1);
            }
            var element = Formatter<TTypeResolver, T>.Default;
            int start = offset;
            offset += BinaryUtil.WriteInt32(ref bytes, offset, value.Count);
            for (int i = 0; i < value.Count; i++)
            {
                offset += element.Serialize(ref bytes, offset, value[i]);
            }
            return offset - start;
        }

        public override IList<T> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            int count = BinaryUtil.ReadInt32(ref bytes, offset);
            if (count == -1)
            {
                byteSize = 4;
                return null;
            }
            var element = Formatter<TTypeResolver, T>.Default;
            int start = offset;
            offset += 4;
            // No capacity from the stored count: a damaged count fails at the buffer's end
            // instead of allocating a huge list.
            var list = new List<T>();
            for (int i = 0; i < count; i++)
            {
                list.Add(element.Deserialize(ref bytes, offset, tracker, out int size));
                offset += size;
            }
            byteSize = offset - start;
            return list;
        }
    }

    /// <summary>[count: int32, -1 for null][key, value pairs one after another].</summary>
    internal class DictionaryFormatter<TTypeResolver, TKey, TValue> : Formatter<TTypeResolver, Dictionary<TKey, TValue>>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, Dictionary<TKey, TValue> value)
        {
            if (value == null)
            {
                return BinaryUtil.WriteInt32(ref bytes, offset, -1);
            }
            var keyFormatter = Formatter<TTypeResolver, TKey>.Default;
            var valueFormatter = Formatter<TTypeResolver, TValue>.Default;
            int start = offset;
            offset += BinaryUtil.WriteInt32(ref bytes, offset, value.Count);
            foreach (var pair in value)
            {
                offset += keyFormatter.Serialize(ref bytes, offset, pair.Key);
                offset += valueFormatter.Serialize(ref bytes, offset, pair.Value);
            }
            return offset - start;
        }

        public override Dictionary<TKey, TValue> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            int count = BinaryUtil.ReadInt32(ref bytes, offset);
            if (count == -1)
            {
                byteSize = 4;
                return null;
            }
            var keyFormatter = Formatter<TTypeResolver, TKey>.Default;
            var valueFormatter = Formatter<TTypeResolver, TValue>.Default;
            int start = offset;
            offset += 4;
            var dictionary = new Dictionary<TKey, TValue>();
            for (int i = 0; i < count; i++)
            {
                var key = keyFormatter.Deserialize(ref bytes, offset, tracker, out int keySize);
                offset += keySize;
                var item = valueFormatter.Deserialize(ref bytes, offset, tracker, out int valueSize);
                offset += valueSize;
                dictionary[key] = item;
            }
            byteSize = offset - start;
            return dictionary;
        }
    }
}
