/*
 * Wraps evaluation-stack values of several numeric kinds, array elements, reflected fields and raw
 * addresses behind the shared StackValue interface. Each wrapper stores or locates one value and
 * converts it on demand through typed getters. SetValue accepts either another StackValue, read
 * through its matching getter, or a plain object passed through Convert. The static Int32Value
 * helpers do 32-bit arithmetic; the multiplies widen to 64 bits so they can flag results that do
 * not fit. Accumulator keeps a 128-bit sum split into High and Low.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class NumericValues
{
    private sealed partial class Int32Value : ConvertibleBase
    {
        /// <summary>
        /// Both operands are reinterpreted as unsigned, so -1 / 2 becomes 4294967295 / 2 =
        /// 2147483647; a zero divisor throws DivideByZeroException.
        /// </summary>
        public static StackValue Divide2(StackValue left, StackValue right)
        {
            uint dividend = left.GetUInt32Value();
            uint divisor = right.GetUInt32Value();
            return new Int32Value((int)(dividend / divisor));
        }

        public static StackValue Multiply(StackValue left, StackValue right)
        {
            // The unsigned operands are widened to 64 bits, so the full product never wraps;
            // comparing it with its low 32 bits detects overflow, for example 65536 * 65536 =
            // 4294967296, whose low half is 0, so the nonzero tag is attached.
            ulong first = left.GetUInt32Value();
            ulong second = right.GetUInt32Value();
            ulong product = first * second;
            return new TypedValue(new Int32Value((int)product), product != (uint)product ? 1058808452 : 0);
        }

        /// <summary>
        /// A StackValue source is read through its own Int32 getter; any other object goes through
        /// Convert.ToInt32, which throws for out-of-range or unconvertible input.
        /// </summary>
        public override void SetValue(object value)
        {
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                gdl = stackValue.GetInt32Value();
                return;
            }
            gdl = Convert.ToInt32(value);
        }

        public static StackValue MultiplyWide(StackValue left, StackValue right)
        {
            // The signed variant sign-extends instead, so 65536 * 32768 = 2147483648 truncates to
            // int.MinValue, differs from the full product and gets the tag; the result still
            // carries the truncated low 32 bits.
            long first = left.GetInt32Value();
            long second = right.GetInt32Value();
            long product = first * second;
            return new TypedValue(new Int32Value((int)product), product != (int)product ? 1127632833 : 0);
        }

        public override long GetInt64Value()
        {
            return gdl;
        }

        public static StackValue MultiplyLongs(StackValue left, StackValue right)
        {
            long first = left.GetInt32Value();
            long second = right.GetInt32Value();
            long product = first * second;
            return new TypedValue(new Int32Value((int)product), product != (int)product ? 93357330 : 0);
        }

        /// <summary>
        /// Returns a new copy, so later changes to the copy do not reach this value.
        /// </summary>
        public override StackValue CreateAccessor()
        {
            return new Int32Value(gdl);
        }

        public override char GetCharValue()
        {
            return (char)gdl;
        }

        public override uint GetUInt32Value()
        {
            return (uint)gdl;
        }

        public static StackValue MultiplyUnsigned(StackValue left, StackValue right)
        {
            ulong first = left.GetUInt32Value();
            ulong second = right.GetUInt32Value();
            ulong product = first * second;
            return new TypedValue(new Int32Value((int)product), product != (uint)product ? -2029287149 : 0);
        }

        public static StackValue MultiplyBytes(StackValue left, StackValue right)
        {
            ulong first = left.GetUInt32Value();
            ulong second = right.GetUInt32Value();
            ulong product = first * second;
            return new TypedValue(new Int32Value((int)product), product != (uint)product ? 1572706640 : 0);
        }

        public static StackValue MultiplyMixed(StackValue left, StackValue right)
        {
            long first = left.GetInt32Value();
            long second = right.GetInt32Value();
            long product = first * second;
            return new TypedValue(new Int32Value((int)product), product != (int)product ? -1388634048 : 0);
        }

        public static StackValue MultiplyShorts(StackValue left, StackValue right)
        {
            ulong first = left.GetUInt32Value();
            ulong second = right.GetUInt32Value();
            ulong product = first * second;
            return new TypedValue(new Int32Value((int)product), product != (uint)product ? 2056989844 : 0);
        }

        public static StackValue MultiplyChecked(StackValue left, StackValue right)
        {
            long first = left.GetInt32Value();
            long second = right.GetInt32Value();
            long product = first * second;
            return new TypedValue(new Int32Value((int)product), product != (int)product ? 1394266379 : 0);
        }

        public static StackValue MultiplyInts(StackValue left, StackValue right)
        {
            long first = left.GetInt32Value();
            long second = right.GetInt32Value();
            long product = first * second;
            return new TypedValue(new Int32Value((int)product), product != (int)product ? 1109368001 : 0);
        }

        public override object GetRawValue()
        {
            return gdl;
        }

        public static StackValue MultiplyTagged(StackValue left, StackValue right)
        {
            long first = left.GetInt32Value();
            long second = right.GetInt32Value();
            long product = first * second;
            return new TypedValue(new Int32Value((int)product), product != (int)product ? 1890441360 : 0);
        }

        /// <summary>
        /// The cast to uint before widening zero-extends, so -1 yields 4294967295 rather than
        /// ulong.MaxValue, unlike GetInt64Value, which sign-extends.
        /// </summary>
        public override ulong GetUInt64Value()
        {
            return (uint)gdl;
        }

        /// <summary>
        /// Same unsigned reinterpretation as Divide2: -7 becomes 4294967289, and 4294967289 % 2 =
        /// 1.
        /// </summary>
        public static StackValue RemainderUnsigned(StackValue left, StackValue right)
        {
            uint dividend = left.GetUInt32Value();
            uint divisor = right.GetUInt32Value();
            return new Int32Value((int)(dividend % divisor));
        }

        /// <summary>
        /// Signed remainder takes the sign of the dividend, so -7 % 2 = -1.
        /// </summary>
        public static StackValue Remainder(StackValue left, StackValue right)
        {
            int dividend = left.GetInt32Value();
            int divisor = right.GetInt32Value();
            return new Int32Value(dividend % divisor);
        }

        public override ushort GetUInt16Value()
        {
            return (ushort)gdl;
        }

        public Int32Value(int value)
        {
            gdl = value;
        }
    }

    /// <summary>
    /// Stores a boolean but reads as the integer 0 or 1, and its accessor is an Int32Value holding
    /// that number.
    /// </summary>
    private sealed class BoolValue : ConvertibleBase
    {
        private bool flag;

        public override StackValue CreateAccessor()
        {
            return new Int32Value(GetInt32Value());
        }

        public override void SetValue(object value)
        {
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                flag = stackValue.GetBooleanValue();
                return;
            }
            flag = Convert.ToBoolean(value);
        }

        public override object GetRawValue()
        {
            return flag;
        }

        public override int GetInt32Value()
        {
            if (!flag)
            {
                return 0;
            }
            return 1;
        }
    }

    private sealed class Int16Value : ConvertibleBase
    {
        private short value;

        public override long GetInt64Value()
        {
            return value;
        }

        public override short GetInt16Value()
        {
            return value;
        }

        public override ulong GetUInt64Value()
        {
            // Sign-extends, so -1 becomes 18446744073709551615, unlike Int32Value.GetUInt64Value,
            // which zero-extends.
            return (ulong)value;
        }

        public override byte GetByteValue()
        {
            return (byte)value;
        }

        public override sbyte GetSByteValue()
        {
            return (sbyte)value;
        }

        public override void SetValue(object newValue)
        {
            StackValue stackValue = newValue as StackValue;
            if (stackValue != null)
            {
                value = stackValue.GetInt16Value();
                return;
            }
            value = Convert.ToInt16(newValue);
        }

        public override int GetInt32Value()
        {
            return value;
        }

        public override char GetCharValue()
        {
            return (char)value;
        }

        public override object GetRawValue()
        {
            return value;
        }

        /// <summary>
        /// A short is widened to a 32-bit value for the accessor, keeping its sign.
        /// </summary>
        public override StackValue CreateAccessor()
        {
            return new Int32Value(value);
        }

        public override ushort GetUInt16Value()
        {
            return (ushort)value;
        }

        public override uint GetUInt32Value()
        {
            return (uint)value;
        }

        public Int16Value(short value)
        {
            this.value = value;
        }
    }

    /// <summary>
    /// Owns unmanaged blocks that are released together by FreeAll.
    /// </summary>
    private sealed class ScopeGuard : ReaderBase
    {
        private ItemList<IntPtr> pointers = new ItemList<IntPtr>();

        /// <summary>
        /// The size argument is unboxed straight to IntPtr, so it must arrive as a boxed IntPtr or
        /// the cast throws.
        /// </summary>
        public override void Apply(object size)
        {
            pointers.Add(Marshal.AllocHGlobal((IntPtr)size));
        }

        public void FreeAll()
        {
            // Frees the most recently stored block first, and the loop ends only as each Pop
            // lowers the count.
            while (pointers.GetCount() != 0)
            {
                Marshal.FreeHGlobal(pointers.Pop());
            }
        }

        /// <summary>
        /// Pointers added here are later released with FreeHGlobal as well, so they must come from
        /// AllocHGlobal.
        /// </summary>
        public void AddPointer(IntPtr pointer)
        {
            pointers.Add(pointer);
        }

        /// <summary>
        /// Returns the last stored pointer, normally the block from the most recent Apply.
        /// </summary>
        public override object GetValue()
        {
            return pointers.Last();
        }
    }

    private sealed class ArrayElementValue : StackValue
    {
        private Array array;
        private int index;
        private static ConcurrentDictionary<Type, ElementSetter> converterCache = new ConcurrentDictionary<Type, ElementSetter>();

        /// <summary>
        /// A StackValue is first converted to the array's element type. The switch then forces
        /// integral and char values to the exact element primitive, throwing OverflowException when
        /// a value does not fit; other element types pass through unchanged.
        /// </summary>
        public override void SetValue(object value)
        {
            Type elementType = array.GetType().GetElementType();
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                value = stackValue.WrapForType(elementType).GetRawValue();
            }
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

        public override object GetRawValue()
        {
            return array.GetValue(index);
        }

        /// <summary>
        /// The address stays valid only while the array is pinned, because the garbage collector
        /// may move an unpinned array.
        /// </summary>
        public override IntPtr GetNativePointer()
        {
            return Marshal.UnsafeAddrOfPinnedArrayElement(array, index);
        }

        /// <summary>
        /// Returns itself, so writes through the accessor land in the array slot.
        /// </summary>
        public override StackValue CreateAccessor()
        {
            return this;
        }

        /// <summary>
        /// Unlike CreateAccessor, this takes a detached snapshot of the current element, typed as
        /// the element type.
        /// </summary>
        public override StackValue CreateDefaultHolder()
        {
            return StackValue.Wrap(GetRawValue(), array.GetType().GetElementType());
        }

        private unsafe delegate void ElementSetter(void* source, Array target, int elementIndex);
    }

    /// <summary>
    /// The reflected field holds a ReaderBase object, and reads and writes go through its GetValue
    /// and Apply rather than replacing the field itself.
    /// </summary>
    private sealed class FieldValue : StackValue
    {
        private object target;
        private FieldInfo field;

        public override StackValue CreateAccessor()
        {
            return this;
        }

        public override object GetRawValue()
        {
            return ((ReaderBase)field.GetValue(target)).GetValue();
        }

        public override StackValue CreateDefaultHolder()
        {
            object value = ((ReaderBase)field.GetValue(target)).GetValue();
            if (value != null)
            {
                return StackValue.Wrap(value, value.GetType());
            }
            // A null value has no runtime type to wrap with, so it gets an object holder instead.
            return new ObjectValue2(value);
        }

        public override void SetValue(object value)
        {
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                value = stackValue.GetRawValue();
            }
            ((ReaderBase)field.GetValue(target)).Apply(value);
        }

        /// <summary>
        /// The field argument must be a FieldInfo or the cast throws; for a static field, FieldInfo
        /// accepts a null target.
        /// </summary>
        public FieldValue(object field, object target)
        {
            this.field = (FieldInfo)field;
            this.target = target;
        }
    }

    private sealed partial class Accumulator
    {
        public ulong High;
        public ulong Low;

        /// <summary>
        /// Works on magnitudes, then negates the whole 128-bit High:Low pair when exactly one
        /// operand was negative. Negating long.MinValue wraps back to itself, and the ulong cast
        /// then gives 9223372036854775808, the correct magnitude.
        /// </summary>
        public void AccumulateProduct(long left, long right)
        {
            bool leftNegative = left < 0;
            if (leftNegative)
            {
                left = -left;
            }
            bool rightNegative = right < 0;
            if (rightNegative)
            {
                right = -right;
            }
            AccumulateUnsigned((ulong)left, (ulong)right);
            if (leftNegative ^ rightNegative)
            {
                Negate();
            }
        }

        /// <summary>
        /// Two's-complement negation across both halves. A zero low half produces a borrow, so High
        /// -= 1 followed by ~ gives -High; otherwise ~High alone gives -High - 1. For example, High
        /// 0 and Low 1 become all ones in both halves, which is -1.
        /// </summary>
        public void Negate()
        {
            ulong oldLow = Low;
            Low = (ulong)(-(long)Low);
            if (oldLow == 0)
            {
                High -= 1;
            }
            High = ~High;
        }

        /// <summary>
        /// Unsigned addition wraps on overflow, so a sum smaller than its old value means a carry
        /// out, and the method returns 1.
        /// </summary>
        private uint AddWithCarry(ref uint sum, uint addend)
        {
            uint previous = sum;
            sum = sum + addend;
            if (sum >= previous)
            {
                return 0;
            }
            return 1;
        }
    }

    private sealed class UInt64Value : StackValue
    {
        private ulong value;

        public override sbyte GetSByteValue()
        {
            return (sbyte)value;
        }

        /// <summary>
        /// Keeps only the low 32 bits, so 4294967296 reads as 0.
        /// </summary>
        public override int GetInt32Value()
        {
            return (int)value;
        }

        public override uint GetUInt32Value()
        {
            return (uint)value;
        }

        /// <summary>
        /// The accessor reinterprets the bits as signed, so values above long.MaxValue become
        /// negative.
        /// </summary>
        public override StackValue CreateAccessor()
        {
            return new LongValue((long)value);
        }

        public override long GetInt64Value()
        {
            return (long)value;
        }

        public override object GetRawValue()
        {
            return value;
        }

        public override StackValue WrapForType(Type type)
        {
            if (type == typeof(float))
            {
                // Converts the number rather than its bits, so ulong.MaxValue becomes about
                // 1.8446744E19 and loses precision.
                return new FloatValue((float)value);
            }
            if (type == typeof(double))
            {
                return new DoubleValue(value);
            }
            return base.WrapForType(type);
        }

        public override short GetInt16Value()
        {
            return (short)value;
        }

        public override void SetValue(object newValue)
        {
            StackValue stackValue = newValue as StackValue;
            if (stackValue != null)
            {
                value = stackValue.GetUInt64Value();
                return;
            }
            value = Convert.ToUInt64(newValue);
        }

        public override ushort GetUInt16Value()
        {
            return (ushort)value;
        }

        public override byte GetByteValue()
        {
            return (byte)value;
        }

        public override ulong GetUInt64Value()
        {
            return value;
        }

        public UInt64Value(ulong value)
        {
            this.value = value;
        }
    }

    private sealed partial class ByRefValue : StackValue
    {
        private IntPtr address;
        private Type elementType;
        private static ConcurrentDictionary<Type, PointerAccessor> accessorCache;

        /// <summary>
        /// These getters read memory at the stored address directly. They do not check elementType,
        /// so the address must point to valid memory of at least the size being read.
        /// </summary>
        public override unsafe int GetInt32Value()
        {
            return *(int*)(void*)address;
        }

        public override unsafe float AsSingle()
        {
            return *(float*)(void*)address;
        }

        public override unsafe byte GetByteValue()
        {
            return *(byte*)(void*)address;
        }
    }
}
