/*
 * Converts between plain CLR objects and StackValue wrappers, picking a wrapper class from a
 * target Type. Wrap builds a wrapper directly from a boxed object. WrapType turns an existing
 * wrapper into a wrapper of another type, using its conversion methods and its GetValue and
 * GetNativePointer results. Both test enums first, then primitive type codes, then pointer-sized,
 * value, pointer and specific wrapper types, and fall back to ObjectValue. SetField assigns a
 * field either by reflection on the held object or through the value's native pointer.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class ValueEmitter
{
    private abstract partial class StackValue
    {
        public static unsafe StackValue Wrap(object value, Type type)
        {
            // Enums must be tested before the TypeCode switch, because Type.GetTypeCode reports an
            // enum's underlying integer code and would otherwise wrap it as a plain number.
            if (type.IsEnum)
            {
                if (!(value is Enum))
                {
                    // A boxed underlying number, such as the int 2 passed with an enum type,
                    // becomes the enum member with that value.
                    value = Enum.ToObject(type, value);
                }
                return new RawValue(value);
            }

            // Each case converts with Convert, so a long 5 passed with typeof(int) becomes
            // IntValue(5), while an out-of-range value throws OverflowException.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return new BooleanValue(Convert.ToBoolean(value));
                case TypeCode.Char:
                    return new CharValue(Convert.ToChar(value));
                case TypeCode.SByte:
                    return new SByteValue(Convert.ToSByte(value));
                case TypeCode.Byte:
                    return new ByteValue(Convert.ToByte(value));
                case TypeCode.Int16:
                    return new ShortMessage(Convert.ToInt16(value));
                case TypeCode.UInt16:
                    return new UInt16Value(Convert.ToUInt16(value));
                case TypeCode.Int32:
                    return new IntValue(Convert.ToInt32(value));
                case TypeCode.UInt32:
                    return new UInt32Value(Convert.ToUInt32(value));
                case TypeCode.Int64:
                    return new LongValue(Convert.ToInt64(value));
                case TypeCode.UInt64:
                    return new UInt64Value(Convert.ToUInt64(value));
                case TypeCode.Single:
                    return new FloatValue(Convert.ToSingle(value));
                case TypeCode.Double:
                    return new DoubleValue(Convert.ToDouble(value));
            }

            // IntPtr and UIntPtr report TypeCode.Object, so they are tested here, before the
            // general value-type test that would also match them.
            if (type == typeof(IntPtr))
            {
                return new BinaryOps((IntPtr)value);
            }
            if (type == typeof(UIntPtr))
            {
                return new NativeUIntValue((UIntPtr)value);
            }
            // Any remaining value type, such as a struct, is wrapped together with its Type.
            if (type.IsValueType)
            {
                return new EnumValue(type, value);
            }
            if (type.IsPointer)
            {
                // Pointer.Unbox reads the address out of a boxed System.Reflection.Pointer, so for
                // pointer types the value must be boxed that way.
                return new BinaryOps(new IntPtr(Pointer.Unbox(value)));
            }
            // These tests compare exact types, so a subclass of one of these wrapper types falls
            // through to ObjectValue.
            if (type == typeof(NativeAccessor))
            {
                return new NativeAccessor((IntPtr)value);
            }
            if (type == typeof(PointerValue))
            {
                return new PointerValue((IntPtr)value);
            }
            if (type == typeof(GcHandleReflection))
            {
                return new GcHandleReflection(value);
            }
            if (type == typeof(ClassValue))
            {
                return new ClassValue(value);
            }
            return new ObjectValue(value);
        }

        /// <summary>
        /// By default, each conversion boxes through GetValue and then uses Convert. It throws
        /// InvalidCastException for a value that is not IConvertible and OverflowException for one
        /// that is out of range.
        /// </summary>
        public virtual double AsDouble()
        {
            return Convert.ToDouble(GetValue());
        }

        public virtual bool AsBoolean()
        {
            return Convert.ToBoolean(GetValue());
        }

        public virtual long AsInt64()
        {
            return Convert.ToInt64(GetValue());
        }

        public virtual ushort AsUInt16()
        {
            return Convert.ToUInt16(GetValue());
        }

        public virtual sbyte AsSByte()
        {
            return Convert.ToSByte(GetValue());
        }

        public virtual unsafe StackValue WrapType(Type type)
        {
            if (type.IsByRef)
            {
                type = type.GetElementType();
                // A by-ref type is wrapped with its element type and this value's address from
                // GetNativePointer, not with the value itself.
                return new ByRefValue(type, GetNativePointer());
            }

            if (type.IsEnum)
            {
                object value = GetValue();
                // The value is rebuilt when it is a plain number or an enum of another type,
                // keeping the same underlying number.
                if (!(value is Enum) || value.GetType() != type)
                {
                    value = Enum.ToObject(type, value);
                }
                return new RawValue(value);
            }

            // This mirrors the switch in Wrap, but reads the value through this wrapper's virtual
            // conversion methods.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return new BooleanValue(AsBoolean());
                case TypeCode.Char:
                    return new CharValue(AsChar());
                case TypeCode.SByte:
                    return new SByteValue(AsSByte());
                case TypeCode.Byte:
                    return new ByteValue(ToByte());
                case TypeCode.Int16:
                    return new ShortMessage(AsInt16());
                case TypeCode.UInt16:
                    return new UInt16Value(AsUInt16());
                case TypeCode.Int32:
                    return new IntValue(AsInt32());
                case TypeCode.UInt32:
                    return new UInt32Value(AsUInt32());
                case TypeCode.Int64:
                    return new LongValue(AsInt64());
                case TypeCode.UInt64:
                    return new UInt64Value(ToUInt642());
                case TypeCode.Single:
                    return new FloatValue(ToSingle());
                case TypeCode.Double:
                    return new DoubleValue(AsDouble());
            }

            if (type == typeof(IntPtr))
            {
                return new BinaryOps(GetNativePointer());
            }
            if (type == typeof(UIntPtr))
            {
                IntPtr pointer = GetNativePointer();
                // Casting through a void pointer keeps the address bits unchanged instead of
                // interpreting them as a signed number.
                return new NativeUIntValue((UIntPtr)pointer.ToPointer());
            }
            if (type == typeof(BarrierWrapper))
            {
                return new BarrierWrapper(this);
            }
            if (type.IsValueType)
            {
                return new EnumValue(type, GetValue());
            }
            if (type.IsPointer)
            {
                return new BinaryOps(GetNativePointer());
            }
            return new ObjectValue(GetValue());
        }

        public virtual void SetField(FieldInfo field, object fieldValue)
        {
            object target = GetValue();
            // When a primitive holds the storage of a struct, FieldInfo.SetValue cannot take the
            // primitive as its target. The struct is instead read from the native pointer, its
            // field is set on that copy, and the copy is written back.
            if (target != null && field.DeclaringType.IsValueType && target.GetType().IsPrimitive)
            {
                IntPtr pointer = GetNativePointer();
                target = Marshal.PtrToStructure(pointer, field.DeclaringType);
                field.SetValue(target, fieldValue);
                // Passing false skips freeing any old contents at the pointer before they are
                // overwritten.
                Marshal.StructureToPtr(target, pointer, false);
                return;
            }
            // A null target is accepted here only for static fields; for an instance field,
            // SetValue throws TargetException.
            field.SetValue(target, fieldValue);
        }

        public virtual char AsChar()
        {
            return Convert.ToChar(GetValue());
        }

        /// <summary>
        /// The default is empty, so wrappers with nothing to release need not override it.
        /// </summary>
        public virtual void Release()
        {
        }

        public virtual int AsInt32()
        {
            return Convert.ToInt32(GetValue());
        }
    }
}
