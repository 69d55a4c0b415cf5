/*
 * Defines value holders that share one contract: return a boxed raw value, accept a new value from
 * an object or another holder, and produce an accessor holder. ByRefValue reads and writes typed
 * memory at a native address, EnumValue defers to an IValueBox binding, SByteMessage stores an
 * sbyte and widens it on request, and ObjectValue2 holds an object reference and maps reflection
 * members to runtime handles or function pointers. When SetValue receives another StackValue, it
 * first unwraps it to a raw value. ByRefValue and EnumValue do this through WrapForType for their
 * own target type.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.InteropServices;

#pragma warning disable 1591 

public unsafe partial class NumericValues
{
	private sealed partial class ByRefValue : StackValue
	{
		static ByRefValue()
		{
			// One cache per process, keyed by element type; ConcurrentDictionary keeps concurrent
			// access from several threads consistent.
			accessorCache = new ConcurrentDictionary<Type, PointerAccessor>();
		}

		/// <summary>
		/// The type argument is cast directly, so anything other than a Type throws
		/// InvalidCastException here.
		/// </summary>
		public ByRefValue(object type, nint address)
		{
			elementType = (Type)type;
			this.address = address;
		}

		public override unsafe object GetRawValue()
		{
			// Value types other than char and bool go through Marshal; char and bool take the
			// typed reads below, which keep their managed layout.
			if (elementType.IsValueType && elementType != typeof(char) && elementType != typeof(bool))
			{
				return Marshal.PtrToStructure(address, elementType);
			}
			switch (Type.GetTypeCode(elementType))
			{
			case TypeCode.Boolean:
				return *(bool*)address;
			case TypeCode.SByte:
				return *(sbyte*)address;
			case TypeCode.Byte:
				return *(byte*)address;
			case TypeCode.Char:
				return (char)(*(ushort*)address);
			case TypeCode.Int16:
				return *(short*)address;
			case TypeCode.UInt16:
				return *(ushort*)address;
			case TypeCode.Int32:
				return *(int*)address;
			case TypeCode.UInt32:
				return *(uint*)address;
			case TypeCode.Int64:
				return *(long*)address;
			case TypeCode.UInt64:
				return (ulong)(*(long*)address);
			case TypeCode.Single:
				return *(float*)address;
			case TypeCode.Double:
				return *(double*)address;
			default:
				throw new ArgumentException();
			}
		}

		/// <summary>
		/// Reads a full pointer-width integer from the target memory: 8 bytes unless PointerSize is
		/// 4, then widens the result to nint.
		/// </summary>
		public override nint GetNativePointer()
		{
			long value;
			if (PointerSize != 4)
			{
				value = GetInt64Value();
			}
			else
			{
				value = GetInt32Value();
			}
			return new IntPtr(value);
		}

		public override unsafe sbyte GetSByteValue()
		{
			return *(sbyte*)address;
		}

		public override unsafe ulong GetUInt64Value()
		{
			// Reads the 8 bytes as signed and reinterprets them, so a stored -1 comes back as
			// 18446744073709551615.
			return (ulong)(*(long*)address);
		}

		/// <summary>
		/// The new holder points at the same address, so writes through either holder are seen by
		/// both.
		/// </summary>
		public override StackValue CreateAccessor()
		{
			return new ByRefValue(elementType, address);
		}

		public override unsafe double GetDoubleValue()
		{
			return *(double*)address;
		}

		public override unsafe ushort GetUInt16Value()
		{
			return *(ushort*)address;
		}

		public override unsafe short GetInt16Value()
		{
			return *(short*)address;
		}

		public override unsafe void SetValue(object value)
		{
			StackValue stackValue = value as StackValue;
			if (stackValue != null)
			{
				// Another holder is first converted to this reference's element type, so the
				// switch below receives a value of the matching kind.
				value = stackValue.WrapForType(elementType).GetRawValue();
			}
			if (elementType.IsValueType && elementType != typeof(char) && elementType != typeof(bool))
			{
				// Passing false means any existing contents at the address are overwritten without
				// being released first.
				Marshal.StructureToPtr(value, address, false);
				return;
			}
			switch (Type.GetTypeCode(elementType))
			{
			case TypeCode.Boolean:
				*(bool*)address = Convert.ToBoolean(value);
				return;
			case TypeCode.SByte:
				*(sbyte*)address = Convert.ToSByte(value);
				return;
			case TypeCode.Byte:
				*(byte*)address = Convert.ToByte(value);
				return;
			case TypeCode.Char:
				*(char*)address = Convert.ToChar(value);
				return;
			case TypeCode.Int16:
				*(short*)address = Convert.ToInt16(value);
				return;
			case TypeCode.UInt16:
				*(ushort*)address = Convert.ToUInt16(value);
				return;
			case TypeCode.Int32:
				*(int*)address = Convert.ToInt32(value);
				return;
			case TypeCode.UInt32:
				*(int*)address = (int)Convert.ToUInt32(value);
				return;
			case TypeCode.Int64:
				*(long*)address = Convert.ToInt64(value);
				return;
			case TypeCode.UInt64:
				*(long*)address = (long)Convert.ToUInt64(value);
				return;
			case TypeCode.Single:
				*(float*)address = Convert.ToSingle(value);
				return;
			case TypeCode.Double:
				*(double*)address = Convert.ToDouble(value);
				return;
			default:
				throw new ArgumentException();
			}
		}

		public override unsafe uint GetUInt32Value()
		{
			return *(uint*)address;
		}

		public override unsafe long GetInt64Value()
		{
			return *(long*)address;
		}

		public override unsafe char GetCharValue()
		{
			// A char is read as its 2-byte UTF-16 code unit.
			return (char)(*(ushort*)address);
		}

		private unsafe delegate void PointerAccessor(void* target, void* source);
	}

	private partial class EnumValue : StackValue
	{
		private IValueBox binding;

		/// <summary>
		/// The type argument is not used; the binding alone decides how many bytes are read from
		/// the pointer.
		/// </summary>
		public override unsafe void SetUnmanagedValue(void* pointer, Type type)
		{
			this.binding.LoadFrom(pointer);
		}

		/// <summary>
		/// The accessor gets a cloned binding rather than this one, so later SetValue calls on it
		/// go to the clone.
		/// </summary>
		public override StackValue CreateAccessor()
		{
			return new EnumValue(binding.Clone());
		}

		public override void SetValue(object value)
		{
			StackValue stackValue = value as StackValue;
			if (stackValue != null)
			{
				// Incoming holders are first converted to the binding's value type, so the binding
				// receives a value in its own representation.
				value = stackValue.WrapForType(binding.GetValueType()).GetRawValue();
			}
			binding.SetValue(value);
		}

		public override object GetRawValue()
		{
			return this.binding.GetValue();
		}
	}

	private sealed class SByteMessage : ConvertibleBase
	{
		private sbyte sbyteValue;

		public override StackValue CreateAccessor()
		{
			// The accessor is a 32-bit holder, so -5 becomes Int32Value(-5) and is no longer tied
			// to this field.
			return new Int32Value(sbyteValue);
		}

		public override long GetInt64Value()
		{
			return sbyteValue;
		}

		public override int GetInt32Value()
		{
			return sbyteValue;
		}

		public override ulong GetUInt64Value()
		{
			// Sign-extends, so -1 yields 18446744073709551615; GetUInt16Value and GetByteValue
			// likewise turn -1 into 65535 and 255.
			return (ulong)sbyteValue;
		}

		public override void SetValue(object value)
		{
			StackValue stackValue = value as StackValue;
			if (stackValue != null)
			{
				sbyteValue = stackValue.GetSByteValue();
				return;
			}
			// Convert.ToSByte throws OverflowException outside -128..127, e.g. for 200.
			sbyteValue = Convert.ToSByte(value);
		}

		public override object GetRawValue()
		{
			return sbyteValue;
		}

		public override sbyte GetSByteValue()
		{
			return sbyteValue;
		}

		public override ushort GetUInt16Value()
		{
			return (ushort)sbyteValue;
		}

		public override short GetInt16Value()
		{
			return sbyteValue;
		}

		public override byte GetByteValue()
		{
			return (byte)sbyteValue;
		}

		public override uint GetUInt32Value()
		{
			return (uint)sbyteValue;
		}
	}

	private partial class ObjectValue2 : StackValue
	{
		private static ConcurrentDictionary<Type, PointerAction> accessorCache = new ConcurrentDictionary<Type, PointerAction>();

		private object reference;

		/// <summary>
		/// Only a MethodBase has a function pointer; any other reference, null included, throws.
		/// </summary>
		public override nint GetNativePointer()
		{
			MethodBase method = reference as MethodBase;
			if (method != null)
			{
				return method.MethodHandle.GetFunctionPointer();
			}
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Maps a Type, MethodBase or FieldInfo to its runtime handle, and an array to its length
		/// (an int[5] gives Int32Value(5)); any other reference throws.
		/// </summary>
		public override StackValue CreateDefaultHolder()
		{
			Type type = reference as Type;
			if (type != null)
			{
				return new ObjectValue2((object)type.TypeHandle);
			}
			MethodBase method = reference as MethodBase;
			if (method != null)
			{
				return new ObjectValue2((object)method.MethodHandle);
			}
			FieldInfo field = reference as FieldInfo;
			if (field != null)
			{
				return new ObjectValue2((object)field.FieldHandle);
			}
			Array array = reference as Array;
			if (array != null)
			{
				return new Int32Value(array.Length);
			}
			throw new InvalidOperationException();
		}

		public override void SetValue(object value)
		{
			StackValue stackValue = value as StackValue;
			if (stackValue != null)
			{
				// Another holder is replaced by its raw object, so this holder never wraps a
				// holder.
				value = stackValue.GetRawValue();
			}
			reference = value;
		}

		public override StackValue CreateAccessor()
		{
			// The accessor holds the same reference, not a copy of the referenced object.
			return new ObjectValue2(reference);
		}

		public override object GetRawValue()
		{
			return reference;
		}

		public override StackValue WrapForType(Type type)
		{
			// A method requested as nint becomes its function pointer; every other case goes
			// through the general Wrap path.
			if (type == typeof(nint))
			{
				MethodBase method = reference as MethodBase;
				if (method != null)
				{
					return new IntPtrValue(method.MethodHandle.GetFunctionPointer());
				}
			}
			return StackValue.Wrap(reference, type);
		}

		internal unsafe delegate void PointerAction(void* pointer);
	}

	private abstract partial class StackValue
	{
		public static readonly MethodInfo ReadMethod;

		/// <summary>
		/// ByRefValue uses this size to decide whether a native pointer is read as 4 or 8 bytes.
		/// </summary>
		public static readonly int PointerSize;

		public abstract object GetRawValue();

		public abstract StackValue CreateAccessor();

		public abstract void SetValue(object value);

		/// <summary>
		/// The default converts the boxed raw value, so it throws if that value cannot be converted
		/// to float.
		/// </summary>
		public virtual float AsSingle()
		{
			return Convert.ToSingle(GetRawValue());
		}
	}
}
