/*
 * Represents one array slot on the evaluation stack, reading and writing it through Array.GetValue
 * and Array.SetValue at a fixed index. Writes first unwrap StackValue inputs to the array's
 * element type. They then narrow integral and char values with Convert, because Array.SetValue
 * accepts only values that widen to the element type.
 */
using System;
using System.Collections.Concurrent;

public partial class Interpreter
{
    private sealed class ArrayElementAccessor : StackValue
    {
        private int index;
        private Array array;
        private static ConcurrentDictionary<Type, UnsafeArraySetter> delegateCache = new ConcurrentDictionary<Type, UnsafeArraySetter>();
        private unsafe delegate void UnsafeArraySetter(void* pointer, Array array, int index);

        public override void SetValue(object value)
        {
            var elementType = array.GetType().GetElementType();
            var stackValue = value as StackValue;
            // Converting through WrapType with the element type lets the stack value produce a
            // boxed value of the slot's type, not its own type.
            if (stackValue != null)
                value = stackValue.WrapType(elementType).GetValue();

            // For example, an Int32 65 stored into a char[] becomes 'A', while 300 stored into a
            // byte[] makes Convert throw OverflowException. Boolean, floating-point and reference
            // element types pass through unchanged.
            switch (Type.GetTypeCode(elementType))
            {
                case TypeCode.Char:
                    value = Convert.ToChar(value);
                    break;
                case TypeCode.SByte:
                    value = Convert.ToSByte(value);
                    break;
                case TypeCode.Byte:
                    value = Convert.ToByte(value);
                    break;
                case TypeCode.Int16:
                    value = Convert.ToInt16(value);
                    break;
                case TypeCode.UInt16:
                    value = Convert.ToUInt16(value);
                    break;
                case TypeCode.Int32:
                    value = Convert.ToInt32(value);
                    break;
                case TypeCode.UInt32:
                    value = Convert.ToUInt32(value);
                    break;
                case TypeCode.Int64:
                    value = Convert.ToInt64(value);
                    break;
                case TypeCode.UInt64:
                    value = Convert.ToUInt64(value);
                    break;
            }

            array.SetValue(value, index);
        }

        public override StackValue Duplicate()
        {
            // Returns the same instance, so a duplicate still points at the same array slot and
            // sees later writes to it.
            return this;
        }

        public override object GetValue()
        {
            return array.GetValue(index);
        }

        public override StackValue GetElement()
        {
            return StackValue.WrapValue(GetValue(), array.GetType().GetElementType());
        }

        public ArrayElementAccessor(object array, int index)
        {
            this.array = (Array)array;
            this.index = index;
        }

        public override IntPtr AsNativeInt()
        {
            // Does not pin the array; the returned address stays valid only while the caller keeps
            // the array fixed in memory.
            return System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement(array, index);
        }
    }
}
