public partial class Interpreter
{
    private void SendUnsignedShort()
    {
        int a;
        a = reader.ReadInt322();
        sink.Store(new Interpreter.IntInstruction(a));
    }

    private void SendLongValue()
    {
        long a;
        a = reader.ReadInt642();
        sink.Store(new Interpreter.LongValue(a));
    }

    private void SendShortValue()
    {
        short a = reader.ReadInt16Folded();
        sink.Store(new Interpreter.ShortInstruction(a));
    }

    private void SendByteValue()
    {
        byte c = reader.ReadByte();
        sink.Store(new Interpreter.ByteInstruction(c));
    }

    private void SendLongDirect()
    {
        long a = reader.ReadInt64Rewind();
        sink.Store(new Interpreter.LongValue(a));
    }

    private void SendEntityPairResult()
    {
        // Pops the top operand first, so c is the one pushed earlier and Complement receives both
        // in push order.
        Interpreter.Operand a = sink.Pop();
        Interpreter.Operand c = sink.Pop();
        sink.Store(Interpreter.Combiner.Complement(c, a));
    }

    private void SendLookedUpRef()
    {
        // Reads a 16-bit slot index and pushes the result of Duplicate on that slot's operand, not
        // the slot operand itself.
        short a = reader.ReadUInt16();
        Interpreter.Operand b = sink.AccessorAt(a);
        sink.Store(b.Duplicate());
    }

    private void SendSignedByte()
    {
        byte a = reader.ReadByte3();
        // The cast reinterprets the byte as signed, so 0xFF becomes -1.
        sink.Store(new Interpreter.SByteValue((sbyte)a));
    }

    private void SendRefWithKey()
    {
        // Reads a 16-bit slot index, then pops the top operand into that slot, the reverse of the
        // slot lookup in SendLookedUpRef.
        short b = reader.ReadInt16();
        Interpreter.Operand c = sink.Pop();
        sink.SetAccessorAt(b, c);
    }
}
