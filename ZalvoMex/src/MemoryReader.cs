/*
 * Reads values through MemoryMap at the shared position cursor and advances it past each read;
 * only the single-byte read updates the running checksum.
 */
using System;

public partial class MemoryReader
{
    private sealed partial class ValueSource : ReaderBase
    {
        public unsafe long ReadInt64()
        {
            long value = *(long*)(void*)(IntPtr)MemoryMap.GetAddress(position);
            position += 8u;
            return value;
        }

        public unsafe uint ReadUIntFromBytes()
        {
            // Returns one byte zero-extended to uint, so results stay within 0 to 255.
            byte value = *(byte*)(void*)(IntPtr)MemoryMap.GetAddress(position);
            position++;
            checksum ^= value;
            return value;
        }

        public unsafe long ReadLongValue()
        {
            long value = *(long*)(void*)(IntPtr)MemoryMap.GetAddress(position);
            position += 8u;
            return value;
        }
    }
}
