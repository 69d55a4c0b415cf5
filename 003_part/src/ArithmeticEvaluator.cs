/*
 * Wraps 32-bit integer, 64-bit integer, float and double values as evaluator operands and defines
 * how each converts to other numeric types. The ToX methods use plain unchecked casts that
 * truncate or wrap without throwing. CastTo is the stricter explicit conversion: IntPtr and
 * UIntPtr are matched by Type first, other targets dispatch on their TypeCode, and any target
 * without a case throws ArgumentException. For integer sources, isUnsigned makes the stored bits
 * be read as unsigned before converting, and checked casts throw OverflowException when the result
 * does not fit.
 */
using System;

public partial class ArithmeticEvaluator
{
	private sealed partial class Int32Value : ArithmeticEvaluator.BaseAdapter
	{
		/// <summary>
		/// A checked(...) wrapper also covers the inner (uint) cast, so a negative intValue with
		/// isUnsigned throws in those branches: -1 to Int32 throws. The unchecked branches
		/// reinterpret instead, so -1 to Int64, UInt64 or Double with isUnsigned gives 4294967295.
		/// </summary>
		public override object CastTo(Type targetType, bool isUnsigned)
		{
			if (targetType == typeof(IntPtr))
			{
				// A 4-byte IntPtr means a 32-bit process, so the value must fit an int.
				if (IntPtr.Size == 4)
				{
					int value32 = isUnsigned ? checked((int)(uint)this.intValue) : this.intValue;
					return new IntPtr(value32);
				}
				// With isUnsigned, widening through uint keeps the bit pattern as a positive
				// number: -1 becomes 4294967295 rather than -1.
				long value64 = isUnsigned ? (long)(uint)this.intValue : (long)this.intValue;
				return new IntPtr(value64);
			}
			if (targetType == typeof(UIntPtr))
			{
				// The unsigned path reinterprets the bits (-1 gives 4294967295), while the signed
				// path rejects any negative value with OverflowException.
				uint value = isUnsigned ? (uint)this.intValue : checked((uint)this.intValue);
				return new UIntPtr(value);
			}
			switch (Type.GetTypeCode(targetType))
			{
			case TypeCode.SByte:
				if (isUnsigned)
				{
					return checked((sbyte)(uint)this.intValue);
				}
				return checked((sbyte)this.intValue);
			case TypeCode.Byte:
				if (isUnsigned)
				{
					return checked((byte)(uint)this.intValue);
				}
				return checked((byte)this.intValue);
			case TypeCode.Int16:
				if (isUnsigned)
				{
					return checked((short)(uint)this.intValue);
				}
				return checked((short)this.intValue);
			case TypeCode.UInt16:
				if (isUnsigned)
				{
					return checked((ushort)(uint)this.intValue);
				}
				return checked((ushort)this.intValue);
			case TypeCode.Int32:
				if (isUnsigned)
				{
					return checked((int)(uint)this.intValue);
				}
				return this.intValue;
			case TypeCode.UInt32:
				if (isUnsigned)
				{
					return (uint)this.intValue;
				}
				return checked((uint)this.intValue);
			case TypeCode.Int64:
				if (isUnsigned)
				{
					return (long)(uint)this.intValue;
				}
				return (long)this.intValue;
			case TypeCode.UInt64:
				if (isUnsigned)
				{
					return (ulong)(uint)this.intValue;
				}
				return checked((ulong)this.intValue);
			case TypeCode.Double:
				if (isUnsigned)
				{
					return (double)(uint)this.intValue;
				}
				return (double)this.intValue;
			default:
				throw new ArgumentException();
			}
		}
	}

	private sealed partial class Int64Value : ArithmeticEvaluator.BaseAdapter
	{
		private long longValue;

		public override Type GetClrType()
		{
			return typeof(long);
		}

		public override TypeCode GetTypeCode()
		{
			return TypeCode.Int64;
		}

		/// <summary>
		/// Reinterprets the same 64 bits as unsigned: 5 stays 5, but -1 becomes
		/// 18446744073709551615.
		/// </summary>
		public override ArithmeticEvaluator.Operand Normalize()
		{
			return new ArithmeticEvaluator.UInt64Value((ulong)this.longValue);
		}

		public override ArithmeticEvaluator.Operand Clone()
		{
			return new ArithmeticEvaluator.Int64Value(this.longValue);
		}

		public override object GetValue()
		{
			return this.longValue;
		}

		public override void SetValue(object value)
		{
			this.longValue = Convert.ToInt64(value);
		}

		public override bool ToBoolean()
		{
			return this.longValue != 0L;
		}

		public override char ToChar()
		{
			return (char)this.longValue;
		}

		/// <summary>
		/// These narrowing conversions keep only the low bits and never throw: ToInt16 of 65537
		/// gives 1.
		/// </summary>
		public override byte ToByte()
		{
			return (byte)this.longValue;
		}

		public override sbyte ToSByte()
		{
			return (sbyte)this.longValue;
		}

		public override short ToInt16()
		{
			return (short)this.longValue;
		}

		public override int ToInt322()
		{
			return (int)this.longValue;
		}

		public override long ToInt642()
		{
			return this.longValue;
		}

		public override ushort ToUInt16()
		{
			return (ushort)this.longValue;
		}

		public override uint ToUInt32()
		{
			return (uint)this.longValue;
		}

		public override ulong ToUInt64()
		{
			return (ulong)this.longValue;
		}

		/// <summary>
		/// Implicit long-to-float can lose precision above 2^24: 16777217 becomes 16777216.
		/// </summary>
		public override float ToSingle()
		{
			return this.longValue;
		}

		public override double ToDouble()
		{
			return this.longValue;
		}

		/// <summary>
		/// On a 4-byte pointer size the value is first truncated to int, so 4294967297 becomes 1.
		/// </summary>
		public override IntPtr ToIntPtr()
		{
			long value;
			if (IntPtr.Size != 4)
			{
				value = this.longValue;
			}
			else
			{
				value = (int)this.longValue;
			}
			return new IntPtr(value);
		}

		/// <summary>
		/// On a 4-byte pointer size only the low 32 bits are kept as unsigned; otherwise the long
		/// is reinterpreted, so -1 gives 18446744073709551615 on 64-bit and 4294967295 on 32-bit.
		/// </summary>
		public override UIntPtr ToUIntPtr()
		{
			long value;
			if (UIntPtr.Size != 4)
			{
				value = this.longValue;
			}
			else
			{
				value = (uint)this.longValue;
			}
			return new UIntPtr((ulong)value);
		}

		/// <summary>
		/// As in the 32-bit version, the inner (ulong) cast sits inside checked(...), so a negative
		/// longValue with isUnsigned throws wherever checked is used, but the unchecked UInt64 and
		/// Double branches reinterpret it: -1 gives 18446744073709551615.
		/// </summary>
		public override object CastTo(Type targetType, bool isUnsigned)
		{
			if (targetType == typeof(IntPtr))
			{
				// Unlike the 32-bit version, this branch does not test the pointer size before
				// building the IntPtr.
				long value = isUnsigned ? checked((long)(ulong)this.longValue) : this.longValue;
				return new IntPtr(value);
			}
			if (targetType == typeof(UIntPtr))
			{
				ulong value = isUnsigned ? (ulong)this.longValue : checked((ulong)this.longValue);
				return new UIntPtr(value);
			}
			switch (Type.GetTypeCode(targetType))
			{
			case TypeCode.SByte:
				if (isUnsigned)
				{
					return checked((sbyte)(ulong)this.longValue);
				}
				return checked((sbyte)this.longValue);
			case TypeCode.Byte:
				if (isUnsigned)
				{
					return checked((byte)(ulong)this.longValue);
				}
				return checked((byte)this.longValue);
			case TypeCode.Int16:
				if (isUnsigned)
				{
					return checked((short)(ulong)this.longValue);
				}
				return checked((short)this.longValue);
			case TypeCode.UInt16:
				if (isUnsigned)
				{
					return checked((ushort)(uint)this.longValue);
				}
				return checked((ushort)this.longValue);
			case TypeCode.Int32:
				if (isUnsigned)
				{
					return checked((int)(ulong)this.longValue);
				}
				return checked((int)this.longValue);
			case TypeCode.UInt32:
				if (isUnsigned)
				{
					return checked((uint)(ulong)this.longValue);
				}
				return checked((uint)this.longValue);
			case TypeCode.Int64:
				if (isUnsigned)
				{
					return checked((long)(ulong)this.longValue);
				}
				return this.longValue;
			case TypeCode.UInt64:
				if (isUnsigned)
				{
					return (ulong)this.longValue;
				}
				return checked((ulong)this.longValue);
			case TypeCode.Double:
				if (isUnsigned)
				{
					return (double)(ulong)this.longValue;
				}
				return (double)this.longValue;
			default:
				throw new ArgumentException();
			}
		}
	}

	private sealed partial class FloatValue : ArithmeticEvaluator.BaseAdapter
	{
		private float floatValue;

		public override Type GetClrType()
		{
			return typeof(float);
		}

		public override TypeCode GetTypeCode()
		{
			return TypeCode.Single;
		}

		public override ArithmeticEvaluator.Operand Clone()
		{
			return new ArithmeticEvaluator.FloatValue(this.floatValue);
		}

		public override object GetValue()
		{
			return this.floatValue;
		}

		public override void SetValue(object value)
		{
			this.floatValue = Convert.ToSingle(value);
		}

		/// <summary>
		/// Any nonzero value gives true; 0 and -0 give false.
		/// </summary>
		public override bool ToBoolean()
		{
			return Convert.ToBoolean(this.floatValue);
		}

		/// <summary>
		/// Float-to-integer casts truncate toward zero (3.9f gives 3, -3.9f gives -3); outside the
		/// target range, an unchecked cast yields a value the language leaves unspecified.
		/// </summary>
		public override sbyte ToSByte()
		{
			return (sbyte)this.floatValue;
		}

		public override short ToInt16()
		{
			return (short)this.floatValue;
		}

		public override int ToInt322()
		{
			return (int)this.floatValue;
		}

		public override long ToInt642()
		{
			return (long)this.floatValue;
		}

		/// <summary>
		/// Goes through ushort, so 65.7f becomes 65, which is 'A'.
		/// </summary>
		public override char ToChar()
		{
			return (char)(ushort)this.floatValue;
		}

		public override byte ToByte()
		{
			return (byte)this.floatValue;
		}

		public override ushort ToUInt16()
		{
			return (ushort)this.floatValue;
		}

		public override uint ToUInt32()
		{
			return (uint)this.floatValue;
		}

		public override ulong ToUInt64()
		{
			return (ulong)this.floatValue;
		}

		public override float ToSingle()
		{
			return this.floatValue;
		}

		public override double ToDouble()
		{
			return this.floatValue;
		}

		public override IntPtr ToIntPtr()
		{
			long value;
			if (IntPtr.Size == 4)
			{
				value = (int)this.floatValue;
			}
			else
			{
				value = (long)this.floatValue;
			}
			return new IntPtr(value);
		}

		public override UIntPtr ToUIntPtr()
		{
			ulong value;
			if (IntPtr.Size != 4)
			{
				value = (ulong)this.floatValue;
			}
			else
			{
				value = (uint)this.floatValue;
			}
			return new UIntPtr(value);
		}

		/// <summary>
		/// The IntPtr and UIntPtr branches ignore isUnsigned and always convert through 64-bit
		/// types; every checked cast here throws OverflowException for NaN, infinities or
		/// out-of-range values after truncation.
		/// </summary>
		public override object CastTo(Type targetType, bool isUnsigned)
		{
			if (targetType == typeof(IntPtr))
			{
				return new IntPtr(checked((long)this.floatValue));
			}
			if (targetType == typeof(UIntPtr))
			{
				return new UIntPtr(checked((ulong)this.floatValue));
			}
			// Single has no case here, so it reaches the ArgumentException below.
			switch (Type.GetTypeCode(targetType))
			{
			// With isUnsigned the value must first fit uint, so -1.5f throws while the signed path
			// returns -1; the Byte, UInt16 and wider integer cases ignore the flag.
			case TypeCode.SByte:
				if (isUnsigned)
				{
					return checked((sbyte)(uint)this.floatValue);
				}
				return checked((sbyte)this.floatValue);
			case TypeCode.Byte:
				return checked((byte)this.floatValue);
			case TypeCode.Int16:
				if (isUnsigned)
				{
					return checked((short)(uint)this.floatValue);
				}
				return checked((short)this.floatValue);
			case TypeCode.UInt16:
				return checked((ushort)this.floatValue);
			case TypeCode.Int32:
				return checked((int)this.floatValue);
			case TypeCode.UInt32:
				return checked((uint)this.floatValue);
			case TypeCode.Int64:
				return checked((long)this.floatValue);
			case TypeCode.UInt64:
				return checked((ulong)this.floatValue);
			case TypeCode.Double:
				// Float-to-double widening is exact, so this case never throws.
				return (double)this.floatValue;
			default:
				throw new ArgumentException();
			}
		}
	}

	private sealed partial class DoubleValue : ArithmeticEvaluator.BaseAdapter
	{
		private double doubleValue;

		public DoubleValue(double value)
		{
			this.doubleValue = value;
		}

		public override Type GetClrType()
		{
			return typeof(double);
		}

		public override TypeCode GetTypeCode()
		{
			return TypeCode.Double;
		}

		public override ArithmeticEvaluator.Operand Clone()
		{
			return new ArithmeticEvaluator.DoubleValue(this.doubleValue);
		}

		public override object GetValue()
		{
			return this.doubleValue;
		}

		public override void SetValue(object value)
		{
			// An unboxing cast needs a boxed double exactly; a boxed int or float throws
			// InvalidCastException, unlike the Convert calls used by the float and 64-bit
			// wrappers.
			this.doubleValue = (double)value;
		}

		public override bool ToBoolean()
		{
			// Same rule as the float wrapper: nonzero gives true.
			return Convert.ToBoolean(this.doubleValue);
		}

		public override sbyte ToSByte()
		{
			return (sbyte)this.doubleValue;
		}

		public override short ToInt16()
		{
			return (short)this.doubleValue;
		}

		public override int ToInt322()
		{
			return (int)this.doubleValue;
		}

		public override long ToInt642()
		{
			return (long)this.doubleValue;
		}

		public override char ToChar()
		{
			// As with float, the value is truncated to ushort before becoming a char.
			return (char)(ushort)this.doubleValue;
		}

		public override byte ToByte()
		{
			return (byte)this.doubleValue;
		}

		public override ushort ToUInt16()
		{
			return (ushort)this.doubleValue;
		}

		public override uint ToUInt32()
		{
			return (uint)this.doubleValue;
		}

		public override ulong ToUInt64()
		{
			return (ulong)this.doubleValue;
		}

		/// <summary>
		/// Narrowing rounds to the nearest float, so 0.1 loses digits, and values beyond the float
		/// range become infinity.
		/// </summary>
		public override float ToSingle()
		{
			return (float)this.doubleValue;
		}

		public override double ToDouble()
		{
			return this.doubleValue;
		}

		/// <summary>
		/// On a 4-byte pointer size the value is truncated to int before building the IntPtr.
		/// </summary>
		public override IntPtr ToIntPtr()
		{
			long value;
			if (IntPtr.Size != 4)
			{
				value = (long)this.doubleValue;
			}
			else
			{
				value = (int)this.doubleValue;
			}
			return new IntPtr(value);
		}

		public override UIntPtr ToUIntPtr()
		{
			ulong value;
			if (IntPtr.Size != 4)
			{
				value = (ulong)this.doubleValue;
			}
			else
			{
				value = (uint)this.doubleValue;
			}
			return new UIntPtr(value);
		}
	}
}
