/*
 * Reads and writes a value of a chosen type at a raw unmanaged address. The typed accessors
 * reinterpret the bytes at that address directly. GetValue and SetValue instead dispatch on the
 * TypeCode of valueType: primitives go through pointer casts, other value types through Marshal
 * structure copying, and reference types throw ArgumentException. Duplicate gives a second view of
 * the same memory, not a copy of it.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

public partial class ValueConverter
{
	private sealed partial class ByRefValue : Operand
	{
		/// <summary>
		/// Decides how many bytes GetValue and SetValue touch and how those bytes are read; an enum
		/// reports its underlying type's TypeCode, so it is handled as that integer type.
		/// </summary>
		private Type valueType;

		private IntPtr address;

		public override unsafe int AsInt32()
		{
			return *(int*)address.ToPointer();
		}

		public override unsafe char AsChar()
		{
			// Reads two bytes as one UTF-16 code unit.
			return (char)*(ushort*)address.ToPointer();
		}

		public override unsafe object GetValue()
		{
			TypeCode typeCode = Type.GetTypeCode(valueType);
			switch (typeCode)
			{
				case TypeCode.Byte:
					return *(byte*)address.ToPointer();

				case TypeCode.SByte:
					return *(sbyte*)address.ToPointer();

				case TypeCode.Int16:
					return *(short*)address.ToPointer();

				case TypeCode.UInt16:
					return *(ushort*)address.ToPointer();

				case TypeCode.Int32:
					return *(int*)address.ToPointer();

				case TypeCode.UInt32:
					return *(uint*)address.ToPointer();

				case TypeCode.Int64:
					return *(long*)address.ToPointer();

				case TypeCode.UInt64:
					// The eight bytes are read as a long and reinterpreted, so the bit pattern is
					// kept; for example, -1 becomes ulong.MaxValue.
					return (ulong)*(long*)address.ToPointer();

				case TypeCode.Char:
					return (char)*(ushort*)address.ToPointer();

				case TypeCode.Single:
					return *(float*)address.ToPointer();

				case TypeCode.Double:
					return *(double*)address.ToPointer();
			}

			// Any struct that is not one of the primitives above is copied out into a new boxed
			// instance by the marshaler.
			if (valueType.IsValueType)
				return Marshal.PtrToStructure(address, valueType);

			throw new ArgumentException();
		}

		public override IntPtr AsIntPtr()
		{
			// Reads 4 or 8 bytes, depending on PointerSize.
			return new IntPtr(PointerSize == 4 ? AsInt32() : AsInt64());
		}

		public override unsafe void SetValue(object value)
		{
			// A wrapped operand is first converted to valueType and then unwrapped, so that the
			// Convert calls below see a plain value.
			Operand operand = value as Operand;
			if (operand != null)
				value = operand.CreateWrapper(valueType).GetValue();

			TypeCode typeCode = Type.GetTypeCode(valueType);

			// Each Convert call throws OverflowException when the value does not fit; for example,
			// Convert.ToByte(300) throws and nothing is written.
			switch (typeCode)
			{
				case TypeCode.Byte:
					*(byte*)address.ToPointer() = Convert.ToByte(value);
					return;

				case TypeCode.SByte:
					*(sbyte*)address.ToPointer() = Convert.ToSByte(value);
					return;

				case TypeCode.Int16:
					*(short*)address.ToPointer() = Convert.ToInt16(value);
					return;

				case TypeCode.UInt16:
					*(ushort*)address.ToPointer() = Convert.ToUInt16(value);
					return;

				case TypeCode.Int32:
					*(int*)address.ToPointer() = Convert.ToInt32(value);
					return;

				case TypeCode.UInt32:
					*(uint*)address.ToPointer() = Convert.ToUInt32(value);
					return;

				case TypeCode.Int64:
					*(long*)address.ToPointer() = Convert.ToInt64(value);
					return;

				// Stored through a long cast, which keeps the bits in an unchecked context; this
				// mirrors the read in GetValue.
				case TypeCode.UInt64:
					*(long*)address.ToPointer() = (long)Convert.ToUInt64(value);
					return;

				case TypeCode.Char:
					*(char*)address.ToPointer() = Convert.ToChar(value);
					return;

				case TypeCode.Single:
					*(float*)address.ToPointer() = Convert.ToSingle(value);
					return;

				case TypeCode.Double:
					*(double*)address.ToPointer() = Convert.ToDouble(value);
					return;
			}

			if (valueType.IsValueType)
			{
				// Passing false means any old contents at the address are overwritten without
				// first being freed.
				Marshal.StructureToPtr(value, address, false);
				return;
			}

			throw new ArgumentException();
		}

		public override unsafe ulong GetUInt64Value()
		{
			return (ulong)*(long*)address.ToPointer();
		}

		public override unsafe float AsSingle()
		{
			return *(float*)address.ToPointer();
		}

		public override unsafe long AsInt64()
		{
			return *(long*)address.ToPointer();
		}

		public override unsafe short AsInt16()
		{
			return *(short*)address.ToPointer();
		}

		public override unsafe double AsDouble()
		{
			return *(double*)address.ToPointer();
		}

		public override unsafe uint AsUInt32()
		{
			return *(uint*)address.ToPointer();
		}

		public override unsafe sbyte AsSByte()
		{
			return *(sbyte*)address.ToPointer();
		}

		private static ConcurrentDictionary<Type, PointerCopy> typeCache = new ConcurrentDictionary<Type, PointerCopy>();

		public override unsafe byte AsByte()
		{
			return *(byte*)address.ToPointer();
		}

		public override unsafe ushort AsUInt16()
		{
			return *(ushort*)address.ToPointer();
		}

		public override Operand Duplicate()
		{
			// The copy shares the same address, so a write through either instance changes the
			// same memory.
			return new ByRefValue(valueType, address);
		}

		private unsafe delegate void PointerCopy(void* p0, void* value);
	}
}
