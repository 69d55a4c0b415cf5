public partial class Interpreter
{
    private sealed partial class Int64Accumulator
    {
        /// <summary>
        /// Two's complement negation of the 128-bit value held in Low (low half) and High (high
        /// half).
        /// </summary>
        public void Negate()
        {
            ulong first = Low;
            Low = (ulong)(-(long)Low);
            // The high half takes a borrow only when the low half is zero, for example negating 1
            // gives Low all ones and High all ones.
            if (first != 0)
                High = ~High;
            else
                High = ~(High - 1);
        }

        public void MultiplySigned(long a, long b)
        {
            // Operands are multiplied as magnitudes and the sign is applied afterwards;
            // long.MinValue negates to itself but its ulong cast is still the correct magnitude,
            // 2^63.
            bool negativeA = a < 0;
            if (a < 0)
                a = -a;

            bool negativeB;
            if (negativeB = b < 0)
                b = -b;

            MultiplyUnsigned((ulong)a, (ulong)b);

            if (negativeA ^ negativeB)
                Negate();
        }

        public void MultiplyUnsigned(ulong a, ulong b)
        {
            uint[] left = new uint[2];
            uint[] right = new uint[2];
            uint[] result = new uint[5];

            left[0] = (uint)a;
            left[1] = (uint)(a >> 32);
            right[0] = (uint)b;
            right[1] = (uint)(b >> 32);

            // Schoolbook product of two 32-bit limbs per operand, added into a four-limb result
            // with carries.
            for (int c = 0; c < 2; c++)
            {
                for (int d = 0; d < 2; d++)
                {
                    ulong product = (ulong)left[c] * right[d];
                    int g = c + d;
                    uint carry = AddWithCarry(ref result[g++], (uint)product);
                    carry = AddWithCarry(ref result[g++], (uint)(product >> 32) + carry);
                    // Carries never pass the fourth limb because the full product always fits in
                    // 128 bits.
                    while (g < 4 && carry != 0)
                        carry = AddWithCarry(ref result[g++], carry);
                }
            }

            Low = result[0] + ((ulong)result[1] << 32);
            High = result[2] + ((ulong)result[3] << 32);
        }

        public Int64Accumulator()
        {
        }

        private uint AddWithCarry(ref uint a, uint b)
        {
            uint previous = a;
            a = a + b;
            // An unsigned sum that wrapped is smaller than the original, which signals a carry of
            // 1.
            if (a >= previous)
                return 0;

            return 1;
        }
    }
}
