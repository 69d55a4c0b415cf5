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
						uint value2 = checked((uint)intValue);
						value = checked((int)value2);
					}
					return new IntPtr(value);
				}
				long value3;
				if (!isUnsigned)
				{
					Int32Value obj = this;
					int num2 = obj.intValue;
					value3 = num2;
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
					int num3 = intValue;
					// In signed mode a negative value throws, because UIntPtr has no negative
					// range.
					value4 = checked((uint)num3);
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
					Int32Value obj2 = this;
					int num4 = obj2.intValue;
					result = checked((sbyte)num4);
				}
				else
				{
					uint num5 = checked((uint)intValue);
					result = checked((sbyte)num5);
				}
				return result;
			}
			case TypeCode.Int16:
			{
				short result;
				if (!isUnsigned)
				{
					Int32Value obj3 = this;
					result = checked((short)obj3.intValue);
				}
				else
				{
					uint num6 = checked((uint)intValue);
					result = checked((short)num6);
				}
				return result;
			}
			case TypeCode.Int32:
			{
				int result;
				if (!isUnsigned)
				{
					Int32Value obj4 = this;
					result = obj4.intValue;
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
					Int32Value obj5 = this;
					int num7 = obj5.intValue;
					result = (uint)num7;
				}
				return result;
			}
			case TypeCode.Byte:
			{
				byte result;
				if (!isUnsigned)
				{
					int num8 = intValue;
					result = checked((byte)num8);
				}
				else
				{
					Int32Value obj6 = this;
					uint num9 = checked((uint)obj6.intValue);
					result = checked((byte)num9);
				}
				return result;
			}
			case TypeCode.UInt16:
			{
				ushort result;
				if (!isUnsigned)
				{
					Int32Value obj7 = this;
					int num10 = obj7.intValue;
					result = checked((ushort)num10);
				}
				else
				{
					Int32Value obj8 = this;
					uint num11 = checked((uint)obj8.intValue);
					result = checked((ushort)num11);
				}
				return result;
			}
			case TypeCode.UInt32:
			{
				uint result;
				if (!isUnsigned)
				{
					Int32Value obj9 = this;
					int num12 = obj9.intValue;
					result = checked((uint)num12);
				}
				else
				{
					Int32Value obj10 = this;
					result = (uint)obj10.intValue;
				}
				return result;
			}
			case TypeCode.UInt64:
			{
				// The UInt64 request returns a boxed ulong.
				ulong result;
				if (!isUnsigned)
				{
					int num13 = intValue;
					result = checked((uint)num13);
				}
				else
				{
					Int32Value obj11 = this;
					result = (uint)obj11.intValue;
				}
				return result;
			}
			case TypeCode.Double:
			{
				double result;
				if (!isUnsigned)
				{
					int num14 = intValue;
					result = num14;
				}
				else
				{
					int num15 = intValue;
					// Unsigned mode reads the bits as uint before widening, so -1 gives
					// 4294967295.0.
					result = (uint)num15;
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
			LongValue obj = this;
			// The bits are reinterpreted, not range-checked, so -1 becomes ulong.MaxValue.
			return new UInt64Value((ulong)obj.longValue);
		}
		public override StackValue Clone()
		{
			LongValue obj = this;
			long value = obj.longValue;
			return new LongValue(value);
		}
		public override object GetValue()
		{
			LongValue obj = this;
			long value = obj.longValue;
			return value;
		}
		public override void SetValue(object value)
		{
			LongValue obj = this;
			// Convert.ToInt64 rounds floating-point input to the nearest value, with halves going
			// to even, and throws on values out of range or on input that is not convertible.
			long num = Convert.ToInt64(value);
			obj.longValue = num;
		}
		public override bool AsBoolean()
		{
			long num = longValue;
			long value = 0;
			// This is an unsigned compare against zero, so it is the same as longValue != 0; every
			// negative value counts as true.
			return (ulong)num > (ulong)value;
		}
		public override char AsChar()
		{
			LongValue obj = this;
			long value = obj.longValue;
			return (char)value;
		}
		public override byte AsByte()
		{
			LongValue obj = this;
			long value = obj.longValue;
			return (byte)value;
		}
		public override sbyte AsSByte()
		{
			LongValue obj = this;
			long value = obj.longValue;
			return (sbyte)value;
		}
		public override short AsInt16()
		{
			LongValue obj = this;
			long value = obj.longValue;
			return (short)value;
		}
		public override int AsInt32()
		{
			long num = longValue;
			return (int)num;
		}
		public override long AsInt64()
		{
			return longValue;
		}
		public override ushort AsUInt16()
		{
			LongValue obj = this;
			long value = obj.longValue;
			return (ushort)value;
		}
		public override uint AsUInt32()
		{
			long num = longValue;
			return (uint)num;
		}
		public override ulong AsUInt64()
		{
			return (ulong)longValue;
		}
		public override float AsSingle()
		{
			long value = longValue;
			return value;
		}
		public override double AsDouble()
		{
			LongValue obj = this;
			long value = obj.longValue;
			return value;
		}
		public override IntPtr AsIntPtr()
		{
			long value;
			if (IntPtr.Size == 4)
			{
				long num = longValue;
				// On a 4-byte platform the value is truncated to its low 32 bits and then
				// sign-extended, so 0x1_0000_0001 becomes 1.
				int num2 = (int)num;
				value = num2;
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
				LongValue obj = this;
				long num = obj.longValue;
				// On a 4-byte platform only the low 32 bits are kept, so UIntPtr(ulong) does not
				// overflow there.
				value = (uint)num;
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
					LongValue obj = this;
					value = obj.longValue;
				}
				else
				{
					LongValue obj1 = this;
					// The checked ulong-to-long step throws for any negative longValue, so unsigned mode
					// accepts only 0 through long.MaxValue.
					value = checked((long)(ulong)obj1.longValue);
				}
				return new IntPtr(value);
			}
			if (targetType == typeof(UIntPtr))
			{
				ulong value2;
				if (!isUnsigned)
				{
					long num3 = longValue;
					// In signed mode a negative value throws, while unsigned mode reinterprets it.
					value2 = checked((ulong)num3);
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
					LongValue obj2 = this;
					long num16 = obj2.longValue;
					result = checked((sbyte)num16);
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
					long num12 = longValue;
					result = checked((short)num12);
				}
				else
				{
					LongValue obj3 = this;
					long num13 = obj3.longValue;
					ulong num14 = checked((ulong)num13);
					result = checked((short)num14);
				}
				return result;
			}
			case TypeCode.Int32:
			{
				int result;
				if (!isUnsigned)
				{
					LongValue obj4 = this;
					long num17 = obj4.longValue;
					result = checked((int)num17);
				}
				else
				{
					long num18 = longValue;
					ulong num19 = checked((ulong)num18);
					result = checked((int)num19);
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
					LongValue obj5 = this;
					long num29 = obj5.longValue;
					ulong num30 = checked((ulong)num29);
					result = checked((long)num30);
				}
				return result;
			}
			case TypeCode.Byte:
			{
				byte result;
				if (!isUnsigned)
				{
					long num28 = longValue;
					result = checked((byte)num28);
				}
				else
				{
					long num25 = longValue;
					result = checked((byte)(ulong)num25);
				}
				return result;
			}
			case TypeCode.UInt16:
			{
				ushort result;
				if (!isUnsigned)
				{
					LongValue obj6 = this;
					result = checked((ushort)obj6.longValue);
				}
				else
				{
					LongValue obj7 = this;
					long num23 = obj7.longValue;
					// In unsigned mode the uint cast is unchecked, so only the low 32 bits are
					// tested: 0x1_0000_0005 gives 5 instead of throwing.
					result = checked((ushort)(uint)num23);
				}
				return result;
			}
			case TypeCode.UInt32:
			{
				uint result;
				if (!isUnsigned)
				{
					long arg3 = longValue;
					result = checked((uint)arg3);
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
					long value5 = longValue;
					result = value5;
				}
				else
				{
					LongValue obj8 = this;
					long num22 = obj8.longValue;
					// Unsigned mode reads the bits as ulong first, so -1 becomes about 1.8e19.
					double num24 = (ulong)num22;
					result = num24;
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
			FloatValue obj = this;
			float value = obj.floatValue;
			return new FloatValue(value);
		}
		public override object GetValue()
		{
			FloatValue obj = this;
			float value = obj.floatValue;
			return value;
		}
		public override void SetValue(object value)
		{
			FloatValue obj = this;
			// Convert.ToSingle accepts any IConvertible and may lose precision, for example with
			// large longs.
			float num = Convert.ToSingle(value);
			obj.floatValue = num;
		}
		public override bool AsBoolean()
		{
			FloatValue obj = this;
			float value = obj.floatValue;
			// Only 0 and -0 give false; NaN gives true.
			return Convert.ToBoolean(value);
		}
		public override sbyte AsSByte()
		{
			FloatValue obj = this;
			float value = obj.floatValue;
			return (sbyte)value;
		}
		public override short AsInt16()
		{
			FloatValue obj = this;
			float value = obj.floatValue;
			return (short)value;
		}
		public override int AsInt32()
		{
			FloatValue obj = this;
			return (int)obj.floatValue;
		}
		public override long AsInt64()
		{
			FloatValue obj = this;
			return (long)obj.floatValue;
		}
		public override char AsChar()
		{
			FloatValue obj = this;
			float num = obj.floatValue;
			// The value goes through ushort, so the char takes the truncated integer part.
			return (char)(ushort)num;
		}
		public override byte AsByte()
		{
			FloatValue obj = this;
			float value = obj.floatValue;
			return (byte)value;
		}
		public override ushort AsUInt16()
		{
			FloatValue obj = this;
			float value = obj.floatValue;
			return (ushort)value;
		}
		public override uint AsUInt32()
		{
			FloatValue obj = this;
			return (uint)obj.floatValue;
		}
		public override ulong AsUInt64()
		{
			FloatValue obj = this;
			float num = obj.floatValue;
			return (ulong)num;
		}
		public override float AsSingle()
		{
			FloatValue obj = this;
			return obj.floatValue;
		}
		public override double AsDouble()
		{
			FloatValue obj = this;
			float value = obj.floatValue;
			return value;
		}
		public override IntPtr AsIntPtr()
		{
			long value;
			if (IntPtr.Size != 4)
			{
				FloatValue obj = this;
				float num = obj.floatValue;
				value = (long)num;
			}
			else
			{
				FloatValue obj2 = this;
				float value2 = obj2.floatValue;
				int num2 = (int)value2;
				value = num2;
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
				long num10 = checked((long)floatValue);
				IntPtr value16 = new IntPtr(num10);
				return value16;
			}
			if (targetType == typeof(UIntPtr))
			{
				FloatValue obj10 = this;
				float num11 = obj10.floatValue;
				ulong num12 = checked((ulong)num11);
				UIntPtr result = new UIntPtr(num12);
				return result;
			}
			switch (Type.GetTypeCode(targetType))
			{
			case TypeCode.Int32:
			{
				FloatValue obj3 = this;
				float num3 = obj3.floatValue;
				int value5 = checked((int)num3);
				return value5;
			}
			case TypeCode.Int16:
			{
				bool flag6 = isUnsigned;
				if (!flag6)
				{
					FloatValue obj6 = this;
					float num6 = obj6.floatValue;
					short value6 = checked((short)num6);
					return value6;
				}
				// In unsigned mode the uint cast is unchecked, so a negative float does not throw
				// at that step and its result is unspecified; only the short step is checked.
				short value7 = checked((short)(uint)floatValue);
				return value7;
			}
			case TypeCode.SByte:
			{
				bool flag5 = isUnsigned;
				if (!flag5)
				{
					FloatValue obj5 = this;
					float num5 = obj5.floatValue;
					sbyte value8 = checked((sbyte)num5);
					return value8;
				}
				sbyte value9 = checked((sbyte)(uint)floatValue);
				return value9;
			}
			case TypeCode.UInt64:
			{
				FloatValue obj = this;
				float num = obj.floatValue;
				ulong value = checked((ulong)num);
				return value;
			}
			case TypeCode.UInt32:
			{
				float num4 = floatValue;
				uint value11 = checked((uint)num4);
				return value11;
			}
			case TypeCode.UInt16:
			{
				FloatValue obj7 = this;
				float num7 = obj7.floatValue;
				return checked((ushort)num7);
			}
			case TypeCode.Byte:
			{
				FloatValue obj8 = this;
				float num8 = obj8.floatValue;
				byte value13 = checked((byte)num8);
				return value13;
			}
			case TypeCode.Int64:
			{
				float num9 = floatValue;
				long value14 = checked((long)num9);
				return value14;
			}
			case TypeCode.Double:
			{
				double value15 = floatValue;
				return value15;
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
			DoubleValue obj = this;
			double value = obj.doubleValue;
			return new DoubleValue(value);
		}
		public override object GetValue()
		{
			double num = doubleValue;
			return num;
		}
		public override void SetValue(object value)
		{
			DoubleValue obj = this;
			// This is an unbox, not a conversion, so value must be a boxed double exactly; a boxed int
			// or float throws InvalidCastException.
			double num = (double)value;
			obj.doubleValue = num;
		}
		public override bool AsBoolean()
		{
			// Only 0 and -0 give false; NaN gives true.
			return Convert.ToBoolean(doubleValue);
		}
		public override sbyte AsSByte()
		{
			DoubleValue obj = this;
			double value = obj.doubleValue;
			return (sbyte)value;
		}
		public override short AsInt16()
		{
			DoubleValue obj = this;
			double value = obj.doubleValue;
			return (short)value;
		}
		public override int AsInt32()
		{
			DoubleValue obj = this;
			return (int)obj.doubleValue;
		}
		public override long AsInt64()
		{
			double num = doubleValue;
			return (long)num;
		}
		public override char AsChar()
		{
			return (char)(ushort)doubleValue;
		}
		public override byte AsByte()
		{
			DoubleValue obj = this;
			double value = obj.doubleValue;
			return (byte)value;
		}
		public override ushort AsUInt16()
		{
			return (ushort)doubleValue;
		}
		public override uint AsUInt32()
		{
			DoubleValue obj = this;
			double value = obj.doubleValue;
			return (uint)value;
		}
		public override ulong AsUInt64()
		{
			double num = doubleValue;
			return (ulong)num;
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
				double value2 = doubleValue;
				int num2 = (int)value2;
				value = num2;
			}
			else
			{
				double num = doubleValue;
				value = (long)num;
			}
			return new IntPtr(value);
		}
		public override UIntPtr AsUIntPtr()
		{
			// Unchecked casts from double give unspecified results for NaN, negative or
			// out-of-range values.
			ulong value = ((UIntPtr.Size != 4) ? ((ulong)doubleValue) : ((ulong)((uint)doubleValue)));
			return new UIntPtr(value);
		}
	}
}
