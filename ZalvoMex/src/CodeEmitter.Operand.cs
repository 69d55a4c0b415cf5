/*
 * Operand is the abstract base for typed values. WrapValue reads an existing operand through its
 * virtual As* accessors and rebuilds it as the concrete operand type matching a target Type.
 * WrapObject builds the same kind of operand from a boxed object. By default each accessor
 * converts GetRawValue with Convert, so subclasses only override what they store natively.
 * SetField writes a field either on the raw object or, for struct fields over a primitive raw
 * value, through memory at this operand's address.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class CodeEmitter
{
  private abstract partial class Operand
  {
    public abstract object GetRawValue();

    public virtual unsafe Operand WrapValue(Type type)
    {
      // A by-ref target takes this operand's address from AsIntPtr, which the base class does not
      // supply, so only operands that override it can be wrapped by reference.
      if (type.IsByRef)
      {
        type = type.GetElementType();
        return new ByRefValue(type, this.AsIntPtr());
      }
      // Enums must be tested before the TypeCode switch, because an enum reports its underlying
      // type's code and would otherwise become a plain integer operand.
      if (type.IsEnum)
      {
        object value = this.GetRawValue();
        // A raw Int32 value of 3 has no enum type, so Enum.ToObject boxes it as the target enum
        // with value 3; an enum of another type is converted the same way.
        if (!(value is Enum) || value.GetType() != type)
          value = Enum.ToObject(type, value);
        return new EnumValue(value);
      }
      switch (Type.GetTypeCode(type))
      {
        case TypeCode.Boolean:
          return new BoolValue(this.AsBoolean());
        case TypeCode.Char:
          return new CharValue(this.AsChar());
        case TypeCode.SByte:
          return new SByteOperand(this.AsSByte());
        case TypeCode.Byte:
          return new ByteValue(this.AsByte());
        case TypeCode.Int16:
          return new ShortConstant(this.AsInt16());
        case TypeCode.UInt16:
          return new UShortPayload(this.AsUInt16());
        case TypeCode.Int32:
          return new Int32Value(this.AsInt32());
        case TypeCode.UInt32:
          return new UInt32Value(this.ToUInt322());
        case TypeCode.Int64:
          return new LongValue(this.AsInt64());
        case TypeCode.UInt64:
          return new UInt64Node(this.AsUInt64());
        case TypeCode.Single:
          return new FloatConstant(this.AsSingle());
        case TypeCode.Double:
          return new DoubleValue(this.ToDouble());
      }
      // nint and nuint report TypeCode.Object, so they fall through the switch and are matched
      // here.
      if (type == typeof (nint))
        return new OperationFactory(this.AsIntPtr());
      if (type == typeof (nuint))
      {
        IntPtr pointer = this.AsIntPtr();
        return new UIntPtrNode((UIntPtr) pointer.ToPointer());
      }
      if (type == typeof (BarrierValue))
        return new BarrierValue(this);
      // Any value type that reaches this point is wrapped with its raw value and target type,
      // since primitives and enums were handled above.
      if (type.IsValueType)
        return new ConvertedValue(type, this.GetRawValue());
      if (type.IsPointer)
        return new OperationFactory(this.AsIntPtr());
      return new ObjectOperand(this.GetRawValue());
    }

    /// <summary>
    /// Convert throws OverflowException for values out of range, for example 300 as a byte, and
    /// InvalidCastException for values that cannot be converted.
    /// </summary>
    public virtual byte AsByte() => Convert.ToByte(this.GetRawValue());

    public virtual float AsSingle() => Convert.ToSingle(this.GetRawValue());

    public virtual short AsInt16() => Convert.ToInt16(this.GetRawValue());

    public virtual bool IsNumeric() => false;

    public virtual int AsInt32() => Convert.ToInt32(this.GetRawValue());

    /// <summary>
    /// Unlike WrapValue, an existing Enum value is kept as it is, even when its enum type differs
    /// from the requested one.
    /// </summary>
    public static unsafe Operand WrapObject(object value, Type type)
    {
      if (type.IsEnum)
      {
        if (!(value is Enum))
          value = Enum.ToObject(type, value);
        return new EnumValue(value);
      }
      switch (Type.GetTypeCode(type))
      {
        case TypeCode.Boolean:
          return new BoolValue(Convert.ToBoolean(value));
        case TypeCode.Char:
          return new CharValue(Convert.ToChar(value));
        case TypeCode.SByte:
          return new SByteOperand(Convert.ToSByte(value));
        case TypeCode.Byte:
          return new ByteValue(Convert.ToByte(value));
        case TypeCode.Int16:
          return new ShortConstant(Convert.ToInt16(value));
        case TypeCode.UInt16:
          return new UShortPayload(Convert.ToUInt16(value));
        case TypeCode.Int32:
          return new Int32Value(Convert.ToInt32(value));
        case TypeCode.UInt32:
          return new UInt32Value(Convert.ToUInt32(value));
        case TypeCode.Int64:
          return new LongValue(Convert.ToInt64(value));
        case TypeCode.UInt64:
          return new UInt64Node(Convert.ToUInt64(value));
        case TypeCode.Single:
          return new FloatConstant(Convert.ToSingle(value));
        case TypeCode.Double:
          return new DoubleValue(Convert.ToDouble(value));
      }
      // An unboxing cast only succeeds when value is a boxed nint; any other boxed type throws
      // InvalidCastException.
      if (type == typeof (nint))
        return new OperationFactory((nint) value);
      if (type == typeof (nuint))
        return new UIntPtrNode((nuint) value);
      if (type.IsValueType)
        return new ConvertedValue(type, value);
      // Pointer.Unbox requires value to be a boxed System.Reflection.Pointer.
      if (type.IsPointer)
        return new OperationFactory(new IntPtr(Pointer.Unbox(value)));
      if (type == typeof (NativeHandle))
        return new NativeHandle((nint) value);
      if (type == typeof (PointerValue))
        return new PointerValue((nint) value);
      if (type == typeof (BoxedObject))
        return new BoxedObject(value);
      if (type == typeof (WrappedObject))
        return new WrappedObject(value);
      return new ObjectOperand(value);
    }

    protected Operand()
    {
    }

    public virtual void ClearState()
    {
    }

    /// <summary>
    /// The base class has no address, so it throws; the by-ref and struct-field paths depend on
    /// overrides.
    /// </summary>
    public virtual nint AsIntPtr()
    {
      throw new InvalidOperationException();
    }

    public virtual char AsChar() => Convert.ToChar(this.GetRawValue());

    public virtual Operand CreateUnsupported()
    {
      throw new InvalidOperationException();
    }

    public virtual ulong AsUInt64() => Convert.ToUInt64(this.GetRawValue());

    public virtual void SetField(FieldInfo field, object value)
    {
      object target = this.GetRawValue();
      // A primitive raw value under a struct field is read as an address: the struct is copied out
      // of memory, changed, then written back.
      if (target != null && field.DeclaringType.IsValueType && target.GetType().IsPrimitive)
      {
        nint pointer = this.AsIntPtr();
        target = Marshal.PtrToStructure(pointer, field.DeclaringType);
        field.SetValue(target, value);
        // Passing false means the old contents at the address are not freed before they are
        // overwritten.
        Marshal.StructureToPtr(target, pointer, false);
        return;
      }
      field.SetValue(target, value);
    }

    public virtual bool AsBoolean() => Convert.ToBoolean(this.GetRawValue());

    public virtual ushort AsUInt16() => Convert.ToUInt16(this.GetRawValue());

    public virtual unsafe void SetPointer(void* pointer, Type type)
    {
      throw new InvalidOperationException();
    }

    public virtual sbyte AsSByte() => Convert.ToSByte(this.GetRawValue());
  }
}
