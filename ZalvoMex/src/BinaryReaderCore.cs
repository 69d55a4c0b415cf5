public partial class BinaryReaderCore
{
    /// <summary>
    /// Reads eight bytes as an Int64 and reuses the same bit pattern as a double, with no numeric
    /// conversion, which is why the method needs an unsafe pointer cast.
    /// </summary>
    private unsafe void EmitDoubleFromBits()
    {
        long bits = valueSource.ReadInt64();
        emitter.AddValue(new BinaryReaderCore.DoubleValue(*(double*)(&bits)));
    }

    private void EmitPairProduct()
    {
        // The right operand is on top of the stack, so it is popped first and the left second; the
        // pushed result is a NotEqual of the two.
        BinaryReaderCore.StackValue right = emitter.Next();
        BinaryReaderCore.StackValue left = emitter.Next();
        emitter.AddValue(BinaryReaderCore.BinaryOperation.NotEqual(left, right));
    }

    private void EmitByteValue()
    {
        byte value = valueSource.ReadByte2();
        emitter.AddValue(new BinaryReaderCore.ByteValue(value));
    }

    private void EmitShortValue2()
    {
        short value = valueSource.ReadInt16Mixed();
        emitter.AddValue(new BinaryReaderCore.ShortValue(value));
    }

    private void EmitUntilDone()
    {
        while (true)
        {
            BinaryReaderCore.StackValue value;
            short index = valueSource.ReadInt162();
            value = emitter.Fetch(index);
            byte guard = 0;

            // guard is 0, so the product is 0 and the value is always pushed.
            if (-963085178 * guard == 0)
            {
                emitter.AddValue(value.Clone());

                // -1 OR any value is -1, and its complement is 0, so the loop always exits after a
                // single fetch and push.
                if (~(-1 | (708630 | guard) ^ -407781453) == 0)
                    break;
            }
        }
    }

    private void EmitOperandPairs()
    {
        BinaryReaderCore.StackValue left;
        uint seed = 2762481664u;

        do
        {
            BinaryReaderCore.StackValue right = emitter.Next();
            left = emitter.Next();
            emitter.AddValue(BinaryReaderCore.IntValue.MultiplyUnsignedShort(left, right));
        }
        // With this seed the left side is 2762481664 / 1230004224 = 2, and the right side is 0
        // because 2563416911 is not greater than the seed, so the body runs once.
        while ((int)(seed / (uint)((short)seed + (int)(seed + seed))) <=
            (((2563416911u > seed ? 1 : 0) >> (int)seed) * (-(-(int)seed) >> ~(int)seed * 1)));
    }

    private void EmitConditionalByte()
    {
        byte value = valueSource.ReadPackedByte();
        short guard = (short)-1152;

        // -1152 has its top bit set and 849371820 does not, so the XOR as a uint is at least 2^31,
        // above 762093195, and the byte is always pushed.
        if ((uint)(849371820 ^ guard) >= (uint)(762092043 - guard))
        {
            emitter.AddValue(new BinaryReaderCore.ByteValue(value));
        }
    }

    private void EmitFloatRemainder()
    {
        BinaryReaderCore.StackValue divisorValue = emitter.Next();

        // C# float remainder keeps the dividend's sign, so -7.5 % 2 gives -1.5, and a zero divisor
        // gives NaN.
        float divisor, dividend = emitter.Next().ToSingle();
        divisor = divisorValue.ToSingle();
        emitter.AddValue(new BinaryReaderCore.FloatValue(dividend % divisor));
    }

    private void EmitSubtractedPair()
    {
        BinaryReaderCore.StackValue right, left;
        right = emitter.Next();
        left = emitter.Next();
        emitter.AddValue(BinaryReaderCore.BinaryOperation.LessOrEqual(left, right));
    }

    private void EmitUShortValue()
    {
        uint seed = 2250244146u;
        short value = valueSource.ReadInt16Mixed();

        do
        {
            // The cast keeps the bits, so a read of -1 becomes 65535.
            emitter.AddValue(new BinaryReaderCore.UInt16Value((ushort)value));
        }
        while (183333752 >>> (int)seed + (((int)seed << (int)seed) - (int)seed) == (short)seed);
    }

    private void EmitOperandWrapper()
    {
        BinaryReaderCore.StackValue value;
        ushort seed = 37477;
        short index = valueSource.ReadInt162();
        value = emitter.Fetch(index);

        // With seed 37477 the left side is 3025750850 and the right side is 579, so the fetched
        // value is always wrapped.
        if (3025750850u % (uint)(-seed >> seed) > (uint)((702 &
            seed * 202253826 ^ seed) >>> (int)(4167718u / ((uint)seed / (uint)seed))))
        {
            emitter.AddValue(new BinaryReaderCore.ForwardingValue(value));
        }
    }

    private void EmitComparedPair()
    {
        BinaryReaderCore.StackValue left;
        BinaryReaderCore.StackValue right = emitter.Next();
        int guard = 0;
        left = emitter.Next();

        // guard is 0, so the right side is 0 and the And result is always pushed.
        if (1946438915 > (int)((uint)guard % (uint)~guard) / -2051164487 / ~guard)
        {
            emitter.AddValue(BinaryReaderCore.BinaryOperation.And(left, right));
        }
    }
}
