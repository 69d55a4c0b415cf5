/*
 * Holds typed evaluation-stack slots, each a subclass of StackValue or HashSeedBase that answers
 * the same set of conversion, read, write and copy calls. Numeric holders keep one primitive field
 * and turn it into each requested type, mostly with C# casts. The other holders own no number:
 * they pass reads and writes on to another stack value, a reflected field, a member-operations
 * object or a reflection target. SetValue in most holders first unwraps an incoming StackValue
 * before falling back to Convert. CreateCopy separates the two groups: numeric holders return a
 * fresh holder, while the forwarding holders return themselves so every copy reaches the same
 * storage.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;

public partial class ArithmeticValues
{
    private sealed partial class Cursor<T>
    {
        /// <summary>
        /// Inserts a value at the given position and shifts the following items.
        /// </summary>
        public void SetAt2(int index, T value)
        {
            // index may equal the current item count, which appends; anything
            // larger is rejected before any item moves.
            if (index > count)
            {
                throw new IndexOutOfRangeException();
            }
            // The array grows only when it is already full. EnsureCapacity is asked for room for
            // exactly one more item.
            if (items.Length == count)
            {
                EnsureCapacity(count + 1);
            }
            // The copy is skipped when appending, since no items sit at or after index. Otherwise
            // Array.Copy treats the overlapping source and destination as if it used a temporary
            // buffer, so the tail moves right by one intact. For example, with count 3 and index
            // 1, items 1..2 move to 2..3.
            if (index < count)
            {
                Array.Copy(items, index, items, index + 1, count - index);
            }
            items[index] = value;
            count++;
        }
    }

    private sealed partial class FloatValue : HashSeedBase
    {
        /// <summary>
        /// The single-precision number this slot holds. CreateCopy keeps the slot as a float rather
        /// than widening it.
        /// </summary>
        private float value;

        /// <summary>
        /// Narrowing casts from float drop the fraction toward zero, so 3.9f gives 3 and -3.9f
        /// gives -3.
        /// </summary>
        public override short ToInt16()
        {
            return (short)value;
        }

        public override int ToInt322()
        {
            return (int)value;
        }

        public override object GetValue()
        {
            return value;
        }

        public override double ToDouble()
        {
            return value;
        }

        /// <summary>
        /// The value passes through ushort first, so the fraction is dropped before the result
        /// becomes a UTF-16 code unit. For example, 65.7f gives 65, which is 'A'.
        /// </summary>
        public override char ToChar()
        {
            return (char)(ushort)value;
        }

        /// <summary>
        /// Convert.ToBoolean(float) is true for any nonzero value and false only for 0 and -0.
        /// </summary>
        public override bool ToBoolean()
        {
            return Convert.ToBoolean(value);
        }

        public override long ToInt642()
        {
            return (long)value;
        }

        public override byte ToByte()
        {
            return (byte)value;
        }

        public override uint ToUInt322()
        {
            return (uint)value;
        }

        public override StackValue CreateCopy()
        {
            return new FloatValue(value);
        }

        public override void SetValue(object newValue)
        {
            // A stack-value argument converts itself through ToSingle, so its own conversion rules
            // apply. Any other object goes through Convert.ToSingle, which throws when the object
            // has no conversion to float.
            StackValue stackValue = newValue as StackValue;
            if (stackValue != null)
            {
                value = stackValue.ToSingle();
            }
            else
            {
                value = Convert.ToSingle(newValue);
            }
        }

        public override float ToSingle()
        {
            return value;
        }

        public override ushort ToUInt16()
        {
            return (ushort)value;
        }

        public override sbyte ToSByte()
        {
            return (sbyte)value;
        }

        public override ulong ToUInt642()
        {
            return (ulong)value;
        }
    }

    /// <summary>
    /// Holds an unsigned byte. Every widening conversion is exact, and only ToSByte can change the
    /// number.
    /// </summary>
    private sealed class ByteValue : HashSeedBase
    {
        private byte value;

        public override short ToInt16()
        {
            return value;
        }

        public override uint ToUInt322()
        {
            return value;
        }

        public override StackValue CreateCopy()
        {
            // The copy is an IntValue, not a ByteValue, so a copied slot holds an int. A later
            // SetValue on the copy is then no longer limited to 0..255.
            return new IntValue(value);
        }

        public override ushort ToUInt16()
        {
            return value;
        }

        public override byte ToByte()
        {
            return value;
        }

        public override long ToInt642()
        {
            return value;
        }

        public override void SetValue(object newValue)
        {
            StackValue stackValue = newValue as StackValue;
            if (stackValue != null)
            {
                value = stackValue.ToByte();
            }
            else
            {
                value = Convert.ToByte(newValue);
            }
        }

        public override sbyte ToSByte()
        {
            // Bytes above 127 wrap when reinterpreted as signed, so 200 gives -56.
            return (sbyte)value;
        }

        public override object GetValue()
        {
            return value;
        }

        public override int ToInt322()
        {
            return value;
        }

        public override ulong ToUInt642()
        {
            return value;
        }

        public ByteValue(byte value)
        {
            this.value = value;
        }
    }

    /// <summary>
    /// Wraps a value and puts a memory barrier around every access.
    /// </summary>
    private sealed class SelfWrapper : StackValue
    {
        /// <summary>
        /// The wrapped value. Every read, write, field access and dereference is passed to it.
        /// </summary>
        private StackValue inner;

        public override uint ToUInt322()
        {
            uint result = inner.ToUInt322();
            // The barrier comes after the read, so memory operations that follow this call cannot
            // move ahead of it. Every other getter below uses the same pattern.
            Thread.MemoryBarrier();
            return result;
        }

        public override long ToInt642()
        {
            long result = inner.ToInt642();
            Thread.MemoryBarrier();
            return result;
        }

        public override sbyte ToSByte()
        {
            sbyte result = inner.ToSByte();
            Thread.MemoryBarrier();
            return result;
        }

        public override StackValue CreateCopy()
        {
            // Returns the wrapper itself instead of a copy, so all copies share the wrapped value
            // and its barriers.
            return this;
        }

        public override ulong ToUInt642()
        {
            ulong result = inner.ToUInt642();
            Thread.MemoryBarrier();
            return result;
        }

        public override bool ToBoolean()
        {
            bool result = inner.ToBoolean();
            Thread.MemoryBarrier();
            return result;
        }

        public override ushort ToUInt16()
        {
            ushort result = inner.ToUInt16();
            Thread.MemoryBarrier();
            return result;
        }

        public override float ToSingle()
        {
            float result = inner.ToSingle();
            Thread.MemoryBarrier();
            return result;
        }

        public override object GetValue()
        {
            object result = inner.GetValue();
            Thread.MemoryBarrier();
            return result;
        }

        public override double ToDouble()
        {
            double result = inner.ToDouble();
            Thread.MemoryBarrier();
            return result;
        }

        public override void SetFieldValue(FieldInfo field, object value)
        {
            // Setters put the barrier before the write, so earlier memory operations finish before
            // the new value is stored.
            Thread.MemoryBarrier();
            inner.SetFieldValue(field, value);
        }

        public override short ToInt16()
        {
            short result = inner.ToInt16();
            Thread.MemoryBarrier();
            return result;
        }

        public override byte ToByte()
        {
            byte result = inner.ToByte();
            Thread.MemoryBarrier();
            return result;
        }

        public override int ToInt322()
        {
            int result = inner.ToInt322();
            Thread.MemoryBarrier();
            return result;
        }

        public override void SetValue(object value)
        {
            Thread.MemoryBarrier();
            inner.SetValue(value);
        }

        public override object ReadFieldValue(FieldInfo field)
        {
            object result = inner.ReadFieldValue(field);
            Thread.MemoryBarrier();
            return result;
        }

        public override StackValue Dereference()
        {
            StackValue result = inner.Dereference();
            Thread.MemoryBarrier();
            return result;
        }

        public SelfWrapper(StackValue inner)
        {
            this.inner = inner;
        }
    }

    /// <summary>
    /// Holds an unsigned 16-bit value. CreateCopy widens it into an IntValue, as ByteValue does.
    /// </summary>
    private sealed class ShortOperand : HashSeedBase
    {
        private ushort value;

        public override void SetValue(object newValue)
        {
            StackValue stackValue = newValue as StackValue;
            if (stackValue != null)
            {
                value = stackValue.ToUInt16();
                return;
            }
            value = Convert.ToUInt16(newValue);
        }

        /// <summary>
        /// Only the low 8 bits survive, read as signed. For example, 300 (0x12C) gives 0x2C, which
        /// is 44.
        /// </summary>
        public override sbyte ToSByte()
        {
            return (sbyte)value;
        }

        public override ushort ToUInt16()
        {
            return value;
        }

        public override ulong ToUInt642()
        {
            return value;
        }

        public override StackValue CreateCopy()
        {
            return new IntValue(value);
        }

        public override byte ToByte()
        {
            return (byte)value;
        }

        public override long ToInt642()
        {
            return value;
        }

        public override int ToInt322()
        {
            return value;
        }

        public override char ToChar()
        {
            return (char)value;
        }

        public override uint ToUInt322()
        {
            return value;
        }

        /// <summary>
        /// Values above 32767 wrap to negatives, so 65535 gives -1.
        /// </summary>
        public override short ToInt16()
        {
            return (short)value;
        }

        public override object GetValue()
        {
            return value;
        }
    }

    /// <summary>
    /// Forwards GetValue and SetValue to another stack value. Dereference ignores that value and
    /// depends only on the stored type.
    /// </summary>
    private class DelegatingValue : StackValue
    {
        private Type targetType;
        private StackValue target;

        public override StackValue CreateCopy()
        {
            return this;
        }

        public override object GetValue()
        {
            return target.GetValue();
        }

        public override StackValue Dereference()
        {
            // The result wraps the Type object itself, not an instance of it.
            // ObjectValue.Dereference would then turn it into a type handle.
            return new ObjectValue(targetType);
        }

        public override void SetValue(object value)
        {
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                // A stack-value argument is reduced to its raw object, so the target receives a
                // plain value and not a wrapper.
                value = stackValue.GetValue();
            }
            target.SetValue(value);
        }
    }

    /// <summary>
    /// Holds a signed 16-bit value. Conversions to unsigned types wrap negative numbers.
    /// </summary>
    private sealed class ShortValue : HashSeedBase
    {
        private short value;

        public override sbyte ToSByte()
        {
            return (sbyte)value;
        }

        /// <summary>
        /// A negative value sign-extends and then wraps, so -1 gives 4294967295.
        /// </summary>
        public override uint ToUInt322()
        {
            return (uint)value;
        }

        public override byte ToByte()
        {
            return (byte)value;
        }

        public override char ToChar()
        {
            return (char)value;
        }

        public override ushort ToUInt16()
        {
            return (ushort)value;
        }

        public override ulong ToUInt642()
        {
            return (ulong)value;
        }

        public override object GetValue()
        {
            return value;
        }

        public override short ToInt16()
        {
            return value;
        }

        public override int ToInt322()
        {
            return value;
        }

        public override void SetValue(object newValue)
        {
            StackValue stackValue = newValue as StackValue;
            if (stackValue != null)
            {
                value = stackValue.ToInt16();
                return;
            }
            value = Convert.ToInt16(newValue);
        }

        public override StackValue CreateCopy()
        {
            return new IntValue(value);
        }

        public override long ToInt642()
        {
            return value;
        }
    }

    /// <summary>
    /// Stands for one reflected field of whatever the accessor stands for. Reads and writes go
    /// through accessor.ReadFieldValue and accessor.SetFieldValue, so the field itself stays the
    /// only storage.
    /// </summary>
    private sealed class FieldValue : StackValue
    {
        private FieldInfo field;
        private StackValue accessor;

        public override object GetValue()
        {
            return accessor.ReadFieldValue(field);
        }

        public override void SetValue(object value)
        {
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                // The incoming stack value is first converted to the field's declared type, then
                // unwrapped, so SetFieldValue receives a value of the field's own type.
                value = stackValue.ResolveWrapper(field.FieldType).GetValue();
            }
            accessor.SetFieldValue(field, value);
        }

        public override StackValue Dereference()
        {
            // Reads the field now and wraps the result in a new stack value of the field type.
            // Writes made to the field afterward do not reach the returned value.
            return StackValue.CreateFromValue(GetValue(), field.FieldType);
        }

        private static ConcurrentDictionary<FieldInfo, FieldPointerAction> fieldDelegates = new ConcurrentDictionary<FieldInfo, FieldPointerAction>();

        /// <summary>
        /// Returns itself, so copied slots keep pointing at the same field.
        /// </summary>
        public override StackValue CreateCopy()
        {
            return this;
        }

        internal unsafe delegate void FieldPointerAction(void* pointer);

        internal unsafe delegate IntPtr FieldPointerFunc(void* pointer);
    }

    /// <summary>
    /// Forwards every read, write and field access to a MemberOperations object, which owns the
    /// actual storage.
    /// </summary>
    private class IntPtrValue : StackValue
    {
        private MemberOperations memberOps;

        public override void SetValue(object value)
        {
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                // The incoming value is converted to the type that memberOps reports before it is
                // stored.
                value = stackValue.ResolveWrapper(memberOps.GetValueType()).GetValue();
            }
            memberOps.SetValue(value);
        }

        public override StackValue CreateCopy()
        {
            return this;
        }

        /// <summary>
        /// The type argument is ignored, and memberOps alone decides what is written at the
        /// pointer.
        /// </summary>
        public override unsafe void WriteToPointer(void* pointer, Type type)
        {
            memberOps.WriteTo(pointer);
        }

        public override object ReadFieldValue(FieldInfo field)
        {
            return memberOps.GetFieldValue(field);
        }

        private static ConcurrentDictionary<Type, TypePointerFunc> typeDelegates = new ConcurrentDictionary<Type, TypePointerFunc>();

        public override object GetValue()
        {
            return memberOps.GetValue();
        }

        public override void SetFieldValue(FieldInfo field, object value)
        {
            memberOps.SetFieldValue(field, value);
        }

        private unsafe delegate IntPtr TypePointerFunc(void* pointer);
    }

    /// <summary>
    /// Holds an object reference or null. Dereference and the IntPtr conversions give reflection
    /// targets special meaning.
    /// </summary>
    private class ObjectValue : StackValue
    {
        private object target;
        private static ConcurrentDictionary<Type, ObjectPointerAction> handleDelegates;

        /// <summary>
        /// The new holder shares the same target reference. SetValue on the copy rebinds only the
        /// copy, but changes made inside the referenced object are visible through both holders.
        /// </summary>
        public override StackValue CreateCopy()
        {
            return new ObjectValue(target);
        }

        static ObjectValue()
        {
            handleDelegates = new ConcurrentDictionary<Type, ObjectPointerAction>();
        }

        /// <summary>
        /// Maps a Type, MethodBase or FieldInfo target to its runtime handle, and an array to its
        /// length as an IntValue. Any other target, null included, throws.
        /// </summary>
        public override StackValue Dereference()
        {
            Type type = target as Type;
            if (type != null)
            {
                return new ObjectValue(type.TypeHandle);
            }
            MethodBase method = target as MethodBase;
            if (method != null)
            {
                return new ObjectValue(method.MethodHandle);
            }
            FieldInfo field = target as FieldInfo;
            if (field != null)
            {
                return new ObjectValue(field.FieldHandle);
            }
            Array array = target as Array;
            if (array != null)
            {
                return new IntValue(array.Length);
            }
            throw new InvalidOperationException();
        }

        public override void SetValue(object value)
        {
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                value = stackValue.GetValue();
            }
            // Stores the raw object, since any wrapper was unwrapped above. The slot therefore
            // never holds a StackValue passed in directly.
            target = value;
        }

        public override object GetValue()
        {
            return target;
        }

        public override StackValue ResolveWrapper(Type type)
        {
            // A method target asked for as IntPtr becomes its native function pointer wrapped in
            // BinaryOperation. Any other type, or a non-method target, goes through
            // CreateFromValue.
            if (type == typeof(IntPtr))
            {
                MethodBase method = target as MethodBase;
                if (method != null)
                {
                    return new BinaryOperation(method.MethodHandle.GetFunctionPointer());
                }
            }
            return StackValue.CreateFromValue(target, type);
        }

        /// <summary>
        /// Only a method target has a pointer form. Anything else, null included, throws instead of
        /// returning zero.
        /// </summary>
        public override IntPtr ToIntPtr()
        {
            MethodBase method = target as MethodBase;
            if (method == null)
            {
                throw new InvalidOperationException();
            }
            return method.MethodHandle.GetFunctionPointer();
        }

        public ObjectValue(object target)
        {
            this.target = target;
        }

        private unsafe delegate void ObjectPointerAction(void* pointer);
    }

    private sealed partial class IntValue : HashSeedBase
    {
        /// <summary>
        /// The int stored in this slot. ByteValue, ShortOperand and ShortValue produce IntValue
        /// instances from their CreateCopy methods.
        /// </summary>
        private int value;

        public override double ToDouble()
        {
            return value;
        }

        public override int ToInt322()
        {
            return value;
        }
    }
}
