/*
 * Evaluation-stack values for an IL interpreter, built on an abstract StackValue whose default
 * conversions all read GetValue and pass the result through System.Convert. FromObject chooses a
 * concrete subclass from a declared type, and callers use Snapshot to copy a stack slot.
 * ConvertedValue forwards every numeric read and each write to the value it wraps. BoxedField
 * reads and writes through a ReaderBase stored in a reflected field of an owner object.
 * ResourceReleaser keeps a stack of unmanaged blocks that stay allocated until FreeAll is called.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class IlInterpreter
{
    private sealed partial class ConvertedValue : StackValue
    {
        /// <summary>
        /// Builds a new wrapper around the same inner reference; inner is not snapshotted itself,
        /// so the copy and the original still share it.
        /// </summary>
        public override StackValue Snapshot()
        {
            return new ConvertedValue(inner, level);
        }

        /// <summary>
        /// These overrides bypass the base class's Convert-based path and hand each conversion to
        /// inner.
        /// </summary>
        public override int AsInt32()
        {
            return inner.AsInt32();
        }

        public override void WriteValue(object value)
        {
            inner.WriteValue(value);
        }

        public override long AsInt64()
        {
            return inner.AsInt64();
        }

        public override char AsChar()
        {
            return inner.AsChar();
        }

        public override byte AsByte()
        {
            return inner.AsByte();
        }

        public override short AsInt16()
        {
            return inner.AsInt16();
        }

        public override IntPtr AsIntPtr()
        {
            return inner.AsIntPtr();
        }

        public override float AsSingle()
        {
            return inner.AsSingle();
        }

        public override double GetDouble()
        {
            return inner.GetDouble();
        }

        public override sbyte AsSByte()
        {
            return inner.AsSByte();
        }
    }

    /// <summary>
    /// The field is re-read on every access, so if the owner's field is given a new ReaderBase,
    /// later reads and writes use the new one.
    /// </summary>
    private sealed class BoxedField : StackValue
    {
        private object owner;
        private FieldInfo field;

        public override object GetValue()
        {
            return ((ReaderBase)field.GetValue(owner)).GetValue();
        }

        /// <summary>
        /// A non-null value is re-wrapped by its runtime type, so a boxed int 5 becomes the same
        /// wrapper FromObject gives for Int32. Null has no runtime type, so it becomes an
        /// ObjectValue instead.
        /// </summary>
        public override StackValue Box()
        {
            object value = ((ReaderBase)field.GetValue(owner)).GetValue();
            if (value != null)
            {
                return StackValue.FromObject(value, value.GetType());
            }
            return new ObjectValue(value);
        }

        /// <summary>
        /// A StackValue argument is unwrapped first, so the reader always receives the raw object
        /// rather than a wrapper.
        /// </summary>
        public override void WriteValue(object value)
        {
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                value = stackValue.GetValue();
            }
            ((ReaderBase)field.GetValue(owner)).SetValue(value);
        }

        /// <summary>
        /// Returns itself, so every copy aliases the same field slot and a write through one copy
        /// is seen by all of them.
        /// </summary>
        public override StackValue Snapshot()
        {
            return this;
        }
    }

    /// <summary>
    /// Each SetValue pushes a new block, and GetValue returns the block pushed last.
    /// </summary>
    private sealed class ResourceReleaser : ReaderBase
    {
        private ItemList<IntPtr> pointers;

        public ResourceReleaser()
        {
            pointers = new ItemList<IntPtr>();
        }

        /// <summary>
        /// The value is the block size in bytes and must be a boxed IntPtr; any other boxed type
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public override void SetValue(object value)
        {
            pointers.Add(Marshal.AllocHGlobal((IntPtr)value));
        }

        /// <summary>
        /// Frees blocks in reverse order of adding until the list is empty. Pointers added through
        /// FillPointers are freed with FreeHGlobal too.
        /// </summary>
        public void FreeAll()
        {
            while (pointers.Count() != 0)
            {
                Marshal.FreeHGlobal(pointers.RemoveLast());
            }
        }

        public void FillPointers(IntPtr pointer)
        {
            pointers.Add(pointer);
        }

        public override object GetValue()
        {
            return pointers.PeekLast();
        }
    }

    private abstract partial class StackValue
    {
        public static readonly MethodInfo CachedConvertMethod;
        public static readonly int CachedHashCode;

        protected StackValue()
        {
        }

        public abstract object GetValue();

        public abstract StackValue Snapshot();

        public abstract void WriteValue(object value);

        /// <summary>
        /// When the slot holds a primitive but the field belongs to a struct, the primitive is
        /// taken as an address. The struct is copied out of memory at AsIntPtr and the field is
        /// read from that copy, so the subclass must override AsIntPtr.
        /// </summary>
        public virtual object ReadField(FieldInfo field)
        {
            object target = GetValue();
            if (target != null && field.DeclaringType.IsValueType && target.GetType().IsPrimitive)
            {
                target = Marshal.PtrToStructure(AsIntPtr(), field.DeclaringType);
            }
            return field.GetValue(target);
        }

        public virtual char AsChar()
        {
            return Convert.ToChar(GetValue());
        }

        public virtual long AsInt64()
        {
            return Convert.ToInt64(GetValue());
        }

        public virtual short AsInt16()
        {
            return Convert.ToInt16(GetValue());
        }

        /// <summary>
        /// Box, AsIntPtr and WriteUnmanaged throw unless a subclass overrides them.
        /// </summary>
        public virtual StackValue Box()
        {
            throw new InvalidOperationException();
        }

        public virtual IntPtr AsIntPtr()
        {
            throw new InvalidOperationException();
        }

        public virtual uint AsUInt32()
        {
            return Convert.ToUInt32(GetValue());
        }

        public virtual byte AsByte()
        {
            return Convert.ToByte(GetValue());
        }

        public virtual ulong AsUInt64()
        {
            return Convert.ToUInt64(GetValue());
        }

        public virtual ushort AsUInt16()
        {
            return Convert.ToUInt16(GetValue());
        }

        public virtual float AsSingle()
        {
            return Convert.ToSingle(GetValue());
        }

        public virtual sbyte AsSByte()
        {
            return Convert.ToSByte(GetValue());
        }

        /// <summary>
        /// Uses the same address case as ReadField, but the field is set on the boxed struct copy,
        /// so the copy must then be written back with StructureToPtr. Passing false means the old
        /// contents are overwritten without being released first.
        /// </summary>
        public virtual void WriteField(FieldInfo field, object value)
        {
            object target = GetValue();
            if (target != null && field.DeclaringType.IsValueType && target.GetType().IsPrimitive)
            {
                IntPtr pointer = AsIntPtr();
                target = Marshal.PtrToStructure(pointer, field.DeclaringType);
                field.SetValue(target, value);
                Marshal.StructureToPtr(target, pointer, false);
                return;
            }
            field.SetValue(target, value);
        }

        public virtual unsafe void WriteUnmanaged(void* destination, Type type)
        {
            throw new InvalidOperationException();
        }

        public virtual bool IsNullable()
        {
            return false;
        }

        /// <summary>
        /// Enums are checked first because GetTypeCode reports an enum's underlying type. Passing a
        /// raw integer through Enum.ToObject means the wrapper holds an enum-typed value.
        /// </summary>
        public static unsafe StackValue FromObject(object value, Type type)
        {
            if (type.IsEnum)
            {
                if (!(value is Enum))
                {
                    value = Enum.ToObject(type, value);
                }
                return new ManagedWrapper(value);
            }

            // Each case converts to the exact target type. For example, a short 7 declared as
            // Int32 goes through Convert.ToInt32 and becomes an IntValue holding 7.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return new BoolValue(Convert.ToBoolean(value));
                case TypeCode.Char:
                    return new CharBox(Convert.ToChar(value));
                case TypeCode.SByte:
                    return new SByteValue(Convert.ToSByte(value));
                case TypeCode.Byte:
                    return new ByteValue(Convert.ToByte(value));
                case TypeCode.Int16:
                    return new ShortValue(Convert.ToInt16(value));
                case TypeCode.UInt16:
                    return new UShortValue(Convert.ToUInt16(value));
                case TypeCode.Int32:
                    return new IntValue(Convert.ToInt32(value));
                case TypeCode.UInt32:
                    return new UInt32Box(Convert.ToUInt32(value));
                case TypeCode.Int64:
                    return new LongValue(Convert.ToInt64(value));
                case TypeCode.UInt64:
                    return new UInt64Box(Convert.ToUInt64(value));
                case TypeCode.Single:
                    return new FloatValue(Convert.ToSingle(value));
                case TypeCode.Double:
                    return new DoubleValue(Convert.ToDouble(value));
            }

            // IntPtr and UIntPtr are value types, so they must be matched before the IsValueType
            // branch or they would become ObjectProxy.
            if (type == typeof(IntPtr))
            {
                return new ValueOps((IntPtr)value);
            }
            if (type == typeof(UIntPtr))
            {
                return new UIntPtrBox((UIntPtr)value);
            }
            if (type.IsValueType)
            {
                return new ObjectProxy(type, value);
            }
            // Pointer-typed values arrive boxed as System.Reflection.Pointer, so they are unboxed
            // to an address first.
            if (type.IsPointer)
            {
                return new ValueOps(new IntPtr(Pointer.Unbox(value)));
            }
            if (type == typeof(NativePointer))
            {
                return new NativePointer((IntPtr)value);
            }
            if (type == typeof(HandleBox))
            {
                return new HandleBox((IntPtr)value);
            }
            if (type == typeof(PinnedHandle))
            {
                return new PinnedHandle(value);
            }
            if (type == typeof(OpaqueBox))
            {
                return new OpaqueBox(value);
            }
            // Any remaining type, including null values of reference types, becomes a plain
            // ObjectValue.
            return new ObjectValue(value);
        }

        /// <summary>
        /// Convert.ToInt32 throws OverflowException when a value is out of range and
        /// InvalidCastException when a value cannot be converted.
        /// </summary>
        public virtual int AsInt32()
        {
            return Convert.ToInt32(GetValue());
        }

        public virtual void Reset()
        {
        }
    }
}
