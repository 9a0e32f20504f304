// Stand-in for the ZeroFormatter library (runtime part): the attributes that mark a serializable
// class and the stored index of each of its properties. Written from the game's use
// (ZenmeVo.SaveData); the layout they describe is written by the game's generated formatters.
using System;

namespace ZeroFormatter
{
    /// <summary>Marks a class whose [Index] properties are serialized.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = true)]
    public class ZeroFormattableAttribute : Attribute
    {
    }

    /// <summary>The stored slot of a property; slots keep old data readable when new ones are added at the end.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class IndexAttribute : Attribute
    {
        public int Index { get; }

        public IndexAttribute(int index)
        {
            Index = index;
        }
    }

    /// <summary>
    /// Passed through every Deserialize call. This stand-in reads eagerly into plain objects, so
    /// nothing tracks changes; the type exists for the formatters' signatures.
    /// </summary>
    public class DirtyTracker
    {
    }
}
