/*
 * Implements the evaluator's bitwise, shift, negation and comparison operators over Operand values
 * by branching on type codes. The arithmetic methods return new Int32Value, Int64Value, FloatValue
 * or DoubleValue instances, while Compare returns -1, 0 or 1. Two-operand bitwise methods take
 * their case from MergeTypeCode. Compare ranks the operands' own type codes, widening a mixed pair
 * toward Double, then Single, then Int64, then Int32. Unary and shift methods go by the first
 * operand's type alone, and an unhandled type code throws InvalidOperationException.
 */
using System;

public partial class ArithmeticEvaluator
{
    private Operand BitwiseOr(Operand left, Operand right)
    {
        // Both operands are converted to the width of the merged type code before OR-ing, so an
        // Int32 paired with an Int64 is widened to 64 bits.
        switch (MergeTypeCode(left, right))
        {
            case TypeCode.Int32:
                return new Int32Value(left.ToInt322() | right.ToInt322());
            case TypeCode.Int64:
                return new Int64Value(left.ToInt642() | right.ToInt642());
            case TypeCode.Single:
                return new FloatValue(IntPtr.Size == 4 ? float.NaN : 0f);
            case TypeCode.Double:
                return new DoubleValue(IntPtr.Size == 4 ? double.NaN : 0d);
            default:
                throw new InvalidOperationException();
        }
    }

    private Operand BitwiseAnd(Operand left, Operand right)
    {
        // Same dispatch as BitwiseOr, with AND in place of OR.
        switch (MergeTypeCode(left, right))
        {
            case TypeCode.Int32:
                return new Int32Value(left.ToInt322() & right.ToInt322());
            case TypeCode.Int64:
                return new Int64Value(left.ToInt642() & right.ToInt642());
            case TypeCode.Single:
                return new FloatValue(IntPtr.Size == 4 ? float.NaN : 0f);
            case TypeCode.Double:
                return new DoubleValue(IntPtr.Size == 4 ? double.NaN : 0d);
            default:
                throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// The returned sign is clamped to -1, 0 or 1. unorderedResult is returned only when no branch
    /// decides, for example two distinct non-null object values or type codes outside the listed
    /// ones.
    /// </summary>
    private int Compare(Operand left, Operand right, bool isUnsigned, int unorderedResult)
    {
        int result = unorderedResult;
        TypeCode leftType = left.GetTypeCode();
        TypeCode rightType = right.GetTypeCode();

        if (leftType == TypeCode.Object || rightType == TypeCode.Object)
        {
            object leftValue = left.GetValue();
            object rightValue = right.GetValue();
            // This is reference equality on the boxed values, so two separately boxed equal
            // numbers are not equal here. A null sorts below any non-null value.
            if (leftValue == rightValue)
            {
                return 0;
            }
            if (rightValue == null)
            {
                return 1;
            }
            if (leftValue == null)
            {
                return -1;
            }
        }
        else if (leftType == TypeCode.Double || rightType == TypeCode.Double)
        {
            // double.CompareTo orders NaN below every number and equal to another NaN, so NaN
            // operands never fall back to unorderedResult.
            result = left.ToDouble().CompareTo(right.ToDouble());
        }
        else if (leftType == TypeCode.Single || rightType == TypeCode.Single)
        {
            result = left.ToSingle().CompareTo(right.ToSingle());
        }
        else if (leftType == TypeCode.Int64 || rightType == TypeCode.Int64)
        {
            // With isUnsigned the same bits are read as unsigned, so -1 becomes
            // 18446744073709551615 and compares above 1, while the signed path places it below.
            result = isUnsigned
                ? left.ToUInt64().CompareTo(right.ToUInt64())
                : left.ToInt642().CompareTo(right.ToInt642());
        }
        else if (leftType == TypeCode.Int32 || rightType == TypeCode.Int32)
        {
            result = isUnsigned
                ? left.ToUInt32().CompareTo(right.ToUInt32())
                : left.ToInt322().CompareTo(right.ToInt322());
        }

        if (result < 0)
        {
            return -1;
        }
        if (result > 0)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Only integer types have a complement, so float and double throw.
    /// </summary>
    private Operand OnesComplement(Operand value)
    {
        switch (value.GetTypeCode())
        {
            case TypeCode.Int32:
                return new Int32Value(~value.ToInt322());
            case TypeCode.Int64:
                return new Int64Value(~value.ToInt642());
            default:
                throw new InvalidOperationException();
        }
    }

    private Operand Negate(Operand value)
    {
        switch (value.GetTypeCode())
        {
            case TypeCode.Int32:
                return new Int32Value(-value.ToInt322());
            case TypeCode.Int64:
                return new Int64Value(-value.ToInt642());
            case TypeCode.Single:
                return new FloatValue(-value.ToSingle());
            case TypeCode.Double:
                return new DoubleValue(-value.ToDouble());
            default:
                throw new InvalidOperationException();
        }
    }

    private Operand ShiftRight(Operand value, Operand count, bool isUnsigned)
    {
        switch (value.GetTypeCode())
        {
            case TypeCode.Int32:
                if (isUnsigned)
                {
                    // Masking keeps the count in 0..31, so a count of 33 shifts by 1. The unsigned
                    // path fills with zeros: -8 shifted by 1 gives 0x7FFFFFFC (2147483644), where
                    // the signed path gives -4.
                    return new Int32Value((int)(value.ToUInt32() >> (count.ToInt322() & 31)));
                }
                return new Int32Value(value.ToInt322() >> (count.ToInt322() & 31));
            case TypeCode.Int64:
                if (isUnsigned)
                {
                    // The 64-bit variant masks with 63, so counts wrap at 64.
                    return new Int64Value((long)(value.ToUInt64() >> (count.ToInt322() & 63)));
                }
                return new Int64Value(value.ToInt642() >> (count.ToInt322() & 63));
            default:
                throw new InvalidOperationException();
        }
    }

    private Operand ShiftLeft(Operand value, Operand count)
    {
        switch (value.GetTypeCode())
        {
            case TypeCode.Int32:
                // A left shift gives the same bits for signed and unsigned values, so no
                // isUnsigned flag is needed. The count is masked exactly as in ShiftRight.
                return new Int32Value(value.ToInt322() << (count.ToInt322() & 31));
            case TypeCode.Int64:
                return new Int64Value(value.ToInt642() << (count.ToInt322() & 63));
            default:
                throw new InvalidOperationException();
        }
    }
}
