public partial class StackMachine
{
    private void SendDoubleComparison()
    {
        var c = stack.Peek();
        var b = stack.Peek().AsDouble();
        var d = c.AsDouble();
        int a = 0;
        // If either operand is NaN, both tests are false and the result stays 0, the same as the
        // greater-than case.
        if (b == d)
            a = 666361632;
        else if (b < d)
            a = 1421469632;
        stack.Push(new Int32Value(a));
    }

    private void SendCountedArray()
    {
        stack.Push(new ObjectValue2(ResolveToken(reader.DecodeIntBlock())));
    }

    private void SendMergedValues()
    {
        var a = stack.Peek();
        var c = stack.Peek();
        stack.Push(IntPtrValue.Spin(c, a));
    }

    private void SendThresholdedValue()
    {
        var e = stack.Peek();
        var d = stack.Peek().AsDouble();
        var a = e.AsDouble();
        int c = 0;
        // A NaN operand leaves the result at 0, as in the other double comparison.
        if (d == a)
            c = 2090163334;
        else if (d < a)
            c = -1903429712;
        stack.Push(new Int32Value(c));
    }

    private void SendPairedValues()
    {
        var e = stack.Peek();
        var b = stack.Peek();
        stack.Push(Int32Value.MultiplyUnsignedShort(b, e));
    }

    private void SendValueMessages()
    {
        stack.Push(new HandleOperation(stack.LoadValue(reader.ReadInt16Shifted())));
    }

    private void SendDoubleAsLong()
    {
        var b = stack.Peek().AsDouble();
        // The flag is nonzero for values outside the signed 64-bit range and for NaN, because NaN
        // makes both comparisons false.
        stack.Push(new ConditionalValue(new LongValue((long)b), !(b > -9.223372036854778E+18) || !(b < 9.223372036854776E+18) ? 750231596 : 0));
    }

    private void SendUIntComparison()
    {
        var b = stack.Peek();
        uint e = stack.Peek().AsUInt32();
        uint a = b.AsUInt32();
        int d = 0;
        // The operands are compared as unsigned, so 0xFFFFFFFF orders above 1.
        if (e == a)
            d = -25038703;
        else if (e < a)
            d = -1457140074;
        stack.Push(new Int32Value(d));
    }

    private void SendULongComparison()
    {
        var c = stack.Peek();
        ulong d = stack.Peek().AsUInt64();
        ulong e = c.AsUInt64();
        int a = 0;
        // The operands are compared as unsigned 64-bit values, so the top bit does not make a
        // value negative.
        if (d == e)
            a = 497853480;
        else if (d < e)
            a = -1709315931;
        stack.Push(new Int32Value(a));
    }

    private void SendUnsignedDouble()
    {
        var a = stack.Peek().AsDouble();
        var b = (ulong)(long)a;
        if (!(b < 9.223372036854776E+18))
        {
            // Values at or above 2^63 are rebased by subtracting 2^63 and setting the top bit. For
            // example, 2^63 + 2048 becomes 0x8000000000000800.
            b = (ulong)((long)b - 9.223372036854776E+18) + 0x8000000000000000UL;
        }
        // The flag is nonzero when the input is not above -1.0 or not below 2^64. NaN fails both
        // comparisons, so it also sets the flag.
        stack.Push(new ConditionalValue(new LongValue((long)b), !(a > -1.0) || !(a < 1.8446744073709552E+19) ? 1873459597 : 0));
    }

    private void SendClampedDouble()
    {
        var a = stack.Peek().AsDouble();
        var c = (ulong)(long)a;
        if (!(c < 9.223372036854776E+18))
        {
            // The same rebasing as the unsigned conversion above is applied to values at or above
            // 2^63.
            c = (ulong)((long)c - 9.223372036854776E+18) + 0x8000000000000000UL;
        }
        // Only the flag constant differs from the unsigned conversion above. A negative fraction
        // such as -0.5 still passes the range test.
        stack.Push(new ConditionalValue(new LongValue((long)c), !(a > -1.0) || !(a < 1.8446744073709552E+19) ? -1181982582 : 0));
    }

    private void SendULongOrdering()
    {
        var d = stack.Peek();
        ulong a = stack.Peek().AsUInt64();
        ulong e = d.AsUInt64();
        int c = 0;
        if (a == e)
            c = -1299610981;
        else if (a < e)
            c = 546355102;
        stack.Push(new Int32Value(c));
    }

    private void SendLongPair()
    {
        var b = stack.Peek();
        var d = stack.Peek();
        stack.Push(LongValue.ShiftRight(d, b));
    }

    private void SendObjectMatch()
    {
        var b = stack.Peek();
        object f = stack.Peek().GetValue();
        object d = b.GetValue();
        int e;
        // This compares references only. Equal references, including two nulls, take the first
        // branch, and a null first value with a non-null second takes the last.
        if (f == d)
            e = 62730624;
        else if (f != null)
            e = 0;
        else
            e = 2089397797;
        stack.Push(new Int32Value(e));
    }

    private void SendShortValue()
    {
        stack.Push(stack.LoadValue(reader.ReadUInt16Backward()).ToTypedValue());
    }

    private void SendIntMatch()
    {
        var c = stack.Peek();
        int e = stack.Peek().AsInt32();
        int b = c.AsInt32();
        int d = 0;
        if (e == b)
            d = -1523177684;
        else if (e < b)
            d = 713166026;
        stack.Push(new Int32Value(d));
    }

    private void SendIdMessage()
    {
        int a = reader.DecodeChecksum();
        stack.Push(new Int32Value(a));
    }

    private void SendFlagsMessage()
    {
        short a = reader.ReadInt16();
        stack.Push(new Int16Value(a));
    }

    private void SendFloatComparison()
    {
        var f = stack.Peek();
        var b = stack.Peek().AsSingle();
        var a = f.AsSingle();
        int j = 0;
        // For floats, a NaN operand also leaves the result at 0.
        if (b == a)
            j = -317938776;
        else if (b < a)
            j = 1169144900;
        stack.Push(new Int32Value(j));
    }

    private void SendLongMessage()
    {
        stack.Push(new LongValue(reader.ReadInt64Reverse()));
    }
}
