/*
 * Declares part of a nested abstract operand type whose virtual As methods turn the value from
 * GetValue into several primitive types through System.Convert. Its pointer and unsupported
 * operations throw InvalidOperationException unless a subclass overrides them.
 */
using System;

public partial class ValueConverter
{
	private abstract partial class Operand
	{
		/// <summary>
		/// Each As method passes the value from GetValue to System.Convert, so a
		/// null value gives zero, false or '\0', and an out-of-range number throws
		/// OverflowException.
		/// </summary>
		public virtual uint AsUInt32()
		{
			return System.Convert.ToUInt32(GetValue());
		}

		public virtual byte AsByte()
		{
			return System.Convert.ToByte(GetValue());
		}

		public virtual float AsSingle()
		{
			return System.Convert.ToSingle(GetValue());
		}

		public virtual bool IsActive()
		{
			// The result depends only on these constants and not on GetValue, so every operand
			// gives the same answer unless a subclass overrides this method.
			short a = 504;
			return -1551357417 + a * -533151218 + a + -323368863 != 0;
		}

		public virtual char AsChar()
		{
			return System.Convert.ToChar(GetValue());
		}

		public virtual short AsInt16()
		{
			return System.Convert.ToInt16(GetValue());
		}

		public virtual sbyte AsSByte()
		{
			return System.Convert.ToSByte(GetValue());
		}

		public virtual bool AsBoolean()
		{
			return System.Convert.ToBoolean(GetValue());
		}

		/// <summary>
		/// This does nothing by default, so a subclass that holds resources has to override it.
		/// </summary>
		public virtual void Release()
		{
		}

		public virtual double AsDouble()
		{
			return System.Convert.ToDouble(GetValue());
		}

		public virtual int AsInt32()
		{
			return System.Convert.ToInt32(GetValue());
		}

		public virtual ValueConverter.Operand CreateUnsupported()
		{
			throw new System.InvalidOperationException();
		}

		/// <summary>
		/// This throws by default, so writing to raw memory needs a subclass that overrides it.
		/// </summary>
		public virtual unsafe void WriteUnmanaged(void* destination, System.Type type)
		{
			throw new System.InvalidOperationException();
		}

		public virtual nint AsIntPtr()
		{
			throw new System.InvalidOperationException();
		}

		protected Operand()
		{
		}
	}
}
