/*
 * Bytecode interpreter: three public run loops and a set of private opcode handlers that share the
 * evaluation stack, the bytecode reader, the error sink and the scope. A run loop sets the reader
 * position, pushes the caller's argument, then repeatedly reads a handler index and calls that
 * handler with this interpreter. Each handler pops its operands from the stack, or reads them from
 * the reader, and pushes one result. When the reader reaches its end, the top of the stack is
 * returned, and the stack and scope are released even if an exception escapes.
 */
using System;
using System.Reflection;

public partial class Interpreter
{
    private void CompareReferences()
    {
        // The top of the stack is the second operand, so it is popped before the first. The result
        // is one of three int codes: one for the same reference, one when only the first operand
        // is null, and zero otherwise.
        Operand stream = stack.PopValue();
        object instance = stack.PopValue().GetObject();
        object result = stream.GetObject();
        int code = 0;
        if (instance == result)
        {
            code = 1594534821;
        }
        else if (instance == null)
        {
            code = -1431762280;
        }
        stack.Push(new IntValue(code));
    }

    public object InvokeAndReturn(object argument, int position)
    {
        object result = null;
        // Sets the reader to the starting position; the argument becomes the first stack entry,
        // which instructions can consume.
        reader.Store(position);
        stack.Push(new ObjectValue(argument));
        try
        {
            while (true)
            {
                try
                {
                    // Reads a handler index and runs that handler. The end check comes after the
                    // call, so the instruction that reaches the end still runs before the loop
                    // stops.
                    handlers[reader.ReadUInt323()](this);
                    if (reader.IsAtEnd())
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is recorded only when the reader reports no block. Reflection
                    // wraps exceptions in TargetInvocationException, so the inner exception is
                    // stored in its place.
                    if (reader.GetBlock() == null)
                    {
                        if (ex is TargetInvocationException)
                        {
                            ex = ex.InnerException;
                        }
                        errorSink.Store(ex);
                    }
                    // The stack is trimmed and execution resumes at the position loaded from the
                    // error sink. If that step throws, the exception leaves the loop and only the
                    // finally block runs.
                    stack.Trim();
                    reader.Store(errorSink.Load());
                }
            }
            // Whatever is on top of the stack when the loop ends becomes the return value.
            result = stack.PopValue().GetObject();
        }
        finally
        {
            // Runs on both normal and exceptional exit, so the stack and scope are released either
            // way.
            stack.DisposeAll();
            scope.FreeAll();
        }
        return result;
    }

    private void PushShortFromReader()
    {
        short value = reader.ReadHashedShort();
        stack.Push(new ShortValue(value));
    }

    private void CompareAndPushInt()
    {
        Operand stream = stack.PopValue();
        // Both values are compared as unsigned 32-bit integers, so 0xFFFFFFFF counts as greater
        // than 1. The pushed code marks equal, less than, or zero for greater.
        uint left = stack.PopValue().AsUInt32();
        uint right = stream.AsUInt32();
        int code = 0;
        if (left == right)
        {
            code = 656256675;
        }
        else if (left < right)
        {
            code = 1286546736;
        }
        stack.Push(new IntValue(code));
    }

    private void PushByte()
    {
        byte value = reader.ReadByteChecked();
        // The byte is reinterpreted as signed, so 200 is pushed as -56.
        stack.Push(new SByteValue((sbyte)value));
    }

    private void PushPair()
    {
        Operand container = stack.PopValue();
        Operand stream = stack.PopValue();
        // The deeper operand is passed first and the top operand second.
        stack.Push(LongValue.AccumulateUntilStable(stream, container));
    }

    private void CompareFloats()
    {
        Operand container = stack.PopValue();
        // For floats, the equal and less-than tests are both false when either value is NaN, so
        // NaN gives code zero.
        float left = stack.PopValue().AsSingle();
        float right = container.AsSingle();
        int code = 0;
        if (left == right)
        {
            code = 1468479489;
        }
        else if (left < right)
        {
            code = -930362080;
        }
        stack.Push(new IntValue(code));
    }

    private void PushBytesRepeatedly()
    {
        byte value = reader.ReadByte2();
        stack.Push(new ByteValue(value));
    }

    private void PushConvertedInt3()
    {
        int size = reader.ReadInt323();
        // The int read from the reader is resolved to an object, which is pushed wrapped as an
        // object value.
        stack.Push(new ObjectValue(ResolveToken(size)));
    }

    private void PushShort()
    {
        short value = reader.ReadWord2();
        stack.Push(new ShortValue(value));
    }

    private void PushCombined()
    {
        Operand stream = stack.PopValue();
        Operand container = stack.PopValue();
        // As in the other binary handlers, the deeper operand is the first argument.
        stack.Push(LongValue.AndWide(container, stream));
    }

    private void PushPairWithName()
    {
        Operand container = stack.PopValue();
        Operand stream = stack.PopValue();
        // Here the order is reversed: the top operand supplies the object, and the deeper operand
        // is passed as the second argument.
        stack.Push(new FieldSlot(container.GetObject(), stream));
    }

    private void PushIntCompare2()
    {
        Operand container = stack.PopValue();
        object left = stack.PopValue().GetObject();
        object right = container.GetObject();
        int code = 0;
        if (left == right)
        {
            code = -502026111;
        }
        else if (left == null)
        {
            code = 2084082986;
        }
        stack.Push(new IntValue(code));
    }

    private void PushDoubles()
    {
        Operand container = stack.PopValue();
        double left = stack.PopValue().AsDouble();
        double right = container.AsDouble();
        // For example, 1.5 deeper and 2.25 on top push 3.75.
        stack.Push(new DoubleValue(left + right));
    }

    private void PushFromTwoCells()
    {
        Operand stream = stack.PopValue();
        Operand container = stack.PopValue();
        stack.Push(Combiner.IsNull(container, stream));
    }

    private void PushLong()
    {
        long token = reader.RewindInt64();
        stack.Push(new LongValue(token));
    }

    private void PushFromCellPair()
    {
        Operand right = stack.PopValue();
        Operand left = stack.PopValue();
        stack.Push(Combiner.LessThan(left, right));
    }

    public object InvokeWithArgument(object argument, int position)
    {
        object result;
        reader.Store(position);
        stack.Push(new ObjectValue(argument));
        try
        {
            while (true)
            {
                try
                {
                    // Same loop as InvokeAndReturn; only the reader call that yields the handler
                    // index differs.
                    handlers[reader.ReadHashedUInt()](this);
                    if (reader.IsAtEnd())
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    if (reader.GetBlock() == null)
                    {
                        if (ex is TargetInvocationException)
                        {
                            ex = ex.InnerException;
                        }
                        errorSink.Store(ex);
                    }
                    stack.Trim();
                    reader.Store(errorSink.Load());
                }
            }
            result = stack.PopValue().GetObject();
        }
        finally
        {
            stack.DisposeAll();
            scope.FreeAll();
        }
        return result;
    }

    private void CompareUlongs()
    {
        Operand stream = stack.PopValue();
        Operand container = stack.PopValue();
        ulong left;
        ulong right;
        // The operand width decides the comparison: with a default size of 4, only 32-bit values
        // are compared, otherwise the full 64 bits.
        if (Operand.DefaultSize == 4)
        {
            left = container.AsUInt32();
            right = stream.AsUInt32();
        }
        else
        {
            left = container.AsUInt64();
            right = stream.AsUInt64();
        }
        int code = 0;
        if (left == right)
        {
            code = -182109259;
        }
        else if (left < right)
        {
            code = -1131899080;
        }
        stack.Push(new IntValue(code));
    }

    public object RunHandlerLoop(object argument, int position)
    {
        object result = null;
        reader.Store(position);
        stack.Push(new ObjectValue(argument));
        try
        {
            while (true)
            {
                try
                {
                    // Same loop as the other two run methods, with ReadAndMix supplying the
                    // handler index.
                    handlers[reader.ReadAndMix()](this);
                    if (reader.IsAtEnd())
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    if (reader.GetBlock() == null)
                    {
                        if (ex is TargetInvocationException)
                        {
                            ex = ex.InnerException;
                        }
                        errorSink.Store(ex);
                    }
                    stack.Trim();
                    reader.Store(errorSink.Load());
                }
            }
            result = stack.PopValue().GetObject();
        }
        finally
        {
            stack.DisposeAll();
            scope.FreeAll();
        }
        return result;
    }

    private void PushMessages()
    {
        short token = reader.ReadInt162();
        // The short read from the reader selects an existing stack slot, and that slot is pushed
        // wrapped in a cell value.
        Operand cell = stack.GetAt(token);
        stack.Push(new CellValue(cell));
    }
}
