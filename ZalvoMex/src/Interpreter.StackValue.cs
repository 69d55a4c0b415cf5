/*
 * Turns CLR values into typed StackValue wrappers that are chosen by a target Type. ConvertValue
 * builds a wrapper from a raw object. ForType re-types an existing value by reading it through its
 * virtual To* accessors. The base To* methods fall back to Convert on GetValue(), and subclasses
 * such as FloatValue override them with their own narrowing. WrappedValue forwards storage
 * operations to an inner value. The static constructor caches the pointer size and a reflected
 * conversion method.
 */
using System;
using System.Collections.Concurrent;
using System.Dynamic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;

using System.Windows.Markup;

public partial class Interpreter
{
  private abstract partial class StackValue
  {
    /// <summary>
    /// Enums are tested before the TypeCode switch because Type.GetTypeCode reports an enum's
    /// underlying type. Without that test an enum would come back as, say, an IntValue. Primitive
    /// cases go through Convert, which rounds, so a double 3.7 requested as Int32 becomes
    /// IntValue(4).
    /// </summary>
    public static unsafe StackValue ConvertValue(object value, Type type)
    {
      if (type.IsEnum)
      {
        // A value that is already an Enum is kept unchanged. An integral value goes through
        // Enum.ToObject, so 2 becomes the member of `type` whose value is 2.
        if (!(value is Enum))
          value = Enum.ToObject(type, value);
        return new ObjectValue2(value);
      }
      switch (Type.GetTypeCode(type))
      {
        case TypeCode.Boolean:
          return new BoolAccessor(Convert.ToBoolean(value));
        case TypeCode.Char:
          return new CharAccessor(Convert.ToChar(value));
        case TypeCode.SByte:
          return new SByteValue(Convert.ToSByte(value));
        case TypeCode.Byte:
          return new ByteValue(Convert.ToByte(value));
        case TypeCode.Int16:
          return new ShortValue(Convert.ToInt16(value));
        case TypeCode.UInt16:
          return new UShortValue(Convert.ToUInt16(value));
        case TypeCode.Int32:
          return new IntValue(Convert.ToInt32(value));
        case TypeCode.UInt32:
          return new UInt32Value(Convert.ToUInt32(value));
        case TypeCode.Int64:
          return new LongValue(Convert.ToInt64(value));
        case TypeCode.UInt64:
          return new ULongValue(Convert.ToUInt64(value));
        case TypeCode.Single:
          return new FloatValue(Convert.ToSingle(value));
        case TypeCode.Double:
          return new DoubleValue(Convert.ToDouble(value));
        default:
          // nint and nuint report TypeCode.Object and are value types, so they must be tested
          // before IsValueType. The cast unboxes, so `value` must be a boxed nint or nuint
          // exactly.
          if (type == typeof (nint))
            return new IntPtrValue((nint) value);
          if (type == typeof (nuint))
            return new UIntPtrValue((nuint) value);
          if (type.IsValueType)
            return new BoxedValue(type, value);
          // Pointer types are not value types, so they reach this test. The value must be a boxed
          // System.Reflection.Pointer for Pointer.Unbox to accept it.
          if (type.IsPointer)
            return new IntPtrValue(new IntPtr(Pointer.Unbox(value)));
          // These checks are reached only for reference types, because value types and pointers
          // have already returned.
          if (type == typeof (NativeBuffer))
            return new NativeBuffer((nint) value);
          if (type == typeof (NativePointerValue))
            return new NativePointerValue((nint) value);
          if (type == typeof (PinnedObjectWrapper))
            return new PinnedObjectWrapper(value);
          if (type == typeof (AccessorWrapper))
            return new AccessorWrapper(value);
          return new ObjectValue(value);
      }
    }

    protected StackValue()
    {
    }

    public virtual byte ToByte()
    {
      return Convert.ToByte(this.GetValue());
    }

    public virtual bool ToBoolean()
    {
      return Convert.ToBoolean(this.GetValue());
    }

    /// <summary>
    /// Unlike ConvertValue, this reads through this instance's virtual accessors. A FloatValue
    /// asked for Int32 therefore uses its own cast rather than Convert.
    /// </summary>
    public virtual unsafe StackValue ForType(Type type)
    {
      // A by-ref type becomes an accessor over the address returned by ToIntPtr(), typed by the
      // element type.
      if (type.IsByRef)
      {
        type = type.GetElementType();
        return new NativePointerAccessor(type, this.ToIntPtr());
      }
      if (type.IsEnum)
      {
        object obj = this.GetValue();
        // Re-wraps the value when it is not an enum or is an enum of a different type.
        if (!(obj is Enum) || obj.GetType() != type)
          obj = Enum.ToObject(type, obj);
        return new ObjectValue2(obj);
      }
      switch (Type.GetTypeCode(type))
      {
        case TypeCode.Boolean:
          return new BoolAccessor(this.ToBoolean());
        case TypeCode.Char:
          return new CharAccessor(this.ToChar());
        case TypeCode.SByte:
          return new SByteValue(this.ToSByte());
        case TypeCode.Byte:
          return new ByteValue(this.ToByte());
        case TypeCode.Int16:
          return new ShortValue(this.ToInt16());
        case TypeCode.UInt16:
          return new UShortValue(this.ToUInt16());
        case TypeCode.Int32:
          return new IntValue(this.ToInt322());
        case TypeCode.UInt32:
          return new UInt32Value(this.ToUInt322());
        case TypeCode.Int64:
          return new LongValue(this.ToInt642());
        case TypeCode.UInt64:
          return new ULongValue(this.ToUInt64());
        case TypeCode.Single:
          return new FloatValue(this.ToSingle());
        case TypeCode.Double:
          return new DoubleValue(this.ToDouble());
        default:
          if (type == typeof (nint))
            return new IntPtrValue(this.ToIntPtr());
          if (type == typeof (nuint))
          {
            // Reinterprets the same address bits as an unsigned native integer.
            return new UIntPtrValue((UIntPtr) this.ToIntPtr().ToPointer());
          }
          // Checked before IsValueType so this type gets its own wrapper instead of a generic
          // BoxedValue.
          if (type == typeof (FencedValue))
            return new FencedValue(this);
          if (type.IsValueType)
            return new BoxedValue(type, this.GetValue());
          if (type.IsPointer)
            return new IntPtrValue(this.ToIntPtr());
          return new ObjectValue(this.GetValue());
      }
    }

    public virtual ulong ToUInt64()
    {
      return Convert.ToUInt64(this.GetValue());
    }

    public virtual long ToInt642()
    {
      return Convert.ToInt64(this.GetValue());
    }

    public virtual ushort ToUInt16()
    {
      return Convert.ToUInt16(this.GetValue());
    }

    /// <summary>
    /// When the field belongs to a struct but the held value is a primitive, the primitive is
    /// treated as an address. The struct is marshaled in, the field is set on that boxed copy, and
    /// the copy is marshaled back. Skipping the write-back would lose the change.
    /// </summary>
    public virtual void SetFieldValue(FieldInfo field, object value)
    {
      object target = this.GetValue();
      if (target != null && field.DeclaringType.IsValueType && target.GetType().IsPrimitive)
      {
        IntPtr address = this.ToIntPtr();
        target = Marshal.PtrToStructure(address, field.DeclaringType);
        field.SetValue(target, value);
        Marshal.StructureToPtr(target, address, false);
        return;
      }
      field.SetValue(target, value);
    }

    public virtual char ToChar()
    {
      return Convert.ToChar(this.GetValue());
    }

    /// <summary>
    /// ElementSize becomes the native pointer size, 4 or 8. ConvertMethod takes the first public
    /// method found with two parameters whose first is void*. If none matches, it stays unset.
    /// </summary>
    static unsafe StackValue()
    {
      StackValue.ElementSize = IntPtr.Size;
      MethodInfo[] methods = typeof (StackValue).GetMethods();
      for (int i = 0; i < methods.Length; i++)
      {
        MethodInfo methodInfo = methods[i];
        ParameterInfo[] parameters = methodInfo.GetParameters();
        if (parameters.Length == 2 && parameters[0].ParameterType == typeof (void*))
        {
          StackValue.ConvertMethod = methodInfo;
          break;
        }
      }
    }
  }

  private class WrappedValue : StackValue
  {
    private StackValue innerConverter;

    public override void SetValue(object value)
    {
      this.innerConverter.SetValue(value);
    }

    public override object GetFieldValue(FieldInfo field)
    {
      return this.innerConverter.GetFieldValue(field);
    }

    public override object GetValue()
    {
      return this.innerConverter.GetValue();
    }

    public override unsafe void LoadFromPointer(void* pointer, Type type)
    {
      this.innerConverter.LoadFromPointer(pointer, type);
    }

    public override void SetFieldValue(FieldInfo field, object value)
    {
      this.innerConverter.SetFieldValue(field, value);
    }

    /// <summary>
    /// Returns the same instance, so a clone and its original share the inner value, and writes
    /// through either are seen by both.
    /// </summary>
    public override StackValue Clone()
    {
      return this;
    }

    public WrappedValue(StackValue inner)
    {
      this.innerConverter = inner;
    }
  }

  private sealed partial class FloatValue : NumericBase
  {
    private float floatValue;

    public override double ToDouble()
    {
      // Widening is exact, so 0.1f yields 0.100000001490116 rather than 0.1.
      return this.floatValue;
    }

    public override sbyte ToSByte()
    {
      // C# casts truncate toward zero. 3.7f gives 3 here, whereas the base Convert path would
      // round to 4.
      return (sbyte) this.floatValue;
    }

    public override uint ToUInt322()
    {
      return (uint) this.floatValue;
    }

    public override bool ToBoolean()
    {
      // Convert.ToBoolean on a float returns true for any nonzero value.
      return Convert.ToBoolean(this.floatValue);
    }

    public override object GetValue()
    {
      return this.floatValue;
    }

    public override ulong ToUInt64()
    {
      return (ulong) this.floatValue;
    }
  }
}
