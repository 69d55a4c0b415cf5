/*
 * Wraps an arbitrary object reference on the evaluation stack, with special handling for
 * reflection objects. A MethodBase target can be turned into a native function pointer. GetElement
 * maps Type, MethodBase and FieldInfo targets to their runtime handles, and arrays to their
 * length. On assignment, a StackValue argument is unwrapped to its underlying value before it is
 * stored.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;

public partial class Interpreter
{
    private class ObjectValue : StackValue
    {
        internal unsafe delegate void UnsafeCallback(void* p0);
        private object target;
        private static ConcurrentDictionary<Type, UnsafeCallback> typeCache = new ConcurrentDictionary<Type, UnsafeCallback>();

        public override IntPtr AsNativeInt()
        {
            var method = target as MethodBase;

            if (method != null)
                return method.MethodHandle.GetFunctionPointer();

            // Only method targets have a function pointer; any other target type is rejected.
            throw new InvalidOperationException();
        }

        public override StackValue GetElement()
        {
            var type = target as Type;
            if (type != null)
                return new ObjectValue(type.TypeHandle);

            var method = target as MethodBase;
            if (method != null)
                return new ObjectValue(method.MethodHandle);

            var field = target as FieldInfo;
            if (field != null)
                return new ObjectValue(field.FieldHandle);

            var array = target as Array;
            // Arrays yield their element count as an integer stack value.
            if (array != null)
                return new IntMessage(array.Length);

            throw new InvalidOperationException();
        }

        public override object GetValue()
        {
            return target;
        }

        public override StackValue Duplicate()
        {
            // The new wrapper shares the same object reference, but a later SetValue on one
            // wrapper does not change what the other holds.
            return new ObjectValue(target);
        }

        public override void SetValue(object obj)
        {
            StackValue convertible;
            convertible = obj as StackValue;
            if (convertible != null)
                obj = convertible.GetValue();

            target = obj;
        }

        public override StackValue WrapType(Type type)
        {
            // A method target asked for as IntPtr becomes its function pointer; every other
            // request goes through StackValue.WrapValue.
            if (type == typeof(IntPtr))
            {
                var method = target as MethodBase;
                if (method != null)
                    return new ArithmeticOperations(method.MethodHandle.GetFunctionPointer());
            }

            return StackValue.WrapValue(target, type);
        }

        public ObjectValue(object o)
        {
            target = o;
        }
    }
}
