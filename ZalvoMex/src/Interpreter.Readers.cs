/*
 * Nested helpers of Interpreter: a signature reader holding a byte buffer and element-type codes,
 * an abstract get/set value holder, and a StackValue wrapper that follows each read with a full
 * memory barrier.
 */
using System.Reflection;
using System.Threading;

public partial class Interpreter
{
    private sealed partial class SignatureReader
    {
        public SignatureReader(byte[] data)
        {
            // The array reference is kept, not copied, so the caller's later changes show through.
            buffer = data;
        }

        /// <summary>
        /// Members are listed out of numeric order, so declaration order carries no meaning.
        /// </summary>
        private enum ElementType
        {
            MethodVariable = 30,
            Pointer = 15,
            Int64 = 10,
            FunctionPointer = 27,
            Void = 1,
            IntPtr = 24,
            RequiredModifier = 31,
            Pinned = 69,
            TypedByRef = 22,
            ByRef = 16,
            TypeVariable = 19,
            String = 14,
            UInt32 = 9,
            Object = 28,
            Boolean = 2,
            Reserved26 = 26,
            Char = 3,
            Single = 12,
            UInt64 = 11,
            SzArray = 29,
            SByte = 4,
            Array = 20,
            Double = 13,
            CustomModifier = 32,
            Int32 = 8,
            UIntPtr = 25,
            Sentinel = 65,
            End = 0,
            Class = 18,
            GenericInstance = 21,
            Byte = 5,
            ValueType = 17,
            Unassigned23 = 23,
            UInt16 = 7,
            Int16 = 6
        }
    }

    /// <summary>
    /// The protected constructor lets only derived readers be created.
    /// </summary>
    private abstract class ByteReaderBase
    {
        public abstract void SetValue(object value);
        public abstract object GetValue();

        protected ByteReaderBase()
        {
        }
    }

    private sealed partial class BarrierValueReader : StackValue
    {
        public override ushort AsUInt16()
        {
            // The inner read comes first and the barrier second, so later loads and stores by this
            // thread cannot move ahead of this read; every override here keeps that order.
            ushort a = inner.AsUInt16();
            Thread.MemoryBarrier();
            return a;
        }

        public override object ReadField(FieldInfo a)
        {
            object b = inner.ReadField(a);
            Thread.MemoryBarrier();
            return b;
        }

        public override sbyte AsSByte()
        {
            sbyte a = inner.AsSByte();
            Thread.MemoryBarrier();
            return a;
        }

        public override byte AsByte()
        {
            byte a = inner.AsByte();
            Thread.MemoryBarrier();
            return a;
        }

        public override ulong AsUInt64()
        {
            ulong a = inner.AsUInt64();
            Thread.MemoryBarrier();
            return a;
        }

        /// <summary>
        /// Every override delegates to this value without a null check.
        /// </summary>
        private StackValue inner;
    }
}
