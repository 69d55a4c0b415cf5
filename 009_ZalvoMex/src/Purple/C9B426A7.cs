namespace Purple
{
    public partial class C9B426A7
    {
        private sealed partial class B092B894 : C9B426A7.A7900139
        {
            public B092B894(System.Object type, System.IntPtr address)
            {
                this.gsk = (System.Type)(type);
                this.gsl = (address);
            }

            public override unsafe void __nfb43a1ae512a3defb664064e(System.Object value)
            {
                // A wrapped value is first converted to the target type so the pointer write below
                // sees a plain value instead of the wrapper object.
                var wrapper = value as C9B426A7.A7900139;
                if (wrapper != null)
                    value = wrapper.D6A67920(this.gsk).E6B45C83();

                if (this.gsk.IsValueType && !(this.gsk.IsPrimitive && System.Type.GetTypeCode(this.gsk) >= System.TypeCode.Char))
                {
                    // Value types other than the numeric and char primitives are copied as a whole
                    // structure; passing false means any old contents at the address are
                    // overwritten without being released first.
                    System.Runtime.InteropServices.Marshal.StructureToPtr(value, this.gsl, false);
                    return;
                }

                switch (System.Type.GetTypeCode(this.gsk))
                {
                    case System.TypeCode.Char:
                        *(char*)this.gsl.ToPointer() = System.Convert.ToChar(value);
                        return;
                    case System.TypeCode.SByte:
                        *(sbyte*)this.gsl.ToPointer() = System.Convert.ToSByte(value);
                        return;
                    case System.TypeCode.Byte:
                        *(byte*)this.gsl.ToPointer() = System.Convert.ToByte(value);
                        return;
                    case System.TypeCode.Int16:
                        *(short*)this.gsl.ToPointer() = System.Convert.ToInt16(value);
                        return;
                    case System.TypeCode.UInt16:
                        *(ushort*)this.gsl.ToPointer() = System.Convert.ToUInt16(value);
                        return;
                    case System.TypeCode.Int32:
                        *(int*)this.gsl.ToPointer() = System.Convert.ToInt32(value);
                        return;
                    case System.TypeCode.UInt32:
                        *(int*)this.gsl.ToPointer() = (int)System.Convert.ToUInt32(value);
                        return;
                    case System.TypeCode.Int64:
                        *(long*)this.gsl.ToPointer() = System.Convert.ToInt64(value);
                        return;
                    case System.TypeCode.UInt64:
                        *(long*)this.gsl.ToPointer() = (long)System.Convert.ToUInt64(value);
                        return;
                    case System.TypeCode.Single:
                        *(float*)this.gsl.ToPointer() = System.Convert.ToSingle(value);
                        return;
                    case System.TypeCode.Double:
                        *(double*)this.gsl.ToPointer() = System.Convert.ToDouble(value);
                        return;
                    default:
                        // Any type code outside the listed numeric and char types, for example
                        // String or Object, cannot be written through a raw pointer.
                        throw new System.ArgumentException();
                }
            }

            public override unsafe System.UInt64 __n6f42e561f02ceb440051d06f()
            {
                // Reads a full 64-bit word whatever the declared type is, so the location must
                // have at least eight readable bytes even when it holds a narrower value.
                return (System.UInt64)(*(System.Int64*)this.gsl.ToPointer());
            }

            public override C9B426A7.A7900139 __n6dd2c48a95bd59e9ce793ba4()
            {
                // The copy shares the same address, so writes through either instance change the
                // same memory.
                return new C9B426A7.B092B894(this.gsk, this.gsl);
            }

            public override unsafe System.UInt32 AE077E00()
            {
                // Reads only the low four bytes of the location, regardless of the declared type.
                return *(System.UInt32*)this.gsl.ToPointer();
            }

            internal unsafe delegate void PointerAction(void* first, void* second);
        }

        /// <summary>
        /// Holds an object pinned by a GC handle so that its address can be handed out as a pointer
        /// until D99F68A3 releases it.
        /// </summary>
        private sealed class tk : C9B426A7.A6382F23
        {
            private System.Runtime.InteropServices.GCHandle handle;

            private tk(System.Object value, System.Runtime.InteropServices.GCHandle handle) : base(value)
            {
                this.handle = handle;
            }

            public override void __nfb43a1ae512a3defb664064e(System.Object value)
            {
                // The base stores the new value first; only then is the old pin released and the
                // new object pinned, so the handle always matches the current value.
                base.__nfb43a1ae512a3defb664064e(value);
                if (this.handle.IsAllocated)
                    this.handle.Free();

                var current = this.E6B45C83();
                // A null value leaves the handle unallocated; asking for its address afterwards
                // fails.
                if (current != null)
                    this.handle = System.Runtime.InteropServices.GCHandle.Alloc(current, System.Runtime.InteropServices.GCHandleType.Pinned);
            }

            public override unsafe C9B426A7.A7900139 D6A67920(System.Type type)
            {
                // Pointer-sized requests receive the address of the pinned object rather than the
                // object, which only stays valid while the handle is held.
                if (type == typeof(System.IntPtr))
                    return new C9B426A7.E0212120((System.IntPtr)this.GetPinnedAddress());
                if (type == typeof(System.UIntPtr))
                    return new C9B426A7.ba((System.UIntPtr)this.GetPinnedAddress());
                if (type.IsPointer)
                    return new C9B426A7.E0212120((System.IntPtr)this.GetPinnedAddress());
                return base.D6A67920(type);
            }

            private unsafe void* GetPinnedAddress()
            {
                return this.handle.AddrOfPinnedObject().ToPointer();
            }

            public override void D99F68A3()
            {
                if (this.handle.IsAllocated)
                    this.handle.Free();
            }

            public override C9B426A7.A7900139 __n6dd2c48a95bd59e9ce793ba4()
            {
                // The copy shares the same handle, so freeing through one instance unpins the
                // object for the other as well.
                return new C9B426A7.tk(this.E6B45C83(), this.handle);
            }
        }

        private sealed class ux : C9B426A7.A7900139
        {
            private static System.Collections.Concurrent.ConcurrentDictionary<System.Type, ElementWriter> writers = new System.Collections.Concurrent.ConcurrentDictionary<System.Type, ElementWriter>();

            private System.Array array;

            private System.Int32 index;

            public override void __nfb43a1ae512a3defb664064e(System.Object value)
            {
                // The array's element type, not the type of the incoming value, decides the
                // conversion, because SetValue rejects a boxed value of a different numeric type,
                // such as an Int32 into a long[].
                System.Type elementType = this.array.GetType().GetElementType();
                var wrapper = value as C9B426A7.A7900139;
                if (wrapper != null)
                    value = wrapper.D6A67920(elementType).E6B45C83();

                // Non-numeric element types fall through unchanged and rely on SetValue's own type
                // check.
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

                // Throws if the index is outside the array bounds.
                this.array.SetValue(value, this.index);
            }

            public override System.Object E6B45C83()
            {
                return (this.array.GetValue(this.index));
            }

            public override System.IntPtr __nef2994c6594876eb07bb2754()
            {
                // The returned address is only stable while the array is pinned; the array is not
                // pinned here.
                return (System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement(this.array, this.index));
            }

            public override C9B426A7.A7900139 __n6dd2c48a95bd59e9ce793ba4()
            {
                // Returns the same instance, so the copy still points at the live array slot.
                return this;
            }

            public override C9B426A7.A7900139 __n28c2fbcdba96a302aa74b392()
            {
                // Snapshots the current element as a value of the array's element type.
                return C9B426A7.A7900139.efv(this.E6B45C83(), this.array.GetType().GetElementType());
            }

            internal unsafe delegate void ElementWriter(void* source, System.Array target, int position);
        }

        /// <summary>
        /// Wraps another holder and adds full memory barriers: before each write and after each
        /// read, so other threads see ordered access to the shared value.
        /// </summary>
        private sealed class xi : C9B426A7.A7900139
        {
            private C9B426A7.A7900139 inner;

            public xi(C9B426A7.A7900139 inner)
            {
                this.inner = (inner);
            }

            public override void __nfb43a1ae512a3defb664064e(System.Object value)
            {
                // The barrier comes before the write so earlier memory operations cannot be moved
                // past it.
                System.Threading.Thread.MemoryBarrier();
                this.inner.__nfb43a1ae512a3defb664064e((value));
            }

            public override void __ncfba013bc2622b8da8aa3dd3(System.Reflection.FieldInfo field, System.Object value)
            {
                System.Threading.Thread.MemoryBarrier();
                this.inner.__ncfba013bc2622b8da8aa3dd3((field), (value));
            }

            public override System.SByte __nf2e7110420a9b605f0584af8()
            {
                // The barrier follows the read so later operations cannot be moved ahead of it.
                var result = this.inner.__nf2e7110420a9b605f0584af8();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Object E6B45C83()
            {
                var result = this.inner.E6B45C83();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Int64 F52CA32B()
            {
                var result = this.inner.F52CA32B();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Int32 __n4bf09efdcc35ebbf71cecd5c()
            {
                var result = this.inner.__n4bf09efdcc35ebbf71cecd5c();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.UInt16 __n272638f602b1b84377715880()
            {
                var result = this.inner.__n272638f602b1b84377715880();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Double __nbe1210585faec0ee71bf0503()
            {
                var result = this.inner.__nbe1210585faec0ee71bf0503();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override C9B426A7.A7900139 __n6dd2c48a95bd59e9ce793ba4()
            {
                // Returns itself, keeping the barrier wrapper and the shared inner holder instead
                // of copying.
                return this;
            }

            public override System.Single FC924583()
            {
                var result = this.inner.FC924583();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Byte __n61e72c98faaff877a2080fe3()
            {
                var result = this.inner.__n61e72c98faaff877a2080fe3();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Int16 __n9111e882fe18c0289866d225()
            {
                var result = this.inner.__n9111e882fe18c0289866d225();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.UInt32 AE077E00()
            {
                var result = this.inner.AE077E00();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.UInt64 __n6f42e561f02ceb440051d06f()
            {
                var result = this.inner.__n6f42e561f02ceb440051d06f();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Object AAA3CF9B(System.Reflection.FieldInfo field)
            {
                var result = this.inner.AAA3CF9B((field));
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override System.Boolean __n0f87e4f444901cee796b5137()
            {
                var result = this.inner.__n0f87e4f444901cee796b5137();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }

            public override C9B426A7.A7900139 __n28c2fbcdba96a302aa74b392()
            {
                var result = this.inner.__n28c2fbcdba96a302aa74b392();
                System.Threading.Thread.MemoryBarrier();
                return result;
            }
        }

        /// <summary>
        /// Holds an unsigned 64-bit number; narrowing reads truncate to the low bits, so 300 read
        /// as a byte gives 44.
        /// </summary>
        private sealed class yx : C9B426A7.A7900139
        {
            private System.UInt64 value;

            public yx(System.UInt64 value)
            {
                this.value = value;
            }

            public override C9B426A7.A7900139 __n6dd2c48a95bd59e9ce793ba4()
            {
                // The copy is a signed holder with the same bits; values above Int64.MaxValue
                // become negative.
                return new C9B426A7.EB0DE0BA((long)this.value);
            }

            public override void __nfb43a1ae512a3defb664064e(System.Object source)
            {
                var wrapper = source as C9B426A7.A7900139;
                if (wrapper != null)
                {
                    // Another holder is read through its unsigned 64-bit view, which keeps all
                    // bits without conversion checks.
                    this.value = wrapper.__n6f42e561f02ceb440051d06f();
                    return;
                }
                // Plain values go through Convert, which throws for negative or out-of-range
                // input, and for null yields zero.
                this.value = System.Convert.ToUInt64(source);
            }

            public override System.SByte __nf2e7110420a9b605f0584af8()
            {
                return ((System.SByte)this.value);
            }

            public override System.Byte __n61e72c98faaff877a2080fe3()
            {
                return ((System.Byte)(this.value));
            }

            public override System.Int16 __n9111e882fe18c0289866d225()
            {
                return ((System.Int16)this.value);
            }

            public override System.UInt16 __n272638f602b1b84377715880()
            {
                return ((System.UInt16)this.value);
            }

            public override System.Int32 __n4bf09efdcc35ebbf71cecd5c()
            {
                return ((System.Int32)this.value);
            }

            public override System.UInt32 AE077E00()
            {
                return ((System.UInt32)this.value);
            }

            public override System.UInt64 __n6f42e561f02ceb440051d06f()
            {
                return this.value;
            }

            public override System.Object E6B45C83()
            {
                return (this.value);
            }

            public override System.Int64 F52CA32B()
            {
                return (System.Int64)(this.value);
            }

            public override C9B426A7.A7900139 D6A67920(System.Type type)
            {
                // Floating targets convert the numeric value instead of reusing the bits, so 3
                // becomes 3.0f.
                if (type == typeof(System.Single))
                    return (new C9B426A7.B11BBE34((float)this.value));
                if (type == typeof(System.Double))
                    return (new C9B426A7.BE898C16(this.value));
                return base.D6A67920(type);
            }
        }

        private sealed partial class yy<T>
        {
            private int DD214B8B;

            private T[] ADB53E90;

            public int A1B224BD()
            {
                return (this.DD214B8B);
            }

            /// <summary>
            /// Bounds are checked against the logical count, not the array length, so slots past
            /// the count are never returned even if the array is larger.
            /// </summary>
            public T E79CD1A5(int position)
            {
                if (position >= 0 && position < this.DD214B8B)
                    return (this.ADB53E90[position]);
                throw (new System.IndexOutOfRangeException());
            }
        }
    }
}
