/*
 * Holds values and storage slots as Operand objects that convert on demand. CreateAccessor reads
 * the source operand through its As*, GetValue or GetIntPtr conversions and wraps the result in a
 * wrapper chosen by the requested Type, so a value held as one type can be used as another.
 * Wrappers keep a held operand, a signed byte, a boxed value of any value type, or one slot of an
 * array. ByteStreamReader walks a byte array with a cursor that each read moves forward. The
 * static constructor stores pointer size and a reflected method the first time Operand is used.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class OperandEmitter
{
    private abstract partial class Operand
    {
        /// <summary>
        /// Picks a wrapper for the requested type. The order of checks matters: by-ref comes first
        /// so a ref parameter gets an address and not a copy, and enums come before the TypeCode
        /// switch because GetTypeCode on an enum returns its underlying integral code and would
        /// lose the enum type.
        /// </summary>
        public virtual unsafe Operand CreateAccessor(Type type)
        {
            if (type.IsByRef)
            {
                // The element type and this operand's address are passed on, so the result reads
                // and writes through the address.
                return new PointerAccessor(type.GetElementType(), GetIntPtr());
            }
            if (type.IsEnum)
            {
                object value = GetValue();
                // Enum.ToObject accepts the underlying integral value. A value already of the
                // requested enum type is passed through.
                if (!(value is Enum) || value.GetType() != type)
                {
                    value = Enum.ToObject(type, value);
                }
                return new ActivatorValue(value);
            }
            // Only the twelve primitive codes listed here are handled; Decimal, DateTime, String
            // and Object fall through to the checks below.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return new BooleanValue(AsBoolean());
                case TypeCode.Char:
                    return new CharValue(AsChar());
                case TypeCode.SByte:
                    return new SByteValue(AsSByte());
                case TypeCode.Byte:
                    return new ByteValue(AsByte());
                case TypeCode.Int16:
                    return new Int16Value(AsInt16());
                case TypeCode.UInt16:
                    return new UInt16Value(AsUInt16());
                case TypeCode.Int32:
                    return new Int32Value(AsInt32());
                case TypeCode.UInt32:
                    return new UInt32Value(AsUInt32());
                case TypeCode.Int64:
                    return new LongMessage(AsInt64());
                case TypeCode.UInt64:
                    return new UInt64Value(AsUInt64());
                case TypeCode.Single:
                    return new SingleValue(AsSingle());
                case TypeCode.Double:
                    return new DoubleValue(AsDouble());
                default:
                    break;
            }
            // IntPtr and UIntPtr report TypeCode.Object, so the switch never matches them and they
            // need these explicit checks.
            if (type == typeof(IntPtr))
            {
                return new MessageFactory(GetIntPtr());
            }
            if (type == typeof(UIntPtr))
            {
                IntPtr pointer = GetIntPtr();
                // The bits of the address are reused unchanged as an unsigned value, with no range
                // check.
                return new NativeUIntValue((UIntPtr)pointer.ToPointer());
            }
            if (type == typeof(SelfAccessor))
            {
                return new SelfAccessor(this);
            }
            // Remaining structs, including decimal and DateTime, are boxed in a ProxyAccessor of
            // that exact type.
            if (type.IsValueType)
            {
                return new ProxyAccessor(type, GetValue());
            }
            if (type.IsPointer)
            {
                return new MessageFactory(GetIntPtr());
            }
            // Reference types and strings keep the raw value as it is.
            return new ObjectValue(GetValue());
        }

        /// <summary>
        /// The base class has no storage a pointer can be written into, so any operand that does
        /// not override this throws.
        /// </summary>
        public virtual unsafe void StorePointer(void* pointer, Type type)
        {
            throw new InvalidOperationException();
        }

        static unsafe Operand()
        {
            // 4 in a 32-bit process, 8 in a 64-bit one.
            DefaultFlags = IntPtr.Size;
            // Searches the public methods for one taking (void*, something); StorePointer matches
            // this shape. The first match is stored and the search stops.
            MethodInfo[] methods = typeof(Operand).GetMethods();
            for (int i = 0; i < methods.Length; i++)
            {
                MethodInfo method = methods[i];
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == 2 && parameters[0].ParameterType == typeof(void*))
                {
                    MethodCache2 = method;
                    return;
                }
            }
        }
    }

    private sealed class ObjectHolder : Operand
    {
        /// <summary>
        /// The operand held; SetValue throws InvalidCastException for any non-null value that is
        /// not an Operand.
        /// </summary>
        private Operand target;

        public override void SetValue(object value)
        {
            target = (Operand)value;
        }

        public override object GetValue()
        {
            return target;
        }

        /// <summary>
        /// Returns the held operand itself, so the clone and the holder refer to one object.
        /// </summary>
        public override Operand Clone()
        {
            return target;
        }
    }

    private sealed class SByteValue : NumericValue
    {
        private sbyte value;

        /// <summary>
        /// Unsigned views reinterpret the sign-extended bits: -1 gives 65535 here, 255 from AsByte,
        /// 4294967295 from AsUInt32 and 18446744073709551615 from AsUInt64, while the signed views
        /// keep -1.
        /// </summary>
        public override ushort AsUInt16()
        {
            return (ushort)value;
        }

        public override sbyte AsSByte()
        {
            return value;
        }

        public override Operand Clone()
        {
            return new Int32Value(value);
        }

        public override short AsInt16()
        {
            return value;
        }

        public override ulong AsUInt64()
        {
            return (ulong)value;
        }

        public override uint AsUInt32()
        {
            return (uint)value;
        }

        public override object GetValue()
        {
            return value;
        }

        public override long AsInt64()
        {
            return value;
        }

        public override byte AsByte()
        {
            return (byte)value;
        }

        /// <summary>
        /// An Operand supplies its own sbyte conversion. Any other value goes through
        /// Convert.ToSByte, which throws OverflowException outside -128..127 (200, for example) and
        /// gives 0 for null.
        /// </summary>
        public override void SetValue(object value)
        {
            Operand operand = value as Operand;
            if (operand != null)
            {
                this.value = operand.AsSByte();
                return;
            }
            this.value = Convert.ToSByte(value);
        }

        public override int AsInt32()
        {
            return value;
        }

        public SByteValue(sbyte value)
        {
            this.value = value;
        }
    }

    private class ProxyAccessor : Operand
    {
        /// <summary>
        /// The boxed value all reads, writes and pointer stores go through.
        /// </summary>
        private IBoxedValue inner;

        public ProxyAccessor(IBoxedValue inner)
        {
            this.inner = inner;
        }

        public override void SetValue(object value)
        {
            // An Operand is unwrapped to its raw value first, so the box receives a plain object.
            Operand operand = value as Operand;
            if (operand != null)
            {
                value = operand.GetValue();
            }
            inner.SetValue(value);
        }

        /// <summary>
        /// The type argument is ignored; the box knows its own type.
        /// </summary>
        public override unsafe void StorePointer(void* pointer, Type type)
        {
            inner.SetPointer(pointer);
        }

        public override object GetValue()
        {
            return inner.GetValue();
        }

        /// <summary>
        /// Asks the box for its own clone, so the new accessor gets its own IBoxedValue rather than
        /// this one's.
        /// </summary>
        public override Operand Clone()
        {
            return new ProxyAccessor(inner.Clone());
        }

        public ProxyAccessor(Type type, object value)
        {
            // For a DateTime request, for example, this builds BoxedValue<DateTime> and calls its
            // constructor with the given value.
            Type boxedType = typeof(BoxedValue<>).MakeGenericType(new Type[] { type });
            inner = (IBoxedValue)Activator.CreateInstance(boxedType, new object[] { value });
        }
    }

    private sealed class ArrayElementAccessor : Operand
    {
        private int index;
        private Array array;
        private static ConcurrentDictionary<Type, ElementWriter> setterCache = new ConcurrentDictionary<Type, ElementWriter>();

        public override Operand GetInner()
        {
            return Operand.CreateValue(GetValue(), array.GetType().GetElementType());
        }

        public override Operand Clone()
        {
            // Returns itself, so every clone still points at the same array slot.
            return this;
        }

        public override object GetValue()
        {
            return array.GetValue(index);
        }

        public override IntPtr GetIntPtr()
        {
            // Marshal.UnsafeAddrOfPinnedArrayElement needs the array to be pinned; the address
            // stays valid only as long as the array is pinned.
            return Marshal.UnsafeAddrOfPinnedArrayElement(array, index);
        }

        public override void SetValue(object value)
        {
            // A source operand is first converted to the element type through CreateAccessor.
            Type elementType = array.GetType().GetElementType();
            Operand operand = value as Operand;
            if (operand != null)
            {
                value = operand.CreateAccessor(elementType).GetValue();
            }
            // Array.SetValue accepts only widening conversions, so a boxed int 5 stored into a
            // byte[] would throw InvalidCastException. Convert narrows it to a byte instead, and
            // throws OverflowException for values out of range, such as 300 for a byte.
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

        internal unsafe delegate void ElementWriter(void* target, Array array, int index);
    }

    private sealed partial class ByteStreamReader
    {
        /// <summary>
        /// Read position in blob; every read starts here and moves it past the bytes it used.
        /// </summary>
        private int counter;
        private byte[] blob;

        public byte ReadByte()
        {
            return blob[counter++];
        }

        /// <summary>
        /// Decodes a packed unsigned integer whose length is set by the first byte. A clear top bit
        /// means one byte holding 0..127 (0x03 gives 3). Top bits 10 mean two bytes with 14 bits
        /// (0x80 0x80 gives 128). Any other first byte means four bytes with 29 bits (0xC0 0x00
        /// 0x40 0x00 gives 16384).
        /// </summary>
        public uint ReadUInt32()
        {
            uint result;
            byte first = blob[counter];
            if ((first & 0x80) == 0)
            {
                result = first & 0x7Fu;
                counter += 1;
            }
            else if ((first & 0x40) == 0)
            {
                result = ((first & 0x3Fu) << 8) + blob[counter + 1];
                counter += 2;
            }
            else
            {
                // The 0x1F mask keeps five bits of the first byte, so bit 5 is dropped.
                result = ((first & 0x1Fu) << 24)
                    + ((uint)blob[counter + 1] << 16)
                    + ((uint)blob[counter + 2] << 8)
                    + blob[counter + 3];
                counter += 4;
            }
            return result;
        }
    }
}
