using System;

public partial class Interpreter
{
    private void EmitComparisonResult()
    {
        // Right is popped first because it was pushed last, so left is the deeper of the two stack
        // entries. The pop order in every binary handler relies on this.
        Operand right = day.Pop();
        long left = day.Pop().ToInt642();
        long rightValue = right.ToInt642();
        int result;
        if (left == rightValue)
        {
            result = -1179644727;
        }
        else if (left >= rightValue)
        {
            result = 0;
        }
        else
        {
            result = 1041789709;
        }
        day.Append(new IntValue(result));
    }

    private void EmitCombinedPair()
    {
        Operand right = day.Pop();
        Operand left = day.Pop();
        day.Append(LongValue.Subtract(left, right));
    }

    private void EmitNegatedOperand()
    {
        Operand operand = day.Pop();
        day.Append(new DoubleValue(-operand.ToDouble()));
    }

    private void EmitUShortFromSource()
    {
        short value = valueSource.ReadMaskedInt16();
        // The cast keeps the bit pattern, so -1 becomes 65535.
        day.Append(new UShortValue((ushort)value));
    }

    private void EmitDoubleFromBits()
    {
        long bits = valueSource.ReadInt64();
        // This reinterprets the 64 bits as a double rather than converting the number.
        day.Append(new DoubleValue(BitConverter.Int64BitsToDouble(bits)));
    }

    private void EmitIntFromDoubleCompare()
    {
        Operand right = day.Pop();
        double left = day.Pop().ToDouble();
        double rightValue = right.ToDouble();
        int result = 0;
        // A NaN on either side fails both tests, so the result stays 0, the same code as left
        // greater than right.
        if (left == rightValue)
        {
            result = 2033608913;
        }
        else if (left < rightValue)
        {
            result = -1316300012;
        }
        day.Append(new IntValue(result));
    }

    private void EmitIfmCombination()
    {
        Operand right = day.Pop();
        Operand left = day.Pop();
        day.Append(ValueOps.ApplyChain(left, right));
    }

    private void EmitFloatFromBits()
    {
        int bits = valueSource.ReadInt32();
        // The int's bit pattern is reinterpreted rather than converted numerically, so 0x3F800000
        // yields 1.0f. Both calls use the same byte order, so the bits survive the round trip.
        day.Append(new FloatValue(BitConverter.ToSingle(BitConverter.GetBytes(bits), 0)));
    }

    private void EmitShiftedLong()
    {
        Operand shift = day.Pop();
        long value = day.Pop().ToInt642();
        int count = shift.ToInt322();
        // Only the low six bits of the count are used. For example, 65 shifts by 1 and -1 shifts
        // by 63.
        day.Append(new LongValue(value << (count & 63)));
    }

    private void EmitByteRepeatedly()
    {
        byte value = valueSource.ReadByteAlt();
        day.Append(new ByteValue(value));
    }

    private void EmitUnsignedLongConversion()
    {
        double value = day.Pop().ToDouble();
        ulong result = (ulong)(long)value;
        if (value >= 9.223372036854776e+18)
        {
            result = (ulong)(long)(value - 9.223372036854776e+18) + 9223372036854775808ul;
        }
        // Out of range is anything not strictly between -1 and 2^64; NaN fails both tests, so NaN
        // also gets the overflow code.
        int overflow = !(value > -1d) || !(value < 1.8446744073709552e+19) ? 1292732566 : 0;
        day.Append(new ConvertedLong(new LongValue((long)result), overflow));
    }

    private void EmitPairFromCurrentOperands()
    {
        Operand right = day.Pop();
        Operand left = day.Pop();
        day.Append(ValueOps.ApplyGuarded(left, right));
    }

    private void EmitByteFromSource()
    {
        byte value = valueSource.ReadByteSequence();
        day.Append(new ByteValue(value));
    }

    private void ThrowOperandException()
    {
        // If the popped value is not an Exception, the cast throws InvalidCastException. A null
        // value throws NullReferenceException.
        throw (Exception)day.Pop().GetValue();
    }

    private void EmitDmsPairRepeatedly()
    {
        Operand right = day.Pop();
        Operand left = day.Pop();
        day.Append(IntValue.MultiplyLong(left, right));
    }

    private void EmitIntFromObjectCompare()
    {
        Operand right = day.Pop();
        object left = day.Pop().GetValue();
        object rightValue = right.GetValue();
        int result = 0;
        // On object, == compares references, so two separately boxed equal values count as unequal
        // and two nulls count as equal.
        if (left == rightValue)
        {
            result = 1678844290;
        }
        else if (left == null)
        {
            result = -452364512;
        }
        day.Append(new IntValue(result));
    }

    private void EmitIntFromState()
    {
        Operand right = day.Pop();
        object left = day.Pop().GetValue();
        object rightValue = right.GetValue();
        int result = 0;
        if (left == rightValue)
        {
            result = -1148888048;
        }
        else if (left == null)
        {
            result = -718932323;
        }
        day.Append(new IntValue(result));
    }

    private void EmitFloatCompareResult()
    {
        Operand right = day.Pop();
        double left = day.Pop().ToDouble();
        double rightValue = right.ToDouble();
        int result = 0;
        if (left == rightValue)
        {
            result = -2034922088;
        }
        else if (left < rightValue)
        {
            result = -108316030;
        }
        day.Append(new IntValue(result));
    }

    private void EmitIntFromLoop()
    {
        Operand right = day.Pop();
        object left = day.Pop().GetValue();
        object rightValue = right.GetValue();
        int result = 0;
        if (left == rightValue)
        {
            result = -2137605581;
        }
        else if (left == null)
        {
            result = -1683675184;
        }
        day.Append(new IntValue(result));
    }

    private void EmitReferenceFromShortLookup()
    {
        short index = valueSource.ReadInt162();
        Operand item = day.GetItem(index);
        day.Append(new BoxedValue2(item));
    }

    private void EmitLfuPair()
    {
        Operand right = day.Pop();
        Operand left = day.Pop();
        day.Append(LongValue.CombineSixth(left, right));
    }

    private void EmitSbyteFromByteLoop()
    {
        byte value = valueSource.ReadMaskedByte();
        // The cast keeps the bit pattern, so 200 becomes -56.
        day.Append(new SByteValue((sbyte)value));
    }

    private void EmitReferenceLoop()
    {
        short index = valueSource.ReadMaskedInt16();
        Operand item = day.GetItem(index);
        day.Append(new BoxedValue2(item));
    }

    private void EmitIntFromFloatCompare()
    {
        Operand right = day.Pop();
        float left = day.Pop().AsSingle();
        float rightValue = right.AsSingle();
        int result = 0;
        if (left == rightValue)
        {
            result = 77823898;
        }
        else if (left < rightValue)
        {
            result = -366926560;
        }
        day.Append(new IntValue(result));
    }

    private void EmitSbyteRepeatedly()
    {
        byte value = valueSource.ReadByteSequence();
        day.Append(new SByteValue((sbyte)value));
    }

    private void EmitSbyteOnce()
    {
        byte value = valueSource.ReadByte2();
        day.Append(new SByteValue((sbyte)value));
    }
}
