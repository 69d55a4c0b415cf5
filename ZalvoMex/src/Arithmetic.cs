public partial class Arithmetic
{
    private void PublishShortValue()
    {
        short b = valueSource.ReadInt16();
        valueStack.Push(new ShortMessage(b));
    }

    private void PublishLongValue()
    {
        long b;
        b = valueSource.ReadInt64Step();
        valueStack.Push(new LongValue(b));
    }

    private void SendIdentifier()
    {
        int a = valueSource.ReadInt32();
        valueStack.Push(new IntValue(a));
    }

    private void SendByteValue()
    {
        byte a = valueSource.ReadMaskedByte();
        valueStack.Push(new ByteValue(a));
    }

    private void SendUShortValue()
    {
        // The signed 16-bit read is cast to ushort, so the bits are reinterpreted and -1 becomes
        // 65535 in the default unchecked context.
        short b = valueSource.ReadInt16();
        valueStack.Push(new UInt16Value((ushort) b));
    }

    private void SendByteRecord()
    {
        byte b = valueSource.ReadByte();
        valueStack.Push(new ByteValue(b));
    }

    private void SendCombinedValues()
    {
        Operand a;
        // The top of the stack is the right operand, so it is popped before the left one; swapping
        // these pops swaps the arguments.
        Operand b = valueStack.Pop();
        a = valueStack.Pop();
        valueStack.Push(IntValue.MultiplyRepeated(a, b));
    }

    private void SendFloatProduct()
    {
        float a, b;
        // The top entry is the right operand and the entry beneath it is the left.
        Operand d = valueStack.Pop();
        a = valueStack.Pop().ToSingle();
        b = d.ToSingle();
        valueStack.Push(new SingleValue(a * b));
    }

    private void SendShiftedValue()
    {
        uint a;
        Operand d = valueStack.Pop();
        a = valueStack.Pop().ToUInt322();
        int c = d.AsInt32();
        // The shift is done on the unsigned value, so zeros fill from the left. The count is
        // masked to 0–31, so a count of 33 shifts by 1.
        valueStack.Push(new IntValue((int) (a >> (c & 31))));
    }
}
