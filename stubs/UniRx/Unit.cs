// Stand-in for UniRx's Unit: the value-less element of the game's frame and trigger streams.
using System;

namespace UniRx
{
    /// <summary>The single "nothing" value that triggers and NextFrame emit.</summary>
    [Serializable]
    public struct Unit : IEquatable<Unit>
    {
        public static Unit Default => default;

        public bool Equals(Unit other) => true;
        public override bool Equals(object obj) => obj is Unit;
        public override int GetHashCode() => 0;
        public override string ToString() => "()";
    }
}
