using System;
using System.Reflection;
using System.Threading;

public partial class IlInterpreter
{
    private abstract partial class StackValue
    {
        /// <summary>
        /// Records the pointer size and picks the first public method taking a single void*
        /// parameter, stopping at the first match.
        /// </summary>
        static unsafe StackValue()
        {
            CachedHashCode = IntPtr.Size;
            MethodInfo[] methods = typeof(StackValue).GetMethods();
            for (int i = 0; i < methods.Length; i++)
            {
                MethodInfo method = methods[i];
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == 1 && parameters[0].ParameterType == typeof(void*))
                {
                    CachedConvertMethod = method;
                    break;
                }
            }
        }

        public virtual unsafe StackValue CreateWrapper(Type type)
        {
            // A by-ref type is accessed through a pointer to its element type rather than by
            // value.
            if (type.IsByRef)
            {
                type = type.GetElementType();
                return new PointerAccessor(type, AsIntPtr());
            }

            if (type.IsEnum)
            {
                object value = GetValue();
                // A value that is not already an Enum is converted to the target enum type so the
                // wrapper holds the right type.
                if (!(value is Enum) || value.GetType() != type)
                {
                    value = Enum.ToObject(type, value);
                }
                return new ManagedWrapper(value);
            }

            // Primitive types map to their typed stack wrappers; types with other codes fall
            // through to the checks below.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return new BoolValue(GetBool());
                case TypeCode.Char:
                    return new CharBox(AsChar());
                case TypeCode.SByte:
                    return new SByteValue(AsSByte());
                case TypeCode.Byte:
                    return new ByteValue(AsByte());
                case TypeCode.Int16:
                    return new ShortValue(AsInt16());
                case TypeCode.UInt16:
                    return new UShortValue(AsUInt16());
                case TypeCode.Int32:
                    return new IntValue(AsInt32());
                case TypeCode.UInt32:
                    return new UInt32Box(AsUInt32());
                case TypeCode.Int64:
                    return new LongValue(AsInt64());
                case TypeCode.UInt64:
                    return new UInt64Box(AsUInt64());
                case TypeCode.Single:
                    return new FloatValue(AsSingle());
                case TypeCode.Double:
                    return new DoubleValue(GetDouble());
            }

            if (type == typeof(IntPtr))
            {
                return new ValueOps(AsIntPtr());
            }

            if (type == typeof(UIntPtr))
            {
                IntPtr pointer = AsIntPtr();
                // The unsigned pointer keeps the same bit pattern as the signed pointer it is read
                // from.
                return new UIntPtrBox((UIntPtr)pointer.ToPointer());
            }

            if (type == typeof(ThreadSafeAccessor))
            {
                return new ThreadSafeAccessor(this);
            }

            // Value types not matched above are held with their type alongside the boxed value.
            if (type.IsValueType)
            {
                return new ObjectProxy(type, GetValue());
            }

            if (type.IsPointer)
            {
                return new ValueOps(AsIntPtr());
            }

            return new ObjectValue(GetValue());
        }

        public virtual bool GetBool()
        {
            return Convert.ToBoolean(GetValue());
        }

        public virtual double GetDouble()
        {
            return Convert.ToDouble(GetValue());
        }
    }

    /// <summary>
    /// Each read is followed by a full fence and each write is preceded by one, so reads are not
    /// moved after later accesses and earlier accesses are not moved past writes.
    /// </summary>
    private sealed class ThreadSafeAccessor : StackValue
    {
        private StackValue wrapped;

        public ThreadSafeAccessor(StackValue wrapped)
        {
            this.wrapped = wrapped;
        }

        public override sbyte AsSByte()
        {
            sbyte value = wrapped.AsSByte();
            Thread.MemoryBarrier();
            return value;
        }

        /// <summary>
        /// Returns itself, so copies share the same wrapped value instead of taking a separate
        /// snapshot.
        /// </summary>
        public override StackValue Snapshot()
        {
            return this;
        }

        public override byte AsByte()
        {
            byte value = wrapped.AsByte();
            Thread.MemoryBarrier();
            return value;
        }

        public override ushort AsUInt16()
        {
            ushort value = wrapped.AsUInt16();
            Thread.MemoryBarrier();
            return value;
        }

        public override long AsInt64()
        {
            long value = wrapped.AsInt64();
            Thread.MemoryBarrier();
            return value;
        }

        public override ulong AsUInt64()
        {
            ulong value = wrapped.AsUInt64();
            Thread.MemoryBarrier();
            return value;
        }

        public override void WriteField(FieldInfo field, object value)
        {
            Thread.MemoryBarrier();
            wrapped.WriteField(field, value);
        }

        public override object GetValue()
        {
            object value = wrapped.GetValue();
            Thread.MemoryBarrier();
            return value;
        }

        public override float AsSingle()
        {
            float value = wrapped.AsSingle();
            Thread.MemoryBarrier();
            return value;
        }

        public override double GetDouble()
        {
            double value = wrapped.GetDouble();
            Thread.MemoryBarrier();
            return value;
        }

        public override uint AsUInt32()
        {
            uint value = wrapped.AsUInt32();
            Thread.MemoryBarrier();
            return value;
        }

        public override int AsInt32()
        {
            int value = wrapped.AsInt32();
            Thread.MemoryBarrier();
            return value;
        }

        public override bool GetBool()
        {
            bool value = wrapped.GetBool();
            Thread.MemoryBarrier();
            return value;
        }

        public override void WriteValue(object value)
        {
            Thread.MemoryBarrier();
            wrapped.WriteValue(value);
        }

        public override short AsInt16()
        {
            short value = wrapped.AsInt16();
            Thread.MemoryBarrier();
            return value;
        }

        public override StackValue Box()
        {
            StackValue value = wrapped.Box();
            Thread.MemoryBarrier();
            return value;
        }

        public override object ReadField(FieldInfo field)
        {
            object value = wrapped.ReadField(field);
            Thread.MemoryBarrier();
            return value;
        }
    }

    private class ElementRef : StackValue
    {
        private Type elementType;
        private StackValue wrapped;

        public ElementRef(object elementType, StackValue wrapped)
        {
            this.wrapped = wrapped;
            this.elementType = (Type)elementType;
        }

        public override StackValue Box()
        {
            // Boxing yields an object holding the element type, not the wrapped value.
            return new ObjectValue(elementType);
        }

        public override object GetValue()
        {
            return wrapped.GetValue();
        }

        public override void WriteValue(object value)
        {
            // A StackValue passed in is unwrapped to its underlying value before being stored.
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                value = stackValue.GetValue();
            }
            wrapped.WriteValue(value);
        }

        /// <summary>
        /// Returns itself, so every copy of this reference writes through to the same wrapped
        /// value.
        /// </summary>
        public override StackValue Snapshot()
        {
            return this;
        }
    }

    private sealed class Accumulator
    {
        public ulong High;
        public ulong Low;

        public void MultiplyWords(ulong left, ulong right)
        {
            uint[] leftWords = new uint[2];
            uint[] rightWords = new uint[2];
            uint[] result = new uint[4];
            leftWords[0] = (uint)left;
            leftWords[1] = (uint)(left >> 32);
            rightWords[0] = (uint)right;
            rightWords[1] = (uint)(right >> 32);
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    ulong product = (ulong)leftWords[i] * rightWords[j];
                    // A 64-bit product of two 32-bit words lands at result[i + j] and result[i + j
                    // + 1]; its high half can carry one column further.
                    int index = i + j;
                    uint carry = AddWithCarry(ref result[index++], (uint)product);
                    // The high half is at most 0xFFFFFFFE, so adding a carry of 1 cannot wrap
                    // before it is stored.
                    carry = AddWithCarry(ref result[index++], (uint)(product >> 32) + carry);
                    // The full 128-bit product fits in four words, so the carry chain never runs
                    // past result[3].
                    while (carry != 0u)
                    {
                        carry = AddWithCarry(ref result[index++], carry);
                    }
                }
            }
            Low = result[0] + ((ulong)result[1] << 32);
            High = result[2] + ((ulong)result[3] << 32);
        }

        public void Negate()
        {
            // Two's-complement negation of the 128-bit value, computed as (~High, -Low) with a
            // borrow when Low is zero.
            ulong previousLow = Low;
            Low = (ulong)(-(long)Low);
            // previousLow - 1 wraps to a larger value only when previousLow is zero; then -Low
            // carries into the high word, so High is decremented before inversion to give -High
            // instead of ~High.
            if (previousLow - 1ul > previousLow)
            {
                High--;
            }
            High = ~High;
        }

        public void MultiplySigned(long left, long right)
        {
            bool leftNegative = left < 0;
            if (leftNegative)
            {
                // Negating long.MinValue leaves it unchanged, but the cast to ulong then reads it
                // as 2^63, its correct magnitude.
                left = -left;
            }
            bool rightNegative = right < 0;
            if (rightNegative)
            {
                right = -right;
            }
            MultiplyWords((ulong)left, (ulong)right);
            // The magnitude product is negated only when exactly one operand was negative.
            if (leftNegative ^ rightNegative)
            {
                Negate();
            }
        }

        private uint AddWithCarry(ref uint target, uint value)
        {
            uint previous = target;
            target = target + value;
            // An unsigned sum smaller than the prior value means it wrapped, so a carry of 1 is
            // returned.
            return target >= previous ? 0u : 1u;
        }
    }

    private sealed partial class IntValue : NumericBase
    {
        private int value;

        public override uint AsUInt32()
        {
            return (uint)value;
        }

        /// <summary>
        /// Returns a new instance so later writes to one copy do not affect the other.
        /// </summary>
        public override StackValue Snapshot()
        {
            return new IntValue(value);
        }

        public static StackValue MultiplyUnsigned(StackValue left, StackValue right)
        {
            ulong leftValue = left.AsUInt32();
            ulong rightValue = right.AsUInt32();
            // Both operands are below 2^32, so their product fits in 64 bits without wrapping;
            // e.g. 0x10000 * 0x10000 = 0x100000000, which does not fit in 32 bits and yields the
            // nonzero code.
            ulong product = leftValue * rightValue;
            // The low 32 bits are kept as the result; the second argument is zero when the product
            // fits in uint and a fixed nonzero code otherwise.
            return new ConvertedValue(new IntValue((int)product), product != (uint)product ? 1893374864 : 0);
        }

        public override int AsInt32()
        {
            return value;
        }

        public static StackValue MultiplyPair(StackValue left, StackValue right)
        {
            ulong leftValue = left.AsUInt32();
            ulong rightValue = right.AsUInt32();
            ulong product = leftValue * rightValue;
            return new ConvertedValue(new IntValue((int)product), product != (uint)product ? 1497260041 : 0);
        }

        public static StackValue MultiplyRetry(StackValue left, StackValue right)
        {
            ulong leftValue = left.AsUInt32();
            ulong rightValue = right.AsUInt32();
            ulong product = leftValue * rightValue;
            return new ConvertedValue(new IntValue((int)product), product != (uint)product ? -803859143 : 0);
        }

        public override ushort AsUInt16()
        {
            return (ushort)value;
        }

        public static StackValue MultiplySigned64(StackValue left, StackValue right)
        {
            long leftValue = left.AsInt32();
            long rightValue = right.AsInt32();
            // Two int values multiplied as long cannot overflow 64 bits, so comparing with its own
            // int truncation detects signed 32-bit overflow.
            long product = leftValue * rightValue;
            return new ConvertedValue(new IntValue((int)product), product != (int)product ? 2025106216 : 0);
        }

        public override double GetDouble()
        {
            return value;
        }

        public override float AsSingle()
        {
            return value;
        }

        public static StackValue MultiplyWide64(StackValue left, StackValue right)
        {
            long leftValue = left.AsInt32();
            long rightValue = right.AsInt32();
            long product = leftValue * rightValue;
            return new ConvertedValue(new IntValue((int)product), product != (int)product ? 373106851 : 0);
        }
    }
}
