using System;
using System.Collections.Concurrent;
using System.Reflection;

public partial class C0AA438C
{
    private partial class aov : A9956332
    {
        private static ConcurrentDictionary<Type, ark> EFBC5F9A = new ConcurrentDictionary<Type, ark>();

        internal unsafe delegate void ark(void* pointer);

        public override A9956332 E1AA320F()
        {
            // Dispatch order is type, method, field, array; any other held value, including null,
            // falls through to InvalidOperationException.
            Type type = E734CC1D as Type;
            if ((object)type != null)
            {
                return new aov(type.TypeHandle);
            }
            MethodBase methodBase = E734CC1D as MethodBase;
            if (methodBase != (MethodBase)null)
            {
                return new aov(methodBase.MethodHandle);
            }
            FieldInfo fieldInfo = E734CC1D as FieldInfo;
            if (fieldInfo != (FieldInfo)null)
            {
                return new aov(fieldInfo.FieldHandle);
            }
            Array array = E734CC1D as Array;
            if (array != null)
            {
                // An array yields its element count rather than a handle, wrapped in a different
                // A9956332 subclass.
                return new E8146FBD(array.Length);
            }
            throw new InvalidOperationException();
        }

        public override A9956332 __nc25a245ee283027d86d86e74()
        {
            return new aov(E734CC1D);
        }

        public override object EFB969B7()
        {
            return E734CC1D;
        }

        public override A9956332 DFA8D125(Type type)
        {
            MethodBase methodBase;
            // A method converted to nint becomes its native entry point; every other pairing goes
            // through the shared D8146CB0 conversion.
            if (type == typeof(nint) && (methodBase = E734CC1D as MethodBase) != (MethodBase)null)
            {
                RuntimeMethodHandle methodHandle = methodBase.MethodHandle;
                return new CD907B35(methodHandle.GetFunctionPointer());
            }
            return A9956332.D8146CB0(E734CC1D, type);
        }

        public override nint __n5eb4b5d96f04a4a0f20094a1()
        {
            RuntimeMethodHandle methodHandle;
            MethodBase methodBase = E734CC1D as MethodBase;
            if (methodBase != (MethodBase)null)
            {
                methodHandle = methodBase.MethodHandle;
                // GetFunctionPointer gives the method's native entry address; any non-method value
                // throws instead.
                return methodHandle.GetFunctionPointer();
            }
            throw new InvalidOperationException();
        }

        public override void __n8eef623ae0f6d8c280e1c011(object value)
        {
            // Unwraps an incoming wrapper so E734CC1D holds the raw object rather than a wrapper
            // around it.
            A9956332 obj = value as A9956332;
            if (obj != null)
            {
                value = obj.EFB969B7();
            }
            E734CC1D = value;
        }
    }

    private sealed partial class aph
    {
        private int kce;

        private byte[] B1913999;

        public byte kcf()
        {
            // Reads one byte and advances kce; running past the array end throws
            // IndexOutOfRangeException.
            return B1913999[kce++];
        }
    }
}
