// Stand-in for the ZeroFormatter library: ZeroFormatterSerializer (whole-object Serialize and
// Deserialize through the DefaultResolver registrations) and the equality comparer registry
// (ZeroFormatter.Comparers) that ZeroFormatterInitializer fills.
using System;
using System.Collections.Generic;
using ZeroFormatter.Formatters;

namespace ZeroFormatter
{
    public static class ZeroFormatterSerializer
    {
        /// <summary>The bytes of obj, trimmed to the size written.</summary>
        public static byte[] Serialize<T>(T obj)
        {
            byte[] bytes = null;
            int size = Formatter<DefaultResolver, T>.Default.Serialize(ref bytes, 0, obj);
            if (bytes == null)
            {
                return new byte[0];
            }
            if (bytes.Length != size)
            {
                Array.Resize(ref bytes, size);
            }
            return bytes;
        }

        /// <summary>Reads a T from the start of bytes.</summary>
        public static T Deserialize<T>(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException(nameof(bytes));
            }
            return Formatter<DefaultResolver, T>.Default.Deserialize(ref bytes, 0, new DirtyTracker(), out int byteSize);
        }
    }
}

namespace ZeroFormatter.Comparers
{
    /// <summary>Per-type registry of the comparers the generated code supplies.</summary>
    public static class ZeroFormatterEqualityComparer<T>
    {
        static IEqualityComparer<T> registered;

        /// <summary>The registered comparer, else EqualityComparer&lt;T&gt;.Default.</summary>
        internal static IEqualityComparer<T> Default
        {
            get { return registered ?? EqualityComparer<T>.Default; }
        }

        public static void Register(IEqualityComparer<T> comparer)
        {
            registered = comparer;
        }
    }

    /// <summary>Compares T? values: both null are equal; otherwise the comparer registered for T decides.</summary>
    public class NullableEqualityComparer<T> : IEqualityComparer<T?>
        where T : struct
    {
        public bool Equals(T? x, T? y)
        {
            if (!x.HasValue)
            {
                return !y.HasValue;
            }
            if (!y.HasValue)
            {
                return false;
            }
            return ZeroFormatterEqualityComparer<T>.Default.Equals(x.Value, y.Value);
        }

        public int GetHashCode(T? obj)
        {
            return obj.HasValue ? ZeroFormatterEqualityComparer<T>.Default.GetHashCode(obj.Value) : 0;
        }
    }
}
