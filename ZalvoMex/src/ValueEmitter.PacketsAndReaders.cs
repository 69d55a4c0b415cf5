public partial class ValueEmitter
{
    private sealed partial class PacketChannel : ReaderBase
    {
        /// <summary>
        /// A negative index counts back from the end of items, so -1 with five items becomes 4. A
        /// non-negative index whose slot already holds an operand updates that operand in place
        /// through SetValue, so other holders of it see the new value. A negative index, or an
        /// empty slot, replaces the slot outright.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void VisitFrom(int index, Operand value)
        {
            if (index < 0)
            {
                index += items.GetCount();
            }
            else
            {
                Operand existing = items.GetItem(index);
                if (existing != null)
                {
                    existing.SetValue(value);
                    return;
                }
            }
            items.SetItem(index, value);
        }

        /// <summary>
        /// Pops entries until no more than Limit remain, discarding everything pushed after the
        /// slots that SetValue reserved.
        /// </summary>
        public void Rewind()
        {
            while (items.GetCount() > Limit)
            {
                items.Pop();
            }
        }

        /// <summary>
        /// Reads the top entry without removing it; First pops that same entry.
        /// </summary>
        public Operand GetCurrent()
        {
            return items.Peek();
        }

        /// <summary>
        /// Returns the channel itself rather than any item, so a caller reaching it through
        /// ReaderBase, such as Dispatch3, gets the whole channel.
        /// </summary>
        public override object GetValue()
        {
            return this;
        }

        /// <summary>
        /// Appends the value to items through Add.
        /// </summary>
        public void Remove(Operand value)
        {
            items.Add(value);
        }

        /// <summary>
        /// Uses the same negative-index rule as VisitFrom: -2 with six items reads slot 4.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public Operand GetAt(int index)
        {
            if (index < 0)
            {
                index += items.GetCount();
            }
            return items.GetItem(index);
        }

        /// <summary>
        /// Releases each non-null operand in the first Limit slots; null slots are skipped and no
        /// slot is cleared.
        /// </summary>
        public void Enumerate()
        {
            for (int i = 0; i < Limit; i++)
            {
                Operand item = items.GetItem(i);
                if (item != null)
                {
                    item.Release();
                }
            }
        }

        /// <summary>
        /// Convert.ToInt32 throws if the value is not convertible to an integer.
        /// </summary>
        public override void SetValue(object value)
        {
            int count = System.Convert.ToInt32(value);
            // A non-negative count becomes the new Limit and inserts that many null slots at the
            // front: 3 puts nulls at indexes 0 to 2 ahead of the existing items.
            if (count >= 0)
            {
                Limit = count;
                for (int i = 0; i < Limit; i++)
                {
                    items.Insert(0, null);
                }
                return;
            }
            // A negative count pops that many items instead and leaves Limit unchanged: -2 pops
            // two.
            while (count != 0)
            {
                items.Pop();
                count++;
            }
        }

        public Operand First()
        {
            return items.Pop();
        }
    }

    /// <summary>
    /// Reads the field by reflection on every access, so it follows whichever ReaderBase the target
    /// currently holds rather than a snapshot.
    /// </summary>
    private sealed class Dispatch3 : Operand
    {
        private object target;
        private System.Reflection.FieldInfo field;

        public override Operand Clone()
        {
            // Returns itself, so clones share the same target and field.
            return this;
        }

        public override void SetValue(object value)
        {
            // Unwraps an Operand to its raw value so the reader receives a plain object.
            Operand operand = value as Operand;
            if (operand != null)
            {
                value = operand.GetValue();
            }
            ((ReaderBase)field.GetValue(target)).SetValue(value);
        }

        public override object GetValue()
        {
            return ((ReaderBase)field.GetValue(target)).GetValue();
        }

        public override Operand ToAccessor()
        {
            object value = ((ReaderBase)field.GetValue(target)).GetValue();
            // A non-null value is wrapped by its runtime type; null falls back to an ObjectValue
            // that holds null.
            if (value != null)
            {
                return Operand.FromObject(value, value.GetType());
            }
            return new ObjectValue(value);
        }
    }

    private sealed partial class CompositePacket : Operand
    {
        private int offset;
        private Operand inner;

        public override ushort AsUInt16()
        {
            return inner.AsUInt16();
        }

        public override bool AsBoolean()
        {
            return inner.AsBoolean();
        }

        public override int AsInt32()
        {
            return inner.AsInt32();
        }

        public override ulong AsUInt64()
        {
            return inner.AsUInt64();
        }

        public override double AsDouble()
        {
            return inner.AsDouble();
        }

        public override long AsInt64()
        {
            return inner.AsInt64();
        }

        public override Operand Clone()
        {
            // Copies only the reference to inner, so the clone and the original still share one
            // inner operand.
            return new CompositePacket(inner, offset);
        }

        public override Operand ToAccessor()
        {
            // Unlike every other member here, which forwards to inner, this returns an IntPacket
            // built from offset.
            return new IntPacket(offset);
        }

        public override object GetValue()
        {
            return inner.GetValue();
        }

        public override nint GetNativePointer()
        {
            return inner.GetNativePointer();
        }

        public override uint AsUInt32()
        {
            return inner.AsUInt32();
        }

        public override char AsChar()
        {
            return inner.AsChar();
        }

        public override float AsSingle()
        {
            return inner.AsSingle();
        }

        public override void SetValue(object value)
        {
            inner.SetValue(value);
        }

        public override short AsInt16()
        {
            return inner.AsInt16();
        }

        public override byte AsByte()
        {
            return inner.AsByte();
        }

        public override sbyte AsSByte()
        {
            return inner.AsSByte();
        }
    }

    private abstract class ValueBase : Operand
    {
        protected ValueBase()
        {
        }

        public override nint GetNativePointer()
        {
            long value;
            // When DefaultKey is 4, the 32-bit value is sign-extended to long; otherwise all 64
            // bits are used.
            if (Operand.DefaultKey != 4)
            {
                value = AsInt64();
            }
            else
            {
                value = AsInt32();
            }
            return new System.IntPtr(value);
        }

        public override bool IsNumeric()
        {
            return true;
        }
    }

    private sealed class OpaqueAccessor : ObjectValue
    {
        /// <summary>
        /// Pins whatever object SetValue last stored so its address stays fixed for ConvertTo.
        /// </summary>
        private System.Runtime.InteropServices.GCHandle handle;

        public override void SetValue(object value)
        {
            base.SetValue(value);
            // Frees the previous pin before pinning the new value; after a null value the handle
            // stays unallocated.
            if (handle.IsAllocated)
            {
                handle.Free();
            }
            object target = GetValue();
            if (target != null)
            {
                // Pinned allocation throws ArgumentException for objects whose layout cannot be
                // pinned.
                handle = System.Runtime.InteropServices.GCHandle.Alloc(target, System.Runtime.InteropServices.GCHandleType.Pinned);
            }
        }

        public override Operand Clone()
        {
            // Passes the existing handle instead of pinning again, so the clone shares the same
            // pin.
            return new OpaqueAccessor(GetValue(), handle);
        }

        public override unsafe Operand ConvertTo(System.Type type)
        {
            // Native-int and pointer targets receive the pinned address as an ArithmeticOps; nuint
            // gets a NativeIntValue instead.
            if (type == typeof(nint))
            {
                return new ArithmeticOps((System.IntPtr)GetAddress());
            }
            if (type == typeof(nuint))
            {
                return new NativeIntValue((System.UIntPtr)GetAddress());
            }
            if (type.IsPointer)
            {
                return new ArithmeticOps((System.IntPtr)GetAddress());
            }
            return base.ConvertTo(type);
        }

        public override void Release()
        {
            if (handle.IsAllocated)
            {
                handle.Free();
            }
        }

        private OpaqueAccessor(object value, System.Runtime.InteropServices.GCHandle handle) : base(value)
        {
            this.handle = handle;
        }

        private unsafe void* GetAddress()
        {
            return handle.AddrOfPinnedObject().ToPointer();
        }
    }

    /// <summary>
    /// Holds a 128-bit two's-complement result split into High and Low 64-bit halves.
    /// </summary>
    private sealed class Accumulator
    {
        public ulong High;
        public ulong Low;

        /// <summary>
        /// Multiplies magnitudes and then restores the sign: -3 times 4 computes 12 and negates it.
        /// For long.MinValue, negation leaves the value unchanged, but its ulong cast is 2^63,
        /// which is the correct magnitude.
        /// </summary>
        public void Multiply(long left, long right)
        {
            bool leftNegative = left < 0;
            if (leftNegative)
            {
                left = -left;
            }
            bool rightNegative = right < 0;
            if (rightNegative)
            {
                right = -right;
            }
            MultiplyUnsigned((ulong)left, (ulong)right);
            if (leftNegative ^ rightNegative)
            {
                Negate();
            }
        }

        /// <summary>
        /// Computes ~x + 1 across both halves. Negating Low carries into High only when Low was 0,
        /// and ~(High - 1) equals ~High + 1. For 12, Low becomes 2^64 - 12 and High becomes all
        /// ones.
        /// </summary>
        public void Negate()
        {
            ulong low = Low;
            Low = (ulong)(-(long)Low);
            if (low == 0)
            {
                High -= 1;
            }
            High = ~High;
        }

        /// <summary>
        /// Performs schoolbook multiplication on 32-bit halves: each of the four partial products
        /// is added at limb i + j with carry propagation. For 2^32 times 2^32, only i = j = 1
        /// contributes, placing 1 in limb 2, so High is 1 and Low is 0.
        /// </summary>
        public void MultiplyUnsigned(ulong left, ulong right)
        {
            uint[] leftParts = new uint[2];
            uint[] rightParts = new uint[2];
            uint[] result = new uint[5];
            leftParts[0] = (uint)left;
            leftParts[1] = (uint)(left >> 32);
            rightParts[0] = (uint)right;
            rightParts[1] = (uint)(right >> 32);
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    ulong product = (ulong)leftParts[i] * (ulong)rightParts[j];
                    int index = i + j;
                    uint carry = AddWithCarry(ref result[index++], (uint)product);
                    // The upper half of a product of two 32-bit values is at most 0xFFFFFFFE, so
                    // adding a carry of 1 cannot wrap.
                    carry = AddWithCarry(ref result[index++], (uint)(product >> 32) + carry);
                    while (carry != 0u)
                    {
                        carry = AddWithCarry(ref result[index++], carry);
                    }
                }
            }
            Low = result[0] + ((ulong)result[1] << 32);
            High = result[2] + ((ulong)result[3] << 32);
        }

        private uint AddWithCarry(ref uint target, uint value)
        {
            uint previous = target;
            target = target + value;
            // A sum smaller than the previous value means it wrapped: 0xFFFFFFFF plus 2 gives 1,
            // so a carry of 1 is returned.
            if (target >= previous)
            {
                return 0u;
            }
            return 1u;
        }
    }

    private sealed partial class ByteReader
    {
        private int offset;
        private byte[] buffer;

        /// <summary>
        /// Returns the byte at offset and advances by one; reading past the buffer's end throws
        /// IndexOutOfRangeException.
        /// </summary>
        public byte ReadByte()
        {
            return buffer[offset++];
        }
    }
}
