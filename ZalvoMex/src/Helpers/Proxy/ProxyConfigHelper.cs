/*
 * Reads the system's proxy settings through WinINet's InternetQueryOption and marshals them into
 * InternetProxyInfo. It makes two calls: one to learn the size and one to fill the buffer.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Messages;
using ZalvoMex.ViewModels;
using ReactiveUI;

namespace ZalvoMex.Helpers.Proxy
{
    internal enum InternetOpenType : int
    {
        PreConfig = 0,
        Direct = 1,
        Proxy = 3,
        PreConfigWithNoAutoProxy = 4
    }

    /// <summary>
    /// Sequential with the Auto charset, so the two strings are read as pointers to platform-width
    /// text and copied into managed strings.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct InternetProxyInfo
    {
        public InternetOpenType AccessType;
        public string ProxyAddress;
        public string ProxyBypass;
    }

    internal class ProxyConfigHelper
    {
        private const uint InternetOptionProxy = 38;

        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetQueryOption(
            IntPtr hInternet,
            uint dwOption,
            IntPtr lpBuffer,
            ref int lpdwBufferLength);

        /// <summary>
        /// The proxy settings of the system, as WinINet holds them.
        /// </summary>
        public static InternetProxyInfo GetProxyInfo()
        {
            int length = 0;
            // With a null buffer the call sets length to the bytes needed. Its result is not
            // checked, because only length matters here.
            InternetQueryOption(IntPtr.Zero, InternetOptionProxy, IntPtr.Zero, ref length);
            IntPtr buffer = Marshal.AllocHGlobal(length);
            try
            {
                if (!InternetQueryOption(IntPtr.Zero, InternetOptionProxy, buffer, ref length))
                {
                    // SetLastError on the import lets Win32Exception pick up the error code of
                    // this call.
                    throw new Win32Exception();
                }
                return Marshal.PtrToStructure<InternetProxyInfo>(buffer);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
