using System;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// 009's Crc32: the reflected 0xEDB88320 table, a register that starts at zero and an inverted
    /// result, through both of its entry points.
    /// </summary>
    public class Crc32Tests
    {
        [Theory]
        // Starting from zero gives 0xD202D277 here, not the common CRC-32 check value 0xCBF43926.
        [InlineData("123456789", 0xD202D277u)]
        // No bytes leave the register at zero, so the inverted result is all ones.
        [InlineData("", 0xFFFFFFFFu)]
        public void BothEntryPointsFollowTheSameRule(string text, uint expected)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            var handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                var pointer = handle.AddrOfPinnedObject();
                Assert.Equal(expected, Crc32.ComputeCrc32(pointer, (uint)bytes.Length));
                Assert.Equal(expected, Crc32.ComputeCrc(pointer, (uint)bytes.Length));
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
