using System;
using System.Reflection;

public partial class Interpreter
{
	private abstract partial class Operand
	{
		/// <summary>
		/// Builds the Operand subclass matching a declared type from a boxed value. Enums are
		/// tested before the type-code switch because Type.GetTypeCode reports an enum's underlying
		/// integer code, so without the test an enum would become a plain integer operand.
		/// </summary>
		public static unsafe Operand FromObjectAndType(object obj, Type type)
		{
			TypeCode typeCode = Type.GetTypeCode(type);
			if (type.IsEnum)
			{
				if (!(obj is Enum))
				{
					// Enum.ToObject turns a raw integral value, e.g. boxed 2, into the matching
					// member of the enum type.
					obj = Enum.ToObject(type, obj);
				}
				return new EnumValue(obj);
			}
			// The Convert calls throw OverflowException for out-of-range input; for example, 300
			// for Byte fails.
			switch (typeCode)
			{
				case TypeCode.Boolean:
					return new BoolValue(Convert.ToBoolean(obj));
				case TypeCode.Char:
					return new CharValue(Convert.ToChar(obj));
				case TypeCode.SByte:
					return new SByteValue(Convert.ToSByte(obj));
				case TypeCode.Byte:
					return new ByteValue(Convert.ToByte(obj));
				case TypeCode.Int16:
					return new ShortValue(Convert.ToInt16(obj));
				case TypeCode.UInt16:
					return new UShortValue(Convert.ToUInt16(obj));
				case TypeCode.Int32:
					return new IntValue(Convert.ToInt32(obj));
				case TypeCode.UInt32:
					return new UInt32Node(Convert.ToUInt32(obj));
				case TypeCode.Int64:
					return new LongValue(Convert.ToInt64(obj));
				case TypeCode.UInt64:
					return new RawBitsNode(Convert.ToUInt64(obj));
				case TypeCode.Single:
					return new FloatValue(Convert.ToSingle(obj));
				case TypeCode.Double:
					return new DoubleValue(Convert.ToDouble(obj));
			}
			// nint and nuint report TypeCode.Object, so they are handled after the switch. The
			// unboxing casts need exactly boxed nint or nuint values.
			if (type == typeof(nint))
			{
				return new ValueOps((nint)obj);
			}
			if (type == typeof(nuint))
			{
				return new UNativeIntValue((nuint)obj);
			}
			if (type.IsPointer)
			{
				// Pointer.Unbox takes a reflection-boxed pointer and yields its raw address.
				return new ValueOps(new IntPtr(Pointer.Unbox(obj)));
			}
			if (type == typeof(PointerValue))
			{
				return new PointerValue((nint)obj);
			}
			if (type == typeof(HandleValue))
			{
				return new HandleValue((nint)obj);
			}
			if (type == typeof(ObjectValue2))
			{
				return new ObjectValue2(obj);
			}
			if (type == typeof(ChainedAccessor))
			{
				return new ChainedAccessor(obj);
			}
			// Other structs keep their Type beside the boxed value.
			if (type.IsValueType)
			{
				return new BoxedValue(type, obj);
			}
			return new ObjectValue(obj);
		}

		/// <summary>
		/// When the operand holds a primitive, such as an address, but the field belongs to a
		/// struct, the struct is first read from memory at ReadNativeInt() with
		/// Marshal.PtrToStructure and the field is taken from that new object.
		/// </summary>
		public virtual object ReadField(FieldInfo field)
		{
			object target = GetValue();
			if (target != null && field.DeclaringType.IsValueType && target.GetType().IsPrimitive)
			{
				target = System.Runtime.InteropServices.Marshal.PtrToStructure(ReadNativeInt(), field.DeclaringType);
			}
			return field.GetValue(target);
		}

		/// <summary>
		/// The base implementation throws InvalidOperationException, so this works only on derived
		/// operands that override it.
		/// </summary>
		public virtual unsafe void WriteUnmanaged(void* address, Type type)
		{
			throw new InvalidOperationException();
		}

		public virtual float AsSingle()
		{
			return Convert.ToSingle(GetValue());
		}

		public virtual Operand ReadAddress()
		{
			throw new InvalidOperationException();
		}

		public virtual ushort AsUInt16()
		{
			return Convert.ToUInt16(GetValue());
		}

		public virtual bool IsNumeric()
		{
			return false;
		}

		/// <summary>
		/// Converts this operand to the operand kind for a target type through the virtual As/To
		/// accessors, so derived operands control how their value is read.
		/// </summary>
		public virtual unsafe Operand WrapForType(Type type)
		{
			// A by-ref type is stripped of its & and paired with the address this operand holds.
			if (type.IsByRef)
			{
				type = type.GetElementType();
				return new ByRefDescriptor(type, ReadNativeInt());
			}
			if (type.IsEnum)
			{
				object value = GetValue();
				// Re-wraps values that are raw integers or belong to a different enum type.
				if (!(value is Enum) || value.GetType() != type)
				{
					value = Enum.ToObject(type, value);
				}
				return new EnumValue(value);
			}
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Boolean:
					return new BoolValue(AsBoolean());
				case TypeCode.Char:
					return new CharValue(AsChar());
				case TypeCode.SByte:
					return new SByteValue(ToSByte());
				case TypeCode.Byte:
					return new ByteValue(AsByte());
				case TypeCode.Int16:
					return new ShortValue(ToInt16());
				case TypeCode.UInt16:
					return new UShortValue(AsUInt16());
				case TypeCode.Int32:
					return new IntValue(ToInt322());
				case TypeCode.UInt32:
					return new UInt32Node(ToUInt322());
				case TypeCode.Int64:
					return new LongValue(ToInt642());
				case TypeCode.UInt64:
					return new RawBitsNode(ToUInt642());
				case TypeCode.Single:
					return new FloatValue(AsSingle());
				case TypeCode.Double:
					return new DoubleValue(ToDouble());
			}
			if (type == typeof(nint))
			{
				return new ValueOps(ReadNativeInt());
			}
			if (type == typeof(nuint))
			{
				IntPtr pointer = ReadNativeInt();
				// The address bits are reinterpreted as unsigned with no range check.
				return new UNativeIntValue((UIntPtr)pointer.ToPointer());
			}
			if (type == typeof(BarrierValueNode))
			{
				// This case wraps the operand itself, not its value.
				return new BarrierValueNode(this);
			}
			if (type.IsValueType)
			{
				return new BoxedValue(type, GetValue());
			}
			if (type.IsPointer)
			{
				return new ValueOps(ReadNativeInt());
			}
			return new ObjectValue(GetValue());
		}

		public virtual nint ReadNativeInt()
		{
			throw new InvalidOperationException();
		}

		public virtual char AsChar()
		{
			return Convert.ToChar(GetValue());
		}

		public virtual bool AsBoolean()
		{
			return Convert.ToBoolean(GetValue());
		}

		public virtual byte AsByte()
		{
			return Convert.ToByte(GetValue());
		}
	}
}
