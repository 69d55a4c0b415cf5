public partial class StackMachine {
    private sealed partial class ByteBufferHolder {
        /// <summary>
        /// Returns the byte at the current position and then advances the position by one, so
        /// successive calls read the buffer in order.
        /// </summary>
        public byte ReadByte() {
            return bytes[position++];
        }
        public ByteBufferHolder(byte[] buffer) {
            // Keeps a reference to the caller's array rather than a copy.
            bytes = buffer;
        }
        private enum ElementType : int {
            Reserved27 = 27,
            Reserved6 = 6,
            Byte = 5,
            Reserved30 = 30,
            Reserved69 = 69,
            Reserved31 = 31,
            UIntPtr = 25,
            UInt16 = 7,
            Double = 13,
            Void = 1,
            Single = 12,
            Reserved16 = 16,
            Char = 3,
            Reserved29 = 29,
            Int64 = 10,
            Reserved19 = 19,
            None = 0,
            Reserved65 = 65,
            Reserved14 = 14,
            Reserved26 = 26,
            Reserved32 = 32,
            Reserved23 = 23,
            UInt64 = 11,
            Reserved22 = 22,
            UInt32 = 9,
            Reserved20 = 20,
            IntPtr = 24,
            Reserved4 = 4,
            Reserved18 = 18,
            Pointer = 15,
            Reserved21 = 21,
            Boolean = 2,
            Reserved17 = 17,
            Object = 28,
            Int32 = 8,
        }
    }
    /// <summary>
    /// Every numeric value type derived from this base reports that it can be assigned.
    /// </summary>
    private abstract class NumericBase : StackMachine.StackValue {
        public override bool CanAssign() {
            return true;
        }
    }
    private sealed class SByteValue : StackMachine.NumericBase {
        private sbyte value;
        /// <summary>
        /// The copy is an IntValue, not an SByteValue, and holds the sign-extended value, so -5
        /// stays -5 as an int.
        /// </summary>
        public override StackMachine.StackValue Duplicate() {
            return new StackMachine.IntValue(value);
        }
        /// <summary>
        /// The sbyte is sign-extended before reinterpretation, so in an unchecked context -1
        /// becomes ulong.MaxValue; the other unsigned getters behave the same way at their own
        /// widths.
        /// </summary>
        public override ulong AsUInt64() {
            return (ulong)value;
        }
        /// <summary>
        /// Other stack values convert through their own AsSByte; any other object goes through
        /// Convert.ToSByte, which gives 0 for null and throws OverflowException for out-of-range
        /// input such as 200.
        /// </summary>
        public override void SetValue(object newValue) {
            StackMachine.StackValue stackValue = newValue as StackMachine.StackValue;
            if (stackValue != null) {
                value = stackValue.AsSByte();
                return;
            }
            value = System.Convert.ToSByte(newValue);
        }
        public override short AsInt16() {
            return value;
        }
        public override uint AsUInt32() {
            return (uint)value;
        }
        public override sbyte AsSByte() {
            return value;
        }
        public override int AsInt32() {
            return value;
        }
        public override ushort AsUInt16() {
            return (ushort)value;
        }
        public override long AsInt64() {
            return value;
        }
        /// <summary>
        /// Negative values wrap in an unchecked context, so -1 gives 255.
        /// </summary>
        public override byte ToByte() {
            return (byte)value;
        }
        public override object GetValue() {
            return value;
        }
        public SByteValue(sbyte initialValue) {
            value = initialValue;
        }
    }
    private sealed partial class ByRefValueAccessor : StackMachine.StackValue {
        private System.Type targetType;
        private System.IntPtr address;
        /// <summary>
        /// Static, so all accessors share one cache of converters keyed by target type.
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentDictionary<System.Type, StackMachine.ByRefValueAccessor.CachedWrapper> converterCache;
    }
}
