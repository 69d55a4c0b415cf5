/*
 * Nested accessor types that let the stack machine read and write a value wherever it lives:
 * behind a raw address (ByRefValueAccessor), as a double it owns (DoubleValue), in a generic box
 * (BoxedValue), in an array slot (ArrayElementAccessor), or behind a native pointer
 * (HandleAccessor, NativeBufferAccessor). When the incoming value is itself a StackValue, the
 * by-ref and array setters first convert it to the destination type with WrapAs(...).GetValue().
 * Only after that do they store it. Integer stores are then narrowed with Convert, so a value that
 * does not fit raises OverflowException instead of being truncated.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

public partial class StackMachine
{
    private sealed partial class ByRefValueAccessor : StackValue
    {
        /// <summary>
        /// Creates the per-type cache of CachedWrapper delegates once, before any instance is used;
        /// all instances share it.
        /// </summary>
        static ByRefValueAccessor()
        {
            converterCache = new ConcurrentDictionary<Type, CachedWrapper>();
        }

        public override unsafe void SetValue(object value)
        {
            // Converting a stack value to targetType first means the raw write below receives a
            // value of the width the slot expects.
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                value = stackValue.WrapAs(targetType).GetValue();
            }

            // Value types are copied in through Marshal.StructureToPtr, except char and bool,
            // which are written through the typed switch below to keep their managed layout.
            if (targetType.IsValueType && targetType != typeof(char) && targetType != typeof(bool))
            {
                // Passing false means nothing already stored at the address is released before the
                // bytes are overwritten.
                Marshal.StructureToPtr(value, address, false);
                return;
            }

            // Primitives are written through a pointer of the exact slot width; each Convert call
            // throws OverflowException on out-of-range input, e.g. 300 into a Byte slot.
            void* pointer = address.ToPointer();
            switch (Type.GetTypeCode(targetType))
            {
                case TypeCode.Boolean:
                    *(bool*)pointer = Convert.ToBoolean(value);
                    break;
                case TypeCode.Char:
                    *(char*)pointer = Convert.ToChar(value);
                    break;
                case TypeCode.SByte:
                    *(sbyte*)pointer = Convert.ToSByte(value);
                    break;
                case TypeCode.Byte:
                    *(byte*)pointer = Convert.ToByte(value);
                    break;
                case TypeCode.Int16:
                    *(short*)pointer = Convert.ToInt16(value);
                    break;
                case TypeCode.UInt16:
                    *(ushort*)pointer = Convert.ToUInt16(value);
                    break;
                case TypeCode.Int32:
                    *(int*)pointer = Convert.ToInt32(value);
                    break;
                case TypeCode.UInt32:
                    *(int*)pointer = unchecked((int)Convert.ToUInt32(value));
                    break;
                case TypeCode.Int64:
                    *(long*)pointer = Convert.ToInt64(value);
                    break;
                case TypeCode.UInt64:
                    *(long*)pointer = unchecked((long)Convert.ToUInt64(value));
                    break;
                case TypeCode.Single:
                    *(float*)pointer = Convert.ToSingle(value);
                    break;
                case TypeCode.Double:
                    *(double*)pointer = Convert.ToDouble(value);
                    break;
                default:
                    // DateTime and Decimal are value types and were already written by
                    // StructureToPtr above, so this case is reached by reference types such as
                    // String or Object.
                    throw new ArgumentException();
            }
        }

        public override StackValue Duplicate()
        {
            // The copy points at the same address, so writes through either accessor are seen by
            // both.
            return new ByRefValueAccessor(targetType, address);
        }

        public override unsafe int AsInt32()
        {
            // These typed reads ignore targetType and reinterpret the bytes at the address;
            // AsInt32 on an Int64 slot reads only the first four bytes, the low half on
            // little-endian machines.
            return *(int*)address.ToPointer();
        }

        public override IntPtr AsNativeInt()
        {
            // When Mode equals 4, four bytes are read and sign-extended into the IntPtr; otherwise
            // eight bytes are read.
            long raw = Mode == 4 ? AsInt32() : AsInt64();
            return new IntPtr(raw);
        }

        public override unsafe ulong AsUInt64()
        {
            // The eight bytes are read as signed and reinterpreted unchanged, so -1 becomes
            // 18446744073709551615.
            return unchecked((ulong)*(long*)address.ToPointer());
        }

        public override unsafe long AsInt64()
        {
            return *(long*)address.ToPointer();
        }

        public override unsafe char AsChar()
        {
            return (char)*(ushort*)address.ToPointer();
        }

        public override unsafe object GetValue()
        {
            // Char and bool are read through the typed switch below, as SetValue writes them.
            if (targetType.IsValueType && targetType != typeof(char) && targetType != typeof(bool))
            {
                // PtrToStructure builds and returns a new boxed instance from the bytes at the
                // address.
                return Marshal.PtrToStructure(address, targetType);
            }

            void* pointer = address.ToPointer();
            switch (Type.GetTypeCode(targetType))
            {
                case TypeCode.Boolean:
                    return *(bool*)pointer;
                case TypeCode.Char:
                    // Char is read as two bytes, mirroring the Char case in SetValue.
                    return (char)*(ushort*)pointer;
                case TypeCode.SByte:
                    return *(sbyte*)pointer;
                case TypeCode.Byte:
                    return *(byte*)pointer;
                case TypeCode.Int16:
                    return *(short*)pointer;
                case TypeCode.UInt16:
                    return *(ushort*)pointer;
                case TypeCode.Int32:
                    return *(int*)pointer;
                case TypeCode.UInt32:
                    return *(uint*)pointer;
                case TypeCode.Int64:
                    return *(long*)pointer;
                case TypeCode.UInt64:
                    // Read as long and reinterpreted, mirroring the UInt64 write in SetValue, so a
                    // stored -1 comes back as ulong.MaxValue.
                    return unchecked((ulong)*(long*)pointer);
                case TypeCode.Single:
                    return *(float*)pointer;
                case TypeCode.Double:
                    return *(double*)pointer;
                default:
                    throw new ArgumentException();
            }
        }

        public override unsafe double AsDouble()
        {
            return *(double*)address.ToPointer();
        }

        public override unsafe ushort AsUInt16()
        {
            return *(ushort*)address.ToPointer();
        }

        public override unsafe float ToSingle()
        {
            return *(float*)address.ToPointer();
        }

        public override unsafe byte ToByte()
        {
            return *(byte*)address.ToPointer();
        }

        public override unsafe sbyte AsSByte()
        {
            return *(sbyte*)address.ToPointer();
        }

        public override unsafe uint AsUInt32()
        {
            return *(uint*)address.ToPointer();
        }

        public override unsafe short AsInt16()
        {
            return *(short*)address.ToPointer();
        }

        /// <summary>
        /// Delegate shape held in converterCache: one pointer to the source data and one to the
        /// target.
        /// </summary>
        private unsafe delegate void CachedWrapper(void* source, void* target);
    }

    private sealed class DoubleValue : NumericBase
    {
        /// <summary>
        /// The double is owned by this instance; Duplicate copies it, so the copies never alias.
        /// </summary>
        private double value;

        public DoubleValue(double value)
        {
            this.value = value;
        }

        public override char AsChar()
        {
            // Double-to-integer casts truncate toward zero, so 65.9 becomes 65 and then 'A'.
            // Out-of-range values give an unspecified result in the default unchecked context.
            return (char)(ushort)value;
        }

        public override uint AsUInt32()
        {
            return (uint)value;
        }

        public override long AsInt64()
        {
            return (long)value;
        }

        public override short AsInt16()
        {
            return (short)value;
        }

        public override float ToSingle()
        {
            return (float)value;
        }

        public override ulong AsUInt64()
        {
            return (ulong)value;
        }

        public override bool ToBoolean()
        {
            // True for any nonzero value, so 0.5 yields true.
            return Convert.ToBoolean(value);
        }

        public override StackValue Duplicate()
        {
            return new DoubleValue(value);
        }

        public override byte ToByte()
        {
            return (byte)value;
        }

        public override int AsInt32()
        {
            return (int)value;
        }

        public override sbyte AsSByte()
        {
            return (sbyte)value;
        }

        public override void SetValue(object newValue)
        {
            StackValue stackValue = newValue as StackValue;
            if (stackValue != null)
            {
                // Other stack values are converted through their own AsDouble.
                value = stackValue.AsDouble();
            }
            else
            {
                // This unboxing needs a boxed double exactly; a boxed int or float throws
                // InvalidCastException.
                value = (double)newValue;
            }
        }

        public override double AsDouble()
        {
            return value;
        }

        public override ushort AsUInt16()
        {
            return (ushort)value;
        }

        public override object GetValue()
        {
            return value;
        }
    }

    private struct BoxedValue<T> : Accessor
    {
        /// <summary>
        /// Holds one value of type T. Through the Accessor interface, GetValue boxes it and Accept
        /// replaces it.
        /// </summary>
        private T value;

        public BoxedValue(T value)
        {
            this.value = value;
        }

        public object GetValue()
        {
            return value;
        }

        public Accessor Clone()
        {
            // The clone starts from the current value. Later Accept calls on either one do not
            // reach the other.
            return new BoxedValue<T>(value);
        }

        public Type GetTargetType()
        {
            return typeof(T);
        }

        public void Accept(object newValue)
        {
            // Throws InvalidCastException when newValue is not a T.
            value = (T)newValue;
        }
    }

    private sealed class ArrayElementAccessor : StackValue
    {
        /// <summary>
        /// Per-element-type store delegates, shared by all instances.
        /// </summary>
        private static ConcurrentDictionary<Type, ArrayStoreDelegate> converterCache = new ConcurrentDictionary<Type, ArrayStoreDelegate>();

        private Array array;
        private int index;

        public ArrayElementAccessor(object array, int index)
        {
            // The cast throws InvalidCastException for a non-array. The index is not checked here,
            // so a bad index surfaces later as IndexOutOfRangeException from GetValue or SetValue.
            this.array = (Array)array;
            this.index = index;
        }

        public override void SetValue(object value)
        {
            // The element type comes from the array's runtime type on every store, so a string[]
            // held as object[] still yields String.
            Type elementType = array.GetType().GetElementType();

            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                value = stackValue.WrapAs(elementType).GetValue();
            }

            // Explicit narrowing lets, for example, a boxed long 5 go into an int[] slot, which
            // Array.SetValue alone would reject. Bool, floating-point and other element types are
            // passed to Array.SetValue unchanged.
            switch (Type.GetTypeCode(elementType))
            {
                case TypeCode.Char:
                    value = Convert.ToChar(value);
                    break;
                case TypeCode.SByte:
                    value = Convert.ToSByte(value);
                    break;
                case TypeCode.Byte:
                    value = Convert.ToByte(value);
                    break;
                case TypeCode.Int16:
                    value = Convert.ToInt16(value);
                    break;
                case TypeCode.UInt16:
                    value = Convert.ToUInt16(value);
                    break;
                case TypeCode.Int32:
                    value = Convert.ToInt32(value);
                    break;
                case TypeCode.UInt32:
                    value = Convert.ToUInt32(value);
                    break;
                case TypeCode.Int64:
                    value = Convert.ToInt64(value);
                    break;
                case TypeCode.UInt64:
                    value = Convert.ToUInt64(value);
                    break;
            }

            array.SetValue(value, index);
        }

        public override StackValue Duplicate()
        {
            // Returns the same instance, so every duplicate shares the array and index.
            return this;
        }

        public override IntPtr AsNativeInt()
        {
            // The computed address stays valid only while the array is pinned; this call does not
            // pin it.
            return Marshal.UnsafeAddrOfPinnedArrayElement(array, index);
        }

        public override StackValue CloneAccessor()
        {
            // Builds a wrapper from the element's current value and the array's element type,
            // instead of another accessor on the slot.
            return StackValue.CreateWrapper(GetValue(), array.GetType().GetElementType());
        }

        public override object GetValue()
        {
            return array.GetValue(index);
        }

        /// <summary>
        /// Delegate shape held in converterCache: a source pointer plus the destination array and
        /// index.
        /// </summary>
        internal unsafe delegate void ArrayStoreDelegate(void* source, Array array, int index);
    }

    private class HandleAccessor : StackValue
    {
        private NativeHandle handle;

        public unsafe HandleAccessor(IntPtr pointer)
        {
            // The raw pointer is kept inside a NativeHandle; every later read and write goes
            // through it.
            handle = new NativeHandle(pointer.ToPointer());
        }

        public override unsafe StackValue Duplicate()
        {
            // The duplicate is a NativeBufferAccessor over the same pointer, not another
            // HandleAccessor.
            return new NativeBufferAccessor((IntPtr)handle.GetPointer());
        }

        public override object GetValue()
        {
            // This accessor is write-only: GetValue always throws, and values go in only through
            // SetValue.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The argument must be a StackValue, or the cast throws InvalidCastException. The value
        /// writes itself to the handle's pointer, with null as the second argument.
        /// </summary>
        public override unsafe void SetValue(object value)
        {
            ((StackValue)value).WritePointer(handle.GetPointer(), null);
        }
    }

    private partial class NativeBufferAccessor : StackValue
    {
        private NativeHandle context;
        private static ConcurrentDictionary<Type, ElementWriter> converterCache;

        public override object GetValue()
        {
            // Reading is delegated entirely to the NativeHandle held in context.
            return context.ReadValue();
        }
    }
}
