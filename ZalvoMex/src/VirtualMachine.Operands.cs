using System;
public partial class VirtualMachine
{
	private sealed partial class Int32Value : VirtualMachine.NumericValue
	{
		/// <summary>
		/// Converts the stored int to the type targetType and boxes it. When isUnsigned is true the source is read as
		/// unsigned. Overflow throws OverflowException, and a type not handled here throws
		/// ArgumentException.
		/// </summary>
		public override object ConvertChecked(Type targetType, bool isUnsigned)
		{
			if (targetType == typeof(IntPtr))
			{
				// On a 4-byte pointer size the value has to fit in an int; in unsigned mode a
				// negative intValue fails the uint check and values above int.MaxValue fail the int
				// check.
				if (IntPtr.Size == 4)
				{
					int value;
					if (!isUnsigned)
					{
						value = intValue;
					}
					else
					{
						// Converting a negative intValue to uint throws OverflowException under
						// checked, so unsigned mode rejects negative sources here and not by
						// wrapping.
						value = checked((int)(uint)intValue);
					}
					return new IntPtr(value);
				}
				long value3;
				if (!isUnsigned)
				{
					value3 = intValue;
				}
				else
				{
					// In unsigned mode the int is reinterpreted without a check, so -1 becomes
					// 4294967295 rather than -1.
					value3 = (uint)intValue;
				}
				return new IntPtr(value3);
			}
			if (targetType == typeof(UIntPtr))
			{
				uint value4;
				if (!isUnsigned)
				{
					// In signed mode a negative value throws, because UIntPtr has no negative
					// range.
					value4 = checked((uint)intValue);
				}
				else
				{
					// In unsigned mode the bits are reinterpreted unchecked, so -1 gives
					// 0xFFFFFFFF.
					value4 = (uint)intValue;
				}
				return new UIntPtr(value4);
			}
			switch (Type.GetTypeCode(targetType))
			{
			case TypeCode.SByte:
			{
				sbyte result;
				if (!isUnsigned)
				{
					result = checked((sbyte)intValue);
				}
				else
				{
					result = checked((sbyte)(uint)intValue);
				}
				return result;
			}
			case TypeCode.Int16:
			{
				short result;
				if (!isUnsigned)
				{
					result = checked((short)intValue);
				}
				else
				{
					result = checked((short)(uint)intValue);
				}
				return result;
			}
			case TypeCode.Int32:
			{
				int result;
				if (!isUnsigned)
				{
					result = intValue;
				}
				else
				{
					// A negative intValue throws at the uint step even though the target is int.
					result = checked((int)(uint)intValue);
				}
				return result;
			}
			case TypeCode.Int64:
			{
				long result;
				if (!isUnsigned)
				{
					result = intValue;
				}
				else
				{
					result = (uint)intValue;
				}
				return result;
			}
			case TypeCode.Byte:
			{
				byte result;
				if (!isUnsigned)
				{
					result = checked((byte)intValue);
				}
				else
				{
					result = checked((byte)(uint)intValue);
				}
				return result;
			}
			case TypeCode.UInt16:
			{
				ushort result;
				if (!isUnsigned)
				{
					result = checked((ushort)intValue);
				}
				else
				{
					result = checked((ushort)(uint)intValue);
				}
				return result;
			}
			case TypeCode.UInt32:
			{
				uint result;
				if (!isUnsigned)
				{
					result = checked((uint)intValue);
				}
				else
				{
					result = (uint)intValue;
				}
				return result;
			}
			case TypeCode.UInt64:
			{
				// The UInt64 request returns a boxed ulong.
				ulong result;
				if (!isUnsigned)
				{
					result = checked((uint)intValue);
				}
				else
				{
					result = (uint)intValue;
				}
				return result;
			}
			case TypeCode.Double:
			{
				double result;
				if (!isUnsigned)
				{
					result = intValue;
				}
				else
				{
					// Unsigned mode reads the bits as uint before widening, so -1 gives
					// 4294967295.0.
					result = (uint)intValue;
				}
				return result;
			}
			default:
				throw new ArgumentException();
			}
		}
	}
	private sealed partial class LongValue : VirtualMachine.NumericValue
	{
		private long longValue;
		public override Type GetValueType()
		{
			return typeof(long);
		}
		public override TypeCode GetTypeCode()
		{
			return TypeCode.Int64;
		}
		public override StackValue ToUnsigned()
		{
			// The bits are reinterpreted, not range-checked, so -1 becomes ulong.MaxValue.
			return new UInt64Value((ulong)longValue);
		}
		public override StackValue Clone()
		{
			return new LongValue(longValue);
		}
		public override object GetValue()
		{
			return longValue;
		}
		public override void SetValue(object value)
		{
			// Convert.ToInt64 rounds floating-point input to the nearest value, with halves going
			// to even, and throws on values out of range or on input that is not convertible.
			longValue = Convert.ToInt64(value);
		}
		public override bool AsBoolean()
		{
			// This is an unsigned compare against zero, so it is the same as longValue != 0; every
			// negative value counts as true.
			return (ulong)longValue > 0;
		}
		public override char AsChar()
		{
			return (char)longValue;
		}
		public override byte AsByte()
		{
			return (byte)longValue;
		}
		public override sbyte AsSByte()
		{
			return (sbyte)longValue;
		}
		public override short AsInt16()
		{
			return (short)longValue;
		}
		public override int AsInt32()
		{
			return (int)longValue;
		}
		public override long AsInt64()
		{
			return longValue;
		}
		public override ushort AsUInt16()
		{
			return (ushort)longValue;
		}
		public override uint AsUInt32()
		{
			return (uint)longValue;
		}
		public override ulong AsUInt64()
		{
			return (ulong)longValue;
		}
		public override float AsSingle()
		{
			return longValue;
		}
		public override double AsDouble()
		{
			return longValue;
		}
		public override IntPtr AsIntPtr()
		{
			long value;
			if (IntPtr.Size == 4)
			{
				// On a 4-byte platform the value is truncated to its low 32 bits and then
				// sign-extended, so 0x1_0000_0001 becomes 1.
				value = (int)longValue;
			}
			else
			{
				value = longValue;
			}
			return new IntPtr(value);
		}
		public override UIntPtr AsUIntPtr()
		{
			long value;
			if (UIntPtr.Size == 4)
			{
				// On a 4-byte platform only the low 32 bits are kept, so UIntPtr(ulong) does not
				// overflow there.
				value = (uint)longValue;
			}
			else
			{
				value = longValue;
			}
			return new UIntPtr((ulong)value);
		}
		public override object ConvertChecked(Type targetType, bool isUnsigned)
		{
			if (targetType == typeof(IntPtr))
			{
				long value;
				if (!isUnsigned)
				{
					value = longValue;
				}
				else
				{
					// The checked ulong-to-long step throws for any negative longValue, so unsigned mode
					// accepts only 0 through long.MaxValue.
					value = checked((long)(ulong)longValue);
				}
				return new IntPtr(value);
			}
			if (targetType == typeof(UIntPtr))
			{
				ulong value2;
				if (!isUnsigned)
				{
					// In signed mode a negative value throws, while unsigned mode reinterprets it.
					value2 = checked((ulong)longValue);
				}
				else
				{
					value2 = (ulong)longValue;
				}
				return new UIntPtr(value2);
			}
			switch (Type.GetTypeCode(targetType))
			{
			case TypeCode.SByte:
			{
				sbyte result;
				if (!isUnsigned)
				{
					result = checked((sbyte)longValue);
				}
				else
				{
					result = checked((sbyte)(ulong)longValue);
				}
				return result;
			}
			case TypeCode.Int16:
			{
				short result;
				if (!isUnsigned)
				{
					result = checked((short)longValue);
				}
				else
				{
					result = checked((short)(ulong)longValue);
				}
				return result;
			}
			case TypeCode.Int32:
			{
				int result;
				if (!isUnsigned)
				{
					result = checked((int)longValue);
				}
				else
				{
					result = checked((int)(ulong)longValue);
				}
				return result;
			}
			case TypeCode.Int64:
			{
				long result;
				if (!isUnsigned)
				{
					result = longValue;
				}
				else
				{
					result = checked((long)(ulong)longValue);
				}
				return result;
			}
			case TypeCode.Byte:
			{
				byte result;
				if (!isUnsigned)
				{
					result = checked((byte)longValue);
				}
				else
				{
					result = checked((byte)(ulong)longValue);
				}
				return result;
			}
			case TypeCode.UInt16:
			{
				ushort result;
				if (!isUnsigned)
				{
					result = checked((ushort)longValue);
				}
				else
				{
					// In unsigned mode the value goes through uint first; both casts are checked,
					// so 0x1_0000_0005 throws.
					result = checked((ushort)(uint)longValue);
				}
				return result;
			}
			case TypeCode.UInt32:
			{
				uint result;
				if (!isUnsigned)
				{
					result = checked((uint)longValue);
				}
				else
				{
					result = checked((uint)(ulong)longValue);
				}
				return result;
			}
			case TypeCode.UInt64:
			{
				ulong result;
				if (!isUnsigned)
				{
					result = checked((ulong)longValue);
				}
				else
				{
					result = (ulong)longValue;
				}
				return result;
			}
			case TypeCode.Double:
			{
				double result;
				if (!isUnsigned)
				{
					result = longValue;
				}
				else
				{
					// Unsigned mode reads the bits as ulong first, so -1 becomes about 1.8e19.
					result = (ulong)longValue;
				}
				return result;
			}
			default:
				throw new ArgumentException();
			}
		}
	}
	private sealed partial class FloatValue : VirtualMachine.NumericValue
	{
		private float floatValue;
		public override Type GetValueType()
		{
			return typeof(float);
		}
		public override TypeCode GetTypeCode()
		{
			return TypeCode.Single;
		}
		public override StackValue Clone()
		{
			return new FloatValue(floatValue);
		}
		public override object GetValue()
		{
			return floatValue;
		}
		public override void SetValue(object value)
		{
			// Convert.ToSingle accepts any IConvertible and may lose precision, for example with
			// large longs.
			floatValue = Convert.ToSingle(value);
		}
		public override bool AsBoolean()
		{
			// Only 0 and -0 give false; NaN gives true.
			return Convert.ToBoolean(floatValue);
		}
		public override sbyte AsSByte()
		{
			return (sbyte)floatValue;
		}
		public override short AsInt16()
		{
			return (short)floatValue;
		}
		public override int AsInt32()
		{
			return (int)floatValue;
		}
		public override long AsInt64()
		{
			return (long)floatValue;
		}
		public override char AsChar()
		{
			// The value goes through ushort, so the char takes the truncated integer part.
			return (char)(ushort)floatValue;
		}
		public override byte AsByte()
		{
			return (byte)floatValue;
		}
		public override ushort AsUInt16()
		{
			return (ushort)floatValue;
		}
		public override uint AsUInt32()
		{
			return (uint)floatValue;
		}
		public override ulong AsUInt64()
		{
			return (ulong)floatValue;
		}
		public override float AsSingle()
		{
			return floatValue;
		}
		public override double AsDouble()
		{
			return floatValue;
		}
		public override IntPtr AsIntPtr()
		{
			long value;
			if (IntPtr.Size != 4)
			{
				value = (long)floatValue;
			}
			else
			{
				value = (int)floatValue;
			}
			return new IntPtr(value);
		}
		public override UIntPtr AsUIntPtr()
		{
			// On a 4-byte platform the value goes through uint; out-of-range floats give an
			// unspecified result because the cast is unchecked.
			ulong value = ((UIntPtr.Size != 4) ? ((ulong)floatValue) : ((uint)floatValue));
			return new UIntPtr(value);
		}
		public override object ConvertChecked(Type targetType, bool isUnsigned)
		{
			// In the IntPtr, UIntPtr and unsigned-target branches isUnsigned is ignored. A fractional part
			// is truncated toward zero, and NaN or an out-of-range value throws.
			if (targetType == typeof(IntPtr))
			{
				return new IntPtr(checked((long)floatValue));
			}
			if (targetType == typeof(UIntPtr))
			{
				return new UIntPtr(checked((ulong)floatValue));
			}
			switch (Type.GetTypeCode(targetType))
			{
			case TypeCode.Int32:
			{
				return checked((int)floatValue);
			}
			case TypeCode.Int16:
			{
				if (!isUnsigned)
				{
					return checked((short)floatValue);
				}
				// In unsigned mode the value goes through uint first; both casts are checked, so a
				// float at or below -1 throws.
				return checked((short)(uint)floatValue);
			}
			case TypeCode.SByte:
			{
				if (!isUnsigned)
				{
					return checked((sbyte)floatValue);
				}
				return checked((sbyte)(uint)floatValue);
			}
			case TypeCode.UInt64:
			{
				return checked((ulong)floatValue);
			}
			case TypeCode.UInt32:
			{
				return checked((uint)floatValue);
			}
			case TypeCode.UInt16:
			{
				return checked((ushort)floatValue);
			}
			case TypeCode.Byte:
			{
				return checked((byte)floatValue);
			}
			case TypeCode.Int64:
			{
				return checked((long)floatValue);
			}
			case TypeCode.Double:
			{
				return (double)floatValue;
			}
			// Single targets are not handled and throw ArgumentException.
			default:
				throw new ArgumentException();
			}
		}
	}
	private sealed partial class DoubleValue : VirtualMachine.NumericValue
	{
		private double doubleValue;
		public override Type GetValueType()
		{
			return typeof(double);
		}
		public override TypeCode GetTypeCode()
		{
			return TypeCode.Double;
		}
		public override StackValue Clone()
		{
			return new DoubleValue(doubleValue);
		}
		public override object GetValue()
		{
			return doubleValue;
		}
		public override void SetValue(object value)
		{
			// This is an unbox, not a conversion, so value must be a boxed double exactly; a boxed int
			// or float throws InvalidCastException.
			doubleValue = (double)value;
		}
		public override bool AsBoolean()
		{
			// Only 0 and -0 give false; NaN gives true.
			return Convert.ToBoolean(doubleValue);
		}
		public override sbyte AsSByte()
		{
			return (sbyte)doubleValue;
		}
		public override short AsInt16()
		{
			return (short)doubleValue;
		}
		public override int AsInt32()
		{
			return (int)doubleValue;
		}
		public override long AsInt64()
		{
			return (long)doubleValue;
		}
		public override char AsChar()
		{
			return (char)(ushort)doubleValue;
		}
		public override byte AsByte()
		{
			return (byte)doubleValue;
		}
		public override ushort AsUInt16()
		{
			return (ushort)doubleValue;
		}
		public override uint AsUInt32()
		{
			return (uint)doubleValue;
		}
		public override ulong AsUInt64()
		{
			return (ulong)doubleValue;
		}
		public override float AsSingle()
		{
			return (float)doubleValue;
		}
		public override double AsDouble()
		{
			return doubleValue;
		}
		public override IntPtr AsIntPtr()
		{
			long value;
			if (IntPtr.Size == 4)
			{
				value = (int)doubleValue;
			}
			else
			{
				value = (long)doubleValue;
			}
			return new IntPtr(value);
		}
		public override UIntPtr AsUIntPtr()
		{
			// Unchecked casts from double give unspecified results for NaN, negative or
			// out-of-range values.
			ulong value = ((UIntPtr.Size != 4) ? ((ulong)doubleValue) : ((uint)doubleValue));
			return new UIntPtr(value);
		}
	}
}
