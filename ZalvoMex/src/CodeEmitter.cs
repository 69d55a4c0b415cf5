/*
 * Holds the operand types that CodeEmitter works with. NativeHandle reads and writes one value
 * through a native pointer wrapped in a NativeBuffer, and its Clone hands back the same object.
 * FloatConstant and LongValue derive from NumericBase, which turns numeric operands into IntPtr.
 * FloatConstant converts its float to other primitive types with C# casts. LongValue's static
 * helpers read two 64-bit operands, run them through an Accumulator, and return its Seed paired
 * with an int code in a ConvertedValue2. GrowableList is an array-backed list whose capacity
 * doubles on demand, and ByteSource exposes four stored fields through getters.
 */
using System;
using System.Reflection;

public partial class CodeEmitter
{

    private partial class NativeHandle : Operand
    {

        /// <summary>
        /// An Operand argument is first wrapped to the buffer's value type through WrapValue and
        /// then unwrapped with GetRawValue, so the buffer receives a plain value. Any other object
        /// is written as given.
        /// </summary>
        public override void SetValue(object value)
        {

            var operand = value as Operand;

            if (operand != null)
            {

                value = operand.WrapValue(pointerHandle.GetValueType()).GetRawValue();

            }

            pointerHandle.WriteValue(value);
        }


        public override void SetField(FieldInfo fieldInfo, object instance)
        {

            pointerHandle.SetField(fieldInfo, instance);

        }


        /// <summary>
        /// Returns the same instance rather than a copy, so every clone aliases the same native
        /// memory, and a SetValue through one is seen through all of them.
        /// </summary>
        public override Operand Clone()
        {

            return this;

        }


        public override object GetFieldValue(FieldInfo fieldInfo)
        {

            return pointerHandle.GetFieldValue(fieldInfo);

        }


        /// <summary>
        /// The type argument is not used; what lands in buffer is whatever NativeBuffer.CopyTo
        /// writes for its own value.
        /// </summary>
        public override unsafe void SetPointer(void* buffer, Type type)
        {

            pointerHandle.CopyTo(buffer);

        }


        public override object GetRawValue()
        {

            return pointerHandle.ReadValue();

        }


        /// <summary>
        /// The IntPtr becomes a raw pointer for NativeBuffer. This handle allocates nothing, so the
        /// pointed-to memory must stay valid for as long as the handle is used.
        /// </summary>
        public unsafe NativeHandle(IntPtr pointer)
        {

            pointerHandle = new NativeBuffer(pointer.ToPointer());

        }


        internal unsafe delegate IntPtr CacheEntry(void* pointer);
    }


    private abstract class NumericBase : Operand
    {

        public override IntPtr AsIntPtr()
        {

            long value;

            // When ConversionRank is 4 the 32-bit value is read and sign-extended into the long,
            // so an AsInt32 result of -1 becomes IntPtr(-1); other ranks use AsInt64 directly. In
            // a 32-bit process, new IntPtr(long) throws OverflowException for values outside the
            // int range.
            if (ConversionRank == 4)
            {

                value = AsInt32();

            }
            else
            {

                value = AsInt64();

            }

            return new IntPtr(value);
        }


        protected NumericBase()
        {
        }


        public override bool IsNumeric()
        {

            return true;

        }
    }


    private sealed class ByteSource
    {

        private int startOffset;

        private int columnCount;

        private int rowCount;

        private byte flags;


        public int GetColumnCount()
        {

            return columnCount;

        }


        /// <summary>
        /// The stored byte is widened to uint, so the result is always in the range 0 to 255.
        /// </summary>
        public uint GetFlags()
        {

            return flags;

        }


        public int GetStartOffset()
        {

            return startOffset;

        }


        public int GetRowCount()
        {

            return rowCount;

        }
    }


    /// <summary>
    /// A list backed by an array that grows on demand.
    /// </summary>
    private sealed class GrowableList<T>
    {

        /// <summary>
        /// count is the number of live items. Slots from count up to items.Length are spare
        /// capacity.
        /// </summary>
        private int count;

        private T[] items;


        /// <summary>
        /// Clears the stored elements and sets the count to zero.
        /// </summary>
        public void Reset()
        {

            // Only the used range is cleared, which releases references the array held while
            // keeping the capacity for reuse.
            if (count > 0)
            {

                Array.Clear(items, 0, count);

                count = 0;

            }
        }


        /// <summary>
        /// Gets or sets the item at the specified index.
        /// </summary>
        /// <param name="index">Index.</param>
        public T this[int index]
        {

            get
            {

                // Bounds are checked against count, not the array length, so slots in spare
                // capacity can be neither read nor written.
                if (index < 0 || index >= count)
                {

                    throw new IndexOutOfRangeException();
                }

                return items[index];
            }

            set
            {

                if (index < 0 || index >= count)
                {

                    throw new IndexOutOfRangeException();
                }

                items[index] = value;
            }
        }


        /// <summary>
        /// Inserts an item in this list at the specified index.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="item">The element to insert.</param>
        public void Insert(int index, T item)
        {

            // index may equal count, which appends; anything larger is rejected, so no gap is left.
            if (index > count)
            {

                throw new IndexOutOfRangeException();
            }

            // Grows only when the array is full. For example, with count 3 and length 4, inserting
            // at index 1 needs no growth; items 1 and 2 shift to 2 and 3, and the new item lands
            // at 1.
            if (items.Length == count)
            {

                EnsureCapacity(count + 1);
            }

            if (index < count)
            {

                Array.Copy(items, index, items, index + 1, count - index);

            }

            items[index] = item;

            count++;
        }


        /// <summary>
        /// Returns the last item without removing it.
        /// </summary>
        public T PeekLast()
        {

            if (count == 0)
            {

                throw new IndexOutOfRangeException();
            }

            return items[count - 1];
        }


        /// <summary>
        /// Removes and returns the last item of the list.
        /// </summary>
        /// <returns>The last item on this list.</returns>
        public T Pop()
        {

            if (count == 0)
            {

                throw new IndexOutOfRangeException();
            }

            int last = count - 1;

            T item = items[last];

            count = last;

            // The vacated slot is reset to default so the list keeps no reference to the popped
            // item.
            items[count] = default(T);

            return item;
        }


        /// <summary>
        /// Returns the number of items.
        /// </summary>
        /// <returns>The count.</returns>
        public int GetCount()
        {

            return count;
        }


        private void EnsureCapacity(int capacity)
        {

            if (items.Length < capacity)
            {

                // An empty array grows to 4 and otherwise the length doubles (4 to 8 to 16),
                // capped at 0x7FEFFFFF.
                int newCapacity = items.Length == 0 ? 4 : items.Length * 2;

                if (newCapacity > 0x7FEFFFFF)
                {

                    newCapacity = 0x7FEFFFFF;
                }

                // If the doubled size is still too small, the requested capacity is used directly.
                if (newCapacity < capacity)
                {

                    newCapacity = capacity;
                }

                Array.Resize<T>(ref items, newCapacity);
            }
        }


        public void Add(T item)
        {

            if (items.Length == count)
            {

                EnsureCapacity(count + 1);
            }

            items[count] = item;

            count++;
        }


        public int IndexOf(T item)
        {

            // Only the first count slots are searched, so spare capacity never matches; the result
            // is -1 when the item is absent.
            return Array.IndexOf<T>(items, item, 0, count);
        }


        /// <summary>
        /// Removes an item from the collection at the specified index.
        /// </summary>
        /// <param name="index">Index.</param>
        public void RemoveAt(int index)
        {

            if (index >= count)
            {

                throw new IndexOutOfRangeException();
            }

            count--;

            // Later items shift left one place to close the gap. Removing the last item just
            // decrements count.
            if (index < count)
            {

                Array.Copy(items, index + 1, items, index, count - index);

            }
        }


        public GrowableList()
        {

            // Starts with an empty array, so the first Add or Insert grows it to four slots.
            items = new T[0];

        }
    }


    private sealed partial class FloatConstant : NumericBase
    {

        private float numericValue;


        public override object GetRawValue()
        {

            return numericValue;
        }


        /// <summary>
        /// Convert.ToBoolean gives true for any nonzero float, NaN included.
        /// </summary>
        public override bool AsBoolean()
        {

            return Convert.ToBoolean(numericValue);
        }


        /// <summary>
        /// Float-to-integer casts truncate toward zero, so 2.9f gives 2 and -2.9f gives -2 for
        /// signed targets. Values outside the target range give results the language does not
        /// specify.
        /// </summary>
        public override ulong AsUInt64()
        {

            return (ulong)numericValue;
        }


        public override Operand Clone()
        {

            return new FloatConstant(numericValue);
        }


        public override byte AsByte()
        {

            return (byte)numericValue;
        }


        public override double ToDouble()
        {

            return numericValue;
        }


        /// <summary>
        /// Goes through ushort, so the char is the same UTF-16 code unit that AsUInt16 would
        /// return; for example, 65.7f becomes 'A'.
        /// </summary>
        public override char AsChar()
        {

            return (char)(ushort)numericValue;
        }


        /// <summary>
        /// Operand arguments are read through AsSingle, so each operand kind does its own
        /// conversion. Other objects go through Convert.ToSingle, which throws for values that
        /// cannot be converted.
        /// </summary>
        public override void SetValue(object value)
        {

            var operand = value as Operand;

            if (operand != null)
            {

                numericValue = operand.AsSingle();

            }
            else
            {

                numericValue = Convert.ToSingle(value);

            }
        }


        public override long AsInt64()
        {

            return (long)numericValue;
        }


        public override sbyte AsSByte()
        {

            return (sbyte)numericValue;
        }


        public override uint ToUInt322()
        {

            return (uint)numericValue;
        }


        public override ushort AsUInt16()
        {

            return (ushort)numericValue;
        }


        public override float AsSingle()
        {

            return numericValue;
        }


        public override int AsInt32()
        {

            return (int)numericValue;
        }


        public override short AsInt16()
        {

            return (short)numericValue;
        }
    }


    private sealed partial class LongValue : NumericBase
    {

        private long magnitude;


        /// <summary>
        /// Reads both operands as unsigned and passes them to Accumulator.MultiplyAccumulate. It
        /// returns Seed as a LongValue inside a ConvertedValue2 whose code is 0 when Checksum is 0
        /// and a fixed nonzero constant otherwise. Multiply, Or and Pow take the same steps and
        /// differ only in that constant.
        /// </summary>
        public static Operand Add(Operand left, Operand right)
        {

            ulong leftValue = left.AsUInt64();

            ulong rightValue = right.AsUInt64();

            var accumulator = new Accumulator();

            accumulator.MultiplyAccumulate(leftValue, rightValue);

            return new ConvertedValue2(new LongValue((long)accumulator.Seed), accumulator.Checksum != 0UL ? -1968332243 : 0);
        }


        /// <summary>
        /// Keeps the low 32 bits, so a magnitude of -1 becomes 0xFFFFFFFF.
        /// </summary>
        public override uint ToUInt322()
        {

            return (uint)magnitude;
        }


        public override ushort AsUInt16()
        {

            return (ushort)magnitude;
        }


        /// <summary>
        /// Reads both operands as signed values and passes them to ProcessPair. The code is 0 only
        /// when Checksum equals the sign fill of Seed, which is -1 when Seed is negative and 0
        /// otherwise. For example, Seed -5 with Checksum -1 gives code 0, while Seed 5 with
        /// Checksum 1 gives the constant. Divide and Shift share this pattern.
        /// </summary>
        public static Operand Subtract(Operand left, Operand right)
        {

            long leftValue = left.AsInt64();

            long rightValue = right.AsInt64();

            var accumulator = new Accumulator();

            accumulator.ProcessPair(leftValue, rightValue);

            return new ConvertedValue2(new LongValue((long)accumulator.Seed), (long)accumulator.Checksum != ((long)accumulator.Seed < 0 ? -1L : 0L) ? 1084996874 : 0);
        }


        public static Operand Multiply(Operand left, Operand right)
        {

            ulong leftValue = left.AsUInt64();

            ulong rightValue = right.AsUInt64();

            var accumulator = new Accumulator();

            accumulator.MultiplyAccumulate(leftValue, rightValue);

            return new ConvertedValue2(new LongValue((long)accumulator.Seed), accumulator.Checksum != 0UL ? 1379324856 : 0);
        }


        public static Operand Or(Operand left, Operand right)
        {

            ulong leftValue = left.AsUInt64();

            ulong rightValue = right.AsUInt64();

            var accumulator = new Accumulator();

            accumulator.MultiplyAccumulate(leftValue, rightValue);

            return new ConvertedValue2(new LongValue((long)accumulator.Seed), accumulator.Checksum != 0UL ? 1059497259 : 0);
        }


        /// <summary>
        /// Any nonzero magnitude, positive or negative, is true.
        /// </summary>
        public override bool AsBoolean()
        {

            return magnitude != 0L;
        }


        /// <summary>
        /// The long-to-double conversion is implicit, and magnitudes beyond 2^53 may lose low-order
        /// bits.
        /// </summary>
        public override double ToDouble()
        {

            return magnitude;
        }


        public static Operand Divide(Operand left, Operand right)
        {

            long leftValue = left.AsInt64();

            long rightValue = right.AsInt64();

            var accumulator = new Accumulator();

            accumulator.ProcessPair(leftValue, rightValue);

            return new ConvertedValue2(new LongValue((long)accumulator.Seed), (long)accumulator.Checksum != ((long)accumulator.Seed < 0 ? -1L : 0L) ? -1115336186 : 0);
        }


        public override long AsInt64()
        {

            return magnitude;
        }


        public static Operand Shift(Operand left, Operand right)
        {

            long leftValue = left.AsInt64();

            long rightValue = right.AsInt64();

            var accumulator = new Accumulator();

            accumulator.ProcessPair(leftValue, rightValue);

            return new ConvertedValue2(new LongValue((long)accumulator.Seed), (long)accumulator.Checksum != ((long)accumulator.Seed < 0 ? -1L : 0L) ? 2008256042 : 0);
        }


        /// <summary>
        /// Unlike the other helpers, this applies the % operator directly, with no Accumulator and
        /// no code. A zero right operand throws DivideByZeroException, and the result takes the
        /// sign of the left operand, so -7 % 3 is -1.
        /// </summary>
        public static Operand Remainder(Operand left, Operand right)
        {

            long leftValue = left.AsInt64();

            long rightValue = right.AsInt64();

            return new LongValue(leftValue % rightValue);
        }


        public static Operand Pow(Operand left, Operand right)
        {

            ulong leftValue = left.AsUInt64();

            ulong rightValue = right.AsUInt64();

            var accumulator = new Accumulator();

            accumulator.MultiplyAccumulate(leftValue, rightValue);

            return new ConvertedValue2(new LongValue((long)accumulator.Seed), accumulator.Checksum != 0UL ? -1207322582 : 0);
        }
    }
}
