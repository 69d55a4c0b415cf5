/*
 * Holds the interpreter's value carriers. Operand subclasses read and write either a managed value
 * kept in a GenericValueHost behind IValueNode, or memory reached through a raw pointer via a
 * PointerHolder. Before storing, an incoming Operand is passed through ForType so the stored value
 * matches the host's own type. The file also holds an array-backed stack-list and a 64-by-64-bit
 * multiplier that works on 32-bit limbs.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public partial class Interpreter
{
    private abstract partial class Operand
    {
        /// <summary>
        /// When the operand's value is a primitive but the field belongs to a struct, that
        /// primitive is treated as the struct's address. The struct is copied out of native memory,
        /// the field is set on the boxed copy, and the copy is written back; false means the old
        /// contents are not freed first. Otherwise the field is set directly on the value.
        /// </summary>
        public virtual void SetFieldValue(FieldInfo field, object value)
        {
            object target = GetValue();
            if (target != null && field.DeclaringType.IsValueType && target.GetType().IsPrimitive)
            {
                IntPtr address = ToIntPtr();
                target = Marshal.PtrToStructure(address, field.DeclaringType);
                field.SetValue(target, value);
                Marshal.StructureToPtr(target, address, false);
                return;
            }
            field.SetValue(target, value);
        }

        static unsafe Operand()
        {
            // Pointer size in bytes, 4 or 8.
            Flags = IntPtr.Size;
            // Caches the first public method, in GetMethods order, that takes two parameters with
            // a void* first; if none matches, CachedMethod stays unset.
            MethodInfo[] methods = typeof(Operand).GetMethods();
            for (int index = 0; index < methods.Length; index++)
            {
                MethodInfo method = methods[index];
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == 2 && parameters[0].ParameterType == typeof(void*))
                {
                    CachedMethod = method;
                    return;
                }
            }
        }
    }

    private partial struct GenericValueHost<T> : IValueNode
    {
        private T value;

        public GenericValueHost(T param)
        {
            value = param;
        }

        public void SetValue(object newValue)
        {
            // The cast throws InvalidCastException for a value that is not a T, and null is
            // accepted only when T is a reference or nullable type. Calls made through IValueNode
            // reach the boxed struct, so the change stays in that box.
            value = (T)newValue;
        }

        public Type GetValueType()
        {
            return typeof(T);
        }

        public object GetValue()
        {
            return value;
        }

        public IValueNode Clone()
        {
            // Copies the value into a new host; for a reference-type T both hosts point at the
            // same object.
            return new GenericValueHost<T>(value);
        }
    }

    /// <summary>
    /// Array-backed list that also serves as a stack: Add and Pop work at the end, Peek reads the
    /// last item, and GetItem/SetItem check the index against count, not the array length.
    /// </summary>
    private sealed class AccessorQueue<T>
    {
        private int count;
        private T[] items;

        private void EnsureCapacity(int required)
        {
            if (items.Length >= required)
            {
                return;
            }
            // Capacity goes from 0 to 4, then doubles (4, 8, 16), but is never set below required.
            int newSize = items.Length == 0 ? 4 : items.Length * 2;
            if (newSize < required)
            {
                newSize = required;
            }
            Array.Resize(ref items, newSize);
        }

        public int GetCount()
        {
            return count;
        }

        [SpecialName]
        public void SetItem(int index, T value)
        {
            if (index < 0 || index >= count)
            {
                throw new IndexOutOfRangeException();
            }
            items[index] = value;
        }

        public void Clear()
        {
            if (count <= 0)
            {
                return;
            }
            // Only used slots need clearing, because slots at or beyond count already hold default
            // values.
            Array.Clear(items, 0, count);
            count = 0;
        }

        public T Peek()
        {
            if (count == 0)
            {
                throw new IndexOutOfRangeException();
            }
            return items[count - 1];
        }

        public T Pop()
        {
            if (count == 0)
            {
                throw new IndexOutOfRangeException();
            }
            T result = items[count - 1];
            count = count - 1;
            // Resetting the freed slot drops the reference, so the array does not keep the popped
            // item alive.
            items[count] = default(T);
            return result;
        }

        [SpecialName]
        public T GetItem(int index)
        {
            if (index < 0 || index >= count)
            {
                throw new IndexOutOfRangeException();
            }
            return items[index];
        }

        public void Add(T value)
        {
            if (items.Length == count)
            {
                EnsureCapacity(count + 1);
            }
            items[count] = value;
            count += 1;
        }

        public void Insert(int index, T value)
        {
            // An index equal to count is allowed and appends.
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
                // Array.Copy copes with the overlapping ranges; inserting at 1 into [a,b,c] moves
                // b and c to slots 2 and 3.
                Array.Copy(items, index, items, index + 1, count - index);
            }
            items[index] = value;
            count += 1;
        }
    }

    private class DelegatingFieldAccessor : Operand
    {
        private IValueNode wrapped;

        public DelegatingFieldAccessor(IValueNode node)
        {
            wrapped = node;
        }

        public DelegatingFieldAccessor(object value)
        {
            // GetType needs a non-null value; the host is built for the runtime type, so a boxed
            // int yields GenericValueHost<int>.
            Type hostType = typeof(GenericValueHost<>).MakeGenericType(new Type[] { value.GetType() });
            wrapped = (IValueNode)Activator.CreateInstance(hostType, new object[] { value });
        }

        public override void SetValue(object value)
        {
            Operand operand = value as Operand;
            if (operand != null)
            {
                // Converting to the host's type first lets the cast in GenericValueHost.SetValue
                // see a matching value.
                value = operand.ForType(wrapped.GetValueType()).GetValue();
            }
            wrapped.SetValue(value);
        }

        public override Operand Duplicate()
        {
            // Cloning gives the copy its own storage, unlike PointerValue.Duplicate.
            return new DelegatingFieldAccessor(wrapped.Clone());
        }

        public override unsafe void SetPointer(void* pointer, Type type)
        {
            // The type argument is not used here.
            wrapped.WritePointer(pointer);
        }

        public override object GetValue()
        {
            return wrapped.GetValue();
        }
    }

    private class PointerValue : Operand
    {
        private PointerHolder nativeAccessor;
        private static ConcurrentDictionary<Type, PointerResolver> delegateCache = new ConcurrentDictionary<Type, PointerResolver>();

        public unsafe PointerValue(IntPtr pointer)
        {
            // The address is turned into a raw pointer once and kept in the holder, which carries
            // out every read and write.
            nativeAccessor = new PointerHolder(pointer.ToPointer());
        }

        public override object GetFieldValue(FieldInfo field)
        {
            return nativeAccessor.GetFieldValue(field);
        }

        public override Operand Duplicate()
        {
            // Returns the same instance, so duplicates share one PointerHolder, and a write
            // through either is seen by both.
            return this;
        }

        public override void SetFieldValue(FieldInfo field, object value)
        {
            nativeAccessor.SetFieldValue(field, value);
        }

        public override void SetValue(object value)
        {
            Operand operand = value as Operand;
            if (operand != null)
            {
                value = operand.ForType(nativeAccessor.GetValueType()).GetValue();
            }
            nativeAccessor.SetValue(value);
        }

        public override unsafe void SetPointer(void* pointer, Type type)
        {
            nativeAccessor.WritePointer(pointer);
        }

        public override object GetValue()
        {
            return nativeAccessor.GetValue();
        }

        internal unsafe delegate IntPtr PointerResolver(void* pointer);
    }

    private sealed partial class Accumulator
    {
        public ulong ResultHigh;
        public ulong ResultLow;

        public void MultiplyAccumulate(ulong left, ulong right)
        {
            // Computes the 128-bit product of two 64-bit values from 32-bit limbs; for example,
            // 0x1_0000_0002 splits into {2, 1}. The buffer is fresh on each call, so both results
            // are replaced, not added to earlier ones.
            uint[] leftParts = new uint[2];
            uint[] rightParts = new uint[2];
            uint[] result = new uint[5];
            leftParts[0] = (uint)left;
            leftParts[1] = (uint)(left >> 32);
            rightParts[0] = (uint)right;
            rightParts[1] = (uint)(right >> 32);
            for (int leftIndex = 0; leftIndex < 2; leftIndex++)
            {
                for (int rightIndex = 0; rightIndex < 2; rightIndex++)
                {
                    ulong product = (ulong)leftParts[leftIndex] * rightParts[rightIndex];
                    // The product of limbs i and j belongs at word i+j. Its low half goes there,
                    // and its high half plus the returned carry goes to the next word, so high
                    // times high lands in words 2 and 3.
                    int position = leftIndex + rightIndex;
                    uint carry = Hash(ref result[position++], (uint)product);
                    carry = Hash(ref result[position++], (uint)(product >> 32) + carry);
                    // Any further carry returned by Hash keeps moving up one word at a time.
                    while (carry != 0)
                    {
                        carry = Hash(ref result[position++], carry);
                    }
                }
            }
            // Words 0 and 1 form ResultLow, and words 2 and 3 form ResultHigh. The fifth word is
            // never read.
            ResultLow = result[0] + ((ulong)result[1] << 32);
            ResultHigh = result[2] + ((ulong)result[3] << 32);
        }
    }
}
