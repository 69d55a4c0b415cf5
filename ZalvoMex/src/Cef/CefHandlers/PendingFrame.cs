/*
 * One frame waiting to be handled: its size, the edges of its dirty rectangle, the queued and
 * new-bitmap flags, and the handle of its source buffer.
 */
using System.Runtime.InteropServices;

namespace ZalvoMex.Cef.CefHandlers
{
    internal sealed class PendingFrame
    {
        public bool Queued;
        public bool CreateNewBitmap;
        public int Width;
        public int Height;
        public int DirtyLeft;
        public int DirtyTop;
        public int DirtyRight;
        public int DirtyBottom;
        public SafeHandle SourceBuffer;
    }
}
