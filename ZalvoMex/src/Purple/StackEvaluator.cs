/*
 * Defines several kinds of evaluator stack value, each reaching a different place: a raw memory
 * address, a pinned object, an array slot, another value read and written through memory fences,
 * and a plain unsigned 64-bit number. Each kind fills in the shared StackValue members it needs,
 * such as SetValue, GetValue, the As* readers, ConvertTo and Clone. When a write receives another
 * StackValue, most of them first turn it into a plain object of the target's own type. Clone
 * differs by kind: some return the same instance, others a new object over the same storage. The
 * pinned kind holds a GCHandle until Release frees it.
 */
namespace Purple
{
    public partial class StackEvaluator
    {
        private sealed partial class ByRefValue : StackEvaluator.StackValue
        {
            /// <summary>
            /// Refers to memory by raw address together with the declared type found there. The
            /// type arrives as an object and is cast to System.Type, so passing anything else
            /// throws InvalidCastException here.
            /// </summary>
            public ByRefValue(System.Object type, System.IntPtr address)
            {
                this.targetType = (System.Type)(type);
                this.address = (address);
            }

            /// <summary>
            /// Writes through the stored address using the size and layout of the target type.
            /// </summary>
            public override unsafe void SetValue(System.Object value)
            {
                var wrapper = value as StackEvaluator.StackValue;
                if (wrapper != null)
                    value = wrapper.ConvertTo(this.targetType).GetValue();

                // The primitive test with TypeCode at or above Char picks out char and the numeric
                // primitives handled by the switch below. Other value types go to StructureToPtr,
                // for example decimal, bool, IntPtr and user structs. Reference types fall through
                // to the switch.
                if (this.targetType.IsValueType && !(this.targetType.IsPrimitive && System.Type.GetTypeCode(this.targetType) >= System.TypeCode.Char))
                {
                    // Value types other than the numeric and char primitives are copied as a whole
                    // structure; passing false means any old contents at the address are
                    // overwritten without being released first.
                    System.Runtime.InteropServices.Marshal.StructureToPtr(value, this.address, false);
                    return;
                }

                // Each case converts the value to the exact width and writes that many bytes.
                // Convert throws OverflowException when a value does not fit, for example 300 into
                // a Byte slot.
                switch (System.Type.GetTypeCode(this.targetType))
                {
                    case System.TypeCode.Char:
                        *(char*)this.address.ToPointer() = System.Convert.ToChar(value);
                        return;
                    case System.TypeCode.SByte:
                        *(sbyte*)this.address.ToPointer() = System.Convert.ToSByte(value);
                        return;
                    case System.TypeCode.Byte:
                        *(byte*)this.address.ToPointer() = System.Convert.ToByte(value);
                        return;
                    case System.TypeCode.Int16:
                        *(short*)this.address.ToPointer() = System.Convert.ToInt16(value);
                        return;
                    case System.TypeCode.UInt16:
                        *(ushort*)this.address.ToPointer() = System.Convert.ToUInt16(value);
                        return;
                    case System.TypeCode.Int32:
                        *(int*)this.address.ToPointer() = System.Convert.ToInt32(value);
                        return;
                    // The unsigned value is stored through an int pointer; the cast keeps the same
                    // 32 bits, so 4294967295 is stored as the bit pattern of -1.
                    case System.TypeCode.UInt32:
                        *(int*)this.address.ToPointer() = (int)System.Convert.ToUInt32(value);
                        return;
                    case System.TypeCode.Int64:
                        *(long*)this.address.ToPointer() = System.Convert.ToInt64(value);
                        return;
                    // Like the UInt32 case, the cast keeps all 64 bits, so UInt64.MaxValue lands
                    // in memory as the bits of -1L.
                    case System.TypeCode.UInt64:
                        *(long*)this.address.ToPointer() = (long)System.Convert.ToUInt64(value);
                        return;
                    case System.TypeCode.Single:
                        *(float*)this.address.ToPointer() = System.Convert.ToSingle(value);
                        return;
                    case System.TypeCode.Double:
                        *(double*)this.address.ToPointer() = System.Convert.ToDouble(value);
                        return;
                    // Reference types, and any other type code not listed, reach here and are
                    // rejected.
                    default:
                        throw new System.ArgumentException();
                }
            }

            /// <summary>
            /// Reads 8 bytes at the address whatever the target type is, then reinterprets them as
            /// unsigned.
            /// </summary>
            public override unsafe System.UInt64 AsUInt64()
            {
                return (System.UInt64)(*(System.Int64*)this.address.ToPointer());
            }

            /// <summary>
            /// The clone points at the same address, so writes through either copy change the same
            /// memory.
            /// </summary>
            public override StackEvaluator.StackValue Clone()
            {
                return new StackEvaluator.ByRefValue(this.targetType, this.address);
            }

            /// <summary>
            /// Reads 4 bytes at the address and returns them as unsigned, whatever the target type
            /// is.
            /// </summary>
            public override unsafe System.UInt32 AsUInt32()
            {
                return *(System.UInt32*)this.address.ToPointer();
            }

            internal unsafe delegate void PointerAction(void* first, void* second);
        }

        /// <summary>
        /// Holds an object pinned by a GC handle so that its address can be handed out as a pointer
        /// until Release releases it.
        /// </summary>
        private sealed class PinnedHandleAccessor : StackEvaluator.ObjectValue
        {
            /// <summary>
            /// Filled in by the constructor and replaced on each SetValue; while allocated it keeps
            /// the current value fixed in memory.
            /// </summary>
            private System.Runtime.InteropServices.GCHandle handle;

            private PinnedHandleAccessor(System.Object value, System.Runtime.InteropServices.GCHandle handle) : base(value)
            {
                this.handle = handle;
            }

            /// <summary>
            /// The order matters: the base stores the new value first, then the old pin is freed,
            /// then the stored value is pinned. A null value leaves the accessor with no allocated
            /// handle.
            /// </summary>
            public override void SetValue(System.Object value)
            {
                base.SetValue(value);
                if (this.handle.IsAllocated)
                    this.handle.Free();

                var current = this.GetValue();
                if (current != null)
                    this.handle = System.Runtime.InteropServices.GCHandle.Alloc(current, System.Runtime.InteropServices.GCHandleType.Pinned);
            }

            /// <summary>
            /// Conversions to IntPtr, UIntPtr or any pointer type yield the address of the pinned
            /// object; all other target types are left to the base.
            /// </summary>
            public override unsafe StackEvaluator.StackValue ConvertTo(System.Type type)
            {
                if (type == typeof(System.IntPtr))
                    return new StackEvaluator.IntPtrValue((System.IntPtr)this.GetPinnedAddress());
                if (type == typeof(System.UIntPtr))
                    return new StackEvaluator.UIntPtrValue((System.UIntPtr)this.GetPinnedAddress());
                if (type.IsPointer)
                    return new StackEvaluator.IntPtrValue((System.IntPtr)this.GetPinnedAddress());
                return base.ConvertTo(type);
            }

            /// <summary>
            /// AddrOfPinnedObject throws InvalidOperationException if the handle is not allocated,
            /// for example after SetValue(null) or Release.
            /// </summary>
            private unsafe void* GetPinnedAddress()
            {
                return this.handle.AddrOfPinnedObject().ToPointer();
            }

            /// <summary>
            /// Unpins the object; after this, conversions to an address throw until SetValue pins a
            /// value again.
            /// </summary>
            public override void Release()
            {
                if (this.handle.IsAllocated)
                    this.handle.Free();
            }

            /// <summary>
            /// The clone gets a copy of the same handle rather than a pin of its own, so both refer
            /// to one pinned object.
            /// </summary>
            public override StackEvaluator.StackValue Clone()
            {
                return new StackEvaluator.PinnedHandleAccessor(this.GetValue(), this.handle);
            }
        }

        /// <summary>
        /// Refers to one slot of a one-dimensional array by index; reads and writes go straight to
        /// the live array.
        /// </summary>
        private sealed class ArrayElementAccessor : StackEvaluator.StackValue
        {
            private static System.Collections.Concurrent.ConcurrentDictionary<System.Type, ElementWriter> writers = new System.Collections.Concurrent.ConcurrentDictionary<System.Type, ElementWriter>();

            private System.Array array;

            private System.Int32 index;

            /// <summary>
            /// Array.SetValue only performs widening conversions, so the value is first made the
            /// exact element type. For example, an Int32 5 written to a byte[] would throw
            /// InvalidCastException unless it becomes Byte 5 here.
            /// </summary>
            public override void SetValue(System.Object value)
            {
                // The array's runtime element type is used, not any declared type, so incoming
                // wrappers are converted to what the array really holds.
                System.Type elementType = this.array.GetType().GetElementType();
                var wrapper = value as StackEvaluator.StackValue;
                if (wrapper != null)
                    value = wrapper.ConvertTo(elementType).GetValue();

                // Only char and the numeric primitives are coerced. Other element types, such as
                // strings, structs and bool, pass through unchanged and must already fit the
                // array.
                switch (System.Type.GetTypeCode(elementType))
                {
                    case System.TypeCode.Char:
                        value = System.Convert.ToChar(value);
                        break;
                    case System.TypeCode.SByte:
                        value = System.Convert.ToSByte(value);
                        break;
                    case System.TypeCode.Byte:
                        value = System.Convert.ToByte(value);
                        break;
                    case System.TypeCode.Int16:
                        value = System.Convert.ToInt16(value);
                        break;
                    case System.TypeCode.UInt16:
                        value = System.Convert.ToUInt16(value);
                        break;
                    case System.TypeCode.Int32:
                        value = System.Convert.ToInt32(value);
                        break;
                    case System.TypeCode.UInt32:
                        value = System.Convert.ToUInt32(value);
                        break;
                    case System.TypeCode.Int64:
                        value = System.Convert.ToInt64(value);
                        break;
                    case System.TypeCode.UInt64:
                        value = System.Convert.ToUInt64(value);
                        break;
                    case System.TypeCode.Single:
                        value = System.Convert.ToSingle(value);
                        break;
                    case System.TypeCode.Double:
                        value = System.Convert.ToDouble(value);
                        break;
                }

                // The single-int overload requires a one-dimensional array; an index outside the
                // array throws IndexOutOfRangeException.
                this.array.SetValue(value, this.index);
            }

            public override System.Object GetValue()
            {
                return (this.array.GetValue(this.index));
            }

            /// <summary>
            /// Computes the element's address without pinning the array, so the address stays valid
            /// only while the array is not moved.
            /// </summary>
            public override System.IntPtr GetAddress()
            {
                return (System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement(this.array, this.index));
            }

            /// <summary>
            /// Returns the same instance, so a clone aliases the same array slot instead of taking
            /// a snapshot of its value.
            /// </summary>
            public override StackEvaluator.StackValue Clone()
            {
                return this;
            }

            /// <summary>
            /// Wraps the slot's current value, typed by the array's element type, as a standalone
            /// stack value; later writes to the array do not change it.
            /// </summary>
            public override StackEvaluator.StackValue GetElement()
            {
                return StackEvaluator.StackValue.Wrap(this.GetValue(), this.array.GetType().GetElementType());
            }

            internal unsafe delegate void ElementWriter(void* source, System.Array target, int position);
        }

        /// <summary>
        /// Passes every overridden member through to an inner value and puts a full memory barrier
        /// around each access. Writes fence before storing and reads fence after loading, so these
        /// accesses are not reordered with the memory operations around them. Members it does not
        /// override go to the base class without any fence.
        /// </summary>
        private sealed class BarrierValue : StackEvaluator.StackValue
        {
            private StackEvaluator.StackValue inner;

            public BarrierValue(StackEvaluator.StackValue inner)
            {
                this.inner = (inner);
            }

            public override void SetValue(System.Object value)
            {
                // Placing the fence before the store keeps earlier memory operations from moving
                // past the write.
                System.Threading.Thread.MemoryBarrier();
                this.inner.SetValue((value));
            }

            public override void SetFieldValue(System.Reflection.FieldInfo field, System.Object value)
            {
                System.Threading.Thread.MemoryBarrier();
                this.inner.SetFieldValue((field), (value));
            }

            public override System.SByte AsSByte()
            {
                var result = this.inner.AsSByte();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Object GetValue()
            {
                // Placing the fence after the load keeps later memory operations from moving ahead
                // of the read.
                var result = this.inner.GetValue();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Int64 AsInt64()
            {
                var result = this.inner.AsInt64();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Int32 AsInt32()
            {
                var result = this.inner.AsInt32();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.UInt16 AsUInt16()
            {
                var result = this.inner.AsUInt16();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Double AsDouble()
            {
                var result = this.inner.AsDouble();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            /// <summary>
            /// Returns the same wrapper, so clones keep both the shared inner value and the
            /// fencing.
            /// </summary>
            public override StackEvaluator.StackValue Clone()
            {
                return this;
            }

            public override System.Single AsSingle()
            {
                var result = this.inner.AsSingle();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Byte AsByte()
            {
                var result = this.inner.AsByte();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Int16 AsInt16()
            {
                var result = this.inner.AsInt16();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.UInt32 AsUInt32()
            {
                var result = this.inner.AsUInt32();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.UInt64 AsUInt64()
            {
                var result = this.inner.AsUInt64();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Object GetFieldValue(System.Reflection.FieldInfo field)
            {
                var result = this.inner.GetFieldValue((field));
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Boolean AsBoolean()
            {
                var result = this.inner.AsBoolean();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override StackEvaluator.StackValue GetElement()
            {
                var result = this.inner.GetElement();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }
        }

        /// <summary>
        /// Holds an unsigned 64-bit number that the narrower readers cut down by casting.
        /// </summary>
        private sealed class UInt64Value : StackEvaluator.StackValue
        {
            private System.UInt64 value;

            public UInt64Value(System.UInt64 value)
            {
                this.value = value;
            }

            /// <summary>
            /// The clone is a signed long with the same 64 bits, so 18446744073709551615 becomes
            /// -1.
            /// </summary>
            public override StackEvaluator.StackValue Clone()
            {
                return new StackEvaluator.LongValue((long)this.value);
            }

            /// <summary>
            /// A wrapped value is taken by its unsigned 64-bit bits; any other object goes through
            /// Convert, which throws OverflowException on negative input such as -1.
            /// </summary>
            public override void SetValue(System.Object source)
            {
                var wrapper = source as StackEvaluator.StackValue;
                if (wrapper != null)
                {
                    this.value = wrapper.AsUInt64();
                    return;
                }
                this.value = System.Convert.ToUInt64(source);
            }

            /// <summary>
            /// In the default unchecked context this keeps only the low 8 bits, so 200 reads as
            /// -56.
            /// </summary>
            public override System.SByte AsSByte()
            {
                return ((System.SByte)this.value);
            }

            public override System.Byte AsByte()
            {
                return ((System.Byte)(this.value));
            }

            public override System.Int16 AsInt16()
            {
                return ((System.Int16)this.value);
            }

            public override System.UInt16 AsUInt16()
            {
                return ((System.UInt16)this.value);
            }

            public override System.Int32 AsInt32()
            {
                // Keeps the low 32 bits, so 0x1_0000_0005 reads as 5.
                return ((System.Int32)this.value);
            }

            public override System.UInt32 AsUInt32()
            {
                return ((System.UInt32)this.value);
            }

            public override System.UInt64 AsUInt64()
            {
                return this.value;
            }

            public override System.Object GetValue()
            {
                return (this.value);
            }

            /// <summary>
            /// The same 64 bits read as signed; values above Int64.MaxValue come out negative.
            /// </summary>
            public override System.Int64 AsInt64()
            {
                return (System.Int64)(this.value);
            }

            /// <summary>
            /// Float and double targets receive the numeric value instead of its bits. Above 2^53
            /// precision is lost, for example 2^53+1 becomes 2^53 as a double. Every other target
            /// type goes to the base conversion.
            /// </summary>
            public override StackEvaluator.StackValue ConvertTo(System.Type type)
            {
                if (type == typeof(System.Single))
                    return (new StackEvaluator.FloatValue((float)this.value));
                if (type == typeof(System.Double))
                    return (new StackEvaluator.DoubleValue(this.value));
                return base.ConvertTo(type);
            }
        }

        private sealed partial class ItemList<T>
        {
            /// <summary>
            /// Number of slots in use; it can be smaller than the length of the backing array.
            /// </summary>
            private int count;

            private T[] items;

            public int GetCount()
            {
                return (this.count);
            }

            /// <summary>
            /// The bound is count and not the array's length, so spare slots at the end of the
            /// array can't be read. A negative position, or one equal to or past count, throws
            /// IndexOutOfRangeException.
            /// </summary>
            public T GetAt(int position)
            {
                if (position >= 0 && position < this.count)
                    return (this.items[position]);
                throw (new System.IndexOutOfRangeException());
            }
        }
    }
}
