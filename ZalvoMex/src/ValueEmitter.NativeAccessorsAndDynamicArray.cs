/*
 * Reads and writes typed values at raw native addresses, and provides a growable array used inside
 * ValueEmitter. NativePointerAccessor dereferences its stored address as the CLR type it was
 * given. It uses direct pointer reads for numeric primitives and Marshal for other value types,
 * and converts incoming values to that type before writing. NativeIntAccessor hands each write to
 * the incoming operand through a NativeAccessor built from a raw pointer. DynamicArray keeps a
 * count over a backing array that doubles on growth, and serves as both a list and a stack.
 * LongValue builds a result pair from a product of two 64-bit operands.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

public partial class ValueEmitter
{
    private sealed partial class NativePointerAccessor : Operand
    {
        /// <summary>
        /// Delegate shape taking a source pointer and a destination pointer; values of this type
        /// are what accessorCache stores for each Type.
        /// </summary>
        private unsafe delegate void PointerCopyHandler(void* p0, void* destination);

        /// <summary>
        /// Runs once before the first use of the class, so the shared cache exists before any
        /// instance touches it; ConcurrentDictionary lets several threads read and add entries.
        /// </summary>
        static NativePointerAccessor()
        {
            accessorCache = new ConcurrentDictionary<Type, PointerCopyHandler>();
        }

        public override unsafe object GetValue()
        {
            // Structs, Decimal, DateTime, Boolean and IntPtr go to Marshal, since each is a value
            // type that is either not primitive or has a TypeCode below Char (Boolean is 3, Char
            // is 4, IntPtr reports Object). Reference types skip this branch and reach the switch.
            if (targetType.IsValueType && !(targetType.IsPrimitive && Type.GetTypeCode(targetType) >= System.TypeCode.Char))
            {
                return Marshal.PtrToStructure(address, targetType);
            }

            System.TypeCode typeCode = Type.GetTypeCode(targetType);
            switch (typeCode)
            {
                // Reached for reference types such as String and for any TypeCode without a case
                // below.
                default:
                {
                    throw new ArgumentException();
                }

                // Char is read as its 16-bit code unit and cast, so the bytes at address are taken
                // as one UTF-16 unit.
                case System.TypeCode.Char:
                {
                    return (char)(*((ushort*)address));
                }

                case System.TypeCode.SByte:
                {
                    return *((sbyte*)address);
                }

                case System.TypeCode.Byte:
                {
                    return *((byte*)address);
                }

                case System.TypeCode.Int16:
                {
                    return *((Int16*)address);
                }

                case System.TypeCode.UInt16:
                {
                    return *((ushort*)address);
                }

                case System.TypeCode.Int32:
                {
                    return *((int*)address);
                }

                case System.TypeCode.UInt32:
                {
                    return *((UInt32*)address);
                }

                case System.TypeCode.Int64:
                {
                    return *((Int64*)address);
                }

                case System.TypeCode.UInt64:
                {
                    return (ulong)(*((Int64*)address));
                }

                case System.TypeCode.Single:
                {
                    return *((float*)address);
                }

                case System.TypeCode.Double:
                {
                    return *((double*)address);
                }
            }
        }

        public override Operand Clone()
        {
            return new NativePointerAccessor(targetType,address);
        }

        /// <summary>
        /// Reads the pointer stored at address rather than returning address itself. When
        /// DefaultKey is 4, only 32 bits are read and sign-extended into the long; otherwise all 64
        /// bits are read.
        /// </summary>
        public override IntPtr GetNativePointer()
        {
            long value;
            if (DefaultKey == 4)
            {
                value = AsInt32();
            }
            else
            {
                value = AsInt64();
            }

            return new IntPtr(value);
        }

        /// <summary>
        /// The As* readers ignore targetType and reinterpret the bytes at address with the
        /// requested width, so AsByte on an Int32 target returns only the first byte in memory.
        /// </summary>
        public override unsafe byte AsByte()
        {
            return *((byte*)address);
        }

        public override unsafe ushort AsUInt16()
        {
            return *((ushort*)address);
        }

        public override unsafe sbyte AsSByte()
        {
            return *((sbyte*)address);
        }

        public override unsafe char AsChar()
        {
            return (char)(*((ushort*)address));
        }

        public override unsafe int AsInt32()
        {
            return *((Int32*)address);
        }

        public override unsafe uint AsUInt32()
        {
            return *((UInt32*)address);
        }

        public override unsafe long AsInt64()
        {
            return *((Int64*)address);
        }

        public override unsafe ulong AsUInt64()
        {
            return *((UInt64*)address);
        }

        public override unsafe short AsInt16()
        {
            return *((Int16*)address);
        }

        public override unsafe void SetValue(object value)
        {
            // Operand arguments are first converted to targetType and unwrapped, so the switch and
            // the Marshal path below only see plain CLR values.
            Operand operand = value as Operand;
            if (operand != null)
            {
                value = operand.ConvertTo(targetType).GetValue();
            }

            if (targetType.IsValueType && !(targetType.IsPrimitive && Type.GetTypeCode(targetType) >= System.TypeCode.Char))
            {
                // False means the old contents at address are overwritten without freeing any
                // structures they point to.
                Marshal.StructureToPtr(value,address,false);
                return;
            }

            System.TypeCode typeCode = Type.GetTypeCode(targetType);
            // Each case narrows through Convert, which throws OverflowException when the value
            // does not fit; for example, 300 into Byte throws instead of wrapping.
            switch (typeCode)
            {
                default:
                {
                    throw new ArgumentException();
                }

                case System.TypeCode.SByte:
                {
                    *((sbyte*)address) = Convert.ToSByte(value);
                    return;
                }

                case System.TypeCode.Byte:
                {
                    *((byte*)address) = Convert.ToByte(value);
                    return;
                }

                case System.TypeCode.Char:
                {
                    *((char*)address) = Convert.ToChar(value);
                    return;
                }

                case System.TypeCode.Int16:
                {
                    *((Int16*)address) = Convert.ToInt16(value);
                    return;
                }

                case System.TypeCode.UInt16:
                {
                    *((ushort*)address) = Convert.ToUInt16(value);
                    return;
                }

                case System.TypeCode.Int32:
                {
                    *((int*)address) = Convert.ToInt32(value);
                    return;
                }

                case System.TypeCode.UInt32:
                {
                    *((int*)address) = (int)(Convert.ToUInt32(value));
                    return;
                }

                case System.TypeCode.Int64:
                {
                    *((Int64*)address) = Convert.ToInt64(value);
                    return;
                }

                case System.TypeCode.UInt64:
                {
                    *((Int64*)address) = (long)(Convert.ToUInt64(value));
                    return;
                }

                case System.TypeCode.Single:
                {
                    *((float*)address) = Convert.ToSingle(value);
                    return;
                }

                case System.TypeCode.Double:
                {
                    *((double*)address) = Convert.ToDouble(value);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Holds elements in items[0..count), with slots from count to items.Length kept at default(T).
    /// Add, Pop and Peek treat the end as a stack top, while Insert shifts elements to open a slot.
    /// </summary>
    private sealed class DynamicArray<T>
    {
        private int count;

        private T[] items;

        public void Insert(int index,T item)
        {
            // index may equal count, which appends; anything larger is rejected.
            if (index > count)
            {
                throw new IndexOutOfRangeException();
            }

            // Growth happens only when the backing array is full; EnsureCapacity is asked for just
            // one more slot but grows by doubling.
            if (items.Length == count)
            {
                EnsureCapacity(count + 1);
            }

            if (index < count)
            {
                // Array.Copy handles the overlapping ranges, moving items[index..count) one place
                // right; with count 3 and index 1, items 1 and 2 move to 2 and 3.
                Array.Copy(items,index,items,index + 1,count - index);
            }

            items[index] = item;
            count++;
        }

        public T Pop()
        {
            if (count == 0)
            {
                throw new IndexOutOfRangeException();
            }

            int lastIndex = count - 1;
            T item = items[lastIndex];
            count = lastIndex;
            // Clearing the vacated slot drops the array's reference so popped objects can be
            // collected, and keeps slots above count at default(T).
            items[count] = default(T);
            return item;
        }

        private void EnsureCapacity(int min)
        {
            if (items.Length < min)
            {
                int newSize;
                {
                    // Capacity goes 0, 4, 8, 16 and so on; the cap stops doubling at 0x7fefffff,
                    // and the min check covers a request larger than the doubled size.
                    newSize = (items.Length == 0) ? 4 : (items.Length * 2);
                    if (newSize > 0x7fefffff)
                    {
                        newSize = 0x7fefffff;
                    }

                    if (newSize < min)
                    {
                        newSize = min;
                    }
                }

                Array.Resize(ref items,newSize);
            }
        }

        public int GetCount()
        {
            return count;
        }

        public T Peek()
        {
            if (count == 0)
            {
                throw new IndexOutOfRangeException();
            }

            return items[count - 1];
        }

        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        /// <param name="index">The index of the element to get. This parameter is zero based.</param>
        public T GetItem(int index)
        {
            if (index < 0 || index >= count)
            {
                throw new IndexOutOfRangeException();
            }

            return items[index];
        }

        /// <summary>
        /// Sets the element at the specified index.
        /// </summary>
        /// <param name="index">The index of the element to set. This parameter is zero based.</param>
        /// <param name="value">The new value of the element.</param>
        public void SetItem(int index,T value)
        {
            if (index < 0 || index >= count)
            {
                throw new IndexOutOfRangeException();
            }

            items[index] = value;
        }

        /// <summary>
        /// Adds an item at the end of this <see cref="DynamicArray&lt;T&gt;" /> instance.
        /// </summary>
        /// <param name="item">The item to add.</param>
        public void Add(T item)
        {
            // Same growth rule as Insert; with Length 4 and count 4, capacity becomes 8 before
            // items[4] is written.
            if (items.Length == count)
            {
                EnsureCapacity(count + 1);
            }

            items[count] = item;
            count++;
        }

        /// <summary>
        /// Removes all items from this <see cref="DynamicArray&lt;T&gt;" /> instance. The capacity isn't changed.
        /// </summary>
        public void Clear()
        {
            // Only the used prefix is cleared, because slots past count are already default(T).
            if (count > 0)
            {
                Array.Clear(items,0,count);
                count = 0;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicArray&lt;T&gt;" /> class.
        /// </summary>
        public DynamicArray()
        {
            // Starts with an empty array so the first Add or Insert allocates 4 slots.
            items = new T[0];
        }
    }

    /// <summary>
    /// Wraps a raw pointer in a NativeAccessor and passes writes to the value being stored instead
    /// of writing through its own code.
    /// </summary>
    private class NativeIntAccessor : Operand
    {
        /// <summary>
        /// The argument must be an Operand, since the cast throws InvalidCastException for anything
        /// else; that operand writes its own data through the target pointer.
        /// </summary>
        public override unsafe void SetValue(object value)
        {
            ((Operand)value).SetFromPointer(target.GetPointer(), null);
        }

        public override object GetValue()
        {
            // Reading is not supported; this accessor only serves as a write destination.
            throw new InvalidOperationException();
        }

        public override unsafe Operand Clone()
        {
            // A clone is a NativePointerValue holding the same address, not another
            // NativeIntAccessor.
            return new NativePointerValue((IntPtr)target.GetPointer());
        }

        public unsafe NativeIntAccessor(IntPtr ptr)
        {
            target = new NativeAccessor(ptr.ToPointer());
        }

        private NativeAccessor target;
    }

    private sealed partial class LongValue : ValueBase
    {
        /// <summary>
        /// Both operands are read as signed 64-bit values and multiplied in an Accumulator, which
        /// exposes Low and High words.
        /// </summary>
        public static Operand CreatePair(Operand a,Operand b)
        {
            long left = a.AsInt64();
            long right = b.AsInt64();
            Accumulator accumulator = new Accumulator();
            accumulator.Multiply(left,right);
            // signExtension is what High would be if it only carried the sign of Low: -1 for a
            // negative Low, else 0.
            long signExtension = (long)accumulator.Low < 0 ? -1 : 0;
            // The flag is 757263638 when High differs from that sign extension and 0 otherwise;
            // for example, Low 12 with High 0 gives flag 0, while Low 12 with High 1 gives
            // 757263638.
            return new CompositePacket(new LongValue((long)accumulator.Low),(long)accumulator.High != signExtension ? 757263638 : 0);
        }

        public override uint AsUInt32()
        {
            // Keeps only the low 32 bits: 0x100000005 gives 5 and -1 gives 4294967295.
            return (uint)value;
        }

        private long value;
    }
}
