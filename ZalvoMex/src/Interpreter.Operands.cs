/*
 * Operand kinds that an interpreter uses to hold and convert values. Numeric nodes store one value
 * and give it out at other widths by truncating or extending it. A barrier node wraps another
 * operand and puts a full memory fence around each access it forwards. An array-element node reads
 * and writes one live array slot. The evaluation stack keeps operands in a buffer, with a count of
 * reserved leading slots. The static constructor records the pointer size that
 * NumericBase.ReadNativeInt uses.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

public partial class Interpreter {
    private abstract partial class Operand {
        /// <summary>
        /// Caches IntPtr.Size for later 4-versus-8-byte choices. It then scans Operand's public
        /// methods and keeps the first one that takes two parameters with void* first. The loop
        /// stops at that match; if nothing matches, VoidPointerMethod keeps its default.
        /// </summary>
        static unsafe Operand() {
            Operand.PointerSize = IntPtr.Size;
            MethodInfo[] methods = typeof(Operand).GetMethods();
            int i = 0;
            while (i < methods.Length) {
                MethodInfo methodInfo = methods[i];
                ParameterInfo[] parameters = methodInfo.GetParameters();
                if (parameters.Length == 2 && parameters[0].ParameterType == typeof(void*)) {
                    Operand.VoidPointerMethod = methodInfo;
                    break;
                }
                i++;
            }
        }
    }

    /// <summary>
    /// Holds 64 raw bits. Every narrowing accessor is a plain cast that keeps only the low bits, so
    /// rawBits 300 gives AsByte 44 and rawBits 200 gives ToSByte -56.
    /// </summary>
    private sealed class RawBitsNode : Operand {
        public override short ToInt16() {
            return (short)this.rawBits;
        }

        public override uint ToUInt322() {
            return (uint)this.rawBits;
        }

        public override ulong ToUInt642() {
            return this.rawBits;
        }

        public override sbyte ToSByte() {
            return (sbyte)this.rawBits;
        }

        public override object GetValue() {
            return this.rawBits;
        }

        /// <summary>
        /// The float and double cases convert the numeric value; they do not reinterpret the bit
        /// pattern, so rawBits 3 becomes 3.0. Every other type goes to Operand's handling.
        /// </summary>
        public override Operand WrapForType(Type type) {
            if (type == typeof(float)) {
                return new FloatValue((float)this.rawBits);
            }
            if (type == typeof(double)) {
                return new DoubleValue((double)this.rawBits);
            }
            return base.WrapForType(type);
        }

        /// <summary>
        /// A value above long.MaxValue comes back negative under an unchecked cast.
        /// </summary>
        public override long ToInt642() {
            return (long)this.rawBits;
        }

        public override byte AsByte() {
            return (byte)this.rawBits;
        }

        /// <summary>
        /// The copy is a new LongValue holding the same 64 bits read as signed, not this node.
        /// </summary>
        public override Operand Duplicate() {
            return new LongValue((long)this.rawBits);
        }

        /// <summary>
        /// An Operand source is read through its ToUInt642. Any other object goes through
        /// Convert.ToUInt64, which throws on negative or non-numeric input and gives 0 for null.
        /// </summary>
        public override void SetValue(object value) {
            Operand operand = value as Operand;
            if (operand != null) {
                this.rawBits = operand.ToUInt642();
            } else {
                this.rawBits = Convert.ToUInt64(value);
            }
        }

        public override ushort AsUInt16() {
            return (ushort)this.rawBits;
        }

        public override int ToInt322() {
            return (int)this.rawBits;
        }

        private ulong rawBits;
    }

    /// <summary>
    /// Each read runs the inner read first and then a full fence, so later memory operations cannot
    /// move ahead of it. Each write fences first, so earlier operations finish before the store.
    /// </summary>
    private sealed class BarrierValueNode : Operand {
        public BarrierValueNode(Operand value) {
            this.inner = value;
        }

        public override byte AsByte() {
            byte result = this.inner.AsByte();
            Thread.MemoryBarrier();
            return result;
        }

        public override float AsSingle() {
            float result = this.inner.AsSingle();
            Thread.MemoryBarrier();
            return result;
        }

        /// <summary>
        /// Returns itself, so every copy shares the same inner operand and the same barriers.
        /// </summary>
        public override Operand Duplicate() {
            return this;
        }

        public override bool AsBoolean() {
            bool result = this.inner.AsBoolean();
            Thread.MemoryBarrier();
            return result;
        }

        public override ulong ToUInt642() {
            ulong result = this.inner.ToUInt642();
            Thread.MemoryBarrier();
            return result;
        }

        public override double ToDouble() {
            double result = this.inner.ToDouble();
            Thread.MemoryBarrier();
            return result;
        }

        public override Operand ReadAddress() {
            Operand result = this.inner.ReadAddress();
            Thread.MemoryBarrier();
            return result;
        }

        public override object ReadField(FieldInfo field) {
            object result = this.inner.ReadField(field);
            Thread.MemoryBarrier();
            return result;
        }

        public override int ToInt322() {
            int result = this.inner.ToInt322();
            Thread.MemoryBarrier();
            return result;
        }

        public override object GetValue() {
            object result = this.inner.GetValue();
            Thread.MemoryBarrier();
            return result;
        }

        /// <summary>
        /// The fence sits before the store, unlike the reads, so earlier writes are visible before
        /// this value is.
        /// </summary>
        public override void SetValue(object value) {
            Thread.MemoryBarrier();
            this.inner.SetValue(value);
        }

        public override long ToInt642() {
            long result = this.inner.ToInt642();
            Thread.MemoryBarrier();
            return result;
        }

        public override uint ToUInt322() {
            uint result = this.inner.ToUInt322();
            Thread.MemoryBarrier();
            return result;
        }

        public override void WriteField(FieldInfo field, object value) {
            Thread.MemoryBarrier();
            this.inner.WriteField(field, value);
        }

        public override sbyte ToSByte() {
            sbyte result = this.inner.ToSByte();
            Thread.MemoryBarrier();
            return result;
        }

        public override short ToInt16() {
            short result = this.inner.ToInt16();
            Thread.MemoryBarrier();
            return result;
        }

        public override ushort AsUInt16() {
            ushort result = this.inner.AsUInt16();
            Thread.MemoryBarrier();
            return result;
        }

        private Operand inner;
    }

    /// <summary>
    /// Stands for one slot of an array. Every read and write goes through Array.GetValue or
    /// SetValue at the stored index, so it always sees the current contents of that slot.
    /// </summary>
    private sealed class ArrayElementValue : Operand {
        private Array elements;

        private int index;

        /// <summary>
        /// Reads the element now and wraps it as an operand of the array's declared element type.
        /// The result is a snapshot and does not track the slot.
        /// </summary>
        public override Operand ReadAddress() {
            return Operand.FromObjectAndType(this.GetValue(), this.elements.GetType().GetElementType());
        }

        public override object GetValue() {
            return this.elements.GetValue(this.index);
        }

        /// <summary>
        /// The address returned stays valid only while the array is pinned; if it is not, the
        /// garbage collector can move the array.
        /// </summary>
        public override IntPtr ReadNativeInt() {
            return Marshal.UnsafeAddrOfPinnedArrayElement(this.elements, this.index);
        }

        /// <summary>
        /// An Operand value is first shaped to the element type and then unwrapped. The switch
        /// converts integral and char targets because Array.SetValue rejects narrowing. For
        /// example, a boxed int 65 stored into a char[] becomes 'A', while 300 into a byte[] throws
        /// OverflowException. Other element types receive the value unchanged.
        /// </summary>
        public override void SetValue(object value) {
            Type elementType = this.elements.GetType().GetElementType();
            Operand operand = value as Operand;
            if (operand != null) {
                value = operand.WrapForType(elementType).GetValue();
            }
            switch (Type.GetTypeCode(elementType)) {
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
            this.elements.SetValue(value, this.index);
        }

        /// <summary>
        /// A thread-safe map from element type to writer delegate. It is static, so all instances
        /// share it.
        /// </summary>
        private static ConcurrentDictionary<Type, ArrayElementValue.ElementWriter> elementTypeCache = new ConcurrentDictionary<Type, ArrayElementValue.ElementWriter>();

        /// <summary>
        /// Returns itself, so copies keep pointing at the same array slot.
        /// </summary>
        public override Operand Duplicate() {
            return this;
        }

        internal unsafe delegate void ElementWriter(void* target, Array array, int position);
    }

    /// <summary>
    /// Operands sit in a buffer whose top is the end. The count field marks how many leading slots
    /// are reserved; Flush and DisposeAll use that count.
    /// </summary>
    private sealed class EvaluationStack : ReaderBase {
        private int count;

        public void Append(Operand operand) {
            this.items.Add(operand);
        }

        /// <summary>
        /// A non-negative n sets count to n and inserts n nulls at the front, pushing existing
        /// items up: [a] with 3 becomes [null,null,null,a]. A negative n pops -n items from the top
        /// and leaves count unchanged; for example, -2 pops twice.
        /// </summary>
        public override void SetValue(object value) {
            int num = Convert.ToInt32(value);
            if (num >= 0) {
                this.count = num;
                int i = 0;
                while (i < num) {
                    this.items.Insert(0, null);
                    i++;
                }
                return;
            }
            while (num != 0) {
                this.items.Pop();
                num++;
            }
        }

        /// <summary>
        /// A negative index counts from the end, so -1 on five items is index 4. A filled slot
        /// takes the value into its existing operand through SetValue, so other holders of that
        /// operand see the change. An empty slot stores the given operand itself.
        /// </summary>
        [SpecialName]
        public void SetItem(int index, Operand value) {
            if (index < 0) {
                index += this.items.GetCount();
            }
            Operand existing = this.items.GetItemAt(index);
            if (existing != null) {
                existing.SetValue(value);
                return;
            }
            this.items.SetItemAt(index, value);
        }

        private BufferSource<Operand> items = new BufferSource<Operand>();

        [SpecialName]
        public Operand GetItem(int index) {
            if (index < 0) {
                index += this.items.GetCount();
            }
            return this.items.GetItemAt(index);
        }

        /// <summary>
        /// Returns the stack itself rather than any item.
        /// </summary>
        public override object GetValue() {
            return this;
        }

        /// <summary>
        /// Pops until only the reserved slots remain. If there are already that few items or fewer,
        /// it does nothing.
        /// </summary>
        public void Flush() {
            while (this.items.GetCount() > this.count) {
                this.items.Pop();
            }
        }

        public Operand PeekLast() {
            return this.items.Peek();
        }

        /// <summary>
        /// Resets only the first count slots and skips empty ones. Items above the reserved region
        /// are left alone.
        /// </summary>
        public void DisposeAll() {
            int i = 0;
            while (i < this.count) {
                Operand operand = this.items.GetItemAt(i);
                if (operand != null) {
                    operand.Reset();
                }
                i++;
            }
        }

        public Operand Pop() {
            return this.items.Pop();
        }

        public int Size() {
            return this.items.GetCount();
        }
    }

    private abstract class NumericBase : Operand {
        /// <summary>
        /// Both branches of the conditional become long, so the IntPtr(long) constructor runs on
        /// every platform. On 4-byte pointers the value comes from ToInt322, so it fits.
        /// </summary>
        public override IntPtr ReadNativeInt() {
            return new IntPtr((Operand.PointerSize == 4) ? this.ToInt322() : this.ToInt642());
        }

        protected NumericBase() {
        }

        public override bool IsNumeric() {
            return true;
        }
    }

    /// <summary>
    /// Widening accessors zero-extend the stored ushort. Narrowing ones keep the low bits, so 40000
    /// gives ToInt16 -25536 and AsByte 64.
    /// </summary>
    private sealed class UShortValue : NumericBase {
        public override sbyte ToSByte() {
            return (sbyte)this.storedValue;
        }

        public override long ToInt642() {
            return this.storedValue;
        }

        public override ulong ToUInt642() {
            return this.storedValue;
        }

        public override ushort AsUInt16() {
            return this.storedValue;
        }

        public override int ToInt322() {
            return this.storedValue;
        }

        /// <summary>
        /// Convert.ToUInt16 throws on values such as -1 or 70000. Operand sources are instead
        /// truncated through their AsUInt16.
        /// </summary>
        public override void SetValue(object value) {
            Operand operand = value as Operand;
            if (operand != null) {
                this.storedValue = operand.AsUInt16();
            } else {
                this.storedValue = Convert.ToUInt16(value);
            }
        }

        public override short ToInt16() {
            return (short)this.storedValue;
        }

        public override byte AsByte() {
            return (byte)this.storedValue;
        }

        public override char AsChar() {
            return (char)this.storedValue;
        }

        /// <summary>
        /// The copy is widened to an IntValue, so 40000 stays 40000 as a signed int.
        /// </summary>
        public override Operand Duplicate() {
            return new IntValue((int)this.storedValue);
        }

        public override uint ToUInt322() {
            return this.storedValue;
        }

        public override object GetValue() {
            return this.storedValue;
        }

        private ushort storedValue;

        public UShortValue(ushort value) {
            this.storedValue = value;
        }
    }

    private sealed partial class UInt32Node : NumericBase {
        /// <summary>
        /// ToInt322 and Duplicate reinterpret the bits as signed, so 3000000000 becomes
        /// -1294967296. ToInt642 and ToUInt642 zero-extend and keep 3000000000.
        /// </summary>
        private uint storedValue;

        public override object GetValue() {
            return storedValue;
        }

        public override int ToInt322() {
            return (int)storedValue;
        }

        public override uint ToUInt322() {
            return storedValue;
        }

        public override ulong ToUInt642() {
            return storedValue;
        }

        public override sbyte ToSByte() {
            return (sbyte)storedValue;
        }

        public override byte AsByte() {
            return (byte)storedValue;
        }

        public override long ToInt642() {
            return storedValue;
        }

        public override ushort AsUInt16() {
            return (ushort)storedValue;
        }

        public override short ToInt16() {
            return (short)storedValue;
        }

        public override Operand Duplicate() {
            return new IntValue((int)storedValue);
        }
    }
}
