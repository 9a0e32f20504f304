/*
 * Stores the LTGUI.Element_Type enum as its integer value. It takes four bytes when plain, and
 * five when nullable, where a one-byte presence flag is followed by the integer. The comparer
 * tests and hashes values by that integer. Each formatter's fixed GetLength, its Serialize return
 * and its Deserialize byteSize describe one layout and have to be changed together.
 */
#pragma warning disable 219
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments
{
    public class LTGUI_Element_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::LTGUI.Element_Type>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public LTGUI_Element_TypeFormatter()
        {
        }
    


        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::LTGUI.Element_Type value)
        {
            // The value is cast to int and written at offset. The array may be replaced through
            // the ref parameter, and the helper's count is returned.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::LTGUI.Element_Type Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::LTGUI.Element_Type)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableLTGUI_Element_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::LTGUI.Element_Type?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableLTGUI_Element_TypeFormatter()
        {
        }


        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::LTGUI.Element_Type? value)
        {
            // The flag is written at offset and the integer at offset + 1. For offset 5, the
            // integer covers 6 through 9, and the slot ends before 10.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, (offset + 1), (int)value);
            }
            else
            {
                // For null, only the flag is set, but room is still secured to offset + 5, so the
                // slot keeps its full five-byte size.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::LTGUI.Element_Type? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Byte size is set to five up front, matching Serialize for both the null and the
            // non-null case.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return new global::LTGUI.Element_Type?((global::LTGUI.Element_Type)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    public class LTGUI_Element_TypeEqualityComparer : System.Collections.Generic.IEqualityComparer<global::LTGUI.Element_Type>
    {
        public LTGUI_Element_TypeEqualityComparer()
        {
        }

        public bool Equals(global::LTGUI.Element_Type x, global::LTGUI.Element_Type y)
        {
            return x == y;
        }

        public int GetHashCode(global::LTGUI.Element_Type x)
        {
            // The integer form serves as the hash, in step with the == comparison.
            return (int)x;
        }
    }
}
