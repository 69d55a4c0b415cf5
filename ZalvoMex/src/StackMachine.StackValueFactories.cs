/*
 * Converts between stack values and CLR types. CreateWrapper re-wraps an existing stack value as
 * the wrapper class for a requested type, reading through this instance's accessor methods.
 * CreateTypedValue builds a wrapper from a plain object using System.Convert. Both test enum,
 * primitive type code, native integers, value types and pointers in a fixed order and fall back to
 * ObjectMessage, so the order of the tests decides which wrapper wins. The As* defaults convert
 * whatever GetValue returns, and SetFieldValue writes fields either through reflection or through
 * unmanaged memory.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class StackMachine
{
    private abstract partial class StackValue
    {
        /// <summary>
        /// The by-ref test comes first, so ref int yields a ByRefValue and not an Int32Value. The
        /// enum test must precede the switch, because GetTypeCode of an enum returns its underlying
        /// integer code.
        /// </summary>
        public virtual unsafe StackMachine.StackValue CreateWrapper(System.Type type)
        {
            if (type.IsByRef)
            {
                // The wrapper keeps the element type, e.g. int for int&, while the address comes
                // from this value's AsIntPtr.
                type = type.GetElementType();
                return new StackMachine.ByRefValue(type, AsIntPtr());
            }
            if (type.IsEnum)
            {
                object value = GetValue();
                // A value already of the requested enum type is kept as is.
                if (!(value is Enum) || value.GetType() != type)
                {
                    // Enum.ToObject accepts integral or enum values, e.g. boxed int 2 with
                    // typeof(DayOfWeek) gives DayOfWeek.Tuesday.
                    value = Enum.ToObject(type, value);
                }
                return new StackMachine.EnumValue(value);
            }
            // Only fixed-size primitives are handled here. Codes such as Decimal, DateTime, String
            // and Object fall through to the checks below.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return new StackMachine.BoolBox(AsBoolean());
                case TypeCode.Char:
                    return new StackMachine.CharValue(AsChar());
                case TypeCode.SByte:
                    return new StackMachine.SByteValue(AsSByte());
                case TypeCode.Byte:
                    return new StackMachine.ByteValue(ReadByteValue());
                case TypeCode.Int16:
                    return new StackMachine.ShortMessage(AsInt16());
                case TypeCode.UInt16:
                    return new StackMachine.ShortOperation(AsUInt16());
                case TypeCode.Int32:
                    return new StackMachine.Int32Value(ReadInt32Value());
                case TypeCode.UInt32:
                    return new StackMachine.UInt32Value(ReadUInt32Value());
                case TypeCode.Int64:
                    return new StackMachine.LongValue(AsInt64());
                case TypeCode.UInt64:
                    return new StackMachine.UInt64Value(AsUInt64());
                case TypeCode.Single:
                    return new StackMachine.FloatValue(ReadSingle());
                case TypeCode.Double:
                    return new StackMachine.DoubleValue(AsDouble());
            }
            if (type == typeof(IntPtr))
            {
                return new StackMachine.IntPtrValue(AsIntPtr());
            }
            if (type == typeof(UIntPtr))
            {
                IntPtr pointer = AsIntPtr();
                // The UIntPtr is built from the raw void* so the bit pattern of the address is
                // kept unchanged.
                return new StackMachine.UIntPtrValue((UIntPtr)pointer.ToPointer());
            }
            // This case wraps the stack value itself rather than its contents.
            if (type == typeof(StackMachine.BarrierAccessor))
            {
                return new StackMachine.BarrierAccessor(this);
            }
            // Any remaining struct, such as decimal, DateTime or a user struct, is wrapped in a
            // ReflectedValue with the requested type.
            if (type.IsValueType)
            {
                return new StackMachine.ReflectedValue(type, GetValue());
            }
            // Reflection does not report pointer types like int* as value types, so they reach
            // this check and are stored as native addresses.
            if (type.IsPointer)
            {
                return new StackMachine.IntPtrValue(AsIntPtr());
            }
            return new StackMachine.ObjectMessage(GetValue());
        }
        /// <summary>
        /// Unlike CreateWrapper, there is no by-ref case. A null value becomes 0 or false in the
        /// Convert cases, and out-of-range input throws OverflowException, e.g. 300 requested as
        /// Byte.
        /// </summary>
        public static unsafe StackMachine.StackValue CreateTypedValue(object value, System.Type type)
        {
            if (type.IsEnum)
            {
                // Only non-enum values go through Enum.ToObject.
                if (!(value is Enum))
                {
                    value = Enum.ToObject(type, value);
                }
                return new StackMachine.EnumValue(value);
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return new StackMachine.BoolBox(System.Convert.ToBoolean(value));
                case TypeCode.Char:
                    return new StackMachine.CharValue(System.Convert.ToChar(value));
                case TypeCode.SByte:
                    return new StackMachine.SByteValue(System.Convert.ToSByte(value));
                case TypeCode.Byte:
                    return new StackMachine.ByteValue(System.Convert.ToByte(value));
                case TypeCode.Int16:
                    return new StackMachine.ShortMessage(System.Convert.ToInt16(value));
                case TypeCode.UInt16:
                    return new StackMachine.ShortOperation(System.Convert.ToUInt16(value));
                case TypeCode.Int32:
                    return new StackMachine.Int32Value(System.Convert.ToInt32(value));
                case TypeCode.UInt32:
                    return new StackMachine.UInt32Value(System.Convert.ToUInt32(value));
                case TypeCode.Int64:
                    return new StackMachine.LongValue(System.Convert.ToInt64(value));
                case TypeCode.UInt64:
                    return new StackMachine.UInt64Value(System.Convert.ToUInt64(value));
                case TypeCode.Single:
                    return new StackMachine.FloatValue(System.Convert.ToSingle(value));
                case TypeCode.Double:
                    return new StackMachine.DoubleValue(System.Convert.ToDouble(value));
            }
            if (type == typeof(IntPtr))
            {
                // An unboxing cast: the value must be a boxed IntPtr, and a boxed long or a null
                // throws.
                return new StackMachine.IntPtrValue((IntPtr)value);
            }
            if (type == typeof(UIntPtr))
            {
                return new StackMachine.UIntPtrValue((UIntPtr)value);
            }
            if (type.IsValueType)
            {
                return new StackMachine.ReflectedValue(type, value);
            }
            if (type.IsPointer)
            {
                // Reflection boxes pointers as System.Reflection.Pointer, and Unbox yields the
                // void* that is stored as an IntPtr.
                return new StackMachine.IntPtrValue(new IntPtr(System.Reflection.Pointer.Unbox(value)));
            }
            // The requested type is itself a wrapper class here. These checks follow IsValueType
            // and IsPointer, so they are reached only for reference types.
            if (type == typeof(StackMachine.NativeHandleValue))
            {
                return new StackMachine.NativeHandleValue((IntPtr)value);
            }
            if (type == typeof(StackMachine.NativeIntValue))
            {
                return new StackMachine.NativeIntValue((IntPtr)value);
            }
            if (type == typeof(StackMachine.ObjectValue))
            {
                return new StackMachine.ObjectValue(value);
            }
            if (type == typeof(StackMachine.AccessorHolder))
            {
                return new StackMachine.AccessorHolder(value);
            }
            return new StackMachine.ObjectMessage(value);
        }
        /// <summary>
        /// Each As* default converts GetValue through System.Convert, e.g. the string "true" gives
        /// true, while an unconvertible object throws.
        /// </summary>
        public virtual bool AsBoolean()
        {
            return System.Convert.ToBoolean(GetValue());
        }
        /// <summary>
        /// The base version always throws, so only subclasses that override it support
        /// invalidation.
        /// </summary>
        public virtual StackMachine.StackValue Invalidate()
        {
            throw new InvalidOperationException();
        }
        public virtual ulong AsUInt64()
        {
            return System.Convert.ToUInt64(GetValue());
        }
        public virtual void SetFieldValue(System.Reflection.FieldInfo field, object value)
        {
            object target = GetValue();
            // A primitive target combined with a struct field is read as an address. The struct is
            // copied out with PtrToStructure, the field is set on that boxed copy, and the copy is
            // written back with StructureToPtr; fDeleteOld is false, so nothing at the address is
            // freed first. Skipping the write-back would lose the change.
            if (target != null && field.DeclaringType.IsValueType && target.GetType().IsPrimitive)
            {
                IntPtr ptr = AsIntPtr();
                target = Marshal.PtrToStructure(ptr, field.DeclaringType);
                field.SetValue(target, value);
                Marshal.StructureToPtr(target, ptr, false);
                return;
            }
            // A null target suits static fields. If GetValue returned a boxed struct, only that
            // box changes.
            field.SetValue(target, value);
        }
        public virtual long AsInt64()
        {
            return System.Convert.ToInt64(GetValue());
        }
        public virtual char AsChar()
        {
            return System.Convert.ToChar(GetValue());
        }
        public virtual short AsInt16()
        {
            return System.Convert.ToInt16(GetValue());
        }
        public virtual double AsDouble()
        {
            return System.Convert.ToDouble(GetValue());
        }
        public virtual ushort AsUInt16()
        {
            return System.Convert.ToUInt16(GetValue());
        }
        public virtual sbyte AsSByte()
        {
            return System.Convert.ToSByte(GetValue());
        }
    }
}
