/*
 * Decodes one type from a metadata signature blob held in data, reading forward from the cursor
 * length, and maps it to a runtime Type. ResolveType first skips sentinel, pinned and
 * custom-modifier prefixes and notes a by-ref prefix. It then switches on the element type,
 * recursing for pointers and single-dimension arrays and resolving class or value-type tokens
 * through the given Module. ReadByte supplies the prefix bytes and advances the shared cursor.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class StackMachine
{
    private sealed partial class BufferState
    {
        public Type ResolveType(Module module)
        {
            // Set by a by-ref prefix before the element type and applied only once the whole type
            // is resolved, so a by-ref prefix followed by an int array yields int[]& rather than
            // an array of by-ref ints.
            bool byRef = false;
            while (true)
            {
                byte prefix = ReadByte();
                // Sentinel and pinned markers carry no operand and do not change the resulting
                // Type, so they are dropped.
                if (prefix == 0x41 || prefix == 0x45)
                {
                    continue;
                }
                if (prefix == 0x10)
                {
                    byRef = true;
                    continue;
                }
                // Custom modifiers are followed by a type token, which is read and discarded so
                // the cursor lands on the next signature byte.
                if (prefix == 0x1F || prefix == 0x20)
                {
                    ReadCompressedUInt();
                    continue;
                }
                // The byte was not a prefix, so the cursor steps back one to let it be re-read as
                // the element type.
                length--;
                break;
            }

            ElementType elementType = (ElementType)ReadCompressedUInt();
            Type type;
            switch (elementType)
            {
                case (ElementType)0x00:
                    type = null;
                    break;
                case (ElementType)0x01:
                    type = typeof(void);
                    break;
                case (ElementType)0x02:
                    type = typeof(bool);
                    break;
                case ElementType.Char:
                    type = typeof(char);
                    break;
                case (ElementType)0x04:
                    type = typeof(sbyte);
                    break;
                case (ElementType)0x05:
                    type = typeof(byte);
                    break;
                case (ElementType)0x06:
                    type = typeof(short);
                    break;
                case ElementType.UInt16:
                    type = typeof(ushort);
                    break;
                case (ElementType)0x08:
                    type = typeof(int);
                    break;
                case (ElementType)0x09:
                    type = typeof(uint);
                    break;
                case ElementType.Int64:
                    type = typeof(long);
                    break;
                case (ElementType)0x0B:
                    type = typeof(ulong);
                    break;
                case (ElementType)0x0C:
                    type = typeof(float);
                    break;
                case (ElementType)0x0D:
                    type = typeof(double);
                    break;
                case (ElementType)0x0E:
                    type = typeof(string);
                    break;
                case (ElementType)0x0F:
                    // The pointee type follows the pointer byte and is read recursively, with its
                    // own prefixes.
                    type = ResolveType(module).MakePointerType();
                    break;
                case (ElementType)0x11:
                case ElementType.Class:
                    {
                        // TypeDefOrRef coded index: the low two bits pick the table and the rest
                        // is the row. For example, 0x09 has tag 1 and row 2, giving token
                        // 0x01000002.
                        uint encoded = ReadCompressedUInt();
                        uint table;
                        switch (encoded & 3u)
                        {
                            case 0:
                                table = 0x02000000u;
                                break;
                            case 1:
                                table = 0x01000000u;
                                break;
                            case 2:
                                table = 0x1B000000u;
                                break;
                            default:
                                // Tag 3 names no table for this index and, like an unknown element
                                // type, raises a COMException with a fixed HRESULT.
                                throw new COMException(null, -2146233785);
                        }
                        type = module.ResolveType((int)table | (int)(encoded >> 2));
                        break;
                    }
                case ElementType.IntPtr:
                    type = typeof(IntPtr);
                    break;
                case ElementType.UIntPtr:
                    type = typeof(UIntPtr);
                    break;
                case (ElementType)0x1C:
                    type = typeof(object);
                    break;
                case ElementType.SingleDimArray:
                    // The array's element type follows directly and is resolved recursively before
                    // the array type is built.
                    type = ResolveType(module).MakeArrayType();
                    break;
                default:
                    throw new COMException(null, -2146233785);
            }

            if (byRef)
            {
                type = type.MakeByRefType();
            }
            return type;
        }

        /// <summary>
        /// Returns the byte at the cursor and advances it by one. Reading past the end of data
        /// throws from the array index.
        /// </summary>
        public byte ReadByte()
        {
            int position = length;
            length = position + 1;
            return data[position];
        }
    }
}
