/*
 * Writes a value into the unmanaged memory at address, choosing how to store it by targetType, and
 * reads raw 16- and 32-bit unsigned values back from that memory. Wrapped values are resolved
 * first. Non-primitive value types are marshalled as structures, listed primitives are converted
 * and stored through a typed pointer, and anything else throws. A separate byte reader returns its
 * buffer one byte at a time, advancing position after each read.
 */
using System;
using System.Runtime.InteropServices;

public partial class ArithmeticValues { private sealed partial class ElementWrapper : StackValue {
        public override unsafe void SetValue(object a) {
            StackValue wrapper = a as StackValue;
            if (wrapper != null) {
                // A wrapped value is first resolved against targetType, so the value written is
                // the wrapped element's value and not the wrapper object itself.
                a = wrapper.ResolveWrapper(targetType).GetValue();
            }

            // Structs, enums, decimal and primitives with TypeCode.Object such as IntPtr take the
            // marshalling path; an int is primitive with TypeCode.Int32, so it goes to the switch
            // instead.
            if (targetType.IsValueType && !(targetType.IsPrimitive && Type.GetTypeCode(targetType) != TypeCode.Object)) {
                // fDeleteOld is false, so whatever the target memory held before is overwritten
                // without being freed first.
                Marshal.StructureToPtr(a, address, false);
                return;
            }

            System.TypeCode typeCode = Type.GetTypeCode(targetType);
            // Each Convert call throws on a value outside the target range, such as 300 for Byte;
            // strings and other reference types fall through to the default case.
            switch (typeCode) {
                case TypeCode.Boolean:
                    *(bool*)(void*)address = Convert.ToBoolean(a);
                    return;
                case TypeCode.Byte:
                    *(byte*)(void*)address = Convert.ToByte(a);
                    return;
                case TypeCode.Char:
                    *(char*)(void*)address = Convert.ToChar(a);
                    return;
                case TypeCode.Double:
                    *(double*)(void*)address = Convert.ToDouble(a);
                    return;
                case TypeCode.Int16:
                    *(short*)(void*)address = Convert.ToInt16(a);
                    return;
                case TypeCode.Int32:
                    *(int*)(void*)address = Convert.ToInt32(a);
                    return;
                case TypeCode.Int64:
                    *(long*)(void*)address = Convert.ToInt64(a);
                    return;
                case TypeCode.SByte:
                    *(sbyte*)(void*)address = Convert.ToSByte(a);
                    return;
                case TypeCode.Single:
                    *(float*)(void*)address = Convert.ToSingle(a);
                    return;
                case TypeCode.UInt16:
                    *(ushort*)(void*)address = Convert.ToUInt16(a);
                    return;
                case TypeCode.UInt32:
                    *(int*)(void*)address = (int)Convert.ToUInt32(a);
                    return;
                case TypeCode.UInt64:
                    *(long*)(void*)address = (long)Convert.ToUInt64(a);
                    return;
                default:
                    // Types with no case here are rejected instead of being written.
                    throw new ArgumentException();
            }
        }
        public override unsafe ushort ToUInt16() {
            // The two bytes at address are read as ushort whatever targetType is, so a stored
            // Int16 or Char comes back as its raw bits.
            return *(ushort*)(void*)address;
        }

        public override unsafe uint ToUInt322() {
            return *(uint*)(void*)address;
        }

        private unsafe delegate void PointerCallback(void* source, void* p1);
    } private sealed partial class ByteReader { private int position; private byte[] buffer; public byte ReadByte() { return this.buffer[this.position++]; } }; }
