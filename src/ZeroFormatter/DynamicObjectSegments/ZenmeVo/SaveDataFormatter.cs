#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.ZenmeVo
{
    /// <summary>
    /// Object layout: [byteSize: int32 of the whole object][lastIndex: int32][one int32 offset per
    /// index 0..lastIndex, counted from the object's start, 0 = absent][values in index order].
    /// A null object is only the byteSize -1. Reading takes the offsets from the stored header,
    /// so data written with fewer indexes loads with defaults for the missing ones, and indexes
    /// beyond the known ones are skipped.
    /// </summary>
    public class SaveDataFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::ZenmeVo.SaveData>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Highest [Index] on SaveData.
        /// </summary>
        const int LastIndex = 11;

        public SaveDataFormatter()
        {
        }

        public override int? GetLength()
        {
            // Collections make the size depend on the value.
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ZenmeVo.SaveData value)
        {
            if (value == null)
            {
                return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
            }

            var startOffset = offset;
            // byteSize, lastIndex and one offset per index come before the values.
            offset += (8 + 4 * (LastIndex + 1));
            ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, startOffset, offset - startOffset);
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, startOffset + 4, LastIndex);

            offset += SerializeMember<int>(ref bytes, startOffset, offset, 0, value.Version);
            offset += SerializeMember<int>(ref bytes, startOffset, offset, 1, value.Coin);
            offset += SerializeMember<global::System.Collections.Generic.Dictionary<int, int>>(ref bytes, startOffset, offset, 2, value.Item);
            offset += SerializeMember<global::System.Collections.Generic.IList<int>>(ref bytes, startOffset, offset, 3, value.NewItem);
            offset += SerializeMember<global::System.Collections.Generic.Dictionary<int, int>>(ref bytes, startOffset, offset, 4, value.Progress);
            offset += SerializeMember<global::System.DateTime>(ref bytes, startOffset, offset, 5, value.LastUseTimeForMiniGame);
            offset += SerializeMember<global::System.Collections.Generic.IList<global::System.DateTime>>(ref bytes, startOffset, offset, 6, value.LastViewedTimeForAd);
            offset += SerializeMember<int>(ref bytes, startOffset, offset, 7, value.PopupInformationVersion);
            offset += SerializeMember<int>(ref bytes, startOffset, offset, 8, value.PopupInformationCount);
            offset += SerializeMember<global::System.Collections.Generic.Dictionary<int, int>>(ref bytes, startOffset, offset, 9, value.TopScore);
            offset += SerializeMember<global::System.DateTime>(ref bytes, startOffset, offset, 10, value.LastLoginBonusTime);
            offset += SerializeMember<int>(ref bytes, startOffset, offset, 11, value.LoginBonusDay);

            var byteSize = offset - startOffset;
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, startOffset, byteSize);
            return byteSize;
        }

        public override global::ZenmeVo.SaveData Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            var lastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 4);
            var result = new global::ZenmeVo.SaveData();
            result.Version = DeserializeMember<int>(ref bytes, offset, lastIndex, 0, tracker);
            result.Coin = DeserializeMember<int>(ref bytes, offset, lastIndex, 1, tracker);
            result.Item = DeserializeMember<global::System.Collections.Generic.Dictionary<int, int>>(ref bytes, offset, lastIndex, 2, tracker);
            result.NewItem = DeserializeMember<global::System.Collections.Generic.IList<int>>(ref bytes, offset, lastIndex, 3, tracker);
            result.Progress = DeserializeMember<global::System.Collections.Generic.Dictionary<int, int>>(ref bytes, offset, lastIndex, 4, tracker);
            result.LastUseTimeForMiniGame = DeserializeMember<global::System.DateTime>(ref bytes, offset, lastIndex, 5, tracker);
            result.LastViewedTimeForAd = DeserializeMember<global::System.Collections.Generic.IList<global::System.DateTime>>(ref bytes, offset, lastIndex, 6, tracker);
            result.PopupInformationVersion = DeserializeMember<int>(ref bytes, offset, lastIndex, 7, tracker);
            result.PopupInformationCount = DeserializeMember<int>(ref bytes, offset, lastIndex, 8, tracker);
            result.TopScore = DeserializeMember<global::System.Collections.Generic.Dictionary<int, int>>(ref bytes, offset, lastIndex, 9, tracker);
            result.LastLoginBonusTime = DeserializeMember<global::System.DateTime>(ref bytes, offset, lastIndex, 10, tracker);
            result.LoginBonusDay = DeserializeMember<int>(ref bytes, offset, lastIndex, 11, tracker);
            return result;
        }

        /// <summary>
        /// Records the value's offset in the header slot of its index, then writes the value there.
        /// </summary>
        static int SerializeMember<T>(ref byte[] bytes, int startOffset, int offset, int index, T value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, startOffset + 8 + 4 * index, offset - startOffset);
            return ZeroFormatter.Formatters.Formatter<TTypeResolver, T>.Default.Serialize(ref bytes, offset, value);
        }

        /// <summary>
        /// An index past the stored lastIndex, or with offset 0, was never written and reads as
        /// the default of T.
        /// </summary>
        static T DeserializeMember<T>(ref byte[] bytes, int startOffset, int lastIndex, int index, DirtyTracker tracker)
        {
            if (index > lastIndex)
            {
                return default(T);
            }
            var memberOffset = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, startOffset + 8 + 4 * index);
            if (memberOffset == 0)
            {
                return default(T);
            }
            int size;
            return ZeroFormatter.Formatters.Formatter<TTypeResolver, T>.Default.Deserialize(ref bytes, startOffset + memberOffset, tracker, out size);
        }
    }
}
