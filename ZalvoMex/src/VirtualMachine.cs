/*
 * Runs a stack-based interpreter. Execute pushes the arguments wrapped in ahv, then repeatedly
 * reads an opcode, runs the matching entry of the handlers table, and passes any exception from
 * that step to HandleException, until a handler leaves gks at zero; the final stack top is the
 * result. The handlers shown cover boxing, unboxing, casts, token loading, throwing, finite
 * checks, raw memory reads and local allocation. The type-based handlers pop a type token first
 * and the value beneath it second. Unmanaged blocks from LocalAlloc collect in allocations and are
 * freed when Execute finishes either way. Stack entries are StackValue subclasses that expose
 * their value as an object and convert it to each primitive type.
 */
using System.Collections.Generic;
using System.Reflection.Emit;

public partial class VirtualMachine
{
    /// <summary>
    /// Expects the type token on top of the stack and the value beneath it. Wrap converts the
    /// StackValue to the resolved type, and its plain object is then pushed inside an ObjectValue.
    /// </summary>
    private void Box()
    {
        int token = Pop().AsInt32();
        System.Type type = ResolveType(token);
        VirtualMachine.StackValue operand = Pop();
        VirtualMachine.StackValue converted = Wrap(operand, type);
        object value = converted.GetValue();
        Push(new VirtualMachine.ObjectValue(value));
    }

    private void UnboxAny()
    {
        // Same pop order as Box, but Wrap gets the raw value here instead of the wrapper.
        VirtualMachine.StackValue tokenOperand = Pop();
        System.Type type = ResolveType(tokenOperand.AsInt32());
        VirtualMachine.StackValue operand = Pop();
        object value = operand.GetValue();
        Push(Wrap(value, type));
    }

    private void Unbox()
    {
        System.Type type = ResolveType(Pop().AsInt32());
        VirtualMachine.StackValue operand = Pop();
        object value = operand.GetValue();
        // A null operand fails before any type check is made.
        if (value == null)
        {
            throw new System.NullReferenceException();
        }
        // For a value type, the boxed object's runtime type must equal the target exactly, so a
        // boxed int unboxed as long throws here. On a match, the original wrapper is pushed again
        // unchanged.
        if (type.IsValueType)
        {
            if (type != value.GetType())
            {
                throw new System.InvalidCastException();
            }
            Push(operand);
            return;
        }
        // Only reference types reach this switch; any type code not listed here ends in the
        // InvalidCastException below.
        switch (System.Type.GetTypeCode(type))
        {
            case System.TypeCode.Boolean:
                Push(new VirtualMachine.BoolValue((bool)value));
                return;
            case System.TypeCode.Char:
                Push(new VirtualMachine.CharValue((char)value));
                return;
            case System.TypeCode.SByte:
                Push(new VirtualMachine.SByteValue((sbyte)value));
                return;
            case System.TypeCode.Byte:
                Push(new VirtualMachine.ByteValue((byte)value));
                return;
            case System.TypeCode.Int16:
                Push(new VirtualMachine.Int16Value((short)value));
                return;
            case System.TypeCode.UInt16:
                Push(new VirtualMachine.UInt16Value((ushort)value));
                return;
            case System.TypeCode.Int32:
                Push(new VirtualMachine.Int32Value((int)value));
                return;
            case System.TypeCode.UInt32:
                Push(new VirtualMachine.UInt32Value((uint)value));
                return;
            case System.TypeCode.Int64:
                Push(new VirtualMachine.LongValue((long)value));
                return;
            case System.TypeCode.UInt64:
                Push(new VirtualMachine.UInt64Value((ulong)value));
                return;
            case System.TypeCode.Single:
                Push(new VirtualMachine.FloatValue((float)value));
                return;
            case System.TypeCode.Double:
                Push(new VirtualMachine.DoubleValue((double)value));
                return;
        }
        throw new System.InvalidCastException();
    }

    /// <summary>
    /// Reads four bytes of unmanaged memory at memoryBase plus the popped offset. The offset is
    /// unsigned, so it only reaches forward from the base: with base 0x1000 and offset 8, the read
    /// is at 0x1008.
    /// </summary>
    private void ReadInt32AtOffset()
    {
        long baseAddress = memoryBase;
        uint offset = Pop().AsUInt32();
        long address = baseAddress + offset;
        int value = System.Runtime.InteropServices.Marshal.ReadInt32(new System.IntPtr(address));
        Push(new VirtualMachine.Int32Value(value));
    }

    private void LoadToken()
    {
        int token = Pop().AsInt32();
        // The top byte of a metadata token names its table: 0x01, 0x02 and 0x1B are TypeRef,
        // TypeDef and TypeSpec; 0x04 is Field; 0x06 and 0x2B are MethodDef and MethodSpec. For
        // example, 0x06000012 >> 24 gives 6, so it resolves as a method.
        int table = token >> 24;
        switch (table)
        {
            case 0x01:
            case 0x02:
            case 0x1B:
                Push(new VirtualMachine.ahu(module.ModuleHandle.ResolveTypeHandle(token)));
                return;
            case 0x04:
                Push(new VirtualMachine.ahu(module.ModuleHandle.ResolveFieldHandle(token)));
                return;
            case 0x06:
            case 0x2B:
                Push(new VirtualMachine.ahu(module.ModuleHandle.ResolveMethodHandle(token)));
                return;
            // A MemberRef (0x0A) can refer to either a field or a method, so field resolution is
            // tried first. If that throws, the token is resolved as a method instead.
            case 0x0A:
                try
                {
                    Push(new VirtualMachine.ahu(module.ModuleHandle.ResolveFieldHandle(token)));
                }
                catch
                {
                    Push(new VirtualMachine.ahu(module.ModuleHandle.ResolveMethodHandle(token)));
                }
                return;
            default:
                throw new System.InvalidOperationException();
        }
    }

    private void Throw()
    {
        // A null value or any non-Exception object becomes an ArgumentException. When called from
        // Execute, whichever exception is thrown here is caught by its loop and passed to
        // HandleException.
        System.Exception ex = Pop().GetValue() as System.Exception;
        if (ex == null)
        {
            throw new System.ArgumentException();
        }
        throw ex;
    }

    private void Rethrow()
    {
        // currentException must already hold an exception for a rethrow; with none stored this fails.
        if (currentException == null)
        {
            throw new System.InvalidOperationException();
        }
        throw currentException;
    }

    private void CastClass()
    {
        // IsInstanceOf decides the result. On success, the original wrapper is pushed back rather
        // than a converted copy.
        System.Type type = ResolveType(Pop().AsInt32());
        VirtualMachine.StackValue operand = Pop();
        object value = operand.GetValue();
        if (!IsInstanceOf(value, type))
        {
            throw new System.InvalidCastException();
        }
        Push(operand);
    }

    private void IsInstance()
    {
        System.Type type = ResolveType(Pop().AsInt32());
        VirtualMachine.StackValue operand = Pop();
        object value = operand.GetValue();
        if (!IsInstanceOf(value, type))
        {
            // A failed check pushes a null wrapper instead of throwing, unlike CastClass.
            operand = new VirtualMachine.ObjectValue(null);
        }
        Push(operand);
    }

    private void CheckFinite()
    {
        VirtualMachine.StackValue operand = Pop();
        object value = operand.GetValue();
        // A value that is not IConvertible, including null, does not throw. It is replaced on the
        // stack by NaN.
        if (!(value is System.IConvertible))
        {
            operand = new VirtualMachine.DoubleValue(double.NaN);
        }
        else
        {
            // Finite values pass through as the original operand; NaN and either infinity raise
            // OverflowException.
            double d = operand.AsDouble();
            if (double.IsNaN(d) || double.IsInfinity(d))
            {
                throw new System.OverflowException();
            }
        }
        Push(operand);
    }

    private unsafe void LocalAlloc()
    {
        VirtualMachine.StackValue operand = Pop();
        // The size comes from AsIntPtr, so only StackValue types that override it can be used
        // here. Any other type throws InvalidOperationException from the base class.
        nint size = operand.AsIntPtr();
        System.IntPtr intPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
        // Recorded so FreeAllocations frees it when Execute ends; the block is handed out as a boxed void* and is
        // not freed anywhere else here.
        allocations.Add(intPtr);
        object value = System.Reflection.Pointer.Box(intPtr.ToPointer(), typeof(void*));
        Push(new VirtualMachine.ObjectValue(value));
    }

    private void FreeAllocations()
    {
        foreach (nint pointer in allocations)
        {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pointer);
        }
    }

    public object Execute(object[] args, int executeTryBlocks)
    {
        // gks is shared with the handlers; Execute checks it after each instruction and stops once
        // it is zero.
        gks = executeTryBlocks;
        Push(new VirtualMachine.ahv(args));
        object result;
        try
        {
            while (true)
            {
                try
                {
                    // Exceptions from a handler go to HandleException and the loop keeps running, so one
                    // failing instruction does not end the run; the loop stops only once a handler
                    // leaves gks at zero.
                    OpcodeHandler handler = handlers[(uint)ReadOpcode()];
                    handler.Invoke();
                    if (gks == 0)
                    {
                        break;
                    }
                }
                catch (System.Exception exception)
                {
                    HandleException(exception);
                }
            }
            // The return value is whatever sits on top of the stack when the loop stops. An
            // exception from this Pop still runs the finally below.
            result = Pop().GetValue();
        }
        finally
        {
            // This runs on normal exit and when an exception leaves the loop, so every block that
            // LocalAlloc allocated during this call is freed either way.
            FreeAllocations();
        }
        return result;
    }

    static VirtualMachine()
    {
        // Both dictionaries are static, so every VirtualMachine instance shares them.
        gkv = new Dictionary<int, object>();
        dynamicMethodCache = new Dictionary<System.Reflection.MethodBase, DynamicMethod>();
    }

    /// <summary>
    /// Base class for stack entries. By default, each AsX conversion goes through GetValue and
    /// System.Convert, so it throws or rounds as Convert does. AsNumeric, GetValueType,
    /// GetTypeCode, AsIntPtr, AsUIntPtr and ConvertChecked throw unless a subclass overrides them.
    /// ToUnsigned returns the same instance by default.
    /// </summary>
    private abstract class StackValue
    {
        public abstract VirtualMachine.StackValue Clone();

        public abstract object GetValue();

        public abstract void SetValue(object value);

        public virtual bool __n7f49685708a155fa59e5f666()
        {
            return false;
        }

        public virtual VirtualMachine.NumericValue AsNumeric()
        {
            throw new System.InvalidOperationException();
        }

        public virtual VirtualMachine.StackValue ToUnsigned()
        {
            return this;
        }

        public virtual System.Type GetValueType()
        {
            throw new System.InvalidOperationException();
        }

        public virtual System.TypeCode GetTypeCode()
        {
            throw new System.InvalidOperationException();
        }

        public virtual bool AsBoolean()
        {
            return System.Convert.ToBoolean(GetValue());
        }

        public virtual sbyte AsSByte()
        {
            return System.Convert.ToSByte(GetValue());
        }

        public virtual short AsInt16()
        {
            return System.Convert.ToInt16(GetValue());
        }

        public virtual int AsInt32()
        {
            return System.Convert.ToInt32(GetValue());
        }

        public virtual long AsInt64()
        {
            return System.Convert.ToInt64(GetValue());
        }

        public virtual char AsChar()
        {
            return System.Convert.ToChar(GetValue());
        }

        public virtual byte AsByte()
        {
            return System.Convert.ToByte(GetValue());
        }

        public virtual ushort AsUInt16()
        {
            return System.Convert.ToUInt16(GetValue());
        }

        public virtual uint AsUInt32()
        {
            return System.Convert.ToUInt32(GetValue());
        }

        public virtual ulong AsUInt64()
        {
            return System.Convert.ToUInt64(GetValue());
        }

        public virtual float AsSingle()
        {
            return System.Convert.ToSingle(GetValue());
        }

        public virtual double AsDouble()
        {
            return System.Convert.ToDouble(GetValue());
        }

        public override string ToString()
        {
            object value = GetValue();
            // A null value yields null rather than an empty string.
            if (value == null)
            {
                return null;
            }
            return System.Convert.ToString(value);
        }

        public virtual nint AsIntPtr()
        {
            throw new System.InvalidOperationException();
        }

        public virtual nuint AsUIntPtr()
        {
            throw new System.InvalidOperationException();
        }

        public virtual object ConvertChecked(System.Type targetType, bool isUnsigned)
        {
            throw new System.InvalidOperationException();
        }

        protected StackValue()
        {
        }
    }

    /// <summary>
    /// Numeric entries return themselves from AsNumeric. They report TypeCode.Empty unless a
    /// subclass gives a concrete code.
    /// </summary>
    private abstract class NumericValue : VirtualMachine.StackValue
    {
        public override VirtualMachine.NumericValue AsNumeric()
        {
            return this;
        }

        public override System.TypeCode GetTypeCode()
        {
            return System.TypeCode.Empty;
        }

        protected NumericValue()
        {
        }
    }

    private sealed partial class Int32Value : VirtualMachine.NumericValue
    {
        /// <summary>
        /// Holds the 32-bit value; each conversion below reads it directly instead of boxing
        /// through GetValue.
        /// </summary>
        private int intValue;

        public Int32Value(int value)
        {
            intValue = value;
        }

        public override System.Type GetValueType()
        {
            return typeof(int);
        }

        public override System.TypeCode GetTypeCode()
        {
            return System.TypeCode.Int32;
        }

        public override VirtualMachine.StackValue Clone()
        {
            return new VirtualMachine.Int32Value(intValue);
        }

        public override object GetValue()
        {
            return intValue;
        }

        /// <summary>
        /// Any input goes through Convert.ToInt32, so a double is rounded, not truncated, and
        /// values outside the int range throw OverflowException.
        /// </summary>
        public override void SetValue(object value)
        {
            intValue = System.Convert.ToInt32(value);
        }

        public override bool AsBoolean()
        {
            return intValue != 0;
        }

        /// <summary>
        /// In the default unchecked context, the narrowing casts keep the low bits; for example,
        /// 300 read through AsByte gives 44.
        /// </summary>
        public override sbyte AsSByte()
        {
            return (sbyte)intValue;
        }

        public override short AsInt16()
        {
            return (short)intValue;
        }

        public override int AsInt32()
        {
            return intValue;
        }

        public override long AsInt64()
        {
            return intValue;
        }

        public override char AsChar()
        {
            return (char)intValue;
        }

        public override byte AsByte()
        {
            return (byte)intValue;
        }

        public override ushort AsUInt16()
        {
            return (ushort)intValue;
        }

        public override uint AsUInt32()
        {
            return (uint)intValue;
        }

        /// <summary>
        /// The value is cast to uint first, so it is zero-extended: -1 gives 4294967295, not the
        /// 64-bit all-ones value.
        /// </summary>
        public override ulong AsUInt64()
        {
            return (uint)intValue;
        }

        public override float AsSingle()
        {
            return intValue;
        }

        public override double AsDouble()
        {
            return intValue;
        }

        public override nint AsIntPtr()
        {
            return new System.IntPtr(intValue);
        }

        /// <summary>
        /// As with AsUInt64, the value is zero-extended through uint, so -1 becomes 4294967295.
        /// </summary>
        public override nuint AsUIntPtr()
        {
            return new System.UIntPtr((uint)intValue);
        }

        /// <summary>
        /// Keeps the same bits in an unsigned wrapper, so -1 becomes a UInt32Value of 4294967295.
        /// </summary>
        public override VirtualMachine.StackValue ToUnsigned()
        {
            return new VirtualMachine.UInt32Value((uint)intValue);
        }
    }
}
