public partial class BytecodeEmitter
{
    private sealed partial class LongValue : NumericValue
    {
        public LongValue(long value)
        {
            erl = value;
        }

        /// <summary>
        /// The status is nonzero when HighBits is not the sign extension of LowBits, meaning the
        /// wide result does not fit in a long. For example, LowBits -5 with HighBits -1 fits and
        /// gives status 0. The same check repeats in every signed variant below; only the status
        /// code differs.
        /// </summary>
        public static Operand Compare(Operand left, Operand right)
        {
            long first = left.AsInt64();
            long second = right.AsInt64();
            ValueComparison result = new ValueComparison();
            result.DivideSigned(first, second);
            // The low 64 bits are returned even when the status reports overflow, so callers must
            // check the status before trusting the value.
            return new CallOperation(new LongValue((long) result.LowBits),
                (long) result.HighBits != ((long) result.LowBits < 0 ? -1L : 0L) ? 723966249 : 0);
        }

        /// <summary>
        /// Unsigned variant: any nonzero HighBits means the result exceeds 64 bits. The low part is
        /// then reinterpreted as a long, so 2^63 reads back as long.MinValue.
        /// </summary>
        public static Operand Sum(Operand left, Operand right)
        {
            ulong first = left.AsUInt64();
            ulong second = right.AsUInt64();
            ValueComparison result = new ValueComparison();
            result.MultiplyAccumulate(first, second);
            return new CallOperation(new LongValue((long) result.LowBits),
                result.HighBits != 0 ? -401651542 : 0);
        }

        public static Operand Select(Operand left, Operand right)
        {
            ulong first = left.AsUInt64();
            ulong second = right.AsUInt64();
            ValueComparison result = new ValueComparison();
            result.MultiplyAccumulate(first, second);
            return new CallOperation(new LongValue((long) result.LowBits),
                result.HighBits != 0 ? 102954791 : 0);
        }

        public static Operand Shift2(Operand left, Operand right)
        {
            long first = left.AsInt64();
            long second = right.AsInt64();
            ValueComparison result = new ValueComparison();
            result.DivideSigned(first, second);
            return new CallOperation(new LongValue((long) result.LowBits),
                (long) result.HighBits != ((long) result.LowBits < 0 ? -1L : 0L) ? -1892986461 : 0);
        }

        public static Operand Pick(Operand left, Operand right)
        {
            ulong first = left.AsUInt64();
            ulong second = right.AsUInt64();
            ValueComparison result = new ValueComparison();
            result.MultiplyAccumulate(first, second);
            return new CallOperation(new LongValue((long) result.LowBits),
                result.HighBits != 0 ? 70783394 : 0);
        }

        public static Operand Mix(Operand left, Operand right)
        {
            long first = left.AsInt64();
            long second = right.AsInt64();
            ValueComparison result = new ValueComparison();
            result.DivideSigned(first, second);
            return new CallOperation(new LongValue((long) result.LowBits),
                (long) result.HighBits != ((long) result.LowBits < 0 ? -1L : 0L) ? 1477097989 : 0);
        }

        public static Operand Product2(Operand left, Operand right)
        {
            long first = left.AsInt64();
            long second = right.AsInt64();
            ValueComparison result = new ValueComparison();
            result.DivideSigned(first, second);
            return new CallOperation(new LongValue((long) result.LowBits),
                (long) result.HighBits != ((long) result.LowBits < 0 ? -1L : 0L) ? -1414027991 : 0);
        }

        public static Operand Exchange(Operand left, Operand right)
        {
            long first = left.AsInt64();
            long second = right.AsInt64();
            ValueComparison result = new ValueComparison();
            result.DivideSigned(first, second);
            return new CallOperation(new LongValue((long) result.LowBits),
                (long) result.HighBits != ((long) result.LowBits < 0 ? -1L : 0L) ? -752103544 : 0);
        }

        public static Operand Negate(Operand left, Operand right)
        {
            long first = left.AsInt64();
            long second = right.AsInt64();
            ValueComparison result = new ValueComparison();
            result.DivideSigned(first, second);
            return new CallOperation(new LongValue((long) result.LowBits),
                (long) result.HighBits != ((long) result.LowBits < 0 ? -1L : 0L) ? -357727572 : 0);
        }

        /// <summary>
        /// A zero divisor throws DivideByZeroException, and no status code is produced here.
        /// Operands are read as unsigned, so -1 counts as 18446744073709551615, and the quotient is
        /// cast back to long without a check.
        /// </summary>
        public static Operand DivideUnsigned(Operand left, Operand right)
        {
            ulong first = left.AsUInt64();
            ulong second = right.AsUInt64();
            return new LongValue((long) (first / second));
        }

        /// <summary>
        /// The status code identifies which operation reported the overflow, so keep each one
        /// distinct if these are edited.
        /// </summary>
        public static Operand Difference(Operand left, Operand right)
        {
            long first = left.AsInt64();
            long second = right.AsInt64();
            ValueComparison result = new ValueComparison();
            result.DivideSigned(first, second);
            return new CallOperation(new LongValue((long) result.LowBits),
                (long) result.HighBits != ((long) result.LowBits < 0 ? -1L : 0L) ? 2125051939 : 0);
        }

        /// <summary>
        /// Boxes the long; the result is never a narrower type.
        /// </summary>
        public override object GetObject()
        {
            return erl;
        }

        /// <summary>
        /// Unchecked narrowing keeps only the low 32 bits: 0x1_0000_0005 becomes 5.
        /// </summary>
        public override int AsInt32()
        {
            return (int) erl;
        }

        public override long AsInt64()
        {
            return erl;
        }

        public override ushort AsUInt16()
        {
            return (ushort) erl;
        }

        /// <summary>
        /// Reinterprets the bits, so -1 becomes ulong.MaxValue.
        /// </summary>
        public override ulong AsUInt64()
        {
            return (ulong) erl;
        }

        public override bool AsBoolean()
        {
            return erl != 0;
        }

        public override sbyte AsSByte()
        {
            return (sbyte) erl;
        }

        /// <summary>
        /// A float holds 24 significant bits, so values above 2^24 may round, for example 16777217
        /// becomes 16777216.
        /// </summary>
        public override float AsSingle()
        {
            return erl;
        }

        /// <summary>
        /// An Operand source is read through its own AsInt64, so proxies and barriers along its
        /// chain still apply. Other values go through Convert.ToInt64: null gives 0, and
        /// unconvertible or out-of-range values throw.
        /// </summary>
        public override void Assign(object value)
        {
            var operand = value as Operand;
            if (operand != null)
                erl = operand.AsInt64();
            else erl = System.Convert.ToInt64(value);
        }

        /// <summary>
        /// A zero divisor throws DivideByZeroException. The sign of the result follows the
        /// dividend: -7 % 2 is -1.
        /// </summary>
        public static Operand Remainder(Operand left, Operand right)
        {
            long first = left.AsInt64();
            long second = right.AsInt64();
            return new LongValue(first % second);
        }

        public override byte AsByte()
        {
            return (byte) erl;
        }

        /// <summary>
        /// Same unsigned overflow rule as Sum: a nonzero high part sets the status.
        /// </summary>
        public static Operand Scale(Operand left, Operand right)
        {
            ulong first = left.AsUInt64();
            ulong second = right.AsUInt64();
            ValueComparison result = new ValueComparison();
            result.MultiplyAccumulate(first, second);
            return new CallOperation(new LongValue((long) result.LowBits),
                result.HighBits != 0 ? -628217079 : 0);
        }

        public static Operand Transfer(Operand left, Operand right)
        {
            long first = left.AsInt64();
            long second = right.AsInt64();
            ValueComparison result = new ValueComparison();
            result.DivideSigned(first, second);
            return new CallOperation(new LongValue((long) result.LowBits),
                (long) result.HighBits != ((long) result.LowBits < 0 ? -1L : 0L) ? 235821481 : 0);
        }

        /// <summary>
        /// Truncates toward zero, so -7 / 2 is -3. A zero divisor throws, and long.MinValue / -1
        /// throws OverflowException rather than wrapping.
        /// </summary>
        public static Operand Divide2(Operand left, Operand right)
        {
            long first = left.AsInt64();
            long second = right.AsInt64();
            return new LongValue(first / second);
        }
    }

    private sealed partial class UIntPtrAccessor : NumericValue
    {
        /// <summary>
        /// Pointer-sized, so its width depends on the process bitness.
        /// </summary>
        private nuint handle;

        public override object GetObject()
        {
            return handle;
        }

        /// <summary>
        /// UIntPtr.ToUInt32 is checked. In a 64-bit process, a handle above uint.MaxValue throws
        /// OverflowException instead of truncating, and the same applies to every
        /// 32-bit-or-narrower accessor below.
        /// </summary>
        public override int AsInt32()
        {
            return (int) ((System.UIntPtr) handle).ToUInt32();
        }

        public override uint AsUInt32()
        {
            return ((System.UIntPtr) handle).ToUInt32();
        }

        /// <summary>
        /// An Operand source supplies its address through AllocateHandle. Any other value must be a
        /// boxed UIntPtr, because unboxing to another numeric type throws InvalidCastException.
        /// </summary>
        public override unsafe void Assign(object value)
        {
            var operand = value as Operand;
            if (operand != null)
                handle = (nuint) operand.AllocateHandle().ToPointer();
            else handle = (nuint) value;
        }

        public override long AsInt64()
        {
            return (long) ((System.UIntPtr) handle).ToUInt64();
        }

        public override ulong AsUInt64()
        {
            return ((System.UIntPtr) handle).ToUInt64();
        }

        public override ushort AsUInt16()
        {
            return (ushort) ((System.UIntPtr) handle).ToUInt32();
        }

        public override bool AsBoolean()
        {
            return handle != 0;
        }

        public override short AsInt16()
        {
            return (short) ((System.UIntPtr) handle).ToUInt32();
        }

        public override byte AsByte()
        {
            return (byte) ((System.UIntPtr) handle).ToUInt32();
        }

        /// <summary>
        /// Doubles are exact only up to 2^53, so larger handles round.
        /// </summary>
        public override double AsDouble()
        {
            return ((System.UIntPtr) handle).ToUInt64();
        }

        public override float AsSingle()
        {
            return ((System.UIntPtr) handle).ToUInt64();
        }

        public override sbyte AsSByte()
        {
            return (sbyte) ((System.UIntPtr) handle).ToUInt32();
        }

        /// <summary>
        /// Returns a new accessor holding a copy of the current handle, so later Assign calls on
        /// either one do not affect the other.
        /// </summary>
        public override Operand Box()
        {
            return new UIntPtrAccessor(handle);
        }
    }

    /// <summary>
    /// Pairs a System.Type with a value. Reads and writes act on the value, while Unwrap yields the
    /// type.
    /// </summary>
    private class PairValue : Operand
    {
        private System.Type targetType;
        private Operand inner;

        public PairValue(object type, Operand value)
        {
            inner = value;
            // The cast throws InvalidCastException if the argument is not a System.Type. A null
            // argument is accepted.
            targetType = (System.Type) type;
        }

        /// <summary>
        /// Returns the stored type wrapped as an operand, not the inner value.
        /// </summary>
        public override Operand Unwrap()
        {
            return new ObjectOperand(targetType);
        }

        public override object GetObject()
        {
            return inner.GetObject();
        }

        public override Operand Box()
        {
            return this;
        }

        /// <summary>
        /// An Operand argument is first reduced to its raw object, so the inner value never
        /// receives the wrapper itself.
        /// </summary>
        public override void Assign(object value)
        {
            Operand operand = value as Operand;
            if (operand != null) value = operand.GetObject();
            inner.Assign(value);
        }
    }

    /// <summary>
    /// Holds an operand reference rather than a value.
    /// </summary>
    private sealed class ObjectProxy : Operand
    {
        private Operand wrapped;

        /// <summary>
        /// Returns the wrapped Operand itself, not the object it holds.
        /// </summary>
        public override object GetObject()
        {
            return wrapped;
        }

        public override Operand Box()
        {
            return wrapped;
        }

        /// <summary>
        /// Only Operand instances or null are accepted; anything else throws InvalidCastException.
        /// </summary>
        public override void Assign(object value)
        {
            wrapped = (Operand) value;
        }
    }

    /// <summary>
    /// Every read is followed by a full fence, and every write is preceded by one. This keeps a
    /// read from moving past later memory accesses and a write from moving ahead of earlier ones.
    /// Keep that order when adding members.
    /// </summary>
    private sealed class SynchronizedProxy : Operand
    {
        private Operand target;

        public SynchronizedProxy(Operand value)
        {
            target = value;
        }

        /// <summary>
        /// Returns the proxy rather than the target, so boxed copies keep the barriers.
        /// </summary>
        public override Operand Box()
        {
            return this;
        }

        public override Operand Unwrap()
        {
            Operand result = target.Unwrap();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }

        public override int AsInt32()
        {
            int result = target.AsInt32();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }

        public override uint AsUInt32()
        {
            uint result = target.AsUInt32();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }

        public override long AsInt64()
        {
            long result = target.AsInt64();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }

        public override ulong AsUInt64()
        {
            ulong result = target.AsUInt64();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }

        public override float AsSingle()
        {
            float result = target.AsSingle();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }

        public override ushort AsUInt16()
        {
            ushort result = target.AsUInt16();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }

        public override byte AsByte()
        {
            byte result = target.AsByte();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }

        public override short AsInt16()
        {
            short result = target.AsInt16();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }

        public override sbyte AsSByte()
        {
            sbyte result = target.AsSByte();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }

        public override double AsDouble()
        {
            double result = target.AsDouble();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }

        public override object GetFieldValue(System.Reflection.FieldInfo field)
        {
            object result = target.GetFieldValue(field);
            System.Threading.Thread.MemoryBarrier();
            return result;
        }

        public override bool AsBoolean()
        {
            bool result = target.AsBoolean();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }

        public override void SetFieldValue(System.Reflection.FieldInfo field, object value)
        {
            // The fence comes before the write so that earlier stores become visible first.
            System.Threading.Thread.MemoryBarrier();
            target.SetFieldValue(field, value);
        }

        public override object GetObject()
        {
            object result = target.GetObject();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }

        public override void Assign(object value)
        {
            System.Threading.Thread.MemoryBarrier();
            target.Assign(value);
        }
    }

    /// <summary>
    /// Holds a single stored object, overwritten on every AllocateBlock call. Before the first
    /// store, it returns null.
    /// </summary>
    private sealed class ErrorSink : ChunkSource
    {
        private object content;

        public override object TakeStored()
        {
            return content;
        }

        public override void AllocateBlock(object value)
        {
            content = value;
        }
    }

    /// <summary>
    /// Forwards every member to the inner operand without barriers. Box returns the proxy itself so
    /// the indirection is preserved.
    /// </summary>
    private class ForwardingProxy : Operand
    {
        private Operand inner;

        public override object GetObject()
        {
            return inner.GetObject();
        }

        public override Operand Box()
        {
            return this;
        }

        public override object GetFieldValue(System.Reflection.FieldInfo field)
        {
            return inner.GetFieldValue(field);
        }

        public override void SetFieldValue(System.Reflection.FieldInfo field, object value)
        {
            inner.SetFieldValue(field, value);
        }

        public override unsafe void BindPointer(void* pointer, System.Type type)
        {
            inner.BindPointer(pointer, type);
        }

        public override void Assign(object value)
        {
            inner.Assign(value);
        }
    }
}
