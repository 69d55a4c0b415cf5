using System;
using System.Reflection;

namespace Purple;

public partial class agv {
    private unsafe ahd Subtract(ahd left, ahd right, bool checkOverflow, bool isUnsigned) {
        TypeCode typeCode = glo(left, right);
        switch (typeCode) {
            // The type code comes from glo for the pair, not from either operand alone, so one
            // Int32 operand still follows the branch glo picks for both.
            case TypeCode.Int32: {
                int result;
                // With isUnsigned set, the operands are read as uint and the bits are cast back to
                // int. For example, unchecked 5 - 7 gives 0xFFFFFFFE, which is stored as -2. The
                // checked form throws OverflowException instead.
                if (isUnsigned) {
                    uint l = left.__n6595ede006626714fefe10b6();
                    uint r = right.__n6595ede006626714fefe10b6();
                    result = (int)(checkOverflow ? checked(l - r) : l - r);
                } else {
                    int l = left.A733938C();
                    int r = right.A733938C();
                    result = checkOverflow ? checked(l - r) : l - r;
                }
                return new ahf(result);
            }
            // In this branch the difference is used as an address, not stored as an integer. The
            // result takes its type from whichever operand reports the UInt32 code.
            case TypeCode.UInt32: {
                int offset;
                if (isUnsigned) {
                    uint l = left.__n6595ede006626714fefe10b6();
                    uint r = right.__n6595ede006626714fefe10b6();
                    offset = (int)(checkOverflow ? checked(l - r) : l - r);
                } else {
                    int l = left.A733938C();
                    int r = right.A733938C();
                    offset = checkOverflow ? checked(l - r) : l - r;
                }
                // If both operands report the pair's code, left is taken. If neither does, the
                // cast to aht fails at runtime.
                aht pointer = left.__ncfe60f189bcf3fa6f28c9ff5() == typeCode ? (aht)left : (aht)right;
                // The raw difference becomes the address inside the new boxed pointer. The element
                // type comes from the chosen pointer operand, and it is passed both to Pointer.Box
                // and to the aht wrapper.
                return new aht(Pointer.Box(new IntPtr(offset).ToPointer(), pointer.gtu()), pointer.gtu());
            }
            case TypeCode.Int64: {
                long result;
                if (isUnsigned) {
                    ulong l = left.__ncfcd162724a2cbf82ba37faa();
                    ulong r = right.__ncfcd162724a2cbf82ba37faa();
                    result = (long)(checkOverflow ? checked(l - r) : l - r);
                } else {
                    long l = left.__nd4febdde7b056ee63933b8c8();
                    long r = right.__nd4febdde7b056ee63933b8c8();
                    result = checkOverflow ? checked(l - r) : l - r;
                }
                return new ahg(result);
            }
            // This is the 64-bit twin of the UInt32 branch. The offset is formed as a long before
            // it becomes an IntPtr, and on a 32-bit process new IntPtr(long) throws
            // OverflowException when the value does not fit.
            case TypeCode.UInt64: {
                long offset;
                if (isUnsigned) {
                    ulong l = left.__ncfcd162724a2cbf82ba37faa();
                    ulong r = right.__ncfcd162724a2cbf82ba37faa();
                    offset = (long)(checkOverflow ? checked(l - r) : l - r);
                } else {
                    long l = left.__nd4febdde7b056ee63933b8c8();
                    long r = right.__nd4febdde7b056ee63933b8c8();
                    offset = checkOverflow ? checked(l - r) : l - r;
                }
                aht pointer = left.__ncfe60f189bcf3fa6f28c9ff5() == typeCode ? (aht)left : (aht)right;
                return new aht(Pointer.Box(new IntPtr(offset).ToPointer(), pointer.gtu()), pointer.gtu());
            }
            case TypeCode.Single: {
                // For floating-point operands, isUnsigned first converts each operand through its
                // __ne85dfc5a2092f592a0915b5b member before the value is read. No overflow check
                // applies here.
                float l = (isUnsigned ? left.__ne85dfc5a2092f592a0915b5b() : left).FFCC5C55();
                float r = (isUnsigned ? right.__ne85dfc5a2092f592a0915b5b() : right).FFCC5C55();
                return new ahh(l - r);
            }
            case TypeCode.Double: {
                double l = (isUnsigned ? left.__ne85dfc5a2092f592a0915b5b() : left).C659F331();
                double r = (isUnsigned ? right.__ne85dfc5a2092f592a0915b5b() : right).C659F331();
                return new ahi(l - r);
            }
            default:
                throw new InvalidOperationException();
        }
    }

    private ahd Multiply(ahd left, ahd right, bool checkOverflow, bool isUnsigned) {
        switch (glo(left, right)) {
            case TypeCode.Int32: {
                int result;
                if (isUnsigned) {
                    uint l = left.__n6595ede006626714fefe10b6();
                    uint r = right.__n6595ede006626714fefe10b6();
                    result = (int)(checkOverflow ? checked(l * r) : l * r);
                } else {
                    int l = left.A733938C();
                    int r = right.A733938C();
                    result = checkOverflow ? checked(l * r) : l * r;
                }
                return new ahf(result);
            }
            case TypeCode.Int64: {
                long result;
                if (isUnsigned) {
                    ulong l = left.__ncfcd162724a2cbf82ba37faa();
                    ulong r = right.__ncfcd162724a2cbf82ba37faa();
                    result = (long)(checkOverflow ? checked(l * r) : l * r);
                } else {
                    long l = left.__nd4febdde7b056ee63933b8c8();
                    long r = right.__nd4febdde7b056ee63933b8c8();
                    result = checkOverflow ? checked(l * r) : l * r;
                }
                return new ahg(result);
            }
            case TypeCode.Single: {
                float l = (isUnsigned ? left.__ne85dfc5a2092f592a0915b5b() : left).FFCC5C55();
                float r = (isUnsigned ? right.__ne85dfc5a2092f592a0915b5b() : right).FFCC5C55();
                // The float product is passed to ahh, the same type the other Single branches return.
                float product = l * r;
                return new ahh(product);
            }
            case TypeCode.Double: {
                double l = (isUnsigned ? left.__ne85dfc5a2092f592a0915b5b() : left).C659F331();
                double r = (isUnsigned ? right.__ne85dfc5a2092f592a0915b5b() : right).C659F331();
                return new ahi(l * r);
            }
            default:
                throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Division takes no checkOverflow flag. Integer division by zero throws DivideByZeroException,
    /// and signed MinValue / -1 throws OverflowException in either form.
    /// </summary>
    private ahd Divide(ahd left, ahd right, bool isUnsigned) {
        switch (glo(left, right)) {
            case TypeCode.Int32: {
                int result;
                if (isUnsigned) {
                    uint l = left.__n6595ede006626714fefe10b6();
                    uint r = right.__n6595ede006626714fefe10b6();
                    // Unsigned division of the raw bits can differ from signed division. For
                    // example, 0xFFFFFFFE / 2 gives 0x7FFFFFFF, while -2 / 2 gives -1.
                    result = (int)(l / r);
                } else {
                    int l = left.A733938C();
                    int r = right.A733938C();
                    result = l / r;
                }
                return new ahf(result);
            }
            case TypeCode.Int64: {
                long result;
                if (isUnsigned) {
                    ulong l = left.__ncfcd162724a2cbf82ba37faa();
                    ulong r = right.__ncfcd162724a2cbf82ba37faa();
                    result = (long)(l / r);
                } else {
                    long l = left.__nd4febdde7b056ee63933b8c8();
                    long r = right.__nd4febdde7b056ee63933b8c8();
                    result = l / r;
                }
                return new ahg(result);
            }
            // Float division by zero does not throw. It yields infinity or NaN.
            case TypeCode.Single: {
                float l = (isUnsigned ? left.__ne85dfc5a2092f592a0915b5b() : left).FFCC5C55();
                float r = (isUnsigned ? right.__ne85dfc5a2092f592a0915b5b() : right).FFCC5C55();
                return new ahh(l / r);
            }
            case TypeCode.Double: {
                double l = (isUnsigned ? left.__ne85dfc5a2092f592a0915b5b() : left).C659F331();
                double r = (isUnsigned ? right.__ne85dfc5a2092f592a0915b5b() : right).C659F331();
                return new ahi(l / r);
            }
            default:
                throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Only the left operand's type code picks the branch, so right is read at the width left
    /// reports. Floating-point operands throw InvalidOperationException.
    /// </summary>
    private ahd Remainder(ahd left, ahd right, bool isUnsigned) {
        switch (left.__ncfe60f189bcf3fa6f28c9ff5()) {
            case TypeCode.Int32:
                if (isUnsigned) {
                    uint l = left.__n6595ede006626714fefe10b6();
                    uint r = right.__n6595ede006626714fefe10b6();
                    return new ahf((int)(l % r));
                } else {
                    int l = left.A733938C();
                    int r = right.A733938C();
                    // The sign of a C# remainder follows the dividend: -7 % 3 is -1, and 7 % -3 is
                    // 1.
                    return new ahf(l % r);
                }
            case TypeCode.Int64:
                if (isUnsigned) {
                    ulong l = left.__ncfcd162724a2cbf82ba37faa();
                    ulong r = right.__ncfcd162724a2cbf82ba37faa();
                    return new ahg((long)(l % r));
                } else {
                    long l = left.__nd4febdde7b056ee63933b8c8();
                    long r = right.__nd4febdde7b056ee63933b8c8();
                    return new ahg(l % r);
                }
            default:
                throw new InvalidOperationException();
        }
    }
}
