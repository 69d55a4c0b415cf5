using System;

public partial class StackEvaluator
{
    private sealed partial class LongValue : au
    {
        /// <summary>
        /// Signed multiply. It returns the low 64 bits of the product together with a flag that is
        /// nonzero only when the true product does not fit in a long.
        /// </summary>
        public static StackValue dry(StackValue left, StackValue right)
        {
            long leftValue = left.AsInt64();
            long rightValue = right.AsInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplySigned(leftValue, rightValue);
            // A signed 128-bit product fits in 64 bits only when every high bit copies the sign
            // bit of the low half. So the high half must be all ones for a negative low half, and
            // zero otherwise.
            long signExtension = (long)product.LowResult < 0L ? -1L : 0L;
            // Worked numbers: 2^32 * 2^32 gives a low half of 0 and a high half of 1. That differs
            // from the sign extension 0, so the flag is set. For -1 * 1, both halves are all ones
            // and match the sign extension -1, so the flag is 0.
            return new OverflowResult(new LongValue((long)product.LowResult), (long)product.HighResult != signExtension ? 1896715044 : 0);
        }

        /// <summary>
        /// These narrowing casts run unchecked by default and keep only the low bits. For example,
        /// 300 becomes 44 as sbyte.
        /// </summary>
        public override sbyte AsSByte()
        {
            return (sbyte)longValue;
        }

        public override short AsInt16()
        {
            return (short)longValue;
        }

        /// <summary>
        /// Conversion to float keeps only 24 significant bits, so large values round. For example,
        /// 2^24+1 becomes 2^24.
        /// </summary>
        public override float AsSingle()
        {
            return longValue;
        }

        /// <summary>
        /// Both operands are read as unsigned, so a stored -1 divides as 2^64-1. A zero divisor
        /// throws DivideByZeroException.
        /// </summary>
        public static StackValue DivideUnsigned(StackValue dividend, StackValue divisor)
        {
            ulong dividendValue = dividend.AsUInt64();
            ulong divisorValue = divisor.AsUInt64();
            // The quotient is cast back to long, so a result above long.MaxValue is stored with
            // its bits unchanged and reads as negative.
            return new LongValue((long)(dividendValue / divisorValue));
        }

        public static StackValue drz(StackValue left, StackValue right)
        {
            ulong leftValue = left.AsUInt64();
            ulong rightValue = right.AsUInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplyUnsigned(leftValue, rightValue);
            // For an unsigned product, any nonzero high half means the result overflowed 64 bits.
            // For example, 2^63 * 2 has a low half of 0 and a high half of 1.
            return new OverflowResult(new LongValue((long)product.LowResult), product.HighResult != 0ul ? 1510790048 : 0);
        }

        public override byte AsByte()
        {
            return (byte)longValue;
        }

        public static StackValue dsa(StackValue left, StackValue right)
        {
            long leftValue = left.AsInt64();
            long rightValue = right.AsInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplySigned(leftValue, rightValue);
            long signExtension = (long)product.LowResult < 0L ? -1L : 0L;
            return new OverflowResult(new LongValue((long)product.LowResult), (long)product.HighResult != signExtension ? 1126189227 : 0);
        }

        public static StackValue dsb(StackValue left, StackValue right)
        {
            ulong leftValue = left.AsUInt64();
            ulong rightValue = right.AsUInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplyUnsigned(leftValue, rightValue);
            return new OverflowResult(new LongValue((long)product.LowResult), product.HighResult != 0ul ? -920378527 : 0);
        }

        public override void SetValue(object value)
        {
            // Another holder is copied through its long view, so its value is not boxed and
            // parsed.
            StackValue source = value as StackValue;
            if (source != null)
            {
                longValue = source.AsInt64();
                return;
            }
            // Any other object goes through Convert.ToInt64. A null gives 0, a string is parsed,
            // and types without a conversion throw.
            longValue = Convert.ToInt64(value);
        }

        /// <summary>
        /// Signed remainder. The result takes the sign of the dividend, so -7 % 2 is -1. A zero
        /// divisor throws.
        /// </summary>
        public static StackValue Remainder(StackValue dividend, StackValue divisor)
        {
            long dividendValue = dividend.AsInt64();
            long divisorValue = divisor.AsInt64();
            // long.MinValue % -1 can throw OverflowException on .NET even though the mathematical
            // result is 0.
            return new LongValue(dividendValue % divisorValue);
        }

        public override long AsInt64()
        {
            return longValue;
        }

        public static StackValue dsd(StackValue left, StackValue right)
        {
            long leftValue = left.AsInt64();
            long rightValue = right.AsInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplySigned(leftValue, rightValue);
            long signExtension = (long)product.LowResult < 0L ? -1L : 0L;
            return new OverflowResult(new LongValue((long)product.LowResult), (long)product.HighResult != signExtension ? -1089281789 : 0);
        }

        public static StackValue D7B18CAA(StackValue left, StackValue right)
        {
            ulong leftValue = left.AsUInt64();
            ulong rightValue = right.AsUInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplyUnsigned(leftValue, rightValue);
            return new OverflowResult(new LongValue((long)product.LowResult), product.HighResult != 0ul ? -147097463 : 0);
        }

        public override uint AsUInt32()
        {
            return (uint)longValue;
        }

        public static StackValue dse(StackValue left, StackValue right)
        {
            ulong leftValue = left.AsUInt64();
            ulong rightValue = right.AsUInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplyUnsigned(leftValue, rightValue);
            return new OverflowResult(new LongValue((long)product.LowResult), product.HighResult != 0ul ? -1148721881 : 0);
        }

        public static StackValue B0816C0B(StackValue left, StackValue right)
        {
            ulong leftValue = left.AsUInt64();
            ulong rightValue = right.AsUInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplyUnsigned(leftValue, rightValue);
            return new OverflowResult(new LongValue((long)product.LowResult), product.HighResult != 0ul ? -1087007974 : 0);
        }

        /// <summary>
        /// Unsigned remainder. Operands are read as unsigned, so -1 % 10 is computed as (2^64-1) %
        /// 10 = 5.
        /// </summary>
        public static StackValue RemainderUnsigned(StackValue dividend, StackValue divisor)
        {
            ulong dividendValue = dividend.AsUInt64();
            ulong divisorValue = divisor.AsUInt64();
            return new LongValue((long)(dividendValue % divisorValue));
        }

        public static StackValue FB2B6E95(StackValue left, StackValue right)
        {
            long leftValue = left.AsInt64();
            long rightValue = right.AsInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplySigned(leftValue, rightValue);
            long signExtension = (long)product.LowResult < 0L ? -1L : 0L;
            return new OverflowResult(new LongValue((long)product.LowResult), (long)product.HighResult != signExtension ? 1561434884 : 0);
        }

        /// <summary>
        /// A double holds 53 significant bits, so values beyond 2^53 may round.
        /// </summary>
        public override double AsDouble()
        {
            return longValue;
        }

        public static StackValue B5395E08(StackValue left, StackValue right)
        {
            ulong leftValue = left.AsUInt64();
            ulong rightValue = right.AsUInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplyUnsigned(leftValue, rightValue);
            return new OverflowResult(new LongValue((long)product.LowResult), product.HighResult != 0ul ? 312726280 : 0);
        }

        public override int AsInt32()
        {
            return (int)longValue;
        }

        public static StackValue dsg(StackValue left, StackValue right)
        {
            ulong leftValue = left.AsUInt64();
            ulong rightValue = right.AsUInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplyUnsigned(leftValue, rightValue);
            return new OverflowResult(new LongValue((long)product.LowResult), product.HighResult != 0ul ? -83335678 : 0);
        }

        public static StackValue B02D7D83(StackValue left, StackValue right)
        {
            ulong leftValue = left.AsUInt64();
            ulong rightValue = right.AsUInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplyUnsigned(leftValue, rightValue);
            return new OverflowResult(new LongValue((long)product.LowResult), product.HighResult != 0ul ? -902437580 : 0);
        }

        public static StackValue dsh(StackValue left, StackValue right)
        {
            ulong leftValue = left.AsUInt64();
            ulong rightValue = right.AsUInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplyUnsigned(leftValue, rightValue);
            return new OverflowResult(new LongValue((long)product.LowResult), product.HighResult != 0ul ? -1464489435 : 0);
        }

        public static StackValue CA96A721(StackValue left, StackValue right)
        {
            long leftValue = left.AsInt64();
            long rightValue = right.AsInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplySigned(leftValue, rightValue);
            long signExtension = (long)product.LowResult < 0L ? -1L : 0L;
            return new OverflowResult(new LongValue((long)product.LowResult), (long)product.HighResult != signExtension ? -2122315494 : 0);
        }

        /// <summary>
        /// Any nonzero value, including negative ones, reads as true.
        /// </summary>
        public override bool AsBoolean()
        {
            return longValue != 0L;
        }

        public static StackValue E93C969D(StackValue left, StackValue right)
        {
            ulong leftValue = left.AsUInt64();
            ulong rightValue = right.AsUInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplyUnsigned(leftValue, rightValue);
            return new OverflowResult(new LongValue((long)product.LowResult), product.HighResult != 0ul ? 959765252 : 0);
        }

        /// <summary>
        /// Only the low 16 bits survive, so 65601 becomes 'A'.
        /// </summary>
        public override char AsChar()
        {
            return (char)longValue;
        }

        public static StackValue D011C487(StackValue left, StackValue right)
        {
            long leftValue = left.AsInt64();
            long rightValue = right.AsInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplySigned(leftValue, rightValue);
            long signExtension = (long)product.LowResult < 0L ? -1L : 0L;
            return new OverflowResult(new LongValue((long)product.LowResult), (long)product.HighResult != signExtension ? 77750433 : 0);
        }

        /// <summary>
        /// This returns a boxed long. Callers get a new box on each call, never the field itself.
        /// </summary>
        public override object GetValue()
        {
            return longValue;
        }

        public static StackValue dsi(StackValue left, StackValue right)
        {
            long leftValue = left.AsInt64();
            long rightValue = right.AsInt64();
            Int128Pair product = new Int128Pair();
            product.MultiplySigned(leftValue, rightValue);
            long signExtension = (long)product.LowResult < 0L ? -1L : 0L;
            return new OverflowResult(new LongValue((long)product.LowResult), (long)product.HighResult != signExtension ? 1580208066 : 0);
        }
    }
}
