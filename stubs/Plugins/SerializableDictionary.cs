// Stand-in for the SerializableCollections library (dictionaries the engine can serialize): a plain
// Dictionary, which the Resources JSON loader fills from a JSON object.
using System;
using System.Collections.Generic;

namespace SerializableCollections
{
    [Serializable]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue> { }
}
