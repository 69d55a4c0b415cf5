/*
 * Defines the value wrappers that a stack-based evaluator works on: a stack of Operand objects, an
 * object/reflection wrapper, and typed wrappers for char, int, float and ulong. Each wrapper holds
 * one field and exposes it through the As* conversions, GetValue, Store and Rebind. Store accepts
 * either another Operand, read through the matching As* getter, or a raw object passed to
 * System.Convert. Rebind returns a fresh wrapper holding the same value, sometimes as a different
 * wrapper type. Int32Value also carries static arithmetic helpers that return either a plain
 * Int32Value or a ValueResult pairing the truncated result with an int code.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;

public partial class DynamicValues
{
    private sealed partial class ValueStack : ReaderBase
    {
        /// <summary>
        /// Walks slots 0 to limit-1 of the buffer and resets each non-null operand, skipping empty
        /// slots. The buffer's count is not changed here.
        /// </summary>
        public void Process()
        {
            for (int index = 0; index < limit; index++)
            {
                Operand operand = buffer.GetAt(index);
                if (operand != null)
                {
                    operand.Reset();
                }
            }
        }

        /// <summary>
        /// Fetch is the method that goes through buffer.PeekLast.
        /// </summary>
        public Operand Fetch()
        {
            return buffer.PeekLast();
        }

        public override object Load()
        {
            return this;
        }

        /// <summary>
        /// Despite its name, Peek calls buffer.RemoveLast, so callers get the top operand through
        /// the buffer's removal path rather than PeekLast.
        /// </summary>
        public Operand Peek()
        {
            return buffer.RemoveLast();
        }

        public int GetCount()
        {
            return buffer.GetCount();
        }
    }

    private class ObjectValue : Operand
    {
        private object wrappedValue;
        private static ConcurrentDictionary<Type, PointerAction> handleCache = new ConcurrentDictionary<Type, PointerAction>();

        /// <summary>
        /// Maps the wrapped reflection object to its runtime handle, wrapped again in an
        /// ObjectValue. An array instead yields its Length as an Int32Value. Any other value,
        /// including null, throws InvalidOperationException.
        /// </summary>
        public override Operand GetHandle()
        {
            if (wrappedValue is Type type) { return new ObjectValue(type.TypeHandle); }
            if (wrappedValue is MethodBase methodBase) { return new ObjectValue(methodBase.MethodHandle); }
            if (wrappedValue is FieldInfo fieldInfo) { return new ObjectValue(fieldInfo.FieldHandle); }
            if (wrappedValue is Array array) { return new Int32Value(array.Length); }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Only a wrapped MethodBase has a native form here: the function pointer of its method
        /// handle. Everything else throws.
        /// </summary>
        public override IntPtr AsNativeInt()
        {
            if (wrappedValue is MethodBase methodBase) { return methodBase.MethodHandle.GetFunctionPointer(); }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// A MethodBase asked for IntPtr becomes an IntPtrValue holding its function pointer. Every
        /// other case goes to Operand.Create with the raw wrapped object.
        /// </summary>
        public override Operand ConvertTo(Type type)
        {
            if (wrappedValue is MethodBase methodBase && type == typeof(IntPtr)) { return new IntPtrValue(methodBase.MethodHandle.GetFunctionPointer()); }
            return Operand.Create(wrappedValue, type);
        }

        /// <summary>
        /// The copy is shallow: the new wrapper points at the same object, so changes to a mutable
        /// referenced object show through both.
        /// </summary>
        public override Operand Rebind()
        {
            return new ObjectValue(wrappedValue);
        }

        /// <summary>
        /// Unwraps an incoming Operand to its raw value first, so Store never leaves one Operand
        /// nested inside this wrapper.
        /// </summary>
        public override void Store(object value)
        {
            if (value is Operand operand) { value = operand.GetValue(); }
            wrappedValue = value;
        }

        public override object GetValue()
        {
            return wrappedValue;
        }

        public ObjectValue(object value)
        {
            wrappedValue = value;
        }

        private unsafe delegate void PointerAction(void* p0);
    }

    private sealed class CharValue : NumericValue
    {
        private char charValue;

        public override sbyte AsSByte() { return (sbyte)charValue; }
        public override object GetValue() { return charValue; }
        public override ushort AsUInt16() { return charValue; }
        public override int AsInt32() { return charValue; }
        public override uint AsUInt32() { return charValue; }
        /// <summary>
        /// The copy is an Int32Value, not a CharValue, so after Rebind the value reads as an int,
        /// e.g. 'A' becomes 65.
        /// </summary>
        public override Operand Rebind() { return new Int32Value(charValue); }
        public override short AsInt16() { return (short)charValue; }
        public override byte AsByte() { return (byte)charValue; }

        /// <summary>
        /// An Operand source is read through AsChar. A raw object goes through Convert.ToChar,
        /// which throws for values it cannot turn into a char, such as negative or above-65535
        /// integers.
        /// </summary>
        public override void Store(object value)
        {
            if (value is Operand operand)
            {
                charValue = operand.AsChar();
                return;
            }
            charValue = Convert.ToChar(value);
        }
    }

    private sealed class Int32Value : NumericValue
    {
        private int intValue;

        public override double AsDouble() { return intValue; }

        /// <summary>
        /// Multiplies as unsigned 32-bit values in 64 bits, keeps the low 32 bits as the result,
        /// and sets the code only when the high bits are non-zero. For example, 65536 * 65536 =
        /// 4294967296 truncates to 0 and carries the code.
        /// </summary>
        public static Operand MultiplyWide(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new ValueResult(new Int32Value((int)product), product != (uint)product ? -274076538 : 0);
        }

        public override int AsInt32() { return intValue; }

        /// <summary>
        /// Both operands are read as unsigned, so -1 % 10 works on 4294967295 and gives 5, not -1.
        /// A zero divisor throws DivideByZeroException.
        /// </summary>
        public static Operand RemainderUInt32(Operand left, Operand right)
        {
            uint dividend = left.AsUInt32();
            uint divisor = right.AsUInt32();
            return new Int32Value((int)(dividend % divisor));
        }

        public static Operand MultiplyUInt64(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new ValueResult(new Int32Value((int)product), product != (uint)product ? 1957895686 : 0);
        }

        public override bool AsBoolean() { return intValue != 0; }
        public override float AsSingle() { return intValue; }

        /// <summary>
        /// Signed variant: the product of two ints always fits in a long, and the code is set when
        /// it differs from its own int truncation. For example, 46341 * 46341 = 2147488281 exceeds
        /// int.MaxValue, is stored as -2147479015, and carries the code.
        /// </summary>
        public static Operand MultiplyInt64(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new ValueResult(new Int32Value((int)product), product != (int)product ? -142522107 : 0);
        }

        public static Operand MultiplyInt64Shifted(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new ValueResult(new Int32Value((int)product), product != (int)product ? 588753688 : 0);
        }

        public override ushort AsUInt16() { return (ushort)intValue; }

        public static Operand MultiplyUInt64Flagged(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new ValueResult(new Int32Value((int)product), product != (uint)product ? -365951470 : 0);
        }

        public override sbyte AsSByte() { return (sbyte)intValue; }

        public static Operand MultiplyUInt64Zero(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new ValueResult(new Int32Value((int)product), product != (uint)product ? 991907342 : 0);
        }

        public override char AsChar() { return (char)intValue; }
        public override object GetValue() { return intValue; }
        public override uint AsUInt32() { return (uint)intValue; }

        /// <summary>
        /// The operands are reinterpreted as unsigned: -1 / 2 divides 4294967295 and gives
        /// 2147483647. A zero divisor throws.
        /// </summary>
        public static Operand DivideUInt32(Operand left, Operand right)
        {
            uint dividend = left.AsUInt32();
            uint divisor = right.AsUInt32();
            return new Int32Value((int)(dividend / divisor));
        }

        public static Operand MultiplyInt64Checked(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new ValueResult(new Int32Value((int)product), product != (int)product ? 1209126668 : 0);
        }

        public override short AsInt16() { return (short)intValue; }

        public static Operand MultiplyInt64Mask(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new ValueResult(new Int32Value((int)product), product != (int)product ? -508806103 : 0);
        }

        public static Operand MultiplyInt64Flag(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new ValueResult(new Int32Value((int)product), product != (int)product ? 1124448298 : 0);
        }

        public static Operand MultiplyInt64Sign(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new ValueResult(new Int32Value((int)product), product != (int)product ? 50420484 : 0);
        }

        public static Operand MultiplyUInt64Byte(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new ValueResult(new Int32Value((int)product), product != (uint)product ? -600184132 : 0);
        }

        public static Operand MultiplyInt64Plain(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new ValueResult(new Int32Value((int)product), product != (int)product ? 1116280100 : 0);
        }

        public override byte AsByte() { return (byte)intValue; }

        public static Operand MultiplyUInt64Plain(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new ValueResult(new Int32Value((int)product), product != (uint)product ? 420186921 : 0);
        }

        public static Operand MultiplyUInt64Cond(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new ValueResult(new Int32Value((int)product), product != (uint)product ? -2101634512 : 0);
        }

        public static Operand MultiplyUInt64Loop(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new ValueResult(new Int32Value((int)product), product != (uint)product ? -635093746 : 0);
        }

        public override long AsInt64() { return intValue; }

        /// <summary>
        /// Signed division truncates toward zero, e.g. -7 / 2 gives -3. A zero divisor throws
        /// DivideByZeroException, and int.MinValue / -1 throws OverflowException.
        /// </summary>
        public static Operand DivideInt32(Operand left, Operand right)
        {
            int dividend = left.AsInt32();
            int divisor = right.AsInt32();
            return new Int32Value(dividend / divisor);
        }

        public static Operand MultiplyUInt64Sequence(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new ValueResult(new Int32Value((int)product), product != (uint)product ? 1275103779 : 0);
        }

        /// <summary>
        /// A raw object goes through Convert.ToInt32, which rounds fractional inputs to the nearest
        /// integer with ties to even (2.5 becomes 2) and throws for out-of-range values.
        /// </summary>
        public override void Store(object value)
        {
            if (value is Operand operand)
            {
                intValue = operand.AsInt32();
                return;
            }
            intValue = Convert.ToInt32(value);
        }

        public static Operand MultiplyUInt64Checked(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new ValueResult(new Int32Value((int)product), product != (uint)product ? 990949172 : 0);
        }

        public static Operand MultiplyInt64Byte(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new ValueResult(new Int32Value((int)product), product != (int)product ? -493172332 : 0);
        }

        public override Operand Rebind() { return new Int32Value(intValue); }

        public static Operand MultiplyInt64Cond(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new ValueResult(new Int32Value((int)product), product != (int)product ? 1631213478 : 0);
        }

        /// <summary>
        /// Zero-extends rather than sign-extends, unlike AsInt64: -1 becomes 4294967295, not
        /// 18446744073709551615.
        /// </summary>
        public override ulong AsUInt64() { return (uint)intValue; }

        /// <summary>
        /// The result takes the sign of the dividend, e.g. -7 % 2 gives -1. A zero divisor throws.
        /// </summary>
        public static Operand RemainderInt32(Operand left, Operand right)
        {
            int dividend = left.AsInt32();
            int divisor = right.AsInt32();
            return new Int32Value(dividend % divisor);
        }

        public static Operand MultiplyInt64Wrapped(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new ValueResult(new Int32Value((int)product), product != (int)product ? 101936914 : 0);
        }

        public Int32Value(int value)
        {
            intValue = value;
        }
    }

    private sealed class SingleValue : NumericValue
    {
        private float singleValue;

        /// <summary>
        /// Convert.ToBoolean returns true for any non-zero value, including NaN.
        /// </summary>
        public override bool AsBoolean() { return Convert.ToBoolean(singleValue); }
        public override object GetValue() { return singleValue; }
        public override double AsDouble() { return singleValue; }
        /// <summary>
        /// The integer getters use unchecked casts. They truncate toward zero (3.9 gives 3), and C#
        /// leaves the result for NaN or out-of-range values unspecified.
        /// </summary>
        public override sbyte AsSByte() { return (sbyte)singleValue; }
        public override float AsSingle() { return singleValue; }
        public override ulong AsUInt64() { return (ulong)singleValue; }
        public override long AsInt64() { return (long)singleValue; }
        public override ushort AsUInt16() { return (ushort)singleValue; }

        public override void Store(object value)
        {
            if (value is Operand operand)
            {
                singleValue = operand.AsSingle();
                return;
            }
            singleValue = Convert.ToSingle(value);
        }

        public override short AsInt16() { return (short)singleValue; }
        public override byte AsByte() { return (byte)singleValue; }
        public override Operand Rebind() { return new SingleValue(singleValue); }
        public override uint AsUInt32() { return (uint)singleValue; }
        /// <summary>
        /// Goes through ushort first, so the char is the truncated 16-bit integer value, e.g. 65.7f
        /// becomes 'A'.
        /// </summary>
        public override char AsChar() { return (char)(ushort)singleValue; }
        public override int AsInt32() { return (int)singleValue; }

        public SingleValue(float value)
        {
            singleValue = value;
        }
    }

    private sealed partial class UInt64Value : Operand
    {
        private ulong storedValue;

        /// <summary>
        /// The narrowing getters keep only the low bits of the 64-bit value, so 4294967297 reads as
        /// 1 through AsInt32 and AsUInt32.
        /// </summary>
        public override short AsInt16() { return (short)storedValue; }

        public override void Store(object value)
        {
            if (value is Operand operand)
            {
                storedValue = operand.AsUInt64();
                return;
            }
            storedValue = Convert.ToUInt64(value);
        }

        public override byte AsByte() { return (byte)storedValue; }
        public override ushort AsUInt16() { return (ushort)storedValue; }
        public override sbyte AsSByte() { return (sbyte)storedValue; }
        public override int AsInt32() { return (int)storedValue; }

        /// <summary>
        /// Float and double are converted directly from the unsigned value so large magnitudes stay
        /// positive: 9223372036854775808 gives about 9.22e18, not a negative number. Other target
        /// types go to the base conversion.
        /// </summary>
        public override Operand ConvertTo(Type type)
        {
            if (type == typeof(float)) { return new SingleValue((float)storedValue); }
            if (type == typeof(double)) { return new DoubleValue(storedValue); }
            return base.ConvertTo(type);
        }

        /// <summary>
        /// The copy is a LongValue holding the same 64 bits as a signed number, so
        /// 18446744073709551615 becomes -1. AsInt64 reinterprets the bits in the same way.
        /// </summary>
        public override Operand Rebind() { return new LongValue((long)storedValue); }
        public override long AsInt64() { return (long)storedValue; }
        public override ulong AsUInt64() { return storedValue; }
        public override uint AsUInt32() { return (uint)storedValue; }
        public override object GetValue() { return storedValue; }
    }
}
