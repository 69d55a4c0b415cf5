/*
 * Reads a fixed 16-byte header from unmanaged memory into four fields. Format comes from the low
 * byte of the first int, and height, width and depth are the ints at byte offsets 4, 8 and 12.
 */
using System;

public partial class ValueConverter
{
    private sealed class Cursor
    {
        private int Width;

        private int Height;

        private int Depth;

        private byte Format;

        public int GetHeight()
        {
            return Height;
        }

        public uint GetFormat()
        {
            return Format;
        }

        public int GetWidth()
        {
            return Width;
        }

        public int GetDepth()
        {
            return Depth;
        }

        public unsafe Cursor(IntPtr ptr)
        {
            int* p = (int*)ptr.ToPointer();
            // Only the low byte survives the cast; for example, a stored 258 yields Format 2.
            Format = (byte)*p;
            Height = *(int*)((byte*)p + 4);
            Width = *(int*)((byte*)p + 8);
            Depth = *(int*)((byte*)p + 12);
        }
    }
}
