/*
 * Interpreter stack handlers: most pop their operands from stack, compute a value and push it
 * back, and some read an immediate from valueSource instead. The right operand is popped first
 * because it sits on top, with the left one beneath it. All the compare handlers follow one
 * pattern. They push one fixed constant when the operands are equal, another when left is below
 * right, and 0 otherwise. The conversion handlers reinterpret bits or narrow values, and one of
 * them also records whether a double lay outside the long range.
 */
using System;

public partial class Interpreter
{
    private void CompareCounts()
    {
        // Popping right first keeps operand order; swapping the two pops would flip the less-than
        // outcome.
        StackValue right = stack.PopFirst();
        int leftValue = stack.PopFirst().ToInt322();
        int rightValue = right.ToInt322();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -532681822;
        }
        else if (leftValue < rightValue)
        {
            result = 1636348702;
        }
        stack.Push(new IntValue(result));
    }

    private void CompareLongSamples()
    {
        StackValue right = stack.PopFirst();
        StackValue left = stack.PopFirst();
        // Both operands use the same reader, chosen by StackValue.ElementSize, and are compared as
        // ulong, so no sign is taken into account.
        ulong leftValue = StackValue.ElementSize == 4 ? left.ToUInt322() : left.ToUInt64();
        ulong rightValue = StackValue.ElementSize == 4 ? right.ToUInt322() : right.ToUInt64();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = 1916329606;
        }
        else if (leftValue < rightValue)
        {
            result = -1843679964;
        }
        stack.Push(new IntValue(result));
    }

    private void CompareFloatSamples()
    {
        StackValue right = stack.PopFirst();
        float leftValue = stack.PopFirst().ToSingle();
        float rightValue = right.ToSingle();
        // If either side is NaN, both tests fail, so the result stays 0, the same as when left is
        // greater.
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -702052736;
        }
        else if (leftValue < rightValue)
        {
            result = -1381602244;
        }
        stack.Push(new IntValue(result));
    }

    private void SendByteValue2()
    {
        byte value = valueSource.ReadRawByte();
        // The byte is reinterpreted rather than range-checked, so 0xFF becomes -1.
        stack.Push(new SByteValue((sbyte)value));
    }

    private void CompareLongValues()
    {
        StackValue right = stack.PopFirst();
        StackValue left = stack.PopFirst();
        ulong leftValue = StackValue.ElementSize == 4 ? left.ToUInt322() : left.ToUInt64();
        ulong rightValue = StackValue.ElementSize == 4 ? right.ToUInt322() : right.ToUInt64();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = 1267275299;
        }
        else if (leftValue < rightValue)
        {
            result = -736573427;
        }
        stack.Push(new IntValue(result));
    }

    private void CompareFloatPair()
    {
        StackValue right = stack.PopFirst();
        float leftValue = stack.PopFirst().ToSingle();
        float rightValue = right.ToSingle();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -248464762;
        }
        else if (leftValue < rightValue)
        {
            result = -1061775572;
        }
        stack.Push(new IntValue(result));
    }

    private void SendDoubleAsLong3()
    {
        double value = stack.PopFirst().ToDouble();
        long converted = (long)value;
        // The negated tests also count NaN as out of range, since NaN fails both comparisons. For
        // example, 1e19 sets the flag. The cast result is pushed either way, paired with the flag
        // constant or 0.
        bool outOfRange = !(value > -9.223372036854778E+18) || !(value < 9.223372036854776E+18);
        stack.Push(new ConvertedValue(new LongValue(converted), outOfRange ? -418823395 : 0));
    }

    private void SendIntValue2()
    {
        var token = valueSource.ReadIntValue();

        // The token read from valueSource is resolved first, and only that result is wrapped and
        // pushed.
        stack.Push(new ObjectValue(ResolveToken(token)));
    }

    private void SendShortWithSample()
    {
        short index = valueSource.ReadInt162();
        StackValue value = stack.PopFirst();
        // The slot index comes from the instruction stream rather than the stack, and that slot is
        // overwritten with the popped value.
        stack.SetAt(index, value);
    }

    private void SendLongBitsAsDouble()
    {
        long bits = valueSource.PopInt64();
        // The 64 bits are reinterpreted unchanged as an IEEE double, so 0x3FF0000000000000 yields
        // 1.0.
        stack.Push(new DoubleValue(BitConverter.Int64BitsToDouble(bits)));
    }

    private void SendComparisonResult()
    {
        StackValue right = stack.PopFirst();
        StackValue left = stack.PopFirst();
        // Left and right are passed in their stack order to MultiplyUnsignedWide, and its result
        // is pushed.
        stack.Push(IntValue.MultiplyUnsignedWide(left, right));
    }

    private void CompareLongReadings()
    {
        StackValue right = stack.PopFirst();
        StackValue left = stack.PopFirst();
        // This is the signed counterpart of the ulong compares, since both operands are widened to
        // long before testing.
        long leftValue = StackValue.ElementSize == 4 ? left.ToInt322() : left.ToInt642();
        long rightValue = StackValue.ElementSize == 4 ? right.ToInt322() : right.ToInt642();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = 807578782;
        }
        else if (leftValue < rightValue)
        {
            result = -1660046816;
        }
        stack.Push(new IntValue(result));
    }
}
