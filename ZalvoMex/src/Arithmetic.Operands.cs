using System;

public partial class Arithmetic {
    private abstract partial class Operand {
        #region Static Fields
        public static readonly System.Reflection.MethodInfo ConvertMethod;
        public static readonly int PointerSize;
        #endregion
        #region Abstract Methods
        public abstract Arithmetic.Operand Clone();
        public abstract void SetValue(object p0);
        public abstract object GetValue();
        #endregion
        #region Virtual Methods
        /// <summary>
        /// Returns false by default; a subclass must override it to report a nullable value.
        /// </summary>
        public virtual bool IsNullable() {
            return false;
        }
        /// <summary>
        /// The default boxes through GetValue and Convert.ToChar, so a value of an unsupported type
        /// or outside the char range throws instead of truncating.
        /// </summary>
        public virtual char AsChar() {
            return Convert.ToChar(GetValue());
        }
        /// <summary>
        /// The base operand refuses to load from raw memory; only subclasses that override this,
        /// such as GenericWrapper, accept a pointer.
        /// </summary>
        public virtual unsafe void SetPointer(void* pointer, System.Type type) {
            throw new InvalidOperationException();
        }
        public virtual int AsInt32() {
            return Convert.ToInt32(GetValue());
        }
        /// <summary>
        /// The checks run in a fixed order: by-ref, then enum, then primitive TypeCode, then native
        /// and pointer types, then BarrierWrapper, structs and objects. Enums are tested before the
        /// TypeCode switch because GetTypeCode on an enum returns its underlying integer code. For
        /// example, an operand holding int 3 converted to an enum type passes through Enum.ToObject
        /// and becomes an EnumValue boxing enum member 3.
        /// </summary>
        public virtual unsafe Arithmetic.Operand ConvertTo(System.Type type) {
            // For a by-ref type such as int&, the element type is kept and the operand's native
            // address is wrapped, not its value.
            if (type.IsByRef) {
                type = type.GetElementType();
                return new Arithmetic.PointerValue2(type, GetNativePointer());
            }
            if (type.IsEnum) {
                object value = GetValue();
                if (!(value is System.Enum)) {
                    value = System.Enum.ToObject(type, value);
                }

                return new EnumValue(value);
            }
            // Decimal, DateTime, String and Object codes have no case here, so they fall through
            // to the checks below.
            System.TypeCode typeCode = Type.GetTypeCode(type);
            switch (typeCode) {
                case System.TypeCode.Boolean: {
                    return new BoolValue(ToBoolean());
                }
                case System.TypeCode.Char: {
                    return new CharValue(AsChar());
                }
                case System.TypeCode.SByte: {
                    return new SByteValue(ToSByte());
                }
                case System.TypeCode.Byte: {
                    return new ByteValue(ToByte());
                }
                case System.TypeCode.Int16: {
                    return new ShortMessage(ToInt16());
                }
                case System.TypeCode.UInt16: {
                    return new UInt16Value(ToUInt16());
                }
                case System.TypeCode.Int32: {
                    return new IntValue(AsInt32());
                }
                case System.TypeCode.UInt32: {
                    return new UInt32Value(ToUInt322());
                }
                case System.TypeCode.Int64: {
                    return new LongValue(ToInt642());
                }
                case System.TypeCode.UInt64: {
                    return new UInt64Value(ToUInt642());
                }
                case System.TypeCode.Single: {
                    return new SingleValue(ToSingle());
                }
                case System.TypeCode.Double: {
                    return new DoubleValue(ToDouble());
                }
            }

            // nint and nuint report TypeCode.Object, so they are matched here after the switch.
            if (type == typeof(nint)) {
                System.IntPtr nativePointer = GetNativePointer();
                return new OperandPair(nativePointer);
            }
            if (type == typeof(nuint)) {
                System.IntPtr nativePointer = GetNativePointer();
                return new PointerValue((System.UIntPtr)nativePointer.ToPointer());
            }
            if (type.IsPointer) {
                System.IntPtr nativePointer = GetNativePointer();
                return new OperandPair(nativePointer);
            }
            // This wraps the operand itself rather than its current value.
            if (type == typeof(Arithmetic.BarrierWrapper)) {
                return new BarrierWrapper(this);
            }
            // Any remaining struct goes to GenericWrapper; only reference types reach ObjectValue.
            if (type.IsValueType) {
                return new GenericWrapper(type, GetValue());
            }
            return new ObjectValue(GetValue());
        }
        protected Operand() {
        }
        /// <summary>
        /// Does nothing by default; PinnedHandle overrides it to free its pin.
        /// </summary>
        public virtual void Release() {
        }
        #endregion
    }
    private sealed class PinnedHandle : Arithmetic.ObjectValue {
        #region Constructors
        public PinnedHandle(object value) : base(value) {
        }
        #endregion
        #region Fields
        /// <summary>
        /// Stays unallocated until SetValue stores a non-null value or the private constructor
        /// receives a handle.
        /// </summary>
        private System.Runtime.InteropServices.GCHandle gcHandle;
        #endregion
        #region Methods
        public override void Release() {
            if (gcHandle.IsAllocated) {
                gcHandle.Free();
            }
        }
        /// <summary>
        /// Pointer-shaped targets take the pinned object's address instead of GetNativePointer.
        /// With no allocated handle, AddrOfPinnedObject throws InvalidOperationException.
        /// </summary>
        public override unsafe Arithmetic.Operand ConvertTo(System.Type type) {
            if (type == typeof(nint)) {
                return new Arithmetic.OperandPair((System.IntPtr)GetPinnedPointer());
            }
            if (type == typeof(nuint)) {
                return new Arithmetic.PointerValue((System.UIntPtr)GetPinnedPointer());
            }
            if (type.IsPointer) {
                return new Arithmetic.OperandPair((System.IntPtr)GetPinnedPointer());
            }
            return base.ConvertTo(type);
        }
        /// <summary>
        /// The new value is stored first, then any earlier pin is freed before a new one is taken,
        /// so the operand holds one pin at most. A null value leaves it holding none.
        /// </summary>
        public override void SetValue(object value) {
            base.SetValue(value);
            if (gcHandle.IsAllocated) {
                gcHandle.Free();
            }
            object target = GetValue();
            if (target != null) {
                gcHandle = System.Runtime.InteropServices.GCHandle.Alloc(target, System.Runtime.InteropServices.GCHandleType.Pinned);
            }
        }
        /// <summary>
        /// This takes an existing handle without allocating one. Clone uses it, so the clone and
        /// the original hold the same GCHandle value.
        /// </summary>
        private PinnedHandle(object value, System.Runtime.InteropServices.GCHandle handle) : base(value) {
            gcHandle = handle;
        }
        public override Arithmetic.Operand Clone() {
            return new Arithmetic.PinnedHandle(GetValue(), gcHandle);
        }
        private unsafe void* GetPinnedPointer() {
            return gcHandle.AddrOfPinnedObject().ToPointer();
        }
        #endregion
    }
    private partial class GenericWrapper : Arithmetic.Operand {
        #region Methods
        public override object GetValue() {
            return inner.GetBoxed();
        }
        /// <summary>
        /// An operand argument is unwrapped to its boxed value before the backend stores it.
        /// </summary>
        public override void SetValue(object value) {
            if (value is Arithmetic.Operand operand) {
                value = operand.GetValue();
            }
            inner.SetBoxed(value);
        }
        /// <summary>
        /// The type argument is ignored; the backend reads memory according to its own closed
        /// generic type.
        /// </summary>
        public override unsafe void SetPointer(void* pointer, System.Type type) {
            inner.LoadFromPointer(pointer);
        }
        public override Arithmetic.Operand Clone() {
            return new Arithmetic.GenericWrapper(inner.Clone());
        }
        /// <summary>
        /// Closes ValueFactory&lt;&gt; over the requested type by reflection and passes the value
        /// as the single constructor argument. CreateInstance throws if no constructor accepts that
        /// value. The cast throws InvalidCastException if the instance is not a Backend.
        /// </summary>
        public GenericWrapper(System.Type type, object value) {
            System.Type factoryType = typeof(Arithmetic.ValueFactory<>);
            System.Type[] typeArguments = new System.Type[1];
            typeArguments[0] = type;
            System.Type closedType = factoryType.MakeGenericType(typeArguments);
            object[] arguments = new object[1];
            arguments[0] = value;
            inner = (Arithmetic.Backend)System.Activator.CreateInstance(closedType, arguments);
        }
        #endregion
        #region Fields
        private readonly Arithmetic.Backend inner;
        #endregion
    }
    /// <summary>
    /// Every conversion except ToSByte widens the stored byte and returns the same number. ToSByte
    /// reinterprets the bits, so 200 becomes -56.
    /// </summary>
    private sealed class ByteValue : Arithmetic.ValueBase {
        #region Constructors
        public ByteValue(byte value) {
            byteValue = value;
        }
        #endregion
        #region Methods
        public override short ToInt16() {
            return byteValue;
        }
        public override long ToInt642() {
            return byteValue;
        }
        /// <summary>
        /// Another operand is read through its own ToByte. Other values go through Convert.ToByte,
        /// which throws OverflowException for input such as 256.
        /// </summary>
        public override void SetValue(object value) {
            if (value is Arithmetic.Operand operand) {
                byteValue = operand.ToByte();
                return;
            }
            byteValue = Convert.ToByte(value);
        }
        public override ulong ToUInt642() {
            return byteValue;
        }
        public override Arithmetic.Operand Clone() {
            return new Arithmetic.IntValue(byteValue);
        }
        public override ushort ToUInt16() {
            return byteValue;
        }
        public override object GetValue() {
            return byteValue;
        }
        public override sbyte ToSByte() {
            return (sbyte)byteValue;
        }
        public override byte ToByte() {
            return byteValue;
        }
        public override uint ToUInt322() {
            return byteValue;
        }
        public override int AsInt32() {
            return byteValue;
        }
        #endregion
        #region Fields
        private byte byteValue;
        #endregion
    }
    private sealed partial class CharValue : Arithmetic.ValueBase {
        #region Methods
        /// <summary>
        /// Another operand is read through AsChar. Other values use Convert.ToChar, which rejects
        /// types it cannot convert and numbers outside the char range.
        /// </summary>
        public override void SetValue(object value) {
            if (value is Arithmetic.Operand operand) {
                charValue = operand.AsChar();
                return;
            }
            charValue = System.Convert.ToChar(value);
        }
        public override ushort ToUInt16() {
            return charValue;
        }
        public override int AsInt32() {
            return charValue;
        }
        public override Arithmetic.Operand Clone() {
            return new Arithmetic.IntValue(charValue);
        }
        /// <summary>
        /// Keeps only the low byte: U+00FF gives -1 here and 255 in ToByte, and U+0100 gives 0 in
        /// both.
        /// </summary>
        public override sbyte ToSByte() {
            return (sbyte)charValue;
        }
        public override byte ToByte() {
            return (byte)charValue;
        }
        public CharValue(char value) {
            charValue = value;
        }
        #endregion
    }
    private sealed partial class PointerValue : Arithmetic.ValueBase {
        #region Methods
        public override byte ToByte() {
            return (byte)(((System.UIntPtr)pointerValue).ToUInt64());
        }
        public override uint ToUInt322() {
            return (uint)(((System.UIntPtr)pointerValue).ToUInt64());
        }
        public override object GetValue() {
            return pointerValue;
        }
        public override sbyte ToSByte() {
            return (sbyte)(((System.UIntPtr)pointerValue).ToUInt64());
        }
        public override int AsInt32() {
            return (int)(((System.UIntPtr)pointerValue).ToUInt64());
        }
        /// <summary>
        /// Any nonzero address counts as true.
        /// </summary>
        public override bool ToBoolean() {
            return pointerValue != System.UIntPtr.Zero;
        }
        public override Arithmetic.Operand Clone() {
            return new Arithmetic.PointerValue(pointerValue);
        }
        public override short ToInt16() {
            return (short)(((System.UIntPtr)pointerValue).ToUInt64());
        }
        /// <summary>
        /// Addresses above 2^53 lose precision as double, and addresses above 2^24 lose precision
        /// in ToSingle.
        /// </summary>
        public override double ToDouble() {
            return ((System.UIntPtr)pointerValue).ToUInt64();
        }
        public override long ToInt642() {
            return (long)(((System.UIntPtr)pointerValue).ToUInt64());
        }
        public override ulong ToUInt642() {
            return ((System.UIntPtr)pointerValue).ToUInt64();
        }
        public override float ToSingle() {
            return ((System.UIntPtr)pointerValue).ToUInt64();
        }
        /// <summary>
        /// An operand argument is stored by its native address, not its value. Any other value is
        /// unboxed directly as nuint, so a boxed int or long throws InvalidCastException and null
        /// throws NullReferenceException.
        /// </summary>
        public override unsafe void SetValue(object value) {
            Arithmetic.Operand operand = value as Arithmetic.Operand;
            if (operand != null) {
                System.IntPtr nativePointer = operand.GetNativePointer();
                pointerValue = (nuint)nativePointer.ToPointer();
                return;
            }
            pointerValue = (nuint)value;
        }
        public override ushort ToUInt16() {
            return (ushort)(((System.UIntPtr)pointerValue).ToUInt64());
        }
        #endregion
        #region Fields
        private nuint pointerValue;
        #endregion
    }
}
