/*
 * Defines the default behaviour of StackValue: each typed getter takes the result of GetRawValue
 * and converts it with System.Convert, while the pointer, holder and unmanaged-write operations
 * throw InvalidOperationException unless a subclass overrides them.
 */
using System;

public partial class NumericValues
{
    private abstract partial class StackValue
    {
        public virtual nint GetNativePointer()
        {
            throw new System.InvalidOperationException();
        }
        public virtual StackValue CreateDefaultHolder()
        {
            throw new System.InvalidOperationException();
        }
        /// <summary>
        /// Convert.ToUInt64 throws OverflowException for a raw value of -1, and every narrower
        /// getter likewise throws when the value is out of its type's range.
        /// </summary>
        public virtual ulong GetUInt64Value()
        {
            return Convert.ToUInt64(GetRawValue());
        }
        public virtual unsafe void SetUnmanagedValue(void* pointer, Type type)
        {
            throw new System.InvalidOperationException();
        }
        public virtual void NoOp()
        {
        }
        public virtual bool GetBooleanValue()
        {
            // Convert.ToBoolean gives false for a numeric zero and true for any other number.
            return Convert.ToBoolean(GetRawValue());
        }
        /// <summary>
        /// By default every value reports itself writable.
        /// </summary>
        public virtual bool IsReadOnly()
        {
            return false;
        }
        public virtual long GetInt64Value()
        {
            return Convert.ToInt64(GetRawValue());
        }
        public virtual sbyte GetSByteValue()
        {
            return Convert.ToSByte(GetRawValue());
        }
        public virtual ushort GetUInt16Value()
        {
            return Convert.ToUInt16(GetRawValue());
        }
        /// <summary>
        /// Convert.ToChar throws InvalidCastException when the raw value is a double or bool.
        /// </summary>
        public virtual char GetCharValue()
        {
            return Convert.ToChar(GetRawValue());
        }
        protected StackValue()
        {
        }
        public virtual double GetDoubleValue()
        {
            return Convert.ToDouble(GetRawValue());
        }
        public virtual uint GetUInt32Value()
        {
            return Convert.ToUInt32(GetRawValue());
        }
        public virtual byte GetByteValue()
        {
            return Convert.ToByte(GetRawValue());
        }
        public virtual int GetInt32Value()
        {
            // A raw double is rounded to the nearest even integer, so 2.5 yields 2.
            return Convert.ToInt32(GetRawValue());
        }
        public virtual short GetInt16Value()
        {
            return Convert.ToInt16(GetRawValue());
        }
    }
}
