using System;
using System.Runtime.InteropServices;
using Formula.Core.Logging;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Messages;
using ZalvoMex.ViewModels;
using ReactiveUI;

namespace ZalvoMex.Helpers.Proxy
{
    /// <summary>
    /// Values follow the WinINet access type constants; 2 is unused.
    /// </summary>
    internal enum InternetOpenType : int
    {
        PreConfig = 0,
        Direct = 1,
        Proxy = 3,
        PreConfigWithNoAutoProxy = 4
    }

    internal struct InternetProxyInfo
    {
        public InternetOpenType AccessType;
        public string ProxyAddress;
        public string ProxyBypass;
    }

    internal class ProxyConfigHelper
    {
        /// <summary>
        /// WinINet option id for querying the current proxy settings.
        /// </summary>
        private const uint InternetOptionProxy = 38;

        /// <summary>
        /// Call it first with a zero buffer to learn the needed length, then again with a buffer of
        /// that size.
        /// </summary>
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetQueryOption(
            IntPtr hInternet,
            uint dwOption,
            IntPtr lpBuffer,
            ref int lpdwBufferLength);
    }
}
