using System;
public partial class agv
{
	private sealed partial class ahf : agv.ahe
	{
		/// <summary>
		/// Converts the stored int to the type b and boxes it. When c is true the source is read as
		/// unsigned. Overflow throws OverflowException, and a type not handled here throws
		/// ArgumentException.
		/// </summary>
		public override object __n09d60e60b886350cf90f1d9c(Type b, bool c)
		{
			if (b == typeof(IntPtr))
			{
				// On a 4-byte pointer size the value has to fit in an int; in unsigned mode a
				// negative gtc fails the uint check and values above int.MaxValue fail the int
				// check.
				if (IntPtr.Size == 4)
				{
					int value;
					if (!c)
					{
						value = gtc;
					}
					else
					{
						// Converting a negative gtc to uint throws OverflowException under
						// checked, so unsigned mode rejects negative sources here and not by
						// wrapping.
						uint value2 = checked((uint)gtc);
						value = checked((int)value2);
					}
					return new IntPtr(value);
				}
				long value3;
				if (!c)
				{
					ahf obj = this;
					int num2 = obj.gtc;
					value3 = num2;
				}
				else
				{
					// In unsigned mode the int is reinterpreted without a check, so -1 becomes
					// 4294967295 rather than -1.
					value3 = (uint)gtc;
				}
				return new IntPtr(value3);
			}
			if (b == typeof(UIntPtr))
			{
				uint value4;
				if (!c)
				{
					int num3 = gtc;
					// In signed mode a negative value throws, because UIntPtr has no negative
					// range.
					value4 = checked((uint)num3);
				}
				else
				{
					// In unsigned mode the bits are reinterpreted unchecked, so -1 gives
					// 0xFFFFFFFF.
					value4 = (uint)gtc;
				}
				return new UIntPtr(value4);
			}
			switch (Type.GetTypeCode(b))
			{
			case TypeCode.SByte:
			{
				sbyte result;
				if (!c)
				{
					ahf obj2 = this;
					int num4 = obj2.gtc;
					result = checked((sbyte)num4);
				}
				else
				{
					uint num5 = checked((uint)gtc);
					result = checked((sbyte)num5);
				}
				return result;
			}
			case TypeCode.Int16:
			{
				short result;
				if (!c)
				{
					ahf obj3 = this;
					result = checked((short)obj3.gtc);
				}
				else
				{
					uint num6 = checked((uint)gtc);
					result = checked((short)num6);
				}
				return result;
			}
			case TypeCode.Int32:
			{
				int result;
				if (!c)
				{
					ahf obj4 = this;
					result = obj4.gtc;
				}
				else
				{
					// A negative gtc throws at the uint step even though the target is int.
					result = checked((int)(uint)gtc);
				}
				return result;
			}
			case TypeCode.Int64:
			{
				long result;
				if (!c)
				{
					result = gtc;
				}
				else
				{
					ahf obj5 = this;
					int num7 = obj5.gtc;
					result = (uint)num7;
				}
				return result;
			}
			case TypeCode.Byte:
			{
				byte result;
				if (!c)
				{
					int num8 = gtc;
					result = checked((byte)num8);
				}
				else
				{
					ahf obj6 = this;
					uint num9 = checked((uint)obj6.gtc);
					result = checked((byte)num9);
				}
				return result;
			}
			case TypeCode.UInt16:
			{
				ushort result;
				if (!c)
				{
					ahf obj7 = this;
					int num10 = obj7.gtc;
					result = checked((ushort)num10);
				}
				else
				{
					ahf obj8 = this;
					uint num11 = checked((uint)obj8.gtc);
					result = checked((ushort)num11);
				}
				return result;
			}
			case TypeCode.UInt32:
			{
				uint result;
				if (!c)
				{
					ahf obj9 = this;
					int num12 = obj9.gtc;
					result = checked((uint)num12);
				}
				else
				{
					ahf obj10 = this;
					result = (uint)obj10.gtc;
				}
				return result;
			}
			case TypeCode.UInt64:
			{
				// The UInt64 request returns a boxed ulong.
				ulong result;
				if (!c)
				{
					int num13 = gtc;
					result = checked((uint)num13);
				}
				else
				{
					ahf obj11 = this;
					result = (uint)obj11.gtc;
				}
				return result;
			}
			case TypeCode.Double:
			{
				double result;
				if (!c)
				{
					int num14 = gtc;
					result = num14;
				}
				else
				{
					int num15 = gtc;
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
	private sealed partial class ahg : agv.ahe
	{
		private long gtd;
		public override Type __n62153f3e5a55a5f567790190()
		{
			return typeof(long);
		}
		public override TypeCode __ncfe60f189bcf3fa6f28c9ff5()
		{
			return TypeCode.Int64;
		}
		public override ahd __ne85dfc5a2092f592a0915b5b()
		{
			ahg obj = this;
			// The bits are reinterpreted, not range-checked, so -1 becomes ulong.MaxValue.
			return new ahr((ulong)obj.gtd);
		}
		public override ahd __n3c0292d413be475d020510b6()
		{
			ahg obj = this;
			long value = obj.gtd;
			return new ahg(value);
		}
		public override object __n83e13aedb06130dd2e8234ae()
		{
			ahg obj = this;
			long value = obj.gtd;
			return value;
		}
		public override void __n04ad9cdd502daabe14a28e67(object b)
		{
			ahg obj = this;
			// Convert.ToInt64 rounds floating-point input to the nearest value, with halves going
			// to even, and throws on values out of range or on input that is not convertible.
			long num = Convert.ToInt64(b);
			obj.gtd = num;
		}
		public override bool D9535AF6()
		{
			long num = gtd;
			long value = 0;
			// This is an unsigned compare against zero, so it is the same as gtd != 0; every
			// negative value counts as true.
			return (ulong)num > (ulong)value;
		}
		public override char B957F402()
		{
			ahg obj = this;
			long value = obj.gtd;
			return (char)value;
		}
		public override byte __nc1547cc15b46d4bd0a886f08()
		{
			ahg obj = this;
			long value = obj.gtd;
			return (byte)value;
		}
		public override sbyte __nf35f052e962ed1ab8c62b554()
		{
			ahg obj = this;
			long value = obj.gtd;
			return (sbyte)value;
		}
		public override short A38887A5()
		{
			ahg obj = this;
			long value = obj.gtd;
			return (short)value;
		}
		public override int A733938C()
		{
			long num = gtd;
			return (int)num;
		}
		public override long __nd4febdde7b056ee63933b8c8()
		{
			return gtd;
		}
		public override ushort __n477c1173eceee1d537f6e84d()
		{
			ahg obj = this;
			long value = obj.gtd;
			return (ushort)value;
		}
		public override uint __n6595ede006626714fefe10b6()
		{
			long num = gtd;
			return (uint)num;
		}
		public override ulong __ncfcd162724a2cbf82ba37faa()
		{
			return (ulong)gtd;
		}
		public override float FFCC5C55()
		{
			long value = gtd;
			return value;
		}
		public override double C659F331()
		{
			ahg obj = this;
			long value = obj.gtd;
			return value;
		}
		public override IntPtr FDD14AC6()
		{
			long value;
			if (IntPtr.Size == 4)
			{
				long num = gtd;
				// On a 4-byte platform the value is truncated to its low 32 bits and then
				// sign-extended, so 0x1_0000_0001 becomes 1.
				int num2 = (int)num;
				value = num2;
			}
			else
			{
				value = gtd;
			}
			return new IntPtr(value);
		}
		public override UIntPtr __n5241cd6e728500497b7f9a62()
		{
			long value;
			if (UIntPtr.Size == 4)
			{
				ahg obj = this;
				long num = obj.gtd;
				// On a 4-byte platform only the low 32 bits are kept, so UIntPtr(ulong) does not
				// overflow there.
				value = (uint)num;
			}
			else
			{
				value = gtd;
			}
			return new UIntPtr((ulong)value);
		}
		public override object __n09d60e60b886350cf90f1d9c(Type b, bool c)
		{
			if (b == typeof(IntPtr))
			{
				long value;
				if (!c)
				{
					ahg obj = this;
					value = obj.gtd;
				}
				else
				{
					ahg obj1 = this;
					// The checked ulong-to-long step throws for any negative gtd, so unsigned mode
					// accepts only 0 through long.MaxValue.
					value = checked((long)(ulong)obj1.gtd);
				}
				return new IntPtr(value);
			}
			if (b == typeof(UIntPtr))
			{
				ulong value2;
				if (!c)
				{
					long num3 = gtd;
					// In signed mode a negative value throws, while unsigned mode reinterprets it.
					value2 = checked((ulong)num3);
				}
				else
				{
					value2 = (ulong)gtd;
				}
				return new UIntPtr(value2);
			}
			switch (Type.GetTypeCode(b))
			{
			case TypeCode.SByte:
			{
				sbyte result;
				if (!c)
				{
					ahg obj2 = this;
					long num16 = obj2.gtd;
					result = checked((sbyte)num16);
				}
				else
				{
					result = checked((sbyte)(ulong)gtd);
				}
				return result;
			}
			case TypeCode.Int16:
			{
				short result;
				if (!c)
				{
					long num12 = gtd;
					result = checked((short)num12);
				}
				else
				{
					ahg obj3 = this;
					long num13 = obj3.gtd;
					ulong num14 = checked((ulong)num13);
					result = checked((short)num14);
				}
				return result;
			}
			case TypeCode.Int32:
			{
				int result;
				if (!c)
				{
					ahg obj4 = this;
					long num17 = obj4.gtd;
					result = checked((int)num17);
				}
				else
				{
					long num18 = gtd;
					ulong num19 = checked((ulong)num18);
					result = checked((int)num19);
				}
				return result;
			}
			case TypeCode.Int64:
			{
				long result;
				if (!c)
				{
					result = gtd;
				}
				else
				{
					ahg obj5 = this;
					long num29 = obj5.gtd;
					ulong num30 = checked((ulong)num29);
					result = checked((long)num30);
				}
				return result;
			}
			case TypeCode.Byte:
			{
				byte result;
				if (!c)
				{
					long num28 = gtd;
					result = checked((byte)num28);
				}
				else
				{
					long num25 = gtd;
					result = checked((byte)(ulong)num25);
				}
				return result;
			}
			case TypeCode.UInt16:
			{
				ushort result;
				if (!c)
				{
					ahg obj6 = this;
					result = checked((ushort)obj6.gtd);
				}
				else
				{
					ahg obj7 = this;
					long num23 = obj7.gtd;
					// In unsigned mode the uint cast is unchecked, so only the low 32 bits are
					// tested: 0x1_0000_0005 gives 5 instead of throwing.
					result = checked((ushort)(uint)num23);
				}
				return result;
			}
			case TypeCode.UInt32:
			{
				uint result;
				if (!c)
				{
					long arg3 = gtd;
					result = checked((uint)arg3);
				}
				else
				{
					result = checked((uint)(ulong)gtd);
				}
				return result;
			}
			case TypeCode.UInt64:
			{
				ulong result;
				if (!c)
				{
					result = checked((ulong)gtd);
				}
				else
				{
					result = (ulong)gtd;
				}
				return result;
			}
			case TypeCode.Double:
			{
				double result;
				if (!c)
				{
					long value5 = gtd;
					result = value5;
				}
				else
				{
					ahg obj8 = this;
					long num22 = obj8.gtd;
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
	private sealed partial class ahh : agv.ahe
	{
		private float gte;
		public override Type __n62153f3e5a55a5f567790190()
		{
			return typeof(float);
		}
		public override TypeCode __ncfe60f189bcf3fa6f28c9ff5()
		{
			return TypeCode.Single;
		}
		public override ahd __n3c0292d413be475d020510b6()
		{
			ahh obj = this;
			float value = obj.gte;
			return new ahh(value);
		}
		public override object __n83e13aedb06130dd2e8234ae()
		{
			ahh obj = this;
			float value = obj.gte;
			return value;
		}
		public override void __n04ad9cdd502daabe14a28e67(object b)
		{
			ahh obj = this;
			// Convert.ToSingle accepts any IConvertible and may lose precision, for example with
			// large longs.
			float num = Convert.ToSingle(b);
			obj.gte = num;
		}
		public override bool D9535AF6()
		{
			ahh obj = this;
			float value = obj.gte;
			// Only 0 and -0 give false; NaN gives true.
			return Convert.ToBoolean(value);
		}
		public override sbyte __nf35f052e962ed1ab8c62b554()
		{
			ahh obj = this;
			float value = obj.gte;
			return (sbyte)value;
		}
		public override short A38887A5()
		{
			ahh obj = this;
			float value = obj.gte;
			return (short)value;
		}
		public override int A733938C()
		{
			ahh obj = this;
			return (int)obj.gte;
		}
		public override long __nd4febdde7b056ee63933b8c8()
		{
			ahh obj = this;
			return (long)obj.gte;
		}
		public override char B957F402()
		{
			ahh obj = this;
			float num = obj.gte;
			// The value goes through ushort, so the char takes the truncated integer part.
			return (char)(ushort)num;
		}
		public override byte __nc1547cc15b46d4bd0a886f08()
		{
			ahh obj = this;
			float value = obj.gte;
			return (byte)value;
		}
		public override ushort __n477c1173eceee1d537f6e84d()
		{
			ahh obj = this;
			float value = obj.gte;
			return (ushort)value;
		}
		public override uint __n6595ede006626714fefe10b6()
		{
			ahh obj = this;
			return (uint)obj.gte;
		}
		public override ulong __ncfcd162724a2cbf82ba37faa()
		{
			ahh obj = this;
			float num = obj.gte;
			return (ulong)num;
		}
		public override float FFCC5C55()
		{
			ahh obj = this;
			return obj.gte;
		}
		public override double C659F331()
		{
			ahh obj = this;
			float value = obj.gte;
			return value;
		}
		public override IntPtr FDD14AC6()
		{
			long value;
			if (IntPtr.Size != 4)
			{
				ahh obj = this;
				float num = obj.gte;
				value = (long)num;
			}
			else
			{
				ahh obj2 = this;
				float value2 = obj2.gte;
				int num2 = (int)value2;
				value = num2;
			}
			return new IntPtr(value);
		}
		public override UIntPtr __n5241cd6e728500497b7f9a62()
		{
			// On a 4-byte platform the value goes through uint; out-of-range floats give an
			// unspecified result because the cast is unchecked.
			ulong value = ((UIntPtr.Size != 4) ? ((ulong)gte) : ((uint)gte));
			return new UIntPtr(value);
		}
		public override object __n09d60e60b886350cf90f1d9c(Type b, bool c)
		{
			// In the IntPtr, UIntPtr and unsigned-target branches c is ignored. A fractional part
			// is truncated toward zero, and NaN or an out-of-range value throws.
			if (b == typeof(IntPtr))
			{
				long num10 = checked((long)gte);
				IntPtr value16 = new IntPtr(num10);
				return value16;
			}
			if (b == typeof(UIntPtr))
			{
				ahh obj10 = this;
				float num11 = obj10.gte;
				ulong num12 = checked((ulong)num11);
				UIntPtr result = new UIntPtr(num12);
				return result;
			}
			switch (Type.GetTypeCode(b))
			{
			case TypeCode.Int32:
			{
				ahh obj3 = this;
				float num3 = obj3.gte;
				int value5 = checked((int)num3);
				return value5;
			}
			case TypeCode.Int16:
			{
				bool flag6 = c;
				if (!flag6)
				{
					ahh obj6 = this;
					float num6 = obj6.gte;
					short value6 = checked((short)num6);
					return value6;
				}
				// In unsigned mode the uint cast is unchecked, so a negative float does not throw
				// at that step and its result is unspecified; only the short step is checked.
				short value7 = checked((short)(uint)gte);
				return value7;
			}
			case TypeCode.SByte:
			{
				bool flag5 = c;
				if (!flag5)
				{
					ahh obj5 = this;
					float num5 = obj5.gte;
					sbyte value8 = checked((sbyte)num5);
					return value8;
				}
				sbyte value9 = checked((sbyte)(uint)gte);
				return value9;
			}
			case TypeCode.UInt64:
			{
				ahh obj = this;
				float num = obj.gte;
				ulong value = checked((ulong)num);
				return value;
			}
			case TypeCode.UInt32:
			{
				float num4 = gte;
				uint value11 = checked((uint)num4);
				return value11;
			}
			case TypeCode.UInt16:
			{
				ahh obj7 = this;
				float num7 = obj7.gte;
				return checked((ushort)num7);
			}
			case TypeCode.Byte:
			{
				ahh obj8 = this;
				float num8 = obj8.gte;
				byte value13 = checked((byte)num8);
				return value13;
			}
			case TypeCode.Int64:
			{
				float num9 = gte;
				long value14 = checked((long)num9);
				return value14;
			}
			case TypeCode.Double:
			{
				double value15 = gte;
				return value15;
			}
			// Single targets are not handled and throw ArgumentException.
			default:
				throw new ArgumentException();
			}
		}
	}
	private sealed partial class ahi : agv.ahe
	{
		private double gtf;
		public override Type __n62153f3e5a55a5f567790190()
		{
			return typeof(double);
		}
		public override TypeCode __ncfe60f189bcf3fa6f28c9ff5()
		{
			return TypeCode.Double;
		}
		public override ahd __n3c0292d413be475d020510b6()
		{
			ahi obj = this;
			double value = obj.gtf;
			return new ahi(value);
		}
		public override object __n83e13aedb06130dd2e8234ae()
		{
			double num = gtf;
			return num;
		}
		public override void __n04ad9cdd502daabe14a28e67(object b)
		{
			ahi obj = this;
			// This is an unbox, not a conversion, so b must be a boxed double exactly; a boxed int
			// or float throws InvalidCastException.
			double num = (double)b;
			obj.gtf = num;
		}
		public override bool D9535AF6()
		{
			// Only 0 and -0 give false; NaN gives true.
			return Convert.ToBoolean(gtf);
		}
		public override sbyte __nf35f052e962ed1ab8c62b554()
		{
			ahi obj = this;
			double value = obj.gtf;
			return (sbyte)value;
		}
		public override short A38887A5()
		{
			ahi obj = this;
			double value = obj.gtf;
			return (short)value;
		}
		public override int A733938C()
		{
			ahi obj = this;
			return (int)obj.gtf;
		}
		public override long __nd4febdde7b056ee63933b8c8()
		{
			double num = gtf;
			return (long)num;
		}
		public override char B957F402()
		{
			return (char)(ushort)gtf;
		}
		public override byte __nc1547cc15b46d4bd0a886f08()
		{
			ahi obj = this;
			double value = obj.gtf;
			return (byte)value;
		}
		public override ushort __n477c1173eceee1d537f6e84d()
		{
			return (ushort)gtf;
		}
		public override uint __n6595ede006626714fefe10b6()
		{
			ahi obj = this;
			double value = obj.gtf;
			return (uint)value;
		}
		public override ulong __ncfcd162724a2cbf82ba37faa()
		{
			double num = gtf;
			return (ulong)num;
		}
		public override float FFCC5C55()
		{
			return (float)gtf;
		}
		public override double C659F331()
		{
			return gtf;
		}
		public override IntPtr FDD14AC6()
		{
			long value;
			if (IntPtr.Size == 4)
			{
				double value2 = gtf;
				int num2 = (int)value2;
				value = num2;
			}
			else
			{
				double num = gtf;
				value = (long)num;
			}
			return new IntPtr(value);
		}
		public override UIntPtr __n5241cd6e728500497b7f9a62()
		{
			// Unchecked casts from double give unspecified results for NaN, negative or
			// out-of-range values.
			ulong value = ((UIntPtr.Size != 4) ? ((ulong)gtf) : ((ulong)((uint)gtf)));
			return new UIntPtr(value);
		}
	}
}
