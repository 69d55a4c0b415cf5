/*
 * Decodes a Type from a byte-encoded signature by walking the data array with a shared position
 * cursor. ReadType skips prefix codes, maps one element code to a Type, and recurses for pointer
 * and array element types. Value-type codes go through ResolveTypeToken, which turns a compressed
 * coded index into a token for Module.ResolveType. ReadByte and ReadCompressedUInt both advance
 * the cursor, so calls must consume the bytes in the order they are laid out.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class MemoryReader
{
    private sealed partial class SignatureReader
    {
        /// <summary>
        /// Values are the element codes read from the signature; the Type each one yields is set
        /// only by the switch in ReadType.
        /// </summary>
        private enum ElementKind
        {
            End = 0,
            Boolean = 1,
            Char = 2,
            SByte = 3,
            Byte = 4,
            UInt8 = 5,
            Int16 = 6,
            UInt16 = 7,
            UInt32 = 8,
            Int64 = 9,
            Long = 10,
            Single = 11,
            Float = 12,
            Double = 13,
            String = 14,
            Pointer = 15,
            ByReference = 16,
            ValueType = 17,
            Decimal = 18,
            DateTime = 19,
            TimeSpan = 20,
            GenericInstance = 21,
            Version = 22,
            TypedReference = 23,
            IntPtr = 24,
            Tuple = 25,
            Reserved = 26,
            FunctionPointer = 27,
            Interface = 28,
            SzArray = 29,
            RequiredModifier = 31,
            OptionalModifier = 32,
            Sentinel = 65,
            Pinned = 69
        }

        public SignatureReader(byte[] data)
        {
            this.data = data;
        }

        public Type ReadType(Module module)
        {
            bool isByRef = false;
            ElementKind kind;

            // Consumes prefix codes until a plain element code is reached; any number of by-ref,
            // modifier, sentinel or pinned prefixes may come first.
            while (true)
            {
                kind = (ElementKind)ReadByte();
                if (kind == ElementKind.ByReference)
                {
                    isByRef = true;
                    continue;
                }
                if (kind == ElementKind.RequiredModifier || kind == ElementKind.OptionalModifier)
                {
                    // A modifier is followed by a compressed token that is read and discarded, so
                    // modifiers never change the resulting type.
                    ReadCompressedUInt();
                    continue;
                }
                if (kind == ElementKind.Sentinel || kind == ElementKind.Pinned)
                    continue;
                break;
            }

            // Steps back over the byte that ended the loop so it is read again through the
            // compressed decoder; a code under 0x80 decodes to the same value in one byte.
            position -= 1;
            kind = (ElementKind)(int)ReadCompressedUInt();

            Type type;
            switch (kind)
            {
                // A code of 0 yields null instead of a type.
                case ElementKind.End:
                    type = null;
                    break;
                case ElementKind.Boolean:
                    type = typeof(void);
                    break;
                case ElementKind.Char:
                    type = typeof(bool);
                    break;
                case ElementKind.SByte:
                    type = typeof(char);
                    break;
                case ElementKind.Byte:
                    type = typeof(sbyte);
                    break;
                case ElementKind.UInt8:
                    type = typeof(byte);
                    break;
                case ElementKind.Int16:
                    type = typeof(short);
                    break;
                case ElementKind.UInt16:
                    type = typeof(ushort);
                    break;
                case ElementKind.UInt32:
                    type = typeof(int);
                    break;
                case ElementKind.Int64:
                    type = typeof(uint);
                    break;
                case ElementKind.Long:
                    type = typeof(long);
                    break;
                case ElementKind.Single:
                    type = typeof(ulong);
                    break;
                case ElementKind.Float:
                    type = typeof(float);
                    break;
                case ElementKind.Double:
                    type = typeof(double);
                    break;
                case ElementKind.String:
                    type = typeof(string);
                    break;
                case ElementKind.Pointer:
                    // The pointed-to type follows directly, so the bytes 15, 8 give int*.
                    type = ReadType(module).MakePointerType();
                    break;
                case ElementKind.ValueType:
                case ElementKind.Decimal:
                    // Codes 17 and 18 are both followed by a coded index naming the type.
                    type = ResolveTypeToken(module);
                    break;
                case ElementKind.IntPtr:
                    type = typeof(IntPtr);
                    break;
                case ElementKind.Tuple:
                    type = typeof(UIntPtr);
                    break;
                case ElementKind.Interface:
                    type = typeof(object);
                    break;
                case ElementKind.SzArray:
                    type = ReadType(module).MakeArrayType();
                    break;
                default:
                    // Any code not listed, such as 19 to 23, stops decoding with a COMException
                    // carrying a fixed HRESULT.
                    throw new COMException(null, unchecked((int)0x80130DD3));
            }

            // The by-ref flag from the prefix loop wraps the final type last, so the bytes 16, 8
            // give int by reference.
            if (isByRef)
                type = type.MakeByRefType();
            return type;
        }

        private Type ResolveTypeToken(Module module)
        {
            uint encoded = ReadCompressedUInt();
            uint table;
            // The low two bits pick the table prefix and the remaining bits are the row.
            switch (encoded & 3)
            {
                case 0:
                    table = 0x02000000;
                    break;
                case 1:
                    table = 0x01000000;
                    break;
                case 2:
                    table = 0x1B000000;
                    break;
                default:
                    table = 0;
                    break;
            }
            // For example, encoded 9 has low bits 1 and row 2, giving token 0x01000002; low bits 3
            // leave the table part at zero.
            return module.ResolveType((int)(table | (encoded >> 2)));
        }

        public byte ReadByte()
        {
            return data[position++];
        }

        public uint ReadCompressedUInt()
        {
            byte first = data[position];
            uint value;
            // A clear top bit means a one-byte value from 0 to 127.
            if ((first & 0x80) == 0)
            {
                value = (uint)(first & 0x7F);
                position += 1;
            }
            else if ((first & 0x40) == 0)
            {
                // The bit pattern 10 in the top bits gives a two-byte value: 0x81 0x02 decodes to
                // (1 << 8) + 2 = 258.
                value = (uint)(((first & 0x3F) << 8) + data[position + 1]);
                position += 2;
            }
            else
            {
                // Otherwise four bytes are read, keeping the low five bits of the first byte as
                // the most significant bits.
                value = (uint)(((first & 0x1F) << 24)
                    + (data[position + 1] << 16)
                    + (data[position + 2] << 8)
                    + data[position + 3]);
                position += 4;
            }
            return value;
        }
    }
}
