using System;
using System.Runtime.InteropServices;

namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    /// <summary>
    /// The shell's PROPERTYKEY (a property set and the id of a property in it), written here in
    /// place of WindowsAPICodePack's, which is not to be had; only what NativeMethods uses.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct PropertyKey
    {
        private readonly Guid _formatId;
        private readonly int _propertyId;

        public PropertyKey(Guid formatId, int propertyId)
        {
            _formatId = formatId;
            _propertyId = propertyId;
        }
    }
}
