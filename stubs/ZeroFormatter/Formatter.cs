// Stand-in for the ZeroFormatter library: the formatter base class and its per-type registry
// (ZeroFormatter.Formatters), written from what the game's generated formatters and
// ZeroFormatterInitializer call.
using System;

namespace ZeroFormatter.Formatters
{
    /// <summary>Selects a set of registered formatters; only DefaultResolver is used.</summary>
    public interface ITypeResolver
    {
    }

    public class DefaultResolver : ITypeResolver
    {
    }

    /// <summary>
    /// Writes and reads one T. Serialize writes at offset (growing bytes as needed) and returns the
    /// number of bytes written; Deserialize reads at offset and reports the bytes read.
    /// Each closed type holds its own registered instance in <see cref="Default"/>.
    /// </summary>
    public abstract class Formatter<TTypeResolver, T>
        where TTypeResolver : ITypeResolver, new()
    {
        static Formatter<TTypeResolver, T> registered;

        /// <summary>
        /// The registered formatter for T, or the built-in one (int, DateTime). A type with
        /// neither fails with an InvalidOperationException naming it.
        /// </summary>
        public static Formatter<TTypeResolver, T> Default
        {
            get
            {
                if (registered == null)
                {
                    registered = BuiltinFormatters.Create<TTypeResolver, T>();
                    if (registered == null)
                    {
                        throw new InvalidOperationException(
                            "ZeroFormatter: no formatter registered for " + typeof(T).FullName +
                            " (resolver " + typeof(TTypeResolver).Name + "); ZeroFormatterInitializer.Register() must run first.");
                    }
                }
                return registered;
            }
        }

        /// <summary>Sets the formatter for T, replacing any earlier one.</summary>
        public static void Register(Formatter<TTypeResolver, T> formatter)
        {
            registered = formatter;
        }

        /// <summary>The fixed size in bytes, or null when the size depends on the value.</summary>
        public abstract int? GetLength();

        public abstract int Serialize(ref byte[] bytes, int offset, T value);

        public abstract T Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize);
    }

    /// <summary>Registration of the collection formatters the initializer asks for.</summary>
    public static class Formatter
    {
        /// <summary>Registers the formatter of IList&lt;T&gt; (read back as a growable List&lt;T&gt;).</summary>
        public static void RegisterList<TTypeResolver, T>()
            where TTypeResolver : ITypeResolver, new()
        {
            Formatter<TTypeResolver, System.Collections.Generic.IList<T>>.Register(new ListFormatter<TTypeResolver, T>());
        }

        /// <summary>Registers the formatter of Dictionary&lt;TKey, TValue&gt;.</summary>
        public static void RegisterDictionary<TTypeResolver, TKey, TValue>()
            where TTypeResolver : ITypeResolver, new()
        {
            Formatter<TTypeResolver, System.Collections.Generic.Dictionary<TKey, TValue>>.Register(new DictionaryFormatter<TTypeResolver, TKey, TValue>());
        }
    }
}
