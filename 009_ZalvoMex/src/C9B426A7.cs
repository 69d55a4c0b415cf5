using System;

public partial class C9B426A7
{
    private void A919A786()
    {
        // The right operand is on top of the stack, so it is popped first. Swapping the two pops
        // would reverse the meaning of the less-than code.
        C9B426A7.A7900139 right = this.D50D4BAD.DE2E05B3();
        float leftValue = this.D50D4BAD.DE2E05B3().FC924583();
        float rightValue = right.FC924583();
        int result = 0;
        // If either value is NaN, both tests are false and the result stays 0. That is the same
        // code as "greater", so unordered and greater cannot be told apart.
        if (leftValue == rightValue)
        {
            result = -1937090008;
        }
        else if (leftValue < rightValue)
        {
            result = -1901029916;
        }
        this.D50D4BAD.dcc(new C9B426A7.D588D2B1(result));
    }

    private unsafe void D33C8929()
    {
        // The 64 bits are reused as a double with no numeric conversion. For example,
        // 0x3FF0000000000000 becomes 1.0.
        long bits = this.E02FD2A4.dem();
        this.D50D4BAD.dcc(new C9B426A7.BE898C16(*(double*)(&bits)));
    }

    private void ctb()
    {
        // There are three outcomes: the equal code, the less code, or 0 for greater. Each handler
        // uses its own pair of codes, so the codes are not shared between opcodes.
        C9B426A7.A7900139 right = this.D50D4BAD.DE2E05B3();
        long leftValue = this.D50D4BAD.DE2E05B3().F52CA32B();
        long rightValue = right.F52CA32B();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = 1453021616;
        }
        else if (leftValue < rightValue)
        {
            result = 848999687;
        }
        this.D50D4BAD.dcc(new C9B426A7.D588D2B1(result));
    }

    private void ctc()
    {
        C9B426A7.A7900139 right = this.D50D4BAD.DE2E05B3();
        double leftValue = this.D50D4BAD.DE2E05B3().__nbe1210585faec0ee71bf0503();
        double rightValue = right.__nbe1210585faec0ee71bf0503();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -326776442;
        }
        else if (leftValue < rightValue)
        {
            result = 1823484842;
        }
        this.D50D4BAD.dcc(new C9B426A7.D588D2B1(result));
    }

    private unsafe void ctd()
    {
        // The 32 bits are reused as a float with no numeric conversion.
        int bits = this.E02FD2A4.E33B399A();
        this.D50D4BAD.dcc(new C9B426A7.B11BBE34(*(float*)(&bits)));
    }

    private void D5BAA424()
    {
        C9B426A7.A7900139 right = this.D50D4BAD.DE2E05B3();
        double leftValue = this.D50D4BAD.DE2E05B3().__nbe1210585faec0ee71bf0503();
        double rightValue = right.__nbe1210585faec0ee71bf0503();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -1585325951;
        }
        else if (leftValue < rightValue)
        {
            result = -64448765;
        }
        this.D50D4BAD.dcc(new C9B426A7.D588D2B1(result));
    }

    private void ctf()
    {
        // The type operand is on top and the target lies beneath it. The pop order must match how
        // they were pushed.
        C9B426A7.A7900139 typeValue = this.D50D4BAD.DE2E05B3();
        C9B426A7.A7900139 target = this.D50D4BAD.DE2E05B3();
        this.D50D4BAD.dcc(new C9B426A7.A6382F23(target.D6A67920((Type)typeValue.E6B45C83()).E6B45C83()));
    }

    private void E6BFACAB()
    {
        C9B426A7.A7900139 right = this.D50D4BAD.DE2E05B3();
        // This is an unsigned comparison. 0xFFFFFFFF counts as greater than 1, not less.
        uint leftValue = this.D50D4BAD.DE2E05B3().AE077E00();
        uint rightValue = right.AE077E00();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -1884344543;
        }
        else if (leftValue < rightValue)
        {
            result = -1045100268;
        }
        this.D50D4BAD.dcc(new C9B426A7.D588D2B1(result));
    }

    private void cth()
    {
        C9B426A7.A7900139 right = this.D50D4BAD.DE2E05B3();
        float leftValue = this.D50D4BAD.DE2E05B3().FC924583();
        float rightValue = right.FC924583();
        this.D50D4BAD.dcc(new C9B426A7.B11BBE34(leftValue + rightValue));
    }

    private void cti()
    {
        byte value = this.E02FD2A4.deu();
        // The byte is sign-reinterpreted, so 200 becomes -56 and 127 stays 127.
        this.D50D4BAD.dcc(new C9B426A7.ap((sbyte)value));
    }

    private void ctj()
    {
        C9B426A7.A7900139 right = this.D50D4BAD.DE2E05B3();
        C9B426A7.A7900139 left = this.D50D4BAD.DE2E05B3();
        this.D50D4BAD.dcc(C9B426A7.E0212120.cxi(left, right));
    }

    private void A81683B0()
    {
        // The local slot index comes from the instruction stream, not from the stack.
        short index = this.E02FD2A4.C11D8300();
        C9B426A7.A7900139 value = this.D50D4BAD.DE8C7717(index);
        this.D50D4BAD.dcc(value.__n6dd2c48a95bd59e9ce793ba4());
    }

    private void ctk()
    {
        double value = this.D50D4BAD.DE2E05B3().__nbe1210585faec0ee71bf0503();
        // In unchecked context, the result of this cast is unspecified for NaN or out-of-range
        // values. The range flag below is what signals that case.
        long converted = (long)value;
        // The bounds are ±2^63. NaN fails both tests, so it is flagged out of range. For example,
        // 1e19 is flagged, while 1e18 passes with a flag of 0.
        bool inRange = value > -9.2233720368547758E+18 && value < 9.2233720368547758E+18;
        this.D50D4BAD.dcc(new C9B426A7.av(new C9B426A7.EB0DE0BA(converted), inRange ? 0 : -2079020508));
    }

    private void ctl()
    {
        C9B426A7.A7900139 right = this.D50D4BAD.DE2E05B3();
        C9B426A7.A7900139 left = this.D50D4BAD.DE2E05B3();
        this.D50D4BAD.dcc(C9B426A7.EB0DE0BA.dsg(left, right));
    }

    private void ctm()
    {
        C9B426A7.A7900139 right = this.D50D4BAD.DE2E05B3();
        C9B426A7.A7900139 left = this.D50D4BAD.DE2E05B3();
        this.D50D4BAD.dcc(C9B426A7.EB0DE0BA.CA96A721(left, right));
    }

    private void ctn()
    {
        C9B426A7.A7900139 right = this.D50D4BAD.DE2E05B3();
        float leftValue = this.D50D4BAD.DE2E05B3().FC924583();
        float rightValue = right.FC924583();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -1858196219;
        }
        else if (leftValue < rightValue)
        {
            result = 1815162896;
        }
        this.D50D4BAD.dcc(new C9B426A7.D588D2B1(result));
    }

    private unsafe void cto()
    {
        long bits = this.E02FD2A4.E0A5B997();
        this.D50D4BAD.dcc(new C9B426A7.BE898C16(*(double*)(&bits)));
    }

    private void AC1D3498()
    {
        // The index is read from the stream before the value is popped. The value stored is the
        // current stack top.
        short index = this.E02FD2A4.dfk();
        C9B426A7.A7900139 value = this.D50D4BAD.DE2E05B3();
        this.D50D4BAD.B1900D0F(index, value);
    }

    private void ctp()
    {
        C9B426A7.A7900139 right = this.D50D4BAD.DE2E05B3();
        long leftValue = this.D50D4BAD.DE2E05B3().F52CA32B();
        long rightValue = right.F52CA32B();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -1718938687;
        }
        else if (leftValue < rightValue)
        {
            result = 1025541536;
        }
        this.D50D4BAD.dcc(new C9B426A7.D588D2B1(result));
    }

    private void ctq()
    {
        C9B426A7.A7900139 right = this.D50D4BAD.DE2E05B3();
        int leftValue = this.D50D4BAD.DE2E05B3().__n4bf09efdcc35ebbf71cecd5c();
        int rightValue = right.__n4bf09efdcc35ebbf71cecd5c();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = 680143886;
        }
        else if (leftValue < rightValue)
        {
            result = 389335782;
        }
        this.D50D4BAD.dcc(new C9B426A7.D588D2B1(result));
    }

    private void ctr()
    {
        C9B426A7.A7900139 right = this.D50D4BAD.DE2E05B3();
        C9B426A7.A7900139 left = this.D50D4BAD.DE2E05B3();
        this.D50D4BAD.dcc(C9B426A7.D588D2B1.gfn(left, right));
    }

    private void BA8CF407()
    {
        C9B426A7.A7900139 right = this.D50D4BAD.DE2E05B3();
        double leftValue = this.D50D4BAD.DE2E05B3().__nbe1210585faec0ee71bf0503();
        double rightValue = right.__nbe1210585faec0ee71bf0503();
        int result = 0;
        if (leftValue == rightValue)
        {
            result = -803470800;
        }
        else if (leftValue < rightValue)
        {
            result = -423718619;
        }
        this.D50D4BAD.dcc(new C9B426A7.D588D2B1(result));
    }
}
