/*
 * Value classes that each hold or point at a single value and expose it through typed As
 * accessors, a boxed GetValue and a Store that takes either a raw object or another Operand.
 * PointerValue reads and writes a typed location at a raw address, NIntValue hands every access to
 * a NativeAccessor built from a pointer, and UInt32Value, ByteValue and IntPtrValue keep their
 * value in a field. Each Store follows one pattern: an incoming Operand is first turned into the
 * target form, through ConvertTo or the matching As accessor, and any other object goes through
 * System.Convert or a cast. IntPtrValue's static operators and PointerValue.AsNativeInt both
 * branch on whether Operand.SentinelValue equals 4.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class DynamicValues
{
    private sealed partial class PointerValue : Operand
    {
        private static ConcurrentDictionary<Type, PointerCopyHandler> copierCache = new ConcurrentDictionary<Type, PointerCopyHandler>();

        /// <summary>
        /// The type arrives as object and is cast to Type, so any other object throws
        /// InvalidCastException; the address is kept as given and every later read or write
        /// dereferences it directly.
        /// </summary>
        public PointerValue(object type, IntPtr address)
        {
            this.type = (Type)type;
            this.address = address;
        }

        /// <summary>
        /// Boxes the value stored at the address, read with the layout of the type given to the
        /// constructor.
        /// </summary>
        public override unsafe object GetValue()
        {
            // Every value type except char and bool is read by marshalling; char and bool are read
            // directly because marshalling would use their interop sizes rather than the managed
            // two-byte char and one-byte bool.
            if (type.IsValueType && type != typeof(char) && type != typeof(bool))
            {
                return Marshal.PtrToStructure(address, type);
            }

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Char:
                    // Reads two bytes and reinterprets them as a UTF-16 code unit, matching how
                    // Store writes a char.
                    return (char)*(ushort*)(void*)address;
                case TypeCode.Boolean:
                    return *(bool*)(void*)address;
                case TypeCode.SByte:
                    return *(sbyte*)(void*)address;
                case TypeCode.Byte:
                    return *(byte*)(void*)address;
                case TypeCode.Int16:
                    return *(short*)(void*)address;
                case TypeCode.UInt16:
                    return *(ushort*)(void*)address;
                case TypeCode.Int32:
                    return *(int*)(void*)address;
                case TypeCode.UInt32:
                    return *(uint*)(void*)address;
                case TypeCode.Int64:
                    return *(long*)(void*)address;
                case TypeCode.UInt64:
                    return (ulong)*(long*)(void*)address;
                case TypeCode.Single:
                    return *(float*)(void*)address;
                case TypeCode.Double:
                    return *(double*)(void*)address;
                // Types outside the listed codes, for example Decimal or String,
                // are rejected.
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Always reads eight bytes at the address, whatever type the constructor recorded.
        /// </summary>
        public override unsafe long AsInt64()
        {
            return *(long*)(void*)address;
        }

        /// <summary>
        /// Reads four bytes through AsInt32 when Operand.SentinelValue equals 4, otherwise eight
        /// bytes, and widens either result to long before building the IntPtr.
        /// </summary>
        public override IntPtr AsNativeInt()
        {
            long value;
            if (Operand.SentinelValue == 4)
            {
                value = AsInt32();
            }
            else
            {
                value = AsInt64();
            }
            return new IntPtr(value);
        }

        public override unsafe byte AsByte()
        {
            return *(byte*)(void*)address;
        }

        public override unsafe double AsDouble()
        {
            return *(double*)(void*)address;
        }

        public override unsafe float AsSingle()
        {
            return *(float*)(void*)address;
        }

        public override unsafe char AsChar()
        {
            return (char)*(ushort*)(void*)address;
        }

        /// <summary>
        /// Writes a value to the address using the recorded type, so the width written always
        /// follows that type rather than the incoming value.
        /// </summary>
        public override unsafe void Store(object value)
        {
            var operand = value as Operand;
            if (operand != null)
            {
                // Another Operand is first converted to the recorded type and unwrapped, so the
                // branches below always see a plain boxed value.
                value = operand.ConvertTo(type).GetValue();
            }

            if (type.IsValueType && type != typeof(char) && type != typeof(bool))
            {
                // Passing false means the old contents at the address are not freed before being
                // overwritten.
                Marshal.StructureToPtr(value, address, false);
                return;
            }

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Char:
                    *(char*)(void*)address = Convert.ToChar(value);
                    return;
                case TypeCode.Boolean:
                    *(bool*)(void*)address = Convert.ToBoolean(value);
                    return;
                case TypeCode.SByte:
                    *(sbyte*)(void*)address = Convert.ToSByte(value);
                    return;
                case TypeCode.Byte:
                    *(byte*)(void*)address = Convert.ToByte(value);
                    return;
                case TypeCode.Int16:
                    *(short*)(void*)address = Convert.ToInt16(value);
                    return;
                case TypeCode.UInt16:
                    *(ushort*)(void*)address = Convert.ToUInt16(value);
                    return;
                case TypeCode.Int32:
                    *(int*)(void*)address = Convert.ToInt32(value);
                    return;
                case TypeCode.UInt32:
                    *(int*)(void*)address = (int)Convert.ToUInt32(value);
                    return;
                case TypeCode.Int64:
                    *(long*)(void*)address = Convert.ToInt64(value);
                    return;
                case TypeCode.UInt64:
                    *(long*)(void*)address = (long)Convert.ToUInt64(value);
                    return;
                case TypeCode.Single:
                    *(float*)(void*)address = Convert.ToSingle(value);
                    return;
                case TypeCode.Double:
                    *(double*)(void*)address = Convert.ToDouble(value);
                    return;
                default:
                    // Reference types and type codes without a case, such as Decimal or String,
                    // are rejected just as GetValue rejects them.
                    throw new ArgumentException();
            }
        }

        public override unsafe sbyte AsSByte()
        {
            return *(sbyte*)(void*)address;
        }

        private unsafe delegate void PointerCopyHandler(void* destination, void* source);
    }

    private partial class NIntValue : Operand
    {
        /// <summary>
        /// All reads, writes and field accesses of this value go through this accessor, which owns
        /// the pointer.
        /// </summary>
        private NativeAccessor accessor;
        private static ConcurrentDictionary<Type, PointerResolver> barCache = new ConcurrentDictionary<Type, PointerResolver>();

        public unsafe NIntValue(IntPtr pointer)
        {
            accessor = new NativeAccessor(pointer.ToPointer());
        }

        public override object GetValue()
        {
            return accessor.GetValue();
        }

        public override void SetFieldValue(FieldInfo field, object value)
        {
            accessor.SetFieldValue(field, value);
        }

        public override object GetFieldValue(FieldInfo field)
        {
            return accessor.GetFieldValue(field);
        }

        public override void Store(object value)
        {
            var operand = value as Operand;
            if (operand != null)
            {
                // The target type for the conversion comes from the accessor, so the caller's
                // operand is reshaped to whatever the pointed-to location holds.
                value = operand.ConvertTo(accessor.GetValueType()).GetValue();
            }
            accessor.SetValue(value);
        }

        /// <summary>
        /// Only the pointer is passed on; the type argument is ignored, and the accessor keeps its
        /// own view of the value type.
        /// </summary>
        public override unsafe void SetPointerValue(void* pointer, Type type)
        {
            accessor.SetPointer(pointer);
        }

        /// <summary>
        /// Returns this same instance, so a rebound NIntValue still shares its accessor and pointer
        /// with the original.
        /// </summary>
        public override Operand Rebind()
        {
            return this;
        }

        internal unsafe delegate IntPtr PointerResolver(void* pointer);
    }

    private sealed partial class UInt32Value : NumericValue
    {
        /// <summary>
        /// Holds the value as an unsigned 32-bit word; the narrower accessors truncate it and the
        /// wider ones zero-extend it.
        /// </summary>
        private uint rawUInt;

        public UInt32Value(uint value)
        {
            rawUInt = value;
        }

        public override ushort AsUInt16()
        {
            return (ushort)rawUInt;
        }

        public override ulong AsUInt64()
        {
            return rawUInt;
        }

        public override long AsInt64()
        {
            // Zero-extends, so 0xFFFFFFFF gives 4294967295 rather than -1.
            return rawUInt;
        }

        public override void Store(object value)
        {
            var operand = value as Operand;
            if (operand != null)
            {
                rawUInt = operand.AsUInt32();
                return;
            }
            // Convert.ToUInt32 throws OverflowException for values outside 0 to 4294967295, for
            // example -1 or 5000000000.
            rawUInt = Convert.ToUInt32(value);
        }

        public override Operand Rebind()
        {
            // Converts to an Int32Value that keeps the same 32 bits, so 4294967295 becomes -1.
            return new Int32Value((int)rawUInt);
        }

        public override uint AsUInt32()
        {
            return rawUInt;
        }

        public override object GetValue()
        {
            return rawUInt;
        }

        public override byte AsByte()
        {
            return (byte)rawUInt;
        }

        public override int AsInt32()
        {
            // Reinterprets the bits: values above int.MaxValue come out negative, 3000000000
            // giving -1294967296.
            return (int)rawUInt;
        }

        public override short AsInt16()
        {
            return (short)rawUInt;
        }

        public override sbyte AsSByte()
        {
            return (sbyte)rawUInt;
        }
    }

    private sealed partial class ByteValue : NumericValue
    {
        /// <summary>
        /// Holds the value as an unsigned byte; every wider accessor returns it in the range 0 to
        /// 255.
        /// </summary>
        private byte rawByte;

        public ByteValue(byte value)
        {
            rawByte = value;
        }

        public override short AsInt16()
        {
            return rawByte;
        }

        public override uint AsUInt32()
        {
            return rawByte;
        }

        public override sbyte AsSByte()
        {
            // Reinterprets the byte as signed, so 200 gives -56.
            return (sbyte)rawByte;
        }

        public override int AsInt32()
        {
            return rawByte;
        }

        public override ulong AsUInt64()
        {
            return rawByte;
        }

        public override byte AsByte()
        {
            return rawByte;
        }

        public override ushort AsUInt16()
        {
            return rawByte;
        }

        public override long AsInt64()
        {
            return rawByte;
        }

        public override Operand Rebind()
        {
            // Widens to an Int32Value whose value stays between 0 and 255.
            return new Int32Value(rawByte);
        }

        public override object GetValue()
        {
            return rawByte;
        }

        public override void Store(object value)
        {
            var operand = value as Operand;
            if (operand != null)
            {
                rawByte = operand.AsByte();
                return;
            }
            // Convert.ToByte throws OverflowException for values outside 0 to 255, such as 256 or
            // -1.
            rawByte = Convert.ToByte(value);
        }
    }

    private sealed partial class IntPtrValue : NumericValue
    {
        /// <summary>
        /// Native-sized integer behind every accessor and operator of this class; AsBoolean treats
        /// any non-zero handle as true.
        /// </summary>
        private IntPtr handle;

        public override byte AsByte()
        {
            // IntPtr.ToInt32 throws OverflowException in a 64-bit process when the handle does not
            // fit in 32 bits; otherwise the low byte is kept, 300 giving 44.
            return (byte)handle.ToInt32();
        }

        public static Operand ShiftRight(Operand left, Operand right)
        {
            // The static operators share one shape: when Operand.SentinelValue is not 4 the call
            // goes to a LongValue routine, otherwise to an Int32Value routine.
            if (Operand.SentinelValue != 4)
            {
                return LongValue.ShiftRight(left, right);
            }
            return Int32Value.MultiplyUInt64Flagged(left, right);
        }

        public static Operand Add(Operand left, Operand right)
        {
            if (Operand.SentinelValue != 4)
            {
                return LongValue.AddUnsigned(left, right);
            }
            return Int32Value.MultiplyUInt64(left, right);
        }

        public static Operand Subtract(Operand left, Operand right)
        {
            if (Operand.SentinelValue != 4)
            {
                return LongValue.DivideUnsigned(left, right);
            }
            return Int32Value.MultiplyUInt64Loop(left, right);
        }

        public static Operand Multiply(Operand left, Operand right)
        {
            if (Operand.SentinelValue != 4)
            {
                return LongValue.RemainderValues(left, right);
            }
            return Int32Value.RemainderUInt32(left, right);
        }

        public override sbyte AsSByte()
        {
            return (sbyte)handle.ToInt32();
        }

        public override bool AsBoolean()
        {
            return handle != IntPtr.Zero;
        }

        public override void Store(object value)
        {
            var operand = value as Operand;
            if (operand != null)
            {
                // An Operand supplies its native-sized form, so the cast below unboxes an IntPtr.
                value = operand.AsNativeInt();
            }
            // A raw value that is not a boxed IntPtr, such as a boxed int, makes this unboxing
            // throw InvalidCastException.
            handle = (IntPtr)value;
        }

        public static Operand Divide(Operand left, Operand right)
        {
            if (Operand.SentinelValue != 4)
            {
                return LongValue.SubtractSigned(left, right);
            }
            return Int32Value.MultiplyInt64Cond(left, right);
        }

        public static Operand Remainder(Operand left, Operand right)
        {
            if (Operand.SentinelValue != 4)
            {
                return LongValue.MultiplyChecked(left, right);
            }
            return Int32Value.MultiplyUInt64Byte(left, right);
        }

        public override double AsDouble()
        {
            // Goes through the 64-bit form so the full handle is converted, with no truncation to
            // 32 bits.
            return handle.ToInt64();
        }

        public static Operand BitwiseAnd(Operand left, Operand right)
        {
            if (Operand.SentinelValue != 4)
            {
                return LongValue.BitwiseXor(left, right);
            }
            return Int32Value.MultiplyWide(left, right);
        }

        public static Operand BitwiseOr(Operand left, Operand right)
        {
            if (Operand.SentinelValue != 4)
            {
                return LongValue.Remainder(left, right);
            }
            return Int32Value.MultiplyInt64Wrapped(left, right);
        }

        public override ushort AsUInt16()
        {
            return (ushort)handle.ToInt32();
        }

        public static Operand BitwiseXor(Operand left, Operand right)
        {
            if (Operand.SentinelValue != 4)
            {
                return LongValue.ShiftLeft(left, right);
            }
            return Int32Value.MultiplyInt64Mask(left, right);
        }
    }
}
