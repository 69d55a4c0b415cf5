/*
 * Nested operand types for the interpreter. Each one holds, or points at, one value and converts
 * it when it is read or written. Typed Read methods turn the stored value into the requested type
 * with C# casts. StoreValue takes either another Operand, read back in the holder's own type, or a
 * plain object converted through System.Convert. For the integer and char holders, Duplicate
 * returns a widened IntValue or LongValue instead of a copy of the same type. ArrayElementAccessor
 * and CastOperand own no value of their own: they forward to an array slot or to an inner operand.
 * Int128Pair keeps a 128-bit result as two 64-bit words.
 */
using System;

public partial class BytecodeInterpreter
{
    private sealed partial class ArrayElementAccessor : Operand
    {
        private static System.Collections.Concurrent.ConcurrentDictionary<Type, ArrayElementAccessor.ArraySetter> setterCache = new System.Collections.Concurrent.ConcurrentDictionary<Type, ArrayElementAccessor.ArraySetter>();

        public ArrayElementAccessor(object array, int index)
        {
            // The cast throws InvalidCastException when the object is not an array, so a bad
            // operand fails here rather than on the first read or write.
            this.array = (Array)array;
            this.index = index;
        }

        public override void StoreValue(object value)
        {
            // The element type of the runtime array decides the conversion, not the type of the
            // incoming value.
            Type elementType = this.array.GetType().GetElementType();
            var operand = value as Operand;
            if (operand != null)
            {
                // An Operand is unwrapped through an accessor of the element type, so the boxed
                // value handed on already has the array's element type where that accessor
                // supports it.
                value = operand.CreateAccessor(elementType).ReadObject();
            }
            // Array.SetValue only applies widening primitive conversions, so a boxed int could not
            // go into a short[] or byte[] without the explicit narrowing below. Convert checks
            // range: storing 300 into a byte[] throws OverflowException instead of wrapping.
            // Element types not listed, such as float, double, bool or reference types, go to
            // SetValue unchanged.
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
            this.array.SetValue(value, this.index);
        }

        public override Operand ResolveValue()
        {
            // The element is read at the moment of the call and wrapped according to the array's
            // element type, not the type of the boxed value.
            return Operand.CreateAccessor(ReadObject(), this.array.GetType().GetElementType());
        }

        public override object ReadObject()
        {
            // An index outside the array makes GetValue throw IndexOutOfRangeException; the index
            // is never checked earlier.
            return this.array.GetValue(this.index);
        }

        public override Operand Duplicate()
        {
            // Copies share this instance, so a store through any copy reaches the same array slot.
            return this;
        }

        private unsafe delegate void ArraySetter(void* target, Array array, int index);
    }

    private sealed class ReferenceValueNode : Operand
    {
        private Operand target;

        /// <summary>
        /// Returns the referenced operand itself rather than a new node, so the copy and the
        /// original refer to one object.
        /// </summary>
        public override Operand Duplicate()
        {
            return target;
        }

        public override void StoreValue(object value)
        {
            // The cast throws InvalidCastException for anything that is not an Operand; null is
            // accepted and then read back as null.
            target = (Operand)value;
        }

        public override object ReadObject()
        {
            return target;
        }
    }

    private sealed class CharAccessor : NativeValueBase
    {
        private char charValue;

        public CharAccessor(char value)
        {
            charValue = value;
        }

        public override object ReadObject()
        {
            return charValue;
        }

        public override Operand Duplicate()
        {
            // A char is widened to an int on copy, so 'A' duplicates as 65.
            return new IntValue(charValue);
        }

        public override int ReadInt32()
        {
            return charValue;
        }

        public override void StoreValue(object value)
        {
            var operand = value as Operand;
            if (operand != null)
            {
                // Another operand is asked for its own char form, so no Convert rules apply on
                // this path.
                charValue = operand.ReadChar();
                return;
            }
            // Convert.ToChar throws for numbers outside 0 to 65535 and for strings whose length is
            // not one.
            charValue = Convert.ToChar(value);
        }

        public override short ReadInt16()
        {
            return (short)charValue;
        }

        public override ushort ReadUInt16()
        {
            return charValue;
        }

        public override byte ReadByte()
        {
            return (byte)charValue;
        }

        public override sbyte ReadSByte()
        {
            return (sbyte)charValue;
        }

        public override uint ReadUInt32()
        {
            return charValue;
        }
    }

    public sealed class FunctionPointerHolder
    {
        private static System.Collections.Concurrent.ConcurrentDictionary<Type, FunctionPointerHolder.HandleDelegate> delegateCache = new System.Collections.Concurrent.ConcurrentDictionary<Type, FunctionPointerHolder.HandleDelegate>();

        private unsafe void* handle;

        public unsafe FunctionPointerHolder(void* handle)
        {
            // The pointer is kept as given, with no check for null.
            this.handle = handle;
        }

        public unsafe void* GetHandle()
        {
            return handle;
        }

        internal unsafe delegate void HandleDelegate(void* target, object value);
    }

    private sealed class UInt32Accessor : NativeValueBase
    {
        private uint value;

        public override ulong ReadUInt64()
        {
            return value;
        }

        public override Operand Duplicate()
        {
            // The unsigned value is reinterpreted in the default unchecked context, so 4294967295
            // duplicates as -1.
            return new IntValue((int)value);
        }

        public override long ReadInt64()
        {
            // Zero-extends, so 4294967295 stays positive as a long.
            return value;
        }

        public override object ReadObject()
        {
            return value;
        }

        public override void StoreValue(object newValue)
        {
            var operand = newValue as Operand;
            if (operand != null)
            {
                value = operand.ReadUInt32();
                return;
            }
            // Convert.ToUInt32 throws OverflowException for negatives and for values above
            // 4294967295.
            value = Convert.ToUInt32(newValue);
        }

        public override byte ReadByte()
        {
            return (byte)value;
        }

        public override int ReadInt32()
        {
            // Same bits as a signed int: 3000000000 reads as -1294967296.
            return (int)value;
        }

        public override sbyte ReadSByte()
        {
            return (sbyte)value;
        }

        public override uint ReadUInt32()
        {
            return value;
        }

        public override ushort ReadUInt16()
        {
            return (ushort)value;
        }

        public override short ReadInt16()
        {
            return (short)value;
        }
    }

    private sealed class UInt64Accessor : Operand
    {
        private ulong value;

        public UInt64Accessor(ulong value)
        {
            this.value = value;
        }

        public override Operand Duplicate()
        {
            // The copy keeps the 64 bits as a signed long, so ulong.MaxValue duplicates as -1.
            return new LongValue((long)value);
        }

        public override ushort ReadUInt16()
        {
            return (ushort)value;
        }

        public override sbyte ReadSByte()
        {
            return (sbyte)value;
        }

        public override object ReadObject()
        {
            return value;
        }

        public override int ReadInt32()
        {
            return (int)value;
        }

        public override long ReadInt64()
        {
            // Values of 2^63 or more come out negative because the bits are reinterpreted, not
            // range-checked.
            return (long)value;
        }

        public override uint ReadUInt32()
        {
            return (uint)value;
        }

        public override void StoreValue(object newValue)
        {
            var operand = newValue as Operand;
            if (operand != null)
            {
                // Another operand is read through its own ReadUInt64, so its conversion rules
                // decide the result.
                value = operand.ReadUInt64();
                return;
            }
            value = Convert.ToUInt64(newValue);
        }

        public override ulong ReadUInt64()
        {
            return value;
        }

        public override short ReadInt16()
        {
            return (short)value;
        }

        public override byte ReadByte()
        {
            return (byte)value;
        }

        /// <summary>
        /// Floating targets are built from the unsigned value, so ulong.MaxValue becomes about
        /// 1.8e19 rather than the -1 a signed path would give. Every other type goes to the base
        /// implementation.
        /// </summary>
        public override Operand CreateAccessor(Type type)
        {
            if (type == typeof(float))
            {
                return new FloatMessage((float)value);
            }
            if (type == typeof(double))
            {
                return new DoubleValue(value);
            }
            return base.CreateAccessor(type);
        }
    }

    /// <summary>
    /// A wrapper that forwards every read and store to the inner operand; only ResolveValue answers
    /// on its own.
    /// </summary>
    private sealed class CastOperand : Operand
    {
        private int index;
        private Operand inner;

        public CastOperand(Operand inner, int index)
        {
            this.inner = inner;
            this.index = index;
        }

        public override short ReadInt16()
        {
            return inner.ReadInt16();
        }

        public override ushort ReadUInt16()
        {
            return inner.ReadUInt16();
        }

        public override Operand Duplicate()
        {
            // The new wrapper shares the same inner operand, so stores through either copy change
            // the same value.
            return new CastOperand(inner, index);
        }

        public override Operand ResolveValue()
        {
            // Resolving gives the stored index as an int, not the inner operand's value.
            return new IntValue(index);
        }

        public override ulong ReadUInt64()
        {
            return inner.ReadUInt64();
        }

        public override sbyte ReadSByte()
        {
            return inner.ReadSByte();
        }

        public override byte ReadByte()
        {
            return inner.ReadByte();
        }

        public override float ReadSingle()
        {
            return inner.ReadSingle();
        }

        public override long ReadInt64()
        {
            return inner.ReadInt64();
        }

        public override int ReadInt32()
        {
            return inner.ReadInt32();
        }

        public override IntPtr GetNativePointer()
        {
            return inner.GetNativePointer();
        }

        public override object ReadObject()
        {
            return inner.ReadObject();
        }

        public override char ReadChar()
        {
            return inner.ReadChar();
        }

        public override uint ReadUInt32()
        {
            return inner.ReadUInt32();
        }

        public override bool ReadBoolean()
        {
            return inner.ReadBoolean();
        }

        public override void StoreValue(object value)
        {
            // Stores pass straight through, so the inner operand's conversion rules apply.
            inner.StoreValue(value);
        }

        public override double ReadDouble()
        {
            return inner.ReadDouble();
        }
    }

    private sealed class ByteMessage : NativeValueBase
    {
        private byte value;

        public ByteMessage(byte value)
        {
            this.value = value;
        }

        public override ulong ReadUInt64()
        {
            return value;
        }

        public override int ReadInt32()
        {
            return value;
        }

        public override short ReadInt16()
        {
            return value;
        }

        public override uint ReadUInt32()
        {
            return value;
        }

        public override byte ReadByte()
        {
            return value;
        }

        public override object ReadObject()
        {
            return value;
        }

        public override long ReadInt64()
        {
            return value;
        }

        public override sbyte ReadSByte()
        {
            // Reinterprets the byte as signed: 200 reads as -56.
            return (sbyte)value;
        }

        public override ushort ReadUInt16()
        {
            return value;
        }

        public override void StoreValue(object newValue)
        {
            var operand = newValue as Operand;
            if (operand != null)
            {
                value = operand.ReadByte();
                return;
            }
            // Convert.ToByte throws OverflowException outside 0 to 255.
            value = Convert.ToByte(newValue);
        }

        public override Operand Duplicate()
        {
            // A byte is widened to an int on copy.
            return new IntValue(value);
        }
    }

    private sealed class Int16Value : NativeValueBase
    {
        private short value;

        public Int16Value(short value)
        {
            this.value = value;
        }

        public override Operand Duplicate()
        {
            // A short is sign-extended into an int on copy, so -1 stays -1.
            return new IntValue(value);
        }

        public override char ReadChar()
        {
            return (char)value;
        }

        public override long ReadInt64()
        {
            return value;
        }

        public override byte ReadByte()
        {
            return (byte)value;
        }

        public override uint ReadUInt32()
        {
            // The short is sign-extended before the reinterpretation, so -1 reads as 4294967295
            // rather than 65535.
            return (uint)value;
        }

        public override ushort ReadUInt16()
        {
            return (ushort)value;
        }

        public override object ReadObject()
        {
            return value;
        }

        public override short ReadInt16()
        {
            return value;
        }

        public override int ReadInt32()
        {
            return value;
        }

        public override ulong ReadUInt64()
        {
            // Likewise sign-extended first: -1 reads as 18446744073709551615.
            return (ulong)value;
        }

        public override void StoreValue(object newValue)
        {
            var operand = newValue as Operand;
            if (operand != null)
            {
                value = operand.ReadInt16();
                return;
            }
            // Convert.ToInt16 throws OverflowException outside -32768 to 32767.
            value = Convert.ToInt16(newValue);
        }

        public override sbyte ReadSByte()
        {
            return (sbyte)value;
        }
    }

    private sealed class FloatMessage : NativeValueBase
    {
        private float value;

        public FloatMessage(float value)
        {
            this.value = value;
        }

        public override ulong ReadUInt64()
        {
            return (ulong)value;
        }

        public override Operand Duplicate()
        {
            // Unlike the integer holders, a float copy stays a float and is not widened to double.
            return new FloatMessage(value);
        }

        public override object ReadObject()
        {
            return value;
        }

        public override uint ReadUInt32()
        {
            return (uint)value;
        }

        public override ushort ReadUInt16()
        {
            return (ushort)value;
        }

        public override int ReadInt32()
        {
            // Casting truncates toward zero, so 2.9f reads as 2 and -2.9f as -2.
            return (int)value;
        }

        public override bool ReadBoolean()
        {
            // Any nonzero value gives true; 0.0f and -0.0f give false.
            return Convert.ToBoolean(value);
        }

        public override long ReadInt64()
        {
            return (long)value;
        }

        public override float ReadSingle()
        {
            return value;
        }

        public override byte ReadByte()
        {
            return (byte)value;
        }

        public override short ReadInt16()
        {
            return (short)value;
        }

        public override void StoreValue(object newValue)
        {
            var operand = newValue as Operand;
            if (operand != null)
            {
                value = operand.ReadSingle();
                return;
            }
            value = Convert.ToSingle(newValue);
        }

        public override sbyte ReadSByte()
        {
            return (sbyte)value;
        }

        public override double ReadDouble()
        {
            // Widening to double is exact, so no precision is lost here.
            return value;
        }

        public override char ReadChar()
        {
            // Goes through ushort to reach a char: 65.7f truncates to 65 and reads as 'A'.
            return (char)(ushort)value;
        }
    }

    private sealed partial class Int128Pair
    {
        /// <summary>
        /// The more significant 64 bits of the 128-bit value; the pair is read as high word then
        /// low word.
        /// </summary>
        public ulong HighResult;
        /// <summary>
        /// The less significant 64 bits; Negate carries from this word into HighResult.
        /// </summary>
        public ulong LowResult;

        /// <summary>
        /// Two's-complement negation of the 128-bit pair, with LowResult negated as the less
        /// significant word. HighResult is complemented, and it gets the +1 carry only when
        /// LowResult was zero. For example, (LowResult 1, HighResult 0) becomes all ones in both
        /// words, which is -1.
        /// </summary>
        public void Negate()
        {
            ulong previous = LowResult;
            LowResult = (ulong)(-(long)LowResult);
            if (previous == 0UL)
            {
                HighResult -= 1UL;
            }
            HighResult = ~HighResult;
        }

        /// <summary>
        /// Signs are stripped before MixBlock, which only receives unsigned magnitudes. When
        /// exactly one operand was negative, the XOR is true and the pair is negated afterward. For
        /// -3 and 4, MixBlock gets 3 and 4 and Negate runs; for -3 and -4 it gets the same values
        /// and does not. In the default unchecked context, negating long.MinValue gives
        /// long.MinValue again, but the ulong cast then yields 2^63, which is still the correct
        /// magnitude.
        /// </summary>
        public void Multiply(long left, long right)
        {
            bool leftNegative = left < 0L;
            if (leftNegative)
            {
                left = -left;
            }
            bool rightNegative = right < 0L;
            if (rightNegative)
            {
                right = -right;
            }
            MixBlock((ulong)left, (ulong)right);
            if (leftNegative ^ rightNegative)
            {
                Negate();
            }
        }
    }
}
