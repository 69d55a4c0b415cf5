using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

public partial class BytecodeEmitter
{
    private void PushSizeOfType()
    {
        // The popped object must be a Type for the Sizeof emit below.
        object type = emitter.Pop().GetObject();
        // The false flag keeps size entries apart from other entries in the shared method cache
        // that use the same object.
        KeyValuePair<bool, object> key = new KeyValuePair<bool, object>(false, type);
        MethodBase method;
        if (!methodCache.TryGetValue(key, out method))
        {
            DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, typeof(int), null, typeof(BytecodeEmitter).Module, true);
            ILGenerator generator = dynamicMethod.GetILGenerator();
            generator.Emit(OpCodes.Sizeof, (Type)type);
            generator.Emit(OpCodes.Ret);
            method = dynamicMethod;
            // TryAdd leaves an existing entry in place if another caller stored one first; this
            // call still uses its own method.
            methodCache.TryAdd(key, method);
        }
        emitter.Push(new Int32Value((int)method.Invoke(null, null)));
    }

    private void PushLoadedOperand()
    {
        short index = source.ReadShortChecked();
        Operand operand = emitter.Fetch(index);
        emitter.Push(operand.Box());
    }

    private void PushResolvedMethod()
    {
        Operand methodOperand = emitter.Pop();
        Type type = (Type)emitter.Pop().GetObject();
        MethodBase method = (MethodBase)methodOperand.GetObject();
        ParameterInfo[] parameters = method.GetParameters();
        Type[] parameterTypes = new Type[parameters.Length];
        for (int index = 0; index < parameters.Length; index++)
        {
            parameterTypes[index] = parameters[index].ParameterType;
        }
        Type declaringType = method.DeclaringType;
        // Walks from the runtime type up toward the declaring type; if neither an override nor the
        // declaring type is found, the loop ends on null and the original method is pushed.
        while (type != null && type != declaringType)
        {
            MethodInfo candidate = type.GetMethod(method.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty | BindingFlags.SetProperty | BindingFlags.ExactBinding, null, parameterTypes, null);
            // GetBaseDefinition ties the candidate to this exact virtual slot, so a same-signature
            // method that hides rather than overrides is skipped.
            if (candidate != null && candidate.GetBaseDefinition() == method)
            {
                method = candidate;
                break;
            }
            type = type.BaseType;
        }
        emitter.Push(new ObjectOperand(method));
    }

    private void PushCombinedValue()
    {
        Operand right = emitter.Pop();
        Operand left = emitter.Pop();
        emitter.Push(LongValue.Divide2(left, right));
    }

    private void StoreOperand()
    {
        short index = source.ReadShortSingle();
        Operand value = emitter.Pop();
        emitter.ReadInto(index, value);
    }

    private void PushUlongSum()
    {
        Operand right = emitter.Pop();
        ulong first = emitter.Pop().AsUInt64();
        ulong second = right.AsUInt64();
        // The unsigned addition wraps on overflow in the default unchecked context, so the sum of
        // 2^64-1 and 2 becomes 1.
        emitter.Push(new LongValue((long)(first + second)));
    }

    private void PushReadLongs()
    {
        long value = source.ReadLongValue();
        emitter.Push(new LongValue(value));
    }

    private void PushMethodFromIndex()
    {
        int index = source.ReadInt32Backward();
        emitter.Push(new ObjectOperand(ResolveDynamicMember(index)));
    }

    private void PushCombinedOperands()
    {
        Operand right = emitter.Pop();
        Operand left = emitter.Pop();
        emitter.Push(Int32Value.MultiplyToLong(left, right));
    }

    private void PushConvertedOperand()
    {
        short index = source.ReadShortLoop();
        Operand operand = emitter.Fetch(index);
        emitter.Push(operand.Box());
    }

    private void PushDoubleAsLong2()
    {
        double value = emitter.Pop().AsDouble();
        // Casting through long keeps the bit pattern for negative values; the unsigned result is
        // cast back to long when pushed.
        ulong converted = (ulong)(long)value;
        // The bounds are exclusive and NaN fails both comparisons, so NaN and any value outside
        // the long range count as out of range.
        bool outOfRange = !(value > -9.223372036854778E+18) || !(value < 9.223372036854776E+18);
        emitter.Push(new CallOperation(new LongValue((long)converted), outOfRange ? 1270120732 : 0));
    }
}
