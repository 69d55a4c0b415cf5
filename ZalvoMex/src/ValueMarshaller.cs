using System;
using System.Runtime.Versioning;
using System.Windows;


public partial class ValueMarshaller
{
    private void EmitCombinedPair2()
    {
        Operand right = channel.PopItem();
        Operand left = channel.PopItem();
        channel.AddNode(IntValue.Product(left, right));
    }

    private void EmitIntResult()
    {
        // The top of the stack is the right operand, so it is popped first and the next item
        // becomes the left operand.
        Operand top = channel.PopItem();
        float left = channel.PopItem().AsSingle();
        float right = top.AsSingle();

        // The result stays 0 when left is greater than right, and also when either float is NaN,
        // because every comparison with NaN is false.
        int result = 0;
        if (left == right)
        {
            result = 1437559605;
        }
        else if (left < right)
        {
            result = -1891658218;
        }
        channel.AddNode(new IntValue(result));
    }

    private void EmitPairOpLoop()
    {
        Operand right = channel.PopItem();
        Operand left = channel.PopItem();
        channel.AddNode(BinaryOps.Divide2(left, right));
    }

    private void EmitTypeCheck()
    {
        Operand top = channel.PopItem();
        // Signed 32-bit comparison; each compare handler pushes its own pair of codes for equal
        // and less, and 0 otherwise.
        int left = channel.PopItem().AsInt32();
        int right = top.AsInt32();

        int result = 0;
        if (left == right)
        {
            result = 505066122;
        }
        else if (left < right)
        {
            result = 524208016;
        }
        channel.AddNode(new IntValue(result));
    }

    private void EmitCallPair()
    {
        Operand right = channel.PopItem();
        Operand left = channel.PopItem();
        channel.AddNode(LongValue.Fold(left, right));
    }

    private void EmitFromSource()
    {
        int value = valueSource.ReadMixedInt();
        channel.AddNode(new IntValue(value));
    }

    private void EmitLoopedStore()
    {
        // The second pop is the left operand; the order of the pops fixes which side of the
        // comparison each value is on.
        Operand top = channel.PopItem();
        Operand second = channel.PopItem();
        long left = second.AsInt64();
        long right = top.AsInt64();

        int result = 0;
        if (left == right)
        {
            result = -1744411223;
        }
        else if (left < right)
        {
            result = 1395801125;
        }
        channel.AddNode(new IntValue(result));
    }

    private void EmitStaticPair()
    {
        Operand right = channel.PopItem();
        Operand left = channel.PopItem();
        channel.AddNode(IntValue.MultiplyUInt64(left, right));
    }

    private void EmitEqualityCheck()
    {
        Operand top = channel.PopItem();
        // Both operands are compared as unsigned, so a negative value read through AsUInt64 sorts
        // above every positive one.
        ulong left = channel.PopItem().AsUInt64();
        ulong right = top.AsUInt64();

        int result = 0;
        if (left == right)
        {
            result = -1425492090;
        }
        else if (left < right)
        {
            result = 1797262147;
        }
        channel.AddNode(new IntValue(result));
    }

    private void EmitByteValue()
    {
        byte value = valueSource.ReadByte();
        channel.AddNode(new ByteValue(value));
    }

    private void EmitTypeCast()
    {
        // The type to convert to sits on top and the value beneath it, so the value must be pushed
        // before the target type.
        Operand target = channel.PopItem();
        Operand source = channel.PopItem();
        channel.AddNode(
            new ObjectValue(source.ConvertToType((Type)target.GetValue()).GetValue())
        );
    }

    private void EmitShortValue()
    {
        short index = valueSource.ReadHashedShort();
        // The pushed item forwards to the stored node rather than taking a snapshot of its current
        // contents.
        Operand node = channel.GetNode(index);
        channel.AddNode(new ForwardingValue(node));
    }

    private void EmitSignedByte()
    {
        byte value = valueSource.ReadSelectedByte();
        // The byte's bit pattern is kept, so 200 becomes -56.
        channel.AddNode(new SByteValue((sbyte)value));
    }

    private void EmitShortConstant()
    {
        short value = valueSource.ReadInt16Wide();
        channel.AddNode(new ShortValue(value));
    }

    private void EmitFloatCompare()
    {
        Operand top = channel.PopItem();
        // As with float, a NaN operand skips both branches and leaves 0.
        double left = channel.PopItem().AsDouble();
        double right = top.AsDouble();

        int result = 0;
        if (left == right)
        {
            result = -1741468779;
        }
        else if (left < right)
        {
            result = 1019004162;
        }
        channel.AddNode(new IntValue(result));
    }

    private void EmitDoubleValue()
    {
        // The 64 bits are reinterpreted as an IEEE double, not converted numerically.
        long bits = valueSource.ReadInt642();
        channel.AddNode(new DoubleValue(BitConverter.Int64BitsToDouble(bits)));
    }

    private void EmitDoubleToLong()
    {
        double value = channel.PopItem().AsDouble();
        // NaN fails both comparisons, so it counts as out of range along with values at or beyond
        // the bounds of long, and the nonzero flag goes out with the converted value.
        bool outOfRange = !(value > -9.223372036854778e+18) || !(value < 9.223372036854776e+18);
        // The cast runs even when outOfRange is set, so the flag, not the long, tells the consumer
        // whether the value can be used.
        channel.AddNode(new PairMessage(new LongValue((long)value), outOfRange ? 1862302758 : 0));
    }

    private void EmitEqualPair()
    {
        Operand right = channel.PopItem();
        Operand left = channel.PopItem();
        channel.AddNode(IntValue.Multiply(left, right));
    }

    private void EmitIntegerResult()
    {
        Operand top = channel.PopItem();
        int left = channel.PopItem().AsInt32();
        int right = top.AsInt32();

        int result = 0;
        if (left == right)
        {
            result = 926506277;
        }
        else if (left < right)
        {
            result = -2067973996;
        }
        channel.AddNode(new IntValue(result));
    }

    private void EmitStoreCall()
    {
        // The index is read before the pop, so the operand stream is consumed first, then the
        // stack.
        short index = valueSource.ReadMixedShort();
        Operand value = channel.PopItem();
        channel.SetNode(index, value);
    }

    private void EmitPairedFlow()
    {
        Operand right = channel.PopItem();
        Operand left = channel.PopItem();
        channel.AddNode(BinaryOps.Multiply2(left, right));
    }

    private void EmitIsMatch()
    {
        Operand right = channel.PopItem();
        Operand left = channel.PopItem();
        channel.AddNode(IntValue.Multiply2(left, right));
    }

    private void EmitShortLiteralLoop()
    {
        short value = valueSource.ReadHashedShort();
        channel.AddNode(new ShortValue(value));
    }

    private void EmitLongValue()
    {
        long value = valueSource.ReadLong();
        channel.AddNode(new LongValue(value));
    }

    private void EmitPairedCheck()
    {
        Operand right = channel.PopItem();
        Operand left = channel.PopItem();
        channel.AddNode(BinaryOps.And(left, right));
    }
}
