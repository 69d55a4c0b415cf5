using System;
using System.Reflection;

namespace Purple;

public partial class VirtualMachine {
    private unsafe StackValue Subtract(StackValue left, StackValue right, bool checkOverflow, bool isUnsigned) {
        TypeCode typeCode = GetPairTypeCode(left, right);
        switch (typeCode) {
            // The type code comes from GetPairTypeCode for the pair, not from either operand alone, so one
            // Int32 operand still follows the branch GetPairTypeCode picks for both.
            case TypeCode.Int32: {
                int result;
                // With isUnsigned set, the operands are read as uint and the bits are cast back to
                // int. For example, unchecked 5 - 7 gives 0xFFFFFFFE, which is stored as -2. The
                // checked form throws OverflowException instead.
                if (isUnsigned) {
                    uint l = left.AsUInt32();
                    uint r = right.AsUInt32();
                    result = (int)(checkOverflow ? checked(l - r) : l - r);
                } else {
                    int l = left.AsInt32();
                    int r = right.AsInt32();
                    result = checkOverflow ? checked(l - r) : l - r;
                }
                return new Int32Value(result);
            }
            // In this branch the difference is used as an address, not stored as an integer. The
            // result takes its type from whichever operand reports the UInt32 code.
            case TypeCode.UInt32: {
                int offset;
                if (isUnsigned) {
                    uint l = left.AsUInt32();
                    uint r = right.AsUInt32();
                    offset = (int)(checkOverflow ? checked(l - r) : l - r);
                } else {
                    int l = left.AsInt32();
                    int r = right.AsInt32();
                    offset = checkOverflow ? checked(l - r) : l - r;
                }
                // If both operands report the pair's code, left is taken. If neither does, the
                // cast to PointerValue fails at runtime.
                PointerValue pointer = left.GetTypeCode() == typeCode ? (PointerValue)left : (PointerValue)right;
                // The raw difference becomes the address inside the new boxed pointer. The element
                // type comes from the chosen pointer operand, and it is passed both to Pointer.Box
                // and to the PointerValue wrapper.
                return new PointerValue(Pointer.Box(new IntPtr(offset).ToPointer(), pointer.GetPointerType()), pointer.GetPointerType());
            }
            case TypeCode.Int64: {
                long result;
                if (isUnsigned) {
                    ulong l = left.AsUInt64();
                    ulong r = right.AsUInt64();
                    result = (long)(checkOverflow ? checked(l - r) : l - r);
                } else {
                    long l = left.AsInt64();
                    long r = right.AsInt64();
                    result = checkOverflow ? checked(l - r) : l - r;
                }
                return new LongValue(result);
            }
            // This is the 64-bit twin of the UInt32 branch. The offset is formed as a long before
            // it becomes an IntPtr, and on a 32-bit process new IntPtr(long) throws
            // OverflowException when the value does not fit.
            case TypeCode.UInt64: {
                long offset;
                if (isUnsigned) {
                    ulong l = left.AsUInt64();
                    ulong r = right.AsUInt64();
                    offset = (long)(checkOverflow ? checked(l - r) : l - r);
                } else {
                    long l = left.AsInt64();
                    long r = right.AsInt64();
                    offset = checkOverflow ? checked(l - r) : l - r;
                }
                PointerValue pointer = left.GetTypeCode() == typeCode ? (PointerValue)left : (PointerValue)right;
                return new PointerValue(Pointer.Box(new IntPtr(offset).ToPointer(), pointer.GetPointerType()), pointer.GetPointerType());
            }
            case TypeCode.Single: {
                // For floating-point operands, isUnsigned first converts each operand through its
                // ToUnsigned member before the value is read. No overflow check
                // applies here.
                float l = (isUnsigned ? left.ToUnsigned() : left).AsSingle();
                float r = (isUnsigned ? right.ToUnsigned() : right).AsSingle();
                return new FloatValue(l - r);
            }
            case TypeCode.Double: {
                double l = (isUnsigned ? left.ToUnsigned() : left).AsDouble();
                double r = (isUnsigned ? right.ToUnsigned() : right).AsDouble();
                return new DoubleValue(l - r);
            }
            default:
                throw new InvalidOperationException();
        }
    }

    private StackValue Multiply(StackValue left, StackValue right, bool checkOverflow, bool isUnsigned) {
        switch (GetPairTypeCode(left, right)) {
            case TypeCode.Int32: {
                int result;
                if (isUnsigned) {
                    uint l = left.AsUInt32();
                    uint r = right.AsUInt32();
                    result = (int)(checkOverflow ? checked(l * r) : l * r);
                } else {
                    int l = left.AsInt32();
                    int r = right.AsInt32();
                    result = checkOverflow ? checked(l * r) : l * r;
                }
                return new Int32Value(result);
            }
            case TypeCode.Int64: {
                long result;
                if (isUnsigned) {
                    ulong l = left.AsUInt64();
                    ulong r = right.AsUInt64();
                    result = (long)(checkOverflow ? checked(l * r) : l * r);
                } else {
                    long l = left.AsInt64();
                    long r = right.AsInt64();
                    result = checkOverflow ? checked(l * r) : l * r;
                }
                return new LongValue(result);
            }
            case TypeCode.Single: {
                float l = (isUnsigned ? left.ToUnsigned() : left).AsSingle();
                float r = (isUnsigned ? right.ToUnsigned() : right).AsSingle();
                // The float product is passed to FloatValue, the same type the other Single branches return.
                float product = l * r;
                return new FloatValue(product);
            }
            case TypeCode.Double: {
                double l = (isUnsigned ? left.ToUnsigned() : left).AsDouble();
                double r = (isUnsigned ? right.ToUnsigned() : right).AsDouble();
                return new DoubleValue(l * r);
            }
            default:
                throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Division takes no checkOverflow flag. Integer division by zero throws DivideByZeroException,
    /// and signed MinValue / -1 throws OverflowException in either form.
    /// </summary>
    private StackValue Divide(StackValue left, StackValue right, bool isUnsigned) {
        switch (GetPairTypeCode(left, right)) {
            case TypeCode.Int32: {
                int result;
                if (isUnsigned) {
                    uint l = left.AsUInt32();
                    uint r = right.AsUInt32();
                    // Unsigned division of the raw bits can differ from signed division. For
                    // example, 0xFFFFFFFE / 2 gives 0x7FFFFFFF, while -2 / 2 gives -1.
                    result = (int)(l / r);
                } else {
                    int l = left.AsInt32();
                    int r = right.AsInt32();
                    result = l / r;
                }
                return new Int32Value(result);
            }
            case TypeCode.Int64: {
                long result;
                if (isUnsigned) {
                    ulong l = left.AsUInt64();
                    ulong r = right.AsUInt64();
                    result = (long)(l / r);
                } else {
                    long l = left.AsInt64();
                    long r = right.AsInt64();
                    result = l / r;
                }
                return new LongValue(result);
            }
            // Float division by zero does not throw. It yields infinity or NaN.
            case TypeCode.Single: {
                float l = (isUnsigned ? left.ToUnsigned() : left).AsSingle();
                float r = (isUnsigned ? right.ToUnsigned() : right).AsSingle();
                return new FloatValue(l / r);
            }
            case TypeCode.Double: {
                double l = (isUnsigned ? left.ToUnsigned() : left).AsDouble();
                double r = (isUnsigned ? right.ToUnsigned() : right).AsDouble();
                return new DoubleValue(l / r);
            }
            default:
                throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Only the left operand's type code picks the branch, so right is read at the width left
    /// reports. Floating-point operands throw InvalidOperationException.
    /// </summary>
    private StackValue Remainder(StackValue left, StackValue right, bool isUnsigned) {
        switch (left.GetTypeCode()) {
            case TypeCode.Int32:
                if (isUnsigned) {
                    uint l = left.AsUInt32();
                    uint r = right.AsUInt32();
                    return new Int32Value((int)(l % r));
                } else {
                    int l = left.AsInt32();
                    int r = right.AsInt32();
                    // The sign of a C# remainder follows the dividend: -7 % 3 is -1, and 7 % -3 is
                    // 1.
                    return new Int32Value(l % r);
                }
            case TypeCode.Int64:
                if (isUnsigned) {
                    ulong l = left.AsUInt64();
                    ulong r = right.AsUInt64();
                    return new LongValue((long)(l % r));
                } else {
                    long l = left.AsInt64();
                    long r = right.AsInt64();
                    return new LongValue(l % r);
                }
            default:
                throw new InvalidOperationException();
        }
    }
}
