using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class Interpreter
{
	private enum CallingConventionFlags
	{
		SByteCode = 5,
		Int64Code = 11,
		UInt16Code = 8,
		Int32Code = 9,
		EmptyCode = 0,
		ByteCode = 6,
		DBNullCode = 2,
		Bit64 = 64,
		ObjectCode = 1,
		UInt32Code = 10,
		BooleanCode = 3,
		Bit32 = 32,
		DateTimeCode = 16,
		CharCode = 4,
		Int16Code = 7,
		DecimalCode = 15
	}

	private sealed partial class Int16Value : PrimitiveValue
	{
		/// <summary>
		/// This narrowing cast keeps the low 8 bits, so 300 becomes 44.
		/// </summary>
		public override sbyte ToSByte()
		{
			return (sbyte)this.shortValue;
		}
	}

	private class BoxedValue : StackValue
	{
		private IBoxedValue slot;

		/// <summary>
		/// The slot holds a boxed value of a fixed runtime type, and reads and writes go through
		/// it.
		/// </summary>
		public override object GetValue()
		{
			return this.slot.GetValue();
		}

		public BoxedValue(IBoxedValue value)
		{
			this.slot = value;
		}

		public override StackValue Duplicate()
		{
			return new BoxedValue(this.slot.Clone());
		}

		public unsafe override void WriteToPointer(void* target, Type type)
		{
			this.slot.ReadInto(target);
		}

		public override void Assign(object obj)
		{
			StackValue value = obj as StackValue;
			// A stack value is unwrapped to its raw object before it is stored in the slot.
			if (value != null)
			{
				obj = value.GetValue();
			}

			this.slot.SetValue(obj);
		}

		/// <summary>
		/// Builds ValueBox&lt;T&gt; for the runtime type given. The value passed must suit that
		/// type's constructor.
		/// </summary>
		public BoxedValue(Type valueType, object value)
		{
			this.slot = (IBoxedValue) Activator.CreateInstance(typeof(ValueBox<>).MakeGenericType(new Type[]
			{
				valueType
			}), new object[]
			{
				value
			});
		}
	}

	private sealed class MemoryContext
	{
		private int wordThree;

		private int wordTwo;

		private int wordOne;

		private byte leadByte;

		public uint GetLeadByte()
		{
			return leadByte;
		}

		public int GetWordTwo()
		{
			return this.wordTwo;
		}

		public int GetWordThree()
		{
			return this.wordThree;
		}

		public int GetWordOne()
		{
			return this.wordOne;
		}

		/// <summary>
		/// Reads four consecutive 32-bit ints at address, which needs 16 readable bytes there. Only
		/// the low 8 bits of the first int are kept.
		/// </summary>
		public unsafe MemoryContext(IntPtr address)
		{
			int* data = (int*)address.ToPointer();
			this.leadByte = (byte)(*data);
			this.wordTwo = data[1];
			this.wordOne = data[2];
			this.wordThree = data[3];
		}
	}

	private class FieldValueAccessor : StackValue
	{
		private unsafe delegate IntPtr PointerResolver(void* p0);

		private static ConcurrentDictionary<Type, PointerResolver> resolverCache = new ConcurrentDictionary<Type, PointerResolver>();

		private FieldStore fieldStore;

		public override void SetFieldValue(FieldInfo field, object value)
		{
			this.fieldStore.SetFieldValue(field, value);
		}

		public override void Assign(object obj)
		{
			StackValue value = obj as StackValue;
			if (value != null)
			{
				obj = value.CreateAccessor(this.fieldStore.GetValueType()).GetValue();
			}

			this.fieldStore.SetValue(obj);
		}

		public override StackValue Duplicate()
		{
			// This returns the same instance, so a duplicate still writes through to the same
			// field store.
			return this;
		}

		public override object ReadField(FieldInfo field)
		{
			return this.fieldStore.ReadField(field);
		}

		public unsafe override void WriteToPointer(void* target, Type type)
		{
			this.fieldStore.WriteToPointer(target);
		}

		public override object GetValue()
		{
			return this.fieldStore.GetValue();
		}
	}

	private sealed class PinnedHandleAccessor : ObjectValue2
	{
		private GCHandle pinnedHandle;

		private unsafe void* GetPinnedPointer()
		{
			return this.pinnedHandle.AddrOfPinnedObject().ToPointer();
		}

		/// <summary>
		/// Any earlier pin is freed before the new value is pinned, so at most one handle is held.
		/// A null value leaves the handle unallocated. GCHandle pinning throws for objects whose
		/// layout cannot be pinned.
		/// </summary>
		public override void Assign(object obj)
		{
			base.Assign(obj);
			if (this.pinnedHandle.IsAllocated)
			{
				this.pinnedHandle.Free();
			}

			object value = this.GetValue();
			if (value != null)
			{
				this.pinnedHandle = GCHandle.Alloc(value, GCHandleType.Pinned);
			}
		}

		public override void Release()
		{
			if (this.pinnedHandle.IsAllocated)
			{
				this.pinnedHandle.Free();
			}
		}

		/// <summary>
		/// The copy shares the same GCHandle. Freeing it through one instance leaves the other
		/// holding a freed handle.
		/// </summary>
		public override StackValue Duplicate()
		{
			return new PinnedHandleAccessor(this.GetValue(), this.pinnedHandle);
		}

		/// <summary>
		/// IntPtr, UIntPtr and pointer targets get the address of the pinned object rather than a
		/// converted value.
		/// </summary>
		public override unsafe StackValue CreateAccessor(Type type)
		{
			if (type == typeof(IntPtr))
			{
				return new BinaryOps(new IntPtr(this.GetPinnedPointer()));
			}
			if (type == typeof(UIntPtr))
			{
				return new UIntPtrValue(new UIntPtr(this.GetPinnedPointer()));
			}
			if (type.IsPointer)
			{
				return new BinaryOps(new IntPtr(this.GetPinnedPointer()));
			}
			return base.CreateAccessor(type);
		}

		private PinnedHandleAccessor(object value, GCHandle handle) : base(value)
		{
			this.pinnedHandle = handle;
		}
	}

	private sealed class UInt32Value : PrimitiveValue
	{
		private uint uintValue;

		public override void Assign(object obj)
		{
			StackValue value = obj as StackValue;
			if (value != null)
			{
				this.uintValue = value.ToUInt322();
				return;
			}
			// Convert.ToUInt32 throws OverflowException for negative or too-large input.
			this.uintValue = Convert.ToUInt32(obj);
		}

		public override ushort ToUInt16()
		{
			return (ushort)this.uintValue;
		}

		public override sbyte ToSByte()
		{
			return (sbyte)this.uintValue;
		}

		public override ulong ToUInt642()
		{
			return this.uintValue;
		}

		public override short ToInt16()
		{
			return (short)this.uintValue;
		}

		public override int ToInt322()
		{
			return (int)this.uintValue;
		}

		public override byte ToByte()
		{
			return (byte)this.uintValue;
		}

		/// <summary>
		/// This zero-extends, so 0xFFFFFFFF becomes 4294967295, not -1.
		/// </summary>
		public override long ToInt642()
		{
			return this.uintValue;
		}

		/// <summary>
		/// The duplicate keeps the same 32 bits as a signed Int32Value, so 0xFFFFFFFF duplicates as
		/// -1.
		/// </summary>
		public override StackValue Duplicate()
		{
			return new Int32Value((int)this.uintValue);
		}

		public override object GetValue()
		{
			return this.uintValue;
		}

		public override uint ToUInt322()
		{
			return this.uintValue;
		}
	}

	private sealed class CallBinding : StackValue
	{
		private FieldInfo targetField;

		private object owner;

		/// <summary>
		/// The field is read again on every access, so a replaced ReaderBase in the owner is always
		/// the one used.
		/// </summary>
		public override void Assign(object obj)
		{
			StackValue value = obj as StackValue;
			if (value != null)
			{
				obj = value.GetValue();
			}
			((ReaderBase) this.targetField.GetValue(this.owner)).Allocate(obj);
		}

		public override StackValue Duplicate()
		{
			return this;
		}

		public override StackValue GetElement()
		{
			object obj = ((ReaderBase) this.targetField.GetValue(this.owner)).GetHandle();
			// A non-null result is wrapped by its runtime type. Null is wrapped as a plain
			// ObjectValue2.
			if (obj != null)
			{
				return StackValue.Wrap(obj, obj.GetType());
			}
			return new ObjectValue2(obj);
		}

		public override object GetValue()
		{
			return ((ReaderBase) this.targetField.GetValue(this.owner)).GetHandle();
		}
	}

	private sealed class PointerValue : StackValue
	{
		private StackValue innerAccessor;

		public override void Assign(object value)
		{
			innerAccessor = (StackValue)value;
		}

		public override object GetValue()
		{
			return this.innerAccessor;
		}

		/// <summary>
		/// Duplicating a pointer gives the accessor it points at, not a new pointer.
		/// </summary>
		public override StackValue Duplicate()
		{
			return this.innerAccessor;
		}

		public PointerValue(object value)
		{
			this.innerAccessor = (StackValue)value;
		}
	}

	private sealed class ArrayElementAccessor : StackValue
	{
		internal unsafe delegate void ElementWriter(void* p0, Array p1, int p2);

		private static ConcurrentDictionary<Type, ElementWriter> typeConverterCache;

		private Array array;

		private int index;

		public override StackValue GetElement()
		{
			return StackValue.Wrap(this.GetValue(), this.array.GetType().GetElementType());
		}

		/// <summary>
		/// Array.SetValue does not narrow or convert between integer types, so the value is first
		/// converted to the element type. Out-of-range input such as 300 for a byte array throws
		/// OverflowException. Other element types are stored unchanged.
		/// </summary>
		public override void Assign(object obj)
		{
			Type elementType = this.array.GetType().GetElementType();
			StackValue value = obj as StackValue;
			if (value != null)
			{
				obj = value.CreateAccessor(elementType).GetValue();
			}

			switch (Type.GetTypeCode(elementType))
			{
			case TypeCode.Char:
				obj = Convert.ToChar(obj);
				break;
			case TypeCode.SByte:
				obj = Convert.ToSByte(obj);
				break;
			case TypeCode.Byte:
				obj = Convert.ToByte(obj);
				break;
			case TypeCode.Int16:
				obj = Convert.ToInt16(obj);
				break;
			case TypeCode.UInt16:
				obj = Convert.ToUInt16(obj);
				break;
			case TypeCode.Int32:
				obj = Convert.ToInt32(obj);
				break;
			case TypeCode.UInt32:
				obj = Convert.ToUInt32(obj);
				break;
			case TypeCode.Int64:
				obj = Convert.ToInt64(obj);
				break;
			case TypeCode.UInt64:
				obj = Convert.ToUInt64(obj);
				break;
			}

			this.array.SetValue(obj, this.index);
		}

		static ArrayElementAccessor()
		{
			typeConverterCache = new ConcurrentDictionary<Type, ElementWriter>();
		}

		public override object GetValue()
		{
			return this.array.GetValue(this.index);
		}

		/// <summary>
		/// This does not pin the array. The caller must keep it pinned while the address is in use.
		/// </summary>
		public override IntPtr GetAddress()
		{
			return Marshal.UnsafeAddrOfPinnedArrayElement(this.array, this.index);
		}

		/// <summary>
		/// This returns the same instance, so the duplicate still refers to the same array slot.
		/// </summary>
		public override StackValue Duplicate()
		{
			return this;
		}
	}

	private sealed class CharValue : PrimitiveValue
	{
		private char charValue;

		public unsafe override ushort ToUInt16()
		{
			return this.charValue;
		}

		public override sbyte ToSByte()
		{
			return (sbyte)this.charValue;
		}

		public override int ToInt322()
		{
			return this.charValue;
		}

		public override void Assign(object obj)
		{
			StackValue value = obj as StackValue;
			if (value != null)
			{
				this.charValue = value.ToChar();
				return;
			}
			this.charValue = Convert.ToChar(obj);
		}

		public override object GetValue()
		{
			return this.charValue;
		}

		public override short ToInt16()
		{
			return (short)this.charValue;
		}

		public override byte ToByte()
		{
			return (byte)this.charValue;
		}

		public override uint ToUInt322()
		{
			return this.charValue;
		}

		/// <summary>
		/// The char widens to an Int32Value, so 'A' duplicates as 65.
		/// </summary>
		public override StackValue Duplicate()
		{
			return new Int32Value((int)this.charValue);
		}

		public CharValue(char value)
		{
			this.charValue = value;
		}
	}

	private interface IBoxedValue
	{
		unsafe void ReadInto(void* p0);

		IBoxedValue Clone();

		Type GetValueType();

		void SetValue(object value);

		object GetValue();
	}

	private delegate object ValueConverter(object p0, int p1);

	private delegate void Handler(Interpreter p0);

	private delegate void LocalSlot();
}
