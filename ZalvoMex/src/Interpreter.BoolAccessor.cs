/*
 * Holds a bool on the evaluation stack, exposing it to arithmetic as 1 or 0 and accepting either a
 * StackValue or a plain convertible object on assignment.
 */
using System;

public partial class Interpreter
{
    private sealed class BoolAccessor : NumericValue
    {
        private bool value;

        public override int AsInt32()
        {
            return value ? 1 : 0;
        }

        public override StackValue Duplicate()
        {
            // The copy is an IntMessage holding 1 or 0, not another BoolAccessor.
            return new IntMessage(AsInt32());
        }

        public override void SetValue(object obj)
        {
            var convertible = obj as StackValue;
            if (convertible != null)
            {
                value = convertible.ToBoolean();
                return;
            }

            value = System.Convert.ToBoolean(obj);
        }

        public override object GetValue()
        {
            return value;
        }

        public BoolAccessor(bool obj)
        {
            value = obj;
        }
    }
}
