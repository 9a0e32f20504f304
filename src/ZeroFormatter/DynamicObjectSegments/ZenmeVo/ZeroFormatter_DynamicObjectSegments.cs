/*
 * Binary formatters and equality comparers for a set of enum types, each value stored as its cast
 * to a 32-bit integer. Every enum has a plain formatter with a fixed 4-byte slot, and most also
 * have a nullable formatter with a fixed 5-byte slot (a presence flag at the offset, then the
 * integer at offset + 1) and a comparer that compares and hashes by that integer. Serialize writes
 * at the caller's offset and returns the byte count. Deserialize reads the same slot and reports
 * the same count through byteSize, so the caller can step past it. No type here holds state.
 */
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
#pragma warning disable 0219
#pragma warning disable 0414


namespace ZeroFormatter.DynamicObjectSegments.ZenmeVo
{
    /// <summary>
    /// Writes and reads a PFNodeState as four bytes holding its integer value, so the value can sit
    /// in a fixed-size slot of a larger serialized object.
    /// </summary>
    public class PFNodeStateFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.PFNodeState> where TTypeResolver : ITypeResolver, new()
    {

        public PFNodeStateFormatter()
        {
        }
        /// <summary>
        /// A non-null length tells the caller every PFNodeState takes exactly 4 bytes. This must
        /// match what Serialize returns and what Deserialize reports, or the next field would be
        /// read from the wrong offset.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }

        /// <summary>
        /// The bytes array is passed by ref so BinaryUtil can replace it with a larger array when
        /// the write runs past its end. The caller must keep using the array it gets back.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.PFNodeState value)
        {
            // The count returned by WriteInt32 is passed on unchanged as this method's result. For
            // example, a value whose integer is 3 fills bytes offset through offset + 3, and the
            // caller then moves to offset + 4.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        /// <summary>
        /// Reads the four bytes at offset back into the enum. Nothing is written to the tracker,
        /// because a plain enum value has no mutable parts to watch.
        /// </summary>
        public override global::ZenmeVo.PFNodeState Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is fixed at 4 for every value and must agree with GetLength and with the
            // count Serialize returns.
            byteSize = 4;
            // The cast accepts any 32-bit integer, so a stored number that matches no named member
            // comes back as an unnamed enum value instead of causing an error.
            return (global::ZenmeVo.PFNodeState)BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }
    /// <summary>
    /// Handles PFNodeState? with a one-byte presence flag in front of the four-byte value, so null
    /// and non-null both take the same 5 bytes.
    /// </summary>
    public class NullablePFNodeStateFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.PFNodeState?> where TTypeResolver : ITypeResolver, new()
    {

        public NullablePFNodeStateFormatter()
        {
        }
        /// <summary>
        /// Fixed at 5 (1 flag byte + 4 value bytes) even for null. This lets the slot keep its size
        /// whatever the value is.
        /// </summary>
        public override int? GetLength()
        {
            return 5;
        }

        /// <summary>
        /// Layout for a present value with integer 2: flag at offset, integer at offset + 1 through
        /// offset + 4, result 5.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.PFNodeState? value)
        {
            // The flag goes first so Deserialize can decide from one byte whether the four bytes
            // after it mean anything.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // When the value is null, no integer is written, but the buffer is still grown.
                // This keeps the array at least as long as the advertised 5-byte slot, so a later
                // fixed-offset write or read stays inside it.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // Returns 5 on both branches, not the count of bytes actually written. This keeps the
            // result in line with GetLength.
            return 5;
        }

        /// <summary>
        /// Mirrors Serialize: byteSize is 5 whether or not a value is present, so the caller always
        /// moves past the full slot.
        /// </summary>
        public override global::ZenmeVo.PFNodeState? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset);
            // When the flag reads false, the four bytes after it are not read at all, and their
            // contents make no difference.
            if (!isNotNull) return null;
            return (global::ZenmeVo.PFNodeState)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }

    }

    /// <summary>
    /// Compares PFNodeState values by their underlying number. A dictionary or set keyed by the
    /// enum can use it in place of a general-purpose comparer.
    /// </summary>
    public class PFNodeStateEqualityComparer : IEqualityComparer<global::ZenmeVo.PFNodeState>
    {
        public PFNodeStateEqualityComparer()
        {
        }

        public bool Equals(global::ZenmeVo.PFNodeState x, global::ZenmeVo.PFNodeState y)
        {
            // Enum == compares underlying values, so two member names that share a number count as
            // equal.
            return x == y;
        }

        public int GetHashCode(global::ZenmeVo.PFNodeState x)
        {
            // Uses the integer value itself as the hash. Equal values therefore always hash the
            // same, which is the rule IEqualityComparer requires.
            return (int)x;
        }
    }

    /// <summary>
    /// Four-byte formatter for TimerType, built the same way as the PFNodeState one. Changing the
    /// width means changing GetLength, the write and byteSize together.
    /// </summary>
    public class TimerTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.TimerType> where TTypeResolver : ITypeResolver, new()
    {

        public TimerTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.TimerType value)
        {
            // The integer is written straight from the enum, so renumbering TimerType members
            // changes how data that is already stored reads back.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ZenmeVo.TimerType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any value written by Serialize above reads back to the same member, because the same
            // cast is applied in reverse.
            return (global::ZenmeVo.TimerType)BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }
    /// <summary>
    /// Nullable TimerType with a presence flag at offset and the integer at offset + 1, always 5
    /// bytes in total.
    /// </summary>
    public class NullableTimerTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.TimerType?> where TTypeResolver : ITypeResolver, new()
    {

        public NullableTimerTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.TimerType? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // The null case still grows the array to cover the slot, so the 5 returned below
                // is backed by real buffer space.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::ZenmeVo.TimerType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag returns null at once, so whatever lies in the four value bytes is
            // ignored.
            if (!isNotNull) return null;
            return (global::ZenmeVo.TimerType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }

    }

    /// <summary>
    /// Equality and hashing for TimerType by integer value. x == y and (int)x agree, so equal keys
    /// land in the same bucket.
    /// </summary>
    public class TimerTypeEqualityComparer : IEqualityComparer<global::ZenmeVo.TimerType>
    {
        public TimerTypeEqualityComparer()
        {
        }

        public bool Equals(global::ZenmeVo.TimerType x, global::ZenmeVo.TimerType y)
        {
            return x == y;
        }

        public int GetHashCode(global::ZenmeVo.TimerType x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Formatter for the enum nested inside Transition. The class name joins the outer and inner
    /// type names with an underscore, because a class name cannot contain a dot.
    /// </summary>
    public class Transition_TransitionTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.Transition.TransitionType> where TTypeResolver : ITypeResolver, new()
    {

        public Transition_TransitionTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.Transition.TransitionType value)
        {
            // For example, a TransitionType whose integer is 1 is written as that integer in the
            // four bytes starting at offset.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ZenmeVo.Transition.TransitionType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set before reading, so byteSize is already 4 whatever the bytes hold.
            byteSize = 4;
            return (global::ZenmeVo.Transition.TransitionType)BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }
    /// <summary>
    /// Nullable form of the nested Transition enum, with the same 5-byte layout as the other
    /// nullable formatters here.
    /// </summary>
    public class NullableTransition_TransitionTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.Transition.TransitionType?> where TTypeResolver : ITypeResolver, new()
    {

        public NullableTransition_TransitionTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.Transition.TransitionType? value)
        {
            // Writing the flag first means a reader that sees false never needs the integer after
            // it.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::ZenmeVo.Transition.TransitionType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The full 5 bytes are reported even when the result is null, matching the 5 Serialize
            // returns for null.
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!isNotNull) return null;
            return (global::ZenmeVo.Transition.TransitionType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }

    }

    /// <summary>
    /// Comparer for the nested Transition enum, based on its integer value in the same way as the
    /// others.
    /// </summary>
    public class Transition_TransitionTypeEqualityComparer : IEqualityComparer<global::ZenmeVo.Transition.TransitionType>
    {
        public Transition_TransitionTypeEqualityComparer()
        {
        }

        public bool Equals(global::ZenmeVo.Transition.TransitionType x, global::ZenmeVo.Transition.TransitionType y)
        {
            return x == y;
        }

        public int GetHashCode(global::ZenmeVo.Transition.TransitionType x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte formatter for DialogType.
    /// </summary>
    public class DialogTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.DialogType> where TTypeResolver : ITypeResolver, new()
    {

        public DialogTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.DialogType value)
        {
            // The offset is not advanced here. The caller adds the returned count to find where
            // the next field starts.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ZenmeVo.DialogType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::ZenmeVo.DialogType)BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }
    /// <summary>
    /// Nullable DialogType in a fixed 5-byte slot: flag byte, then the integer.
    /// </summary>
    public class NullableDialogTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.DialogType?> where TTypeResolver : ITypeResolver, new()
    {

        public NullableDialogTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.DialogType? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // The integer starts one byte after the flag. Writing at offset instead would
                // overwrite the flag.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::ZenmeVo.DialogType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!isNotNull) return null;
            // Reads from offset + 1, the same position Serialize used for the integer.
            return (global::ZenmeVo.DialogType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }

    }

    /// <summary>
    /// Equality for DialogType, comparing and hashing by the underlying integer.
    /// </summary>
    public class DialogTypeEqualityComparer : IEqualityComparer<global::ZenmeVo.DialogType>
    {
        public DialogTypeEqualityComparer()
        {
        }

        public bool Equals(global::ZenmeVo.DialogType x, global::ZenmeVo.DialogType y)
        {
            return x == y;
        }

        public int GetHashCode(global::ZenmeVo.DialogType x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte formatter for LayoutGroupType.
    /// </summary>
    public class LayoutGroupTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.LayoutGroupType> where TTypeResolver : ITypeResolver, new()
    {

        public LayoutGroupTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.LayoutGroupType value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ZenmeVo.LayoutGroupType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads a single 32-bit integer at offset. The four bytes right after it belong to
            // whatever the caller stores next.
            return (global::ZenmeVo.LayoutGroupType)BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }
    /// <summary>
    /// Nullable LayoutGroupType, always 5 bytes, with null marked only by the flag byte.
    /// </summary>
    public class NullableLayoutGroupTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.LayoutGroupType?> where TTypeResolver : ITypeResolver, new()
    {

        public NullableLayoutGroupTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.LayoutGroupType? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Keeps the null slot the same size as a filled one, so fixed offsets after this
                // value still line up.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::ZenmeVo.LayoutGroupType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!isNotNull) return null;
            return (global::ZenmeVo.LayoutGroupType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }

    }

    /// <summary>
    /// LayoutGroupType comparer. The hash is the raw integer, so members numbered 0, 1 and 2 hash
    /// to 0, 1 and 2.
    /// </summary>
    public class LayoutGroupTypeEqualityComparer : IEqualityComparer<global::ZenmeVo.LayoutGroupType>
    {
        public LayoutGroupTypeEqualityComparer()
        {
        }

        public bool Equals(global::ZenmeVo.LayoutGroupType x, global::ZenmeVo.LayoutGroupType y)
        {
            return x == y;
        }

        public int GetHashCode(global::ZenmeVo.LayoutGroupType x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte formatter for Arrow.
    /// </summary>
    public class ArrowFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.Arrow> where TTypeResolver : ITypeResolver, new()
    {

        public ArrowFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.Arrow value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ZenmeVo.Arrow Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast back from the stored integer is unchecked, so any number written by another
            // version of the enum still produces an Arrow value.
            return (global::ZenmeVo.Arrow)BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }
    /// <summary>
    /// Nullable Arrow: flag byte, then the four-byte integer, 5 bytes in every case.
    /// </summary>
    public class NullableArrowFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.Arrow?> where TTypeResolver : ITypeResolver, new()
    {

        public NullableArrowFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.Arrow? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // Returns the fixed slot size rather than the sum of the separate writes.
            return 5;
        }

        public override global::ZenmeVo.Arrow? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!isNotNull) return null;
            return (global::ZenmeVo.Arrow)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }

    }

    /// <summary>
    /// Arrow comparer, using integer equality and the integer as its hash.
    /// </summary>
    public class ArrowEqualityComparer : IEqualityComparer<global::ZenmeVo.Arrow>
    {
        public ArrowEqualityComparer()
        {
        }

        public bool Equals(global::ZenmeVo.Arrow x, global::ZenmeVo.Arrow y)
        {
            return x == y;
        }

        public int GetHashCode(global::ZenmeVo.Arrow x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte formatter for MapCubeType.
    /// </summary>
    public class MapCubeTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.MapCubeType> where TTypeResolver : ITypeResolver, new()
    {

        public MapCubeTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.MapCubeType value)
        {
            // MapCubeType is stored by number, not by name, so the numbering of its members is
            // part of the stored format.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ZenmeVo.MapCubeType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::ZenmeVo.MapCubeType)BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }
    /// <summary>
    /// Nullable MapCubeType in the usual 5-byte flag-plus-integer slot.
    /// </summary>
    public class NullableMapCubeTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.MapCubeType?> where TTypeResolver : ITypeResolver, new()
    {

        public NullableMapCubeTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.MapCubeType? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::ZenmeVo.MapCubeType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset);
            // The flag alone decides between null and a value. A stored integer of 0 with the flag
            // set reads back as the member numbered 0, not as null.
            if (!isNotNull) return null;
            return (global::ZenmeVo.MapCubeType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }

    }

    /// <summary>
    /// MapCubeType comparer, comparing and hashing by the underlying integer.
    /// </summary>
    public class MapCubeTypeEqualityComparer : IEqualityComparer<global::ZenmeVo.MapCubeType>
    {
        public MapCubeTypeEqualityComparer()
        {
        }

        public bool Equals(global::ZenmeVo.MapCubeType x, global::ZenmeVo.MapCubeType y)
        {
            return x == y;
        }

        public int GetHashCode(global::ZenmeVo.MapCubeType x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte formatter for GuideMovingMode.
    /// </summary>
    public class GuideMovingModeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.GuideMovingMode> where TTypeResolver : ITypeResolver, new()
    {

        public GuideMovingModeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.GuideMovingMode value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ZenmeVo.GuideMovingMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Always consumes the same four bytes that Serialize wrote at this offset.
            return (global::ZenmeVo.GuideMovingMode)BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }
    /// <summary>
    /// Nullable GuideMovingMode, taking 5 bytes whether the value is present or not.
    /// </summary>
    public class NullableGuideMovingModeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.GuideMovingMode?> where TTypeResolver : ITypeResolver, new()
    {

        public NullableGuideMovingModeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.GuideMovingMode? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Grows the buffer for the unused value bytes, so the null slot is as long as a
                // filled one.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::ZenmeVo.GuideMovingMode? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!isNotNull) return null;
            return (global::ZenmeVo.GuideMovingMode)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }

    }

    /// <summary>
    /// GuideMovingMode comparer based on integer equality.
    /// </summary>
    public class GuideMovingModeEqualityComparer : IEqualityComparer<global::ZenmeVo.GuideMovingMode>
    {
        public GuideMovingModeEqualityComparer()
        {
        }

        public bool Equals(global::ZenmeVo.GuideMovingMode x, global::ZenmeVo.GuideMovingMode y)
        {
            return x == y;
        }

        public int GetHashCode(global::ZenmeVo.GuideMovingMode x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte formatter for FadeMeshType.
    /// </summary>
    public class FadeMeshTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.FadeMeshType> where TTypeResolver : ITypeResolver, new()
    {

        public FadeMeshTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.FadeMeshType value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ZenmeVo.FadeMeshType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Turns the stored integer straight back into the enum, with no lookup table.
            return (global::ZenmeVo.FadeMeshType)BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }
    /// <summary>
    /// Nullable FadeMeshType: flag at offset, integer at offset + 1, 5 bytes in total.
    /// </summary>
    public class NullableFadeMeshTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.FadeMeshType?> where TTypeResolver : ITypeResolver, new()
    {

        public NullableFadeMeshTypeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.FadeMeshType? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::ZenmeVo.FadeMeshType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // The flag is read before the integer. When it is false, the method returns without
            // reading offset + 1.
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!isNotNull) return null;
            return (global::ZenmeVo.FadeMeshType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }

    }

    /// <summary>
    /// FadeMeshType comparer, comparing and hashing by the underlying integer.
    /// </summary>
    public class FadeMeshTypeEqualityComparer : IEqualityComparer<global::ZenmeVo.FadeMeshType>
    {
        public FadeMeshTypeEqualityComparer()
        {
        }

        public bool Equals(global::ZenmeVo.FadeMeshType x, global::ZenmeVo.FadeMeshType y)
        {
            return x == y;
        }

        public int GetHashCode(global::ZenmeVo.FadeMeshType x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Formatter for the STATE enum nested inside MiniGameBase, named by joining outer and inner
    /// type names with an underscore.
    /// </summary>
    public class MiniGameBase_STATEFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.MiniGameBase.STATE> where TTypeResolver : ITypeResolver, new()
    {

        public MiniGameBase_STATEFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.MiniGameBase.STATE value)
        {
            // For example, a STATE whose integer is 4 is written as that integer in the four bytes
            // at offset, and 4 is returned.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ZenmeVo.MiniGameBase.STATE Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::ZenmeVo.MiniGameBase.STATE)BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }
    /// <summary>
    /// Nullable form of the nested STATE enum, with the same 5-byte flag-plus-integer slot as the
    /// others.
    /// </summary>
    public class NullableMiniGameBase_STATEFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.MiniGameBase.STATE?> where TTypeResolver : ITypeResolver, new()
    {

        public NullableMiniGameBase_STATEFormatter()
        {
        }
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.MiniGameBase.STATE? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                // Written only when HasValue is true. Reading .Value on a null value would throw.
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::ZenmeVo.MiniGameBase.STATE? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var isNotNull = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!isNotNull) return null;
            // Reads the integer from the same offset + 1 position that Serialize wrote.
            return (global::ZenmeVo.MiniGameBase.STATE)BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }

    }

    /// <summary>
    /// Comparer for the nested STATE enum, using integer equality and the integer as hash.
    /// </summary>
    public class MiniGameBase_STATEEqualityComparer : IEqualityComparer<global::ZenmeVo.MiniGameBase.STATE>
    {
        public MiniGameBase_STATEEqualityComparer()
        {
        }

        public bool Equals(global::ZenmeVo.MiniGameBase.STATE x, global::ZenmeVo.MiniGameBase.STATE y)
        {
            return x == y;
        }

        public int GetHashCode(global::ZenmeVo.MiniGameBase.STATE x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Fixed 4-byte formatter for the OperationMode enum nested in StickerEditOperation. It stores
    /// the integer value exactly as the other plain formatters do.
    /// </summary>
    public class StickerEditOperation_OperationModeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ZenmeVo.StickerEditOperation.OperationMode> where TTypeResolver : ITypeResolver, new()
    {

        public StickerEditOperation_OperationModeFormatter()
        {
        }
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.StickerEditOperation.OperationMode value)
        {
            // The count from WriteInt32 is returned as is, and the caller adds it to the offset.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ZenmeVo.StickerEditOperation.OperationMode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reports 4 bytes read, matching GetLength and the width Serialize writes.
            byteSize = 4;
            return (global::ZenmeVo.StickerEditOperation.OperationMode)BinaryUtil.ReadInt32(ref bytes, offset);
        }

    }
}
