public partial class ValueCodec {
    private sealed partial class ByteBuffer {
        /// <summary>
        /// Reads a variable-length integer at accumulator and moves accumulator past it. The top
        /// bits of the first byte choose a length of one, two or four bytes, and later bytes are
        /// less significant.
        /// </summary>
        public uint ReadPackedUInt() {
            uint b;
            byte a = buffer [accumulator];
            if ((a & 128) == 0)
            {
                b = (uint)(a & 127);
                accumulator += 1;
            }
            else if ((a & 64) == 0)
            {
                // For example, bytes 0x81 0x02 give (1 << 8) + 2 = 258.
                b = ((uint)(buffer [accumulator] & 63) << 8) + (uint)buffer [accumulator + 1];
                accumulator += 2;
            }
            else
            {
                // Keeps the low five bits of the first byte, then adds three whole bytes.
                b = ((uint)(buffer [accumulator] & 31) << 24) + ((uint)buffer [accumulator + 1] << 16) + ((uint)buffer [accumulator + 2] << 8) + (uint)buffer [accumulator + 3];
                accumulator += 4;
            }
            return b;
        }

        public byte ReadByte() {
            return buffer[accumulator++];
        }
    }
}
