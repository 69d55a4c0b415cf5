using System;
using System.Collections.Concurrent;
using System.Reflection;

public partial class ObjectValues
{
    private partial class ObjectValue : StackValue
    {
        private static ConcurrentDictionary<Type, UnsafeCallback> typeCache = new ConcurrentDictionary<Type, UnsafeCallback>();

        internal unsafe delegate void UnsafeCallback(void* pointer);

        public override StackValue GetElement()
        {
            // Dispatch order is type, method, field, array; any other held value, including null,
            // falls through to InvalidOperationException.
            Type type = target as Type;
            if ((object)type != null)
            {
                return new ObjectValue(type.TypeHandle);
            }
            MethodBase methodBase = target as MethodBase;
            if (methodBase != null)
            {
                return new ObjectValue(methodBase.MethodHandle);
            }
            FieldInfo fieldInfo = target as FieldInfo;
            if (fieldInfo != null)
            {
                return new ObjectValue(fieldInfo.FieldHandle);
            }
            Array array = target as Array;
            if (array != null)
            {
                // An array yields its element count rather than a handle, wrapped in a different
                // StackValue subclass.
                return new Int32Value(array.Length);
            }
            throw new InvalidOperationException();
        }

        public override StackValue Clone()
        {
            return new ObjectValue(target);
        }

        public override object GetValue()
        {
            return target;
        }

        public override StackValue ConvertTo(Type type)
        {
            MethodBase methodBase;
            // A method converted to nint becomes its native entry point; every other pairing goes
            // through the shared Wrap conversion.
            if (type == typeof(nint) && (methodBase = target as MethodBase) != null)
            {
                return new IntPtrValue(methodBase.MethodHandle.GetFunctionPointer());
            }
            return StackValue.Wrap(target, type);
        }

        public override nint AsIntPtr()
        {
            MethodBase methodBase = target as MethodBase;
            if (methodBase != null)
            {
                // GetFunctionPointer gives the method's native entry address; any non-method value
                // throws instead.
                return methodBase.MethodHandle.GetFunctionPointer();
            }
            throw new InvalidOperationException();
        }

        public override void SetValue(object value)
        {
            // Unwraps an incoming wrapper so target holds the raw object rather than a wrapper
            // around it.
            StackValue obj = value as StackValue;
            if (obj != null)
            {
                value = obj.GetValue();
            }
            target = value;
        }
    }

    private sealed partial class ByteReader
    {
        private int position;

        private byte[] buffer;

        public byte ReadByte()
        {
            // Reads one byte and advances position; running past the array end throws
            // IndexOutOfRangeException.
            return buffer[position++];
        }
    }
}
