using System.Collections.Generic;
using System.Reflection.Emit;

public partial class agv
{
    private void gpa()
    {
        // The token is popped before the operand, so it must sit above the operand on the stack.
        int token = glf().A733938C();
        System.Type type = gme(token);
        agv.ahd operand = glf();
        agv.ahd converted = gmc(operand, type);
        object value = converted.__n83e13aedb06130dd2e8234ae();
        gle(new agv.ahs(value));
    }

    private void gpb()
    {
        // Same pop order as gpa, but gmc gets the raw value here instead of the wrapper.
        agv.ahd tokenOperand = glf();
        System.Type type = gme(tokenOperand.A733938C());
        agv.ahd operand = glf();
        object value = operand.__n83e13aedb06130dd2e8234ae();
        gle(gmc(value, type));
    }

    private void gpc()
    {
        System.Type type = gme(glf().A733938C());
        agv.ahd operand = glf();
        object value = operand.__n83e13aedb06130dd2e8234ae();
        if (value == null)
        {
            throw new System.NullReferenceException();
        }
        // For a value type only the exact runtime type is accepted, with no widening, and the
        // original operand is pushed again unchanged.
        if (type.IsValueType)
        {
            if (type != value.GetType())
            {
                throw new System.InvalidCastException();
            }
            gle(operand);
            return;
        }
        // Reference and interface targets fall through here: the runtime type code of the target
        // picks a primitive wrapper, and the cast throws when the boxed value is not exactly that
        // type.
        switch (System.Type.GetTypeCode(type))
        {
            case System.TypeCode.Boolean:
                gle(new agv.ahm((bool)value));
                return;
            case System.TypeCode.Char:
                gle(new agv.ahn((char)value));
                return;
            case System.TypeCode.SByte:
                gle(new agv.ahp((sbyte)value));
                return;
            case System.TypeCode.Byte:
                gle(new agv.aho((byte)value));
                return;
            case System.TypeCode.Int16:
                gle(new agv.ahk((short)value));
                return;
            case System.TypeCode.UInt16:
                gle(new agv.ahl((ushort)value));
                return;
            case System.TypeCode.Int32:
                gle(new agv.ahf((int)value));
                return;
            case System.TypeCode.UInt32:
                gle(new agv.ahq((uint)value));
                return;
            case System.TypeCode.Int64:
                gle(new agv.ahg((long)value));
                return;
            case System.TypeCode.UInt64:
                gle(new agv.ahr((ulong)value));
                return;
            case System.TypeCode.Single:
                gle(new agv.ahh((float)value));
                return;
            case System.TypeCode.Double:
                gle(new agv.ahi((double)value));
                return;
        }
        // Any target not covered above is rejected.
        throw new System.InvalidCastException();
    }

    private void gpd()
    {
        // The offset is unsigned, so the address is never below the base, e.g. base 0x1000 plus
        // offset 8 reads four bytes at 0x1008.
        long baseAddress = gkr;
        uint offset = glf().__n6595ede006626714fefe10b6();
        long address = baseAddress + offset;
        int value = System.Runtime.InteropServices.Marshal.ReadInt32(new System.IntPtr(address));
        gle(new agv.ahf(value));
    }

    private void gpe()
    {
        int token = glf().A733938C();
        // The top byte of a metadata token is its table number, e.g. 0x0A000012 gives table 0x0A;
        // the low three bytes are the row.
        int table = token >> 24;
        switch (table)
        {
            case 0x01:
            case 0x02:
            case 0x1B:
                gle(new agv.ahu(gkq.ModuleHandle.ResolveTypeHandle(token)));
                return;
            case 0x04:
                gle(new agv.ahu(gkq.ModuleHandle.ResolveFieldHandle(token)));
                return;
            case 0x06:
            case 0x2B:
                gle(new agv.ahu(gkq.ModuleHandle.ResolveMethodHandle(token)));
                return;
            // Table 0x0A can name either a field or a method, so resolving as a field is tried
            // first and a method is the fallback when that throws.
            case 0x0A:
                try
                {
                    gle(new agv.ahu(gkq.ModuleHandle.ResolveFieldHandle(token)));
                }
                catch
                {
                    gle(new agv.ahu(gkq.ModuleHandle.ResolveMethodHandle(token)));
                }
                return;
            // Any other table has no handle form this handler can push.
            default:
                throw new System.InvalidOperationException();
        }
    }

    private void gpf()
    {
        object obj = glf().__n83e13aedb06130dd2e8234ae();
        System.Exception ex = obj as System.Exception;
        if (ex == null)
        {
            throw new System.ArgumentException();
        }
        // Only an Exception object can be thrown; anything else, null included, becomes an
        // ArgumentException.
        throw ex;
    }

    private void gpg()
    {
        // glb must already hold an exception for a rethrow; with none stored this fails.
        if (glb == null)
        {
            throw new System.InvalidOperationException();
        }
        throw glb;
    }

    private void gph()
    {
        System.Type type = gme(glf().A733938C());
        agv.ahd operand = glf();
        object value = operand.__n83e13aedb06130dd2e8234ae();
        // On success the original operand is pushed back, so the value keeps its wrapper and
        // identity.
        if (!gml(value, type))
        {
            throw new System.InvalidCastException();
        }
        gle(operand);
    }

    private void gpi()
    {
        System.Type type = gme(glf().A733938C());
        agv.ahd operand = glf();
        object value = operand.__n83e13aedb06130dd2e8234ae();
        if (!gml(value, type))
        {
            // A failed check pushes a null wrapper instead of throwing, unlike gph.
            operand = new agv.ahs(null);
        }
        gle(operand);
    }

    private void gpj()
    {
        agv.ahd operand = glf();
        object value = operand.__n83e13aedb06130dd2e8234ae();
        // A value that cannot convert to double becomes NaN instead of throwing, while a
        // convertible value that is NaN or infinite throws.
        if (!(value is System.IConvertible))
        {
            operand = new agv.ahi(double.NaN);
        }
        else
        {
            double d = operand.C659F331();
            if (double.IsNaN(d) || double.IsInfinity(d))
            {
                throw new System.OverflowException();
            }
        }
        gle(operand);
    }

    private unsafe void gpk()
    {
        agv.ahd operand = glf();
        nint size = operand.FDD14AC6();
        System.IntPtr intPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
        // Recorded so gpl frees it when gpm ends; the block is handed out as a boxed void* and is
        // not freed anywhere else here.
        gld.Add(intPtr);
        object value = System.Reflection.Pointer.Box(intPtr.ToPointer(), typeof(void*));
        gle(new agv.ahs(value));
    }

    private void gpl()
    {
        foreach (nint pointer in gld)
        {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pointer);
        }
    }

    public object gpm(object[] args, int executeTryBlocks)
    {
        // Must be set before the loop, because the loop reads it after every handler to decide
        // whether to stop.
        gks = executeTryBlocks;
        // The arguments go in as a single wrapper on the stack before the first instruction runs.
        gle(new agv.ahv(args));
        object result;
        try
        {
            while (true)
            {
                try
                {
                    // Exceptions from a handler go to gmm and the loop keeps running, so one
                    // failing instruction does not end the run; the loop stops only once a handler
                    // leaves gks at zero.
                    aii handler = gkp[(uint)glh()];
                    handler.Invoke();
                    if (gks == 0)
                    {
                        break;
                    }
                }
                catch (System.Exception exception)
                {
                    gmm(exception);
                }
            }
            // The value left on top of the stack when the loop ends is the result.
            result = glf().__n83e13aedb06130dd2e8234ae();
        }
        finally
        {
            // This runs on normal exit and when an exception leaves the loop, so every block that
            // gpk allocated during this call is freed either way.
            gpl();
        }
        return result;
    }

    static agv()
    {
        gkv = new Dictionary<int, object>();
        gkw = new Dictionary<System.Reflection.MethodBase, DynamicMethod>();
    }

    /// <summary>
    /// Base of every stack value. Each conversion defaults to System.Convert on the boxed value, so
    /// a wrapper whose value cannot convert throws from Convert; subclasses override with direct
    /// casts.
    /// </summary>
    private abstract class ahd
    {
        public abstract agv.ahd __n3c0292d413be475d020510b6();

        public abstract object __n83e13aedb06130dd2e8234ae();

        public abstract void __n04ad9cdd502daabe14a28e67(object b);

        public virtual bool __n7f49685708a155fa59e5f666()
        {
            return false;
        }

        public virtual agv.ahe __n252401951640e0027cd33ff4()
        {
            throw new System.InvalidOperationException();
        }

        public virtual agv.ahd __ne85dfc5a2092f592a0915b5b()
        {
            return this;
        }

        public virtual System.Type __n62153f3e5a55a5f567790190()
        {
            throw new System.InvalidOperationException();
        }

        public virtual System.TypeCode __ncfe60f189bcf3fa6f28c9ff5()
        {
            throw new System.InvalidOperationException();
        }

        public virtual bool D9535AF6()
        {
            object value = __n83e13aedb06130dd2e8234ae();
            return System.Convert.ToBoolean(value);
        }

        public virtual sbyte __nf35f052e962ed1ab8c62b554()
        {
            object value = __n83e13aedb06130dd2e8234ae();
            return System.Convert.ToSByte(value);
        }

        public virtual short A38887A5()
        {
            object value = __n83e13aedb06130dd2e8234ae();
            return System.Convert.ToInt16(value);
        }

        public virtual int A733938C()
        {
            object value = __n83e13aedb06130dd2e8234ae();
            return System.Convert.ToInt32(value);
        }

        public virtual long __nd4febdde7b056ee63933b8c8()
        {
            object value = __n83e13aedb06130dd2e8234ae();
            return System.Convert.ToInt64(value);
        }

        public virtual char B957F402()
        {
            return System.Convert.ToChar(__n83e13aedb06130dd2e8234ae());
        }

        public virtual byte __nc1547cc15b46d4bd0a886f08()
        {
            object value = __n83e13aedb06130dd2e8234ae();
            return System.Convert.ToByte(value);
        }

        public virtual ushort __n477c1173eceee1d537f6e84d()
        {
            object value = __n83e13aedb06130dd2e8234ae();
            return System.Convert.ToUInt16(value);
        }

        public virtual uint __n6595ede006626714fefe10b6()
        {
            object value = __n83e13aedb06130dd2e8234ae();
            return System.Convert.ToUInt32(value);
        }

        public virtual ulong __ncfcd162724a2cbf82ba37faa()
        {
            object value = __n83e13aedb06130dd2e8234ae();
            return System.Convert.ToUInt64(value);
        }

        public virtual float FFCC5C55()
        {
            return System.Convert.ToSingle(__n83e13aedb06130dd2e8234ae());
        }

        public virtual double C659F331()
        {
            object value = __n83e13aedb06130dd2e8234ae();
            return System.Convert.ToDouble(value);
        }

        public override string ToString()
        {
            object value = __n83e13aedb06130dd2e8234ae();
            // A null value gives a null string instead of the empty string.
            if (value == null)
            {
                return null;
            }
            return System.Convert.ToString(value);
        }

        /// <summary>
        /// Only wrappers that override this give a native-sized integer; the base always throws.
        /// </summary>
        public virtual nint FDD14AC6()
        {
            throw new System.InvalidOperationException();
        }

        public virtual nuint __n5241cd6e728500497b7f9a62()
        {
            throw new System.InvalidOperationException();
        }

        public virtual object __n09d60e60b886350cf90f1d9c(System.Type b, bool c)
        {
            throw new System.InvalidOperationException();
        }

        protected ahd()
        {
        }
    }

    /// <summary>
    /// The TypeCode defaults to Empty here; concrete subclasses report their own code.
    /// </summary>
    private abstract class ahe : agv.ahd
    {
        public override agv.ahe __n252401951640e0027cd33ff4()
        {
            return this;
        }

        public override System.TypeCode __ncfe60f189bcf3fa6f28c9ff5()
        {
            return System.TypeCode.Empty;
        }

        protected ahe()
        {
        }
    }

    private sealed partial class ahf : agv.ahe
    {
        private int gtc;

        public ahf(int b)
        {
            gtc = b;
        }

        public override System.Type __n62153f3e5a55a5f567790190()
        {
            return typeof(int);
        }

        public override System.TypeCode __ncfe60f189bcf3fa6f28c9ff5()
        {
            return System.TypeCode.Int32;
        }

        /// <summary>
        /// Returns a new wrapper, so later changes to the copy do not touch this one.
        /// </summary>
        public override agv.ahd __n3c0292d413be475d020510b6()
        {
            return new agv.ahf(gtc);
        }

        public override object __n83e13aedb06130dd2e8234ae()
        {
            return gtc;
        }

        /// <summary>
        /// The input goes through Convert.ToInt32, which rounds and checks range, so an
        /// out-of-range value throws instead of wrapping.
        /// </summary>
        public override void __n04ad9cdd502daabe14a28e67(object b)
        {
            gtc = System.Convert.ToInt32(b);
        }

        public override bool D9535AF6()
        {
            return gtc != 0;
        }

        public override sbyte __nf35f052e962ed1ab8c62b554()
        {
            return (sbyte)gtc;
        }

        public override short A38887A5()
        {
            return (short)gtc;
        }

        public override int A733938C()
        {
            return gtc;
        }

        public override long __nd4febdde7b056ee63933b8c8()
        {
            return gtc;
        }

        public override char B957F402()
        {
            return (char)gtc;
        }

        public override byte __nc1547cc15b46d4bd0a886f08()
        {
            return (byte)gtc;
        }

        public override ushort __n477c1173eceee1d537f6e84d()
        {
            return (ushort)gtc;
        }

        public override uint __n6595ede006626714fefe10b6()
        {
            return (uint)gtc;
        }

        /// <summary>
        /// Goes through uint, so the value is zero-extended rather than sign-extended: -1 gives
        /// 4294967295, not ulong.MaxValue.
        /// </summary>
        public override ulong __ncfcd162724a2cbf82ba37faa()
        {
            return (uint)gtc;
        }

        public override float FFCC5C55()
        {
            return gtc;
        }

        public override double C659F331()
        {
            return gtc;
        }

        public override nint FDD14AC6()
        {
            return new System.IntPtr(gtc);
        }

        /// <summary>
        /// Also zero-extended through uint, e.g. -1 gives 0xFFFFFFFF.
        /// </summary>
        public override nuint __n5241cd6e728500497b7f9a62()
        {
            return new System.UIntPtr((uint)gtc);
        }

        /// <summary>
        /// Reinterprets the same bits as an unsigned wrapper, e.g. -1 becomes 4294967295.
        /// </summary>
        public override agv.ahd __ne85dfc5a2092f592a0915b5b()
        {
            return new agv.ahq((uint)gtc);
        }
    }
}
