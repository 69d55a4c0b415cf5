/*
 * Handlers that pop operands from the shared operandStack, combine or compare them, and push one
 * result back. Binary handlers pop the right operand first, so it must have been pushed after the
 * left one. Most comparison handlers push an IntMessage holding one handler-specific constant for
 * equal, another for less-than, and 0 otherwise. Other handlers read an immediate operand from
 * valueReader and push it as a typed message.
 */
using System;

public partial class Interpreter
{
    #region Methods

    /// <summary>
    /// Pops two values and pushes IntMessage.MultiplyLong(left, right), so the stack shrinks by
    /// one.
    /// </summary>
    private void SendPairedMessage()
    {
        var right = operandStack.Pop();
        var left = operandStack.Pop();
        operandStack.Push(IntMessage.MultiplyLong(left, right));
    }

    /// <summary>
    /// Both sides are read with AsUInt32, so ordering follows uint rules rather than signed int.
    /// </summary>
    private void SendComparisonResult()
    {
        var right = operandStack.Pop();
        uint leftValue = operandStack.Pop().AsUInt32();
        uint rightValue = right.AsUInt32();
        // 0 remains for greater-than, or any case that is neither equal nor less.
        int result = 0;
        if (leftValue == rightValue)
            result = 386561331;
        else if (leftValue < rightValue)
            result = 1243182304;
        operandStack.Push(new IntMessage(result));
    }

    private void SendShortRequest()
    {
        // The 16-bit immediate is a position passed to GetAt, not the value that gets pushed.
        short index = valueReader.ReadInt162();
        var value = operandStack.GetAt(index);
        operandStack.Push(new ExpressionWrapper(value));
    }

    private void CompareLongValues()
    {
        var right = operandStack.Pop();
        var left = operandStack.Pop();
        // When StackValue.HashSeed is 4, both sides are read as 32-bit ints and widened, otherwise
        // as 64-bit; left 3 and right 5 take the less-than branch and push -1765996500.
        long leftValue = StackValue.HashSeed == 4 ? left.AsInt32() : left.AsInt64();
        long rightValue = StackValue.HashSeed == 4 ? right.AsInt32() : right.AsInt64();
        int result = 0;
        if (leftValue == rightValue)
            result = 951367572;
        else if (leftValue < rightValue)
            result = -1765996500;
        operandStack.Push(new IntMessage(result));
    }

    private void SendCombinedRecords()
    {
        var right = operandStack.Pop();
        var left = operandStack.Pop();
        // Pushes LongValue.WideModulo with left as the first argument.
        operandStack.Push(LongValue.WideModulo(left, right));
    }

    private unsafe void SendFloatFromBits()
    {
        // The int is reinterpreted bit for bit, not converted; bits 0x3F800000 give 1.0f.
        int bits = valueReader.ReadInt32Chained();
        operandStack.Push(new FloatMessage(*(float*)&bits));
    }

    private void SendShortValues()
    {
        short value = valueReader.ReadInt16Mixed();
        operandStack.Push(new ShortMessage(value));
    }

    private void SendLongComparison()
    {
        // Unlike CompareLongValues, this always reads 64 bits, whatever HashSeed is.
        var right = operandStack.Pop();
        long leftValue = operandStack.Pop().AsInt64();
        long rightValue = right.AsInt64();
        int result = 0;
        if (leftValue == rightValue)
            result = 562609812;
        else if (leftValue < rightValue)
            result = -409071064;
        operandStack.Push(new IntMessage(result));
    }

    private void CompareRecordHashes()
    {
        var right = operandStack.Pop();
        var left = operandStack.Pop();
        // Same width switch as CompareLongValues, but values are widened unsigned into ulong.
        ulong leftValue = StackValue.HashSeed == 4 ? left.AsUInt32() : left.AsUInt64();
        ulong rightValue = StackValue.HashSeed == 4 ? right.AsUInt32() : right.AsUInt64();
        int result = 0;
        if (leftValue == rightValue)
            result = 1664285609;
        else if (leftValue < rightValue)
            result = 1370735811;
        operandStack.Push(new IntMessage(result));
    }

    private void CompareUintRecords()
    {
        var right = operandStack.Pop();
        uint leftValue = operandStack.Pop().AsUInt32();
        uint rightValue = right.AsUInt32();
        int result = 0;
        if (leftValue == rightValue)
            result = 152236331;
        else if (leftValue < rightValue)
            result = -1321714845;
        operandStack.Push(new IntMessage(result));
    }

    private void SendObjectComparison()
    {
        var right = operandStack.Pop();
        object leftValue = operandStack.Pop().GetValue();
        object rightValue = right.GetValue();
        int result = 0;
        // Object == compares references here; two nulls count as equal.
        if (leftValue == rightValue)
            result = -1506304982;
        else if (leftValue == null)
            result = -348329103;
        operandStack.Push(new IntMessage(result));
    }

    private void SendTypedRecord()
    {
        // The type operand is on top, pushed after the value; a non-null value that is not a Type
        // makes the cast throw InvalidCastException.
        var typeOperand = operandStack.Pop();
        var value = operandStack.Pop();
        operandStack.Push(value.WrapType((Type)typeOperand.GetValue()));
    }

    private void CompareFloatValues()
    {
        var right = operandStack.Pop();
        float leftValue = operandStack.Pop().AsSingle();
        float rightValue = right.AsSingle();
        // If either value is NaN, both comparisons are false and the result stays 0.
        int result = 0;
        if (leftValue == rightValue)
            result = 816833538;
        else if (leftValue < rightValue)
            result = 916920097;
        operandStack.Push(new IntMessage(result));
    }

    private void SendFloatComparison()
    {
        var right = operandStack.Pop();
        float leftValue = operandStack.Pop().AsSingle();
        float rightValue = right.AsSingle();
        int result = 0;
        // Same logic as CompareFloatValues, NaN giving 0 included, but with different constants.
        if (leftValue == rightValue)
            result = -541067680;
        else if (leftValue < rightValue)
            result = 387205122;
        operandStack.Push(new IntMessage(result));
    }

    #endregion
}
