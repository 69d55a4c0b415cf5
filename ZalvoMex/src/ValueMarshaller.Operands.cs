/*
 * Supplies the operand wrappers used by ValueMarshaller to hold, convert and pass on values.
 * IntValue keeps an int in iul, exposes it through narrowing and widening accessors, and carries
 * static multiply, divide and remainder helpers. The multiply helpers pair the truncated result
 * with an overflow code in a PairMessage. PointerValue, TypeBoundValue, ForwardingValue and
 * ThreadSafeValue each either delegate to another operand or write through a native pointer.
 * Operand.ConvertToType picks the wrapper that matches a requested Type: by-ref first, then enum,
 * then primitive TypeCode, then pointer-sized, struct and object.
 */
using System;
using System.Reflection;
using System.Threading;

public partial class ValueMarshaller
{
    private sealed partial class IntValue : NativeValueBase
    {
        public static Operand Multiply(Operand left, Operand right)
        {
            // Both factors are widened to long, so the product is exact. The second PairMessage
            // argument is this method's own nonzero constant only when the product does not
            // round-trip through int. For example, 65536 * 65536 = 4294967296 truncates to 0, so
            // the code is set; 3 * 4 = 12 gives 0.
            long product = (long)left.AsInt32() * right.AsInt32();
            return new PairMessage(new IntValue((int)product), product != (int)product ? -1306722004 : 0);
        }

        public override object GetValue()
        {
            // Returns the boxed int and not a copy of this operand, so the caller gets a value
            // that later SetValue calls do not change.
            return iul;
        }

        public static Operand MultiplyUInt64(Operand left, Operand right)
        {
            // The unsigned variant treats both inputs as uint. For example, 4294967295 * 2 =
            // 8589934590 does not fit in uint, so the code is set, and the stored int becomes
            // (int)8589934590 = -2.
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new PairMessage(new IntValue((int)product), product != (uint)product ? 983242641 : 0);
        }

        public static Operand MultiplyConditional(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new PairMessage(new IntValue((int)product), product != (int)product ? -1716751213 : 0);
        }

        public override ushort AsUInt16()
        {
            // Keeps only the low 16 bits, so -1 becomes 65535.
            return (ushort)iul;
        }

        public override float AsSingle()
        {
            // An int converts to float with rounding above 2^24, so 16777217 is returned as
            // 16777216.
            return iul;
        }

        public override double AsDouble()
        {
            // Every int fits exactly in a double, so no rounding happens here.
            return iul;
        }

        public static Operand MultiplyByte(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new PairMessage(new IntValue((int)product), product != (int)product ? -752344804 : 0);
        }

        public static Operand RemainderUInt32(Operand left, Operand right)
        {
            uint dividend = left.AsUInt32();
            uint divisor = right.AsUInt32();
            // Both operands are reinterpreted as uint, so -1 on the left counts as 4294967295, and
            // 4294967295 % 10 gives 5. A zero divisor throws DivideByZeroException.
            return new IntValue((int)(dividend % divisor));
        }

        public static Operand MultiplyShort(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new PairMessage(new IntValue((int)product), product != (int)product ? -233629932 : 0);
        }

        public static Operand MultiplyUnsigned(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new PairMessage(new IntValue((int)product), product != (uint)product ? -1985097725 : 0);
        }

        public static Operand MultiplySByte(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new PairMessage(new IntValue((int)product), product != (int)product ? -818548705 : 0);
        }

        public static Operand DivideInt32(Operand left, Operand right)
        {
            int dividend = left.AsInt32();
            int divisor = right.AsInt32();
            // Signed integer division truncates toward zero, so -7 / 2 gives -3. A zero divisor
            // throws DivideByZeroException.
            return new IntValue(dividend / divisor);
        }

        public static Operand MultiplyUInt64Checked(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new PairMessage(new IntValue((int)product), product != (uint)product ? -258738924 : 0);
        }

        public override ulong AsUInt64()
        {
            // The value is zero-extended through uint instead of sign-extended, so -1 comes back
            // as 4294967295.
            return (uint)iul;
        }

        public override int AsInt32()
        {
            return iul;
        }

        public static Operand MultiplyByteValue(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new PairMessage(new IntValue((int)product), product != (int)product ? 1703964069 : 0);
        }

        public static Operand MultiplyUShort(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new PairMessage(new IntValue((int)product), product != (int)product ? -2087161581 : 0);
        }

        public static Operand MultiplyInt16(Operand left, Operand right)
        {
            long product = (long)left.AsInt32() * right.AsInt32();
            return new PairMessage(new IntValue((int)product), product != (int)product ? 420618928 : 0);
        }

        public override bool AsBoolean()
        {
            // Any nonzero value, negative included, reads as true.
            return iul != 0;
        }

        public static Operand MultiplyIntConditional(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new PairMessage(new IntValue((int)product), product != (uint)product ? 230024892 : 0);
        }

        public static Operand MultiplyUInt16Conditional(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new PairMessage(new IntValue((int)product), product != (uint)product ? -2087805312 : 0);
        }

        public static Operand DivideUInt32(Operand left, Operand right)
        {
            uint dividend = left.AsUInt32();
            uint divisor = right.AsUInt32();
            // The uint quotient is cast back to int, so 4294967295 / 1 is stored as -1. A zero
            // divisor throws DivideByZeroException.
            return new IntValue((int)(dividend / divisor));
        }

        public override short AsInt16()
        {
            // Truncates to the low 16 bits, so 65537 becomes 1.
            return (short)iul;
        }

        public override uint AsUInt32()
        {
            // A plain bit reinterpretation, so -1 becomes 4294967295. The unsigned multiply,
            // divide and remainder helpers depend on this.
            return (uint)iul;
        }

        public override void SetValue(object value)
        {
            // Another operand is read through its AsInt32, which applies its own narrowing. Any
            // other object goes through Convert.ToInt32. That call returns 0 for null, rounds 2.5
            // to 2, and throws on out-of-range or unparsable input.
            Operand operand = value as Operand;
            if (operand != null)
            {
                iul = operand.AsInt32();
            }
            else
            {
                iul = Convert.ToInt32(value);
            }
        }

        public override byte AsByte()
        {
            // Keeps the low 8 bits, so 300 becomes 44.
            return (byte)iul;
        }

        public override Operand Box()
        {
            // Returns a fresh IntValue holding the current int, so writes to the copy do not reach
            // this instance.
            return new IntValue(iul);
        }

        public override sbyte AsSByte()
        {
            // Keeps the low 8 bits as signed, so 200 becomes -56.
            return (sbyte)iul;
        }

        public static Operand MultiplyUShortRemainder(Operand left, Operand right)
        {
            ulong product = (ulong)left.AsUInt32() * right.AsUInt32();
            return new PairMessage(new IntValue((int)product), product != (uint)product ? -1188768196 : 0);
        }
    }

    /// <summary>
    /// Stands for a storage location reached through a native instance pointer from handleSource,
    /// not for a managed value.
    /// </summary>
    private class PointerValue : Operand
    {
        private HandleSource handleSource;

        public override unsafe Operand Box()
        {
            // Boxing yields an accessor over the same native address, so it aliases the storage
            // instead of copying it.
            return new NativeFieldAccessor((IntPtr)handleSource.GetInstancePointer());
        }

        public override object GetValue()
        {
            // Reading as a managed object is not supported; callers must go through Box or
            // SetValue.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The incoming value must be an Operand, or the cast throws InvalidCastException. That
        /// operand writes itself to the native instance pointer with a null type argument.
        /// </summary>
        public override unsafe void SetValue(object value)
        {
            ((Operand)value).WritePointer(handleSource.GetInstancePointer(), null);
        }
    }

    /// <summary>
    /// Pairs a Type with an inner operand. Value reads and writes go to innerNode, while Unwrap
    /// exposes the Type itself.
    /// </summary>
    private class TypeBoundValue : Operand
    {
        private Type targetType;
        private Operand innerNode;

        public override object GetValue()
        {
            return innerNode.GetValue();
        }

        public override void SetValue(object value)
        {
            // Raw objects pass through unchanged. An Operand is first reduced to its GetValue
            // result, so innerNode never receives a wrapper.
            Operand operand = value as Operand;
            if (operand != null)
            {
                value = operand.GetValue();
            }
            innerNode.SetValue(value);
        }

        public override Operand Unwrap()
        {
            // Wraps the stored Type object as the value, not the contents of innerNode.
            return new ObjectValue(targetType);
        }

        public override Operand Box()
        {
            // Returns itself rather than a copy, so boxed and original references share innerNode.
            return this;
        }
    }

    /// <summary>
    /// Passes pointer writes, field access and value access to forwardTarget. Changes made through
    /// this wrapper therefore land on the target operand.
    /// </summary>
    private class ForwardingValue : Operand
    {
        private Operand forwardTarget;

        public override unsafe void WritePointer(void* destination, Type type)
        {
            forwardTarget.WritePointer(destination, type);
        }

        public override object GetFieldValue(FieldInfo field)
        {
            return forwardTarget.GetFieldValue(field);
        }

        public override void SetValue(object value)
        {
            forwardTarget.SetValue(value);
        }

        public override object GetValue()
        {
            return forwardTarget.GetValue();
        }

        public override Operand Box()
        {
            // Boxing keeps the forwarding identity, so a boxed copy still writes through to
            // forwardTarget.
            return this;
        }

        public override void SetFieldValue(FieldInfo field, object value)
        {
            forwardTarget.SetFieldValue(field, value);
        }

        public ForwardingValue(Operand target)
        {
            forwardTarget = target;
        }
    }

    /// <summary>
    /// Adds a full memory fence around each access to wrappedNode. On reads the fence comes after
    /// the read; on writes it comes before the write. Members not overridden here do not go through
    /// wrappedNode in this class.
    /// </summary>
    private sealed class ThreadSafeValue : Operand
    {
        private Operand wrappedNode;

        public ThreadSafeValue(Operand value)
        {
            wrappedNode = value;
        }

        public override sbyte AsSByte()
        {
            sbyte result = wrappedNode.AsSByte();
            // Placed after the read so that no later memory access by the caller moves ahead of
            // it.
            Thread.MemoryBarrier();
            return result;
        }

        public override ulong AsUInt64()
        {
            ulong result = wrappedNode.AsUInt64();
            Thread.MemoryBarrier();
            return result;
        }

        public override object GetValue()
        {
            object result = wrappedNode.GetValue();
            Thread.MemoryBarrier();
            return result;
        }

        public override double AsDouble()
        {
            double result = wrappedNode.AsDouble();
            Thread.MemoryBarrier();
            return result;
        }

        public override Operand Box()
        {
            // Returns itself so that the boxed form keeps the fences.
            return this;
        }

        public override Operand Unwrap()
        {
            Operand result = wrappedNode.Unwrap();
            Thread.MemoryBarrier();
            return result;
        }

        public override bool AsBoolean()
        {
            bool result = wrappedNode.AsBoolean();
            Thread.MemoryBarrier();
            return result;
        }

        public override long AsInt64()
        {
            long result = wrappedNode.AsInt64();
            Thread.MemoryBarrier();
            return result;
        }

        public override float AsSingle()
        {
            float result = wrappedNode.AsSingle();
            Thread.MemoryBarrier();
            return result;
        }

        public override short AsInt16()
        {
            short result = wrappedNode.AsInt16();
            Thread.MemoryBarrier();
            return result;
        }

        public override object GetFieldValue(FieldInfo field)
        {
            object result = wrappedNode.GetFieldValue(field);
            Thread.MemoryBarrier();
            return result;
        }

        public override int AsInt32()
        {
            int result = wrappedNode.AsInt32();
            Thread.MemoryBarrier();
            return result;
        }

        public override void SetFieldValue(FieldInfo field, object value)
        {
            // Placed before the write so that no earlier access by the caller moves after it.
            Thread.MemoryBarrier();
            wrappedNode.SetFieldValue(field, value);
        }

        public override void SetValue(object value)
        {
            Thread.MemoryBarrier();
            wrappedNode.SetValue(value);
        }

        public override ushort AsUInt16()
        {
            ushort result = wrappedNode.AsUInt16();
            Thread.MemoryBarrier();
            return result;
        }

        public override uint AsUInt32()
        {
            uint result = wrappedNode.AsUInt32();
            Thread.MemoryBarrier();
            return result;
        }

        public override byte AsByte()
        {
            byte result = wrappedNode.AsByte();
            Thread.MemoryBarrier();
            return result;
        }
    }

    private abstract partial class Operand
    {
        public static readonly MethodInfo CachedMethod;
        public static readonly int DefaultSize;

        public abstract void SetValue(object value);

        public abstract object GetValue();

        public abstract Operand Box();

        /// <summary>
        /// By-ref, IntPtr, UIntPtr and pointer targets all call GetIntPtr. The base version of
        /// GetIntPtr throws, so only subclasses that override it can convert to those types.
        /// </summary>
        public virtual unsafe Operand ConvertToType(Type targetType)
        {
            if (targetType.IsByRef)
            {
                // A ref int target becomes a ByRefValue over int at this operand's address.
                targetType = targetType.GetElementType();
                return new ByRefValue(targetType, GetIntPtr());
            }

            // Enums are handled before the TypeCode switch because an enum reports its underlying
            // integral TypeCode and would otherwise become a plain integer box. A value that is
            // already of the requested enum is kept as is; anything else goes through
            // Enum.ToObject, which throws if the value is not an integral type or an enum.
            if (targetType.IsEnum)
            {
                object value = GetValue();
                if (!(value is Enum) || value.GetType() != targetType)
                {
                    value = Enum.ToObject(targetType, value);
                }
                return new EnumBox(value);
            }

            // Only the twelve numeric and Boolean/Char TypeCodes are matched. Decimal, DateTime,
            // String, Object and Empty fall through to the checks below.
            switch (Type.GetTypeCode(targetType))
            {
                case TypeCode.Boolean:
                    return new BoolValue(AsBoolean());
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
                    return new UInt64Value(AsUInt64());
                case TypeCode.Single:
                    return new FloatValue(AsSingle());
                case TypeCode.Double:
                    return new DoubleValue(AsDouble());
            }

            // IntPtr and UIntPtr report TypeCode.Object and are value types. They must be tested
            // here, before IsValueType, or they would become GenericProxy.
            if (targetType == typeof(IntPtr))
            {
                return new BinaryOps(GetIntPtr());
            }

            if (targetType == typeof(UIntPtr))
            {
                IntPtr pointer = GetIntPtr();
                // ToPointer passes the raw address into UIntPtr, so the bit pattern is kept as it
                // is.
                return new UIntPtrValue((UIntPtr)pointer.ToPointer());
            }

            if (targetType == typeof(ThreadSafeValue))
            {
                // Wraps this operand itself rather than a snapshot, so fenced reads see later
                // writes made to it.
                return new ThreadSafeValue(this);
            }

            if (targetType.IsValueType)
            {
                // Covers remaining structs such as decimal or DateTime, built from the boxed
                // GetValue result.
                return new GenericProxy(targetType, GetValue());
            }

            // Pointer types report IsValueType as false, so they reach this check and share the
            // IntPtr wrapper.
            if (targetType.IsPointer)
            {
                return new BinaryOps(GetIntPtr());
            }

            // Strings and every other reference type end up here, wrapping the current GetValue
            // result.
            return new ObjectValue(GetValue());
        }

        public virtual IntPtr GetIntPtr()
        {
            // Operands without an address reject every conversion that needs one.
            throw new InvalidOperationException();
        }
    }
}
