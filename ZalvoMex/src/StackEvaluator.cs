using System;

public partial class StackEvaluator
{
    private void A919A786()
    {
        // The right operand is on top of the stack, so it is popped first. Swapping the two pops
        // would reverse the meaning of the less-than code.
        StackEvaluator.StackValue right = this.stack.Pop();
        float leftValue = this.stack.Pop().AsSingle();
        float rightValue = right.AsSingle();
        int result = 0;
        // If either value is NaN, both tests are false and the result stays 0. That is the same
        // code as "greater", so unordered and greater cannot be told apart.
        if (leftValue == rightValue)
        {
            result = -1937090008;
        }
        else if (leftValue < rightValue)
        {
            result = -1901029916;
        }
        this.stack.Push(new StackEvaluator.Int32Value(result));
    }

    private unsafe void D33C8929()
    {
        // The 64 bits are reused as a double with no numeric conversion. For example,
        // 0x3FF0000000000000 becomes 1.0.
        long bits = this.codeReader.dem();
        this.stack.Push(new StackEvaluator.DoubleValue(*(double*)(&bits)));
    }

    private void ctb()
    {
        // There are three outcomes: the equal code, the less code, or 0 for greater. Each handler
        // uses its own pair of codes, so the codes are not shared between opcodes.
        StackEvaluator.StackValue right = this.stack.Pop();
        long leftValue = this.stack.Pop().AsInt64();
        long rightValue = right.AsInt64();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = 1453021616;
        }
        else if (leftValue < rightValue)
        {
            result = 848999687;
        }
        this.stack.Push(new StackEvaluator.Int32Value(result));
    }

    private void ctc()
    {
        StackEvaluator.StackValue right = this.stack.Pop();
        double leftValue = this.stack.Pop().AsDouble();
        double rightValue = right.AsDouble();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -326776442;
        }
        else if (leftValue < rightValue)
        {
            result = 1823484842;
        }
        this.stack.Push(new StackEvaluator.Int32Value(result));
    }

    private unsafe void LoadFloatFromBits()
    {
        // The 32 bits are reused as a float with no numeric conversion.
        int bits = this.codeReader.ReadInt32();
        this.stack.Push(new StackEvaluator.FloatValue(*(float*)(&bits)));
    }

    private void D5BAA424()
    {
        StackEvaluator.StackValue right = this.stack.Pop();
        double leftValue = this.stack.Pop().AsDouble();
        double rightValue = right.AsDouble();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -1585325951;
        }
        else if (leftValue < rightValue)
        {
            result = -64448765;
        }
        this.stack.Push(new StackEvaluator.Int32Value(result));
    }

    private void Box()
    {
        // The type operand is on top and the target lies beneath it. The pop order must match how
        // they were pushed.
        StackEvaluator.StackValue typeValue = this.stack.Pop();
        StackEvaluator.StackValue target = this.stack.Pop();
        this.stack.Push(new StackEvaluator.ObjectValue(target.ConvertTo((Type)typeValue.GetValue()).GetValue()));
    }

    private void CompareUInt32()
    {
        StackEvaluator.StackValue right = this.stack.Pop();
        // This is an unsigned comparison. 0xFFFFFFFF counts as greater than 1, not less.
        uint leftValue = this.stack.Pop().AsUInt32();
        uint rightValue = right.AsUInt32();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -1884344543;
        }
        else if (leftValue < rightValue)
        {
            result = -1045100268;
        }
        this.stack.Push(new StackEvaluator.Int32Value(result));
    }

    private void AddSingle()
    {
        StackEvaluator.StackValue right = this.stack.Pop();
        float leftValue = this.stack.Pop().AsSingle();
        float rightValue = right.AsSingle();
        this.stack.Push(new StackEvaluator.FloatValue(leftValue + rightValue));
    }

    private void LoadSByteConstant()
    {
        byte value = this.codeReader.ReadByte();
        // The byte is sign-reinterpreted, so 200 becomes -56 and 127 stays 127.
        this.stack.Push(new StackEvaluator.SByteValue((sbyte)value));
    }

    private void ctj()
    {
        StackEvaluator.StackValue right = this.stack.Pop();
        StackEvaluator.StackValue left = this.stack.Pop();
        this.stack.Push(StackEvaluator.IntPtrValue.cxi(left, right));
    }

    private void LoadLocal()
    {
        // The local slot index comes from the instruction stream, not from the stack.
        short index = this.codeReader.C11D8300();
        StackEvaluator.StackValue value = this.stack.GetItem(index);
        this.stack.Push(value.Clone());
    }

    private void ConvertDoubleToInt64()
    {
        double value = this.stack.Pop().AsDouble();
        // In unchecked context, the result of this cast is unspecified for NaN or out-of-range
        // values. The range flag below is what signals that case.
        long converted = (long)value;
        // The bounds are ±2^63. NaN fails both tests, so it is flagged out of range. For example,
        // 1e19 is flagged, while 1e18 passes with a flag of 0.
        bool inRange = value > -9.2233720368547758E+18 && value < 9.2233720368547758E+18;
        this.stack.Push(new StackEvaluator.OverflowResult(new StackEvaluator.LongValue(converted), inRange ? 0 : -2079020508));
    }

    private void MultiplyUInt64WithOverflow()
    {
        StackEvaluator.StackValue right = this.stack.Pop();
        StackEvaluator.StackValue left = this.stack.Pop();
        this.stack.Push(StackEvaluator.LongValue.dsg(left, right));
    }

    private void MultiplyInt64WithOverflow()
    {
        StackEvaluator.StackValue right = this.stack.Pop();
        StackEvaluator.StackValue left = this.stack.Pop();
        this.stack.Push(StackEvaluator.LongValue.CA96A721(left, right));
    }

    private void ctn()
    {
        StackEvaluator.StackValue right = this.stack.Pop();
        float leftValue = this.stack.Pop().AsSingle();
        float rightValue = right.AsSingle();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -1858196219;
        }
        else if (leftValue < rightValue)
        {
            result = 1815162896;
        }
        this.stack.Push(new StackEvaluator.Int32Value(result));
    }

    private unsafe void cto()
    {
        long bits = this.codeReader.E0A5B997();
        this.stack.Push(new StackEvaluator.DoubleValue(*(double*)(&bits)));
    }

    private void StoreLocal()
    {
        // The index is read from the stream before the value is popped. The value stored is the
        // current stack top.
        short index = this.codeReader.dfk();
        StackEvaluator.StackValue value = this.stack.Pop();
        this.stack.SetItem(index, value);
    }

    private void ctp()
    {
        StackEvaluator.StackValue right = this.stack.Pop();
        long leftValue = this.stack.Pop().AsInt64();
        long rightValue = right.AsInt64();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -1718938687;
        }
        else if (leftValue < rightValue)
        {
            result = 1025541536;
        }
        this.stack.Push(new StackEvaluator.Int32Value(result));
    }

    private void CompareInt32()
    {
        StackEvaluator.StackValue right = this.stack.Pop();
        int leftValue = this.stack.Pop().AsInt32();
        int rightValue = right.AsInt32();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = 680143886;
        }
        else if (leftValue < rightValue)
        {
            result = 389335782;
        }
        this.stack.Push(new StackEvaluator.Int32Value(result));
    }

    private void ctr()
    {
        StackEvaluator.StackValue right = this.stack.Pop();
        StackEvaluator.StackValue left = this.stack.Pop();
        this.stack.Push(StackEvaluator.Int32Value.gfn(left, right));
    }

    private void BA8CF407()
    {
        StackEvaluator.StackValue right = this.stack.Pop();
        double leftValue = this.stack.Pop().AsDouble();
        double rightValue = right.AsDouble();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -803470800;
        }
        else if (leftValue < rightValue)
        {
            result = -423718619;
        }
        this.stack.Push(new StackEvaluator.Int32Value(result));
    }
}
