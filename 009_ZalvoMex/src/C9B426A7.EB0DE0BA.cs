using System;

public partial class C9B426A7
{
    private sealed partial class EB0DE0BA : au
    {
        /// <summary>
        /// Signed multiply. It returns the low 64 bits of the product together with a flag that is
        /// nonzero only when the true product does not fit in a long.
        /// </summary>
        public static A7900139 dry(A7900139 left, A7900139 right)
        {
            long leftValue = left.F52CA32B();
            long rightValue = right.F52CA32B();
            axu product = new axu();
            product.llh(leftValue, rightValue);
            // A signed 128-bit product fits in 64 bits only when every high bit copies the sign
            // bit of the low half. So the high half must be all ones for a negative low half, and
            // zero otherwise.
            long signExtension = (long)product.llf < 0L ? -1L : 0L;
            // Worked numbers: 2^32 * 2^32 gives a low half of 0 and a high half of 1. That differs
            // from the sign extension 0, so the flag is set. For -1 * 1, both halves are all ones
            // and match the sign extension -1, so the flag is 0.
            return new av(new EB0DE0BA((long)product.llf), (long)product.FD9A2BA8 != signExtension ? 1896715044 : 0);
        }

        /// <summary>
        /// These narrowing casts run unchecked by default and keep only the low bits. For example,
        /// 300 becomes 44 as sbyte.
        /// </summary>
        public override sbyte __nf2e7110420a9b605f0584af8()
        {
            return (sbyte)dru;
        }

        public override short __n9111e882fe18c0289866d225()
        {
            return (short)dru;
        }

        /// <summary>
        /// Conversion to float keeps only 24 significant bits, so large values round. For example,
        /// 2^24+1 becomes 2^24.
        /// </summary>
        public override float FC924583()
        {
            return dru;
        }

        /// <summary>
        /// Both operands are read as unsigned, so a stored -1 divides as 2^64-1. A zero divisor
        /// throws DivideByZeroException.
        /// </summary>
        public static A7900139 A51715A6(A7900139 dividend, A7900139 divisor)
        {
            ulong dividendValue = dividend.__n6f42e561f02ceb440051d06f();
            ulong divisorValue = divisor.__n6f42e561f02ceb440051d06f();
            // The quotient is cast back to long, so a result above long.MaxValue is stored with
            // its bits unchanged and reads as negative.
            return new EB0DE0BA((long)(dividendValue / divisorValue));
        }

        public static A7900139 drz(A7900139 left, A7900139 right)
        {
            ulong leftValue = left.__n6f42e561f02ceb440051d06f();
            ulong rightValue = right.__n6f42e561f02ceb440051d06f();
            axu product = new axu();
            product.lli(leftValue, rightValue);
            // For an unsigned product, any nonzero high half means the result overflowed 64 bits.
            // For example, 2^63 * 2 has a low half of 0 and a high half of 1.
            return new av(new EB0DE0BA((long)product.llf), product.FD9A2BA8 != 0ul ? 1510790048 : 0);
        }

        public override byte __n61e72c98faaff877a2080fe3()
        {
            return (byte)dru;
        }

        public static A7900139 dsa(A7900139 left, A7900139 right)
        {
            long leftValue = left.F52CA32B();
            long rightValue = right.F52CA32B();
            axu product = new axu();
            product.llh(leftValue, rightValue);
            long signExtension = (long)product.llf < 0L ? -1L : 0L;
            return new av(new EB0DE0BA((long)product.llf), (long)product.FD9A2BA8 != signExtension ? 1126189227 : 0);
        }

        public static A7900139 dsb(A7900139 left, A7900139 right)
        {
            ulong leftValue = left.__n6f42e561f02ceb440051d06f();
            ulong rightValue = right.__n6f42e561f02ceb440051d06f();
            axu product = new axu();
            product.lli(leftValue, rightValue);
            return new av(new EB0DE0BA((long)product.llf), product.FD9A2BA8 != 0ul ? -920378527 : 0);
        }

        public override void __nfb43a1ae512a3defb664064e(object value)
        {
            // Another holder is copied through its long view, so its value is not boxed and
            // parsed.
            A7900139 source = value as A7900139;
            if (source != null)
            {
                dru = source.F52CA32B();
                return;
            }
            // Any other object goes through Convert.ToInt64. A null gives 0, a string is parsed,
            // and types without a conversion throw.
            dru = Convert.ToInt64(value);
        }

        /// <summary>
        /// Signed remainder. The result takes the sign of the dividend, so -7 % 2 is -1. A zero
        /// divisor throws.
        /// </summary>
        public static A7900139 dsc(A7900139 dividend, A7900139 divisor)
        {
            long dividendValue = dividend.F52CA32B();
            long divisorValue = divisor.F52CA32B();
            // long.MinValue % -1 can throw OverflowException on .NET even though the mathematical
            // result is 0.
            return new EB0DE0BA(dividendValue % divisorValue);
        }

        public override long F52CA32B()
        {
            return dru;
        }

        public static A7900139 dsd(A7900139 left, A7900139 right)
        {
            long leftValue = left.F52CA32B();
            long rightValue = right.F52CA32B();
            axu product = new axu();
            product.llh(leftValue, rightValue);
            long signExtension = (long)product.llf < 0L ? -1L : 0L;
            return new av(new EB0DE0BA((long)product.llf), (long)product.FD9A2BA8 != signExtension ? -1089281789 : 0);
        }

        public static A7900139 D7B18CAA(A7900139 left, A7900139 right)
        {
            ulong leftValue = left.__n6f42e561f02ceb440051d06f();
            ulong rightValue = right.__n6f42e561f02ceb440051d06f();
            axu product = new axu();
            product.lli(leftValue, rightValue);
            return new av(new EB0DE0BA((long)product.llf), product.FD9A2BA8 != 0ul ? -147097463 : 0);
        }

        public override uint AE077E00()
        {
            return (uint)dru;
        }

        public static A7900139 dse(A7900139 left, A7900139 right)
        {
            ulong leftValue = left.__n6f42e561f02ceb440051d06f();
            ulong rightValue = right.__n6f42e561f02ceb440051d06f();
            axu product = new axu();
            product.lli(leftValue, rightValue);
            return new av(new EB0DE0BA((long)product.llf), product.FD9A2BA8 != 0ul ? -1148721881 : 0);
        }

        public static A7900139 B0816C0B(A7900139 left, A7900139 right)
        {
            ulong leftValue = left.__n6f42e561f02ceb440051d06f();
            ulong rightValue = right.__n6f42e561f02ceb440051d06f();
            axu product = new axu();
            product.lli(leftValue, rightValue);
            return new av(new EB0DE0BA((long)product.llf), product.FD9A2BA8 != 0ul ? -1087007974 : 0);
        }

        /// <summary>
        /// Unsigned remainder. Operands are read as unsigned, so -1 % 10 is computed as (2^64-1) %
        /// 10 = 5.
        /// </summary>
        public static A7900139 dsf(A7900139 dividend, A7900139 divisor)
        {
            ulong dividendValue = dividend.__n6f42e561f02ceb440051d06f();
            ulong divisorValue = divisor.__n6f42e561f02ceb440051d06f();
            return new EB0DE0BA((long)(dividendValue % divisorValue));
        }

        public static A7900139 FB2B6E95(A7900139 left, A7900139 right)
        {
            long leftValue = left.F52CA32B();
            long rightValue = right.F52CA32B();
            axu product = new axu();
            product.llh(leftValue, rightValue);
            long signExtension = (long)product.llf < 0L ? -1L : 0L;
            return new av(new EB0DE0BA((long)product.llf), (long)product.FD9A2BA8 != signExtension ? 1561434884 : 0);
        }

        /// <summary>
        /// A double holds 53 significant bits, so values beyond 2^53 may round.
        /// </summary>
        public override double __nbe1210585faec0ee71bf0503()
        {
            return dru;
        }

        public static A7900139 B5395E08(A7900139 left, A7900139 right)
        {
            ulong leftValue = left.__n6f42e561f02ceb440051d06f();
            ulong rightValue = right.__n6f42e561f02ceb440051d06f();
            axu product = new axu();
            product.lli(leftValue, rightValue);
            return new av(new EB0DE0BA((long)product.llf), product.FD9A2BA8 != 0ul ? 312726280 : 0);
        }

        public override int __n4bf09efdcc35ebbf71cecd5c()
        {
            return (int)dru;
        }

        public static A7900139 dsg(A7900139 left, A7900139 right)
        {
            ulong leftValue = left.__n6f42e561f02ceb440051d06f();
            ulong rightValue = right.__n6f42e561f02ceb440051d06f();
            axu product = new axu();
            product.lli(leftValue, rightValue);
            return new av(new EB0DE0BA((long)product.llf), product.FD9A2BA8 != 0ul ? -83335678 : 0);
        }

        public static A7900139 B02D7D83(A7900139 left, A7900139 right)
        {
            ulong leftValue = left.__n6f42e561f02ceb440051d06f();
            ulong rightValue = right.__n6f42e561f02ceb440051d06f();
            axu product = new axu();
            product.lli(leftValue, rightValue);
            return new av(new EB0DE0BA((long)product.llf), product.FD9A2BA8 != 0ul ? -902437580 : 0);
        }

        public static A7900139 dsh(A7900139 left, A7900139 right)
        {
            ulong leftValue = left.__n6f42e561f02ceb440051d06f();
            ulong rightValue = right.__n6f42e561f02ceb440051d06f();
            axu product = new axu();
            product.lli(leftValue, rightValue);
            return new av(new EB0DE0BA((long)product.llf), product.FD9A2BA8 != 0ul ? -1464489435 : 0);
        }

        public static A7900139 CA96A721(A7900139 left, A7900139 right)
        {
            long leftValue = left.F52CA32B();
            long rightValue = right.F52CA32B();
            axu product = new axu();
            product.llh(leftValue, rightValue);
            long signExtension = (long)product.llf < 0L ? -1L : 0L;
            return new av(new EB0DE0BA((long)product.llf), (long)product.FD9A2BA8 != signExtension ? -2122315494 : 0);
        }

        /// <summary>
        /// Any nonzero value, including negative ones, reads as true.
        /// </summary>
        public override bool __n0f87e4f444901cee796b5137()
        {
            return dru != 0L;
        }

        public static A7900139 E93C969D(A7900139 left, A7900139 right)
        {
            ulong leftValue = left.__n6f42e561f02ceb440051d06f();
            ulong rightValue = right.__n6f42e561f02ceb440051d06f();
            axu product = new axu();
            product.lli(leftValue, rightValue);
            return new av(new EB0DE0BA((long)product.llf), product.FD9A2BA8 != 0ul ? 959765252 : 0);
        }

        /// <summary>
        /// Only the low 16 bits survive, so 65601 becomes 'A'.
        /// </summary>
        public override char BF844706()
        {
            return (char)dru;
        }

        public static A7900139 D011C487(A7900139 left, A7900139 right)
        {
            long leftValue = left.F52CA32B();
            long rightValue = right.F52CA32B();
            axu product = new axu();
            product.llh(leftValue, rightValue);
            long signExtension = (long)product.llf < 0L ? -1L : 0L;
            return new av(new EB0DE0BA((long)product.llf), (long)product.FD9A2BA8 != signExtension ? 77750433 : 0);
        }

        /// <summary>
        /// This returns a boxed long. Callers get a new box on each call, never the field itself.
        /// </summary>
        public override object E6B45C83()
        {
            return dru;
        }

        public static A7900139 dsi(A7900139 left, A7900139 right)
        {
            long leftValue = left.F52CA32B();
            long rightValue = right.F52CA32B();
            axu product = new axu();
            product.llh(leftValue, rightValue);
            long signExtension = (long)product.llf < 0L ? -1L : 0L;
            return new av(new EB0DE0BA((long)product.llf), (long)product.FD9A2BA8 != signExtension ? 1580208066 : 0);
        }
    }
}
