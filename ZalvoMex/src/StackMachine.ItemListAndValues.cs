/*
 * Supplies several of the StackMachine's value kinds and the growable list it uses for stacks of
 * items. Each value type derives from StackValue and overrides the conversions it can serve:
 * GetValue boxes the raw value, SetValue takes either another StackValue or a plain object, and
 * Duplicate decides whether a copy gets its own storage or shares it. BarrierValue forwards reads
 * to a wrapped value and adds a full fence after each one. FieldValueAccessor reads and writes a
 * field through its owner, and ObjectValue can turn a method into a raw function pointer.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;

public partial class StackMachine
{
    private sealed partial class BarrierValue : StackValue
    {
        /// <summary>
        /// The target is read first and the fence follows, so no later memory access on this thread
        /// can be moved ahead of the read; the other overrides in this class follow the same
        /// pattern.
        /// </summary>
        public override uint AsUInt32()
        {
            uint result = target.AsUInt32();
            Thread.MemoryBarrier();
            return result;
        }

        public override ulong AsUInt64()
        {
            ulong result = target.AsUInt64();
            Thread.MemoryBarrier();
            return result;
        }

        public override float ToSingle()
        {
            float result = target.ToSingle();
            Thread.MemoryBarrier();
            return result;
        }

        public override object GetValue()
        {
            object result = target.GetValue();
            Thread.MemoryBarrier();
            return result;
        }

        public override sbyte AsSByte()
        {
            sbyte result = target.AsSByte();
            Thread.MemoryBarrier();
            return result;
        }
    }

    private sealed class FieldValueAccessor : StackValue
    {
        private StackValue owner;

        private FieldInfo field;

        private static readonly ConcurrentDictionary<FieldInfo, PointerSetter> fieldCache;

        static FieldValueAccessor()
        {
            fieldCache = new ConcurrentDictionary<FieldInfo, PointerSetter>();
        }

        /// <summary>
        /// Returning the same instance means a duplicate still refers to the field, so a write
        /// through either one reaches the owner's field.
        /// </summary>
        public override StackValue Duplicate()
        {
            return this;
        }

        /// <summary>
        /// Unlike Duplicate, this takes a snapshot: the field's current value is wrapped as the
        /// field's declared type, so later writes to the field leave the clone unchanged.
        /// </summary>
        public override StackValue CloneAccessor()
        {
            return StackValue.CreateWrapper(GetValue(), field.FieldType);
        }

        public override void SetValue(object value)
        {
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                // A StackValue is first converted to the field's type, for example an int-sized
                // value headed for a long field, so that SetFieldValue receives an object of the
                // field's own type.
                value = stackValue.WrapAs(field.FieldType).GetValue();
            }
            owner.SetFieldValue(field, value);
        }

        public override object GetValue()
        {
            return owner.GetFieldValue(field);
        }

        internal unsafe delegate IntPtr PointerGetter(void* pointer);

        internal unsafe delegate void PointerSetter(void* pointer);
    }

    private sealed class BoolValue : NumericBase
    {
        private bool boolValue;

        /// <summary>
        /// The copy is an IntValue holding 1 or 0 rather than another BoolValue, so a duplicated
        /// true behaves as the integer 1 from then on.
        /// </summary>
        public override StackValue Duplicate()
        {
            return new IntValue(AsInt32());
        }

        public override int AsInt32()
        {
            return boolValue ? 1 : 0;
        }

        public override void SetValue(object value)
        {
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                boolValue = stackValue.ToBoolean();
                return;
            }
            // For input that is not a StackValue, Convert.ToBoolean applies, so a nonzero number
            // gives true and a string must read "True" or "False".
            boolValue = Convert.ToBoolean(value);
        }

        public override object GetValue()
        {
            return boolValue;
        }

        public BoolValue(bool value)
        {
            boolValue = value;
        }
    }

    private sealed class UInt64Accessor : StackValue
    {
        private ulong unsignedValue;

        /// <summary>
        /// Float and double targets get a numeric conversion of the unsigned value rather than a
        /// reuse of its bits, so 3 becomes 3.0. Every other type is left to the base class.
        /// </summary>
        public override StackValue WrapAs(Type type)
        {
            if (type == typeof(float))
            {
                return new FloatValue((float)unsignedValue);
            }
            if (type == typeof(double))
            {
                return new DoubleValue(unsignedValue);
            }
            return base.WrapAs(type);
        }

        /// <summary>
        /// The copy holds the same 64 bits as a signed LongValue, so ulong.MaxValue duplicates as
        /// -1 when arithmetic is unchecked.
        /// </summary>
        public override StackValue Duplicate()
        {
            return new LongValue((long)unsignedValue);
        }

        public override object GetValue()
        {
            return unsignedValue;
        }

        /// <summary>
        /// The narrowing getters keep only the low bits, so 0x1_0000_0001 reads back as 1 from
        /// AsUInt32 and as 1 from ToByte.
        /// </summary>
        public override uint AsUInt32()
        {
            return (uint)unsignedValue;
        }

        public override byte ToByte()
        {
            return (byte)unsignedValue;
        }

        public override short AsInt16()
        {
            return (short)unsignedValue;
        }

        public override ulong AsUInt64()
        {
            return unsignedValue;
        }

        public override sbyte AsSByte()
        {
            return (sbyte)unsignedValue;
        }

        public override void SetValue(object value)
        {
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                unsignedValue = stackValue.AsUInt64();
                return;
            }
            unsignedValue = Convert.ToUInt64(value);
        }

        public override int AsInt32()
        {
            return (int)unsignedValue;
        }

        public override ushort AsUInt16()
        {
            return (ushort)unsignedValue;
        }

        public override long AsInt64()
        {
            return (long)unsignedValue;
        }

        public UInt64Accessor(ulong value)
        {
            unsignedValue = value;
        }
    }

    /// <summary>
    /// A stack and list built on an array: only slots 0 through count-1 hold live items, and the
    /// array can be longer than count.
    /// </summary>
    private sealed class ItemList<T>
    {
        private int count;

        private T[] items;

        public T Peek()
        {
            if (count == 0)
            {
                throw new IndexOutOfRangeException();
            }
            return items[count - 1];
        }

        public void SetAt(int index, T value)
        {
            if (index < 0 || index >= count)
            {
                throw new IndexOutOfRangeException();
            }
            items[index] = value;
        }

        public void Push(T item)
        {
            // Growth happens only when every slot is used. Pushing onto a full array of 4 doubles
            // it to 8.
            if (items.Length == count)
            {
                EnsureCapacity(count + 1);
            }
            items[count] = item;
            count++;
        }

        public int GetCount()
        {
            return count;
        }

        public void RemoveAt(int index)
        {
            if (index >= count)
            {
                throw new IndexOutOfRangeException();
            }
            count--;
            if (index < count)
            {
                Array.Copy(items, index + 1, items, index, count - index);
            }
        }

        /// <summary>
        /// The search covers only the live slots, so stale entries in unused capacity can never
        /// match.
        /// </summary>
        public int IndexOf(T item)
        {
            return Array.IndexOf(items, item, 0, count);
        }

        private void EnsureCapacity(int min)
        {
            if (items.Length >= min)
            {
                return;
            }
            // An empty array starts at 4 slots and any other array doubles. If that is still below
            // min, min is used as the new size.
            int newCapacity = items.Length == 0 ? 4 : items.Length * 2;
            if (newCapacity < min)
            {
                newCapacity = min;
            }
            Array.Resize(ref items, newCapacity);
        }

        public void Clear()
        {
            if (count > 0)
            {
                // The used slots are reset to default, so the list no longer holds references to
                // the items it contained.
                Array.Clear(items, 0, count);
                count = 0;
            }
        }

        public T Pop()
        {
            if (count == 0)
            {
                throw new IndexOutOfRangeException();
            }
            int index = count - 1;
            T item = items[index];
            count = index;
            // The vacated slot is reset to default so that a popped reference is not kept alive by
            // the array.
            items[count] = default(T);
            return item;
        }

        public T GetAt(int index)
        {
            if (index < 0 || index >= count)
            {
                throw new IndexOutOfRangeException();
            }
            return items[index];
        }

        public void Insert(int index, T item)
        {
            // Valid positions for the list are 0 through the count.
            if (index > count)
            {
                throw new IndexOutOfRangeException();
            }
            if (items.Length == count)
            {
                EnsureCapacity(count + 1);
            }
            if (index < count)
            {
                // Items from index onward are shifted one slot to the right. With count 3 and
                // index 1, the items in slots 1 and 2 move to slots 2 and 3 before the new item
                // goes into slot 1.
                Array.Copy(items, index, items, index + 1, count - index);
            }
            items[index] = item;
            count++;
        }
    }

    private sealed class NativeIntValue : NumericBase
    {
        private UIntPtr pointerValue;

        public override object GetValue()
        {
            return pointerValue;
        }

        public override uint AsUInt32()
        {
            return pointerValue.ToUInt32();
        }

        public override sbyte AsSByte()
        {
            return (sbyte)pointerValue.ToUInt32();
        }

        public override unsafe void SetValue(object value)
        {
            StackValue stackValue = value as StackValue;
            if (stackValue != null)
            {
                // A StackValue is read through its native-pointer view. Any other object is
                // unboxed directly, so it must be a boxed UIntPtr.
                pointerValue = (UIntPtr)stackValue.AsIntPtr().ToPointer();
                return;
            }
            pointerValue = (UIntPtr)value;
        }

        public override StackValue Duplicate()
        {
            return new NativeIntValue(pointerValue);
        }

        public override float ToSingle()
        {
            // The value is widened to 64 bits before it is converted to floating point, so very
            // large addresses lose low-order precision as a float.
            return pointerValue.ToUInt64();
        }

        public override long AsInt64()
        {
            return (long)pointerValue.ToUInt64();
        }

        public override bool ToBoolean()
        {
            // Only the zero pointer counts as false.
            return pointerValue != UIntPtr.Zero;
        }

        public override double AsDouble()
        {
            return pointerValue.ToUInt64();
        }

        public override short AsInt16()
        {
            return (short)pointerValue.ToUInt32();
        }

        public override int AsInt32()
        {
            return (int)pointerValue.ToUInt32();
        }

        public override ushort AsUInt16()
        {
            return (ushort)pointerValue.ToUInt32();
        }

        public override byte ToByte()
        {
            return (byte)pointerValue.ToUInt32();
        }

        public override ulong AsUInt64()
        {
            return pointerValue.ToUInt64();
        }

        public NativeIntValue(UIntPtr value)
        {
            pointerValue = value;
        }
    }

    private sealed class ObjectReferenceValue : StackValue
    {
        private StackValue referenceValue;

        /// <summary>
        /// The duplicate is the wrapped StackValue itself and not a new reference wrapper, and
        /// GetValue also hands back that same StackValue.
        /// </summary>
        public override StackValue Duplicate()
        {
            return referenceValue;
        }

        public override object GetValue()
        {
            return referenceValue;
        }

        public override void SetValue(object value)
        {
            referenceValue = (StackValue)value;
        }
    }

    private partial class ObjectValue : StackValue
    {
        private object target;

        /// <summary>
        /// Only a MethodBase target can yield a pointer: the method's native entry point. Any other
        /// target raises InvalidOperationException.
        /// </summary>
        public override IntPtr AsIntPtr()
        {
            MethodBase methodBase = target as MethodBase;
            if (methodBase == null)
            {
                throw new InvalidOperationException();
            }
            return methodBase.MethodHandle.GetFunctionPointer();
        }

        private static ConcurrentDictionary<Type, PointerAction> handleCache = new ConcurrentDictionary<Type, PointerAction>();

        public override StackValue WrapAs(Type type)
        {
            // When the requested type is IntPtr and the target is a method, the result is a
            // BinaryOps value holding the function pointer. Every other case goes through
            // CreateWrapper with the target and the requested type.
            if (type == typeof(IntPtr))
            {
                MethodBase methodBase = target as MethodBase;
                if (methodBase != null)
                {
                    return new BinaryOps(methodBase.MethodHandle.GetFunctionPointer());
                }
            }
            return StackValue.CreateWrapper(target, type);
        }
    }
}
