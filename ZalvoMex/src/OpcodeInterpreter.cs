public partial class OpcodeInterpreter {
    private void SendCombined2() {
        OpcodeInterpreter.StackValue a;
        // The right operand comes off first because it was pushed last, so Multiply receives (a,
        // c) in push order.
        OpcodeInterpreter.StackValue c = valueStack.RemoveLast();
        a = valueStack.RemoveLast();
        valueStack.Add(OpcodeInterpreter.IntPtrValue.Multiply(a, c));
    }
    private void SendDouble() {
        ulong a;
        ushort b;
        double c;
        sbyte d = 0;
        c = valueStack.RemoveLast().AsDouble();
        b = (ushort)(d - 202073773 & 227297954);
        a = (ulong)(long)c;
        // Converts the popped double to a long and wraps it with a tag; NaN and values outside the
        // long range fail a comparison and take the first tag expression, and others take the
        // second.
        valueStack.Add(new OpcodeInterpreter.TypedValue(new OpcodeInterpreter.LongValue((long)a), !(c > -9.223372036854778e+18) || !(c < 9.223372036854776e+18) ? 1664939288 - b - -1182558859 : 1409786173 << (b >> 9 << b) / ((-223773766 & b) % 940062259) ^ 1409786173));
    }
    private void PassThroughShort() {
        short a = reader.ReadInt16();
        // The value is popped before SetItem, so the index addresses the stack as it is after the
        // removal.
        OpcodeInterpreter.StackValue b = valueStack.RemoveLast();
        valueStack.SetItem(a, b);
    }
    private unsafe void SendFloat() {
        int c = reader.Advance();
        // Reinterprets the 32 raw bits as a float rather than converting numerically, so bits
        // 0x3F800000 push 1.0f.
        valueStack.Add(new OpcodeInterpreter.FloatValue(*(float*)(&c)));
    }
    private void SendPairLoop() {
        OpcodeInterpreter.StackValue b = valueStack.RemoveLast();
        OpcodeInterpreter.StackValue c = valueStack.RemoveLast();
        // Decrement gets the earlier-pushed operand c first.
        valueStack.Add(OpcodeInterpreter.IntPtrValue.Decrement(c, b));
    }
    private void SendWrappedInt() {
        int b = reader.NextIntValue();
        valueStack.Add(new OpcodeInterpreter.ObjectValue(ResolveToken(b)));
    }
    private void DrainSource() {
        short b = reader.ReadInt16();
        OpcodeInterpreter.StackValue c = valueStack.GetItem(b);
        // Pushes a clone of the slot, leaving the original in place.
        valueStack.Add(c.Clone());
    }
    private void SendSourceItem() {
        OpcodeInterpreter.StackValue a;
        // Works like DrainSource, but reads the index with ReadInt16Tail.
        short b = reader.ReadInt16Tail();
        a = valueStack.GetItem(b);
        valueStack.Add(a.Clone());
    }
    private void SendLong() {
        long a = reader.ReadInt64Mixed();
        valueStack.Add(new OpcodeInterpreter.LongValue(a));
    }
}
