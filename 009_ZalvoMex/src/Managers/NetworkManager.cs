using System;
using System.Runtime.InteropServices.ComTypes;
using Formula.Core.Extensions;
using Formula.Core.Handlers;
using Formula.Core.Logging;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using ZalvoMex.Events;
using ZalvoMex.Services;

namespace ZalvoMex.Managers
{
    public enum NetworkConnectivity
    {
        /// <summary>
        /// Ordered from no connectivity up to internet access for each IP family.
        /// </summary>
        Disconnected = 0,
        IpV4NoTraffic = 1,
        IpV6NoTraffic = 2,
        IpV4Subnet = 3,
        IpV4LocalNetwork = 4,
        IpV4Internet = 5,
        IpV6Subnet = 6,
        IpV6LocalNetwork = 7,
        IpV6Internet = 8
    }

    public sealed class NetworkManager : IDisposable, NETWORKLIST.INetworkListManagerEvents
    {
        private readonly IConnectionPoint _connectionPoint;
        /// <summary>
        /// Advise cookie; it is needed to unadvise the connection point when disposing.
        /// </summary>
        private readonly int _cookie;
        private readonly TimeSpan _defaultTimeout;
        private readonly Guid _eventGuid;
        private readonly IFreeApiService _freeApiService = null;
        private readonly ILogHandler _logHandler;

        private readonly NETWORKLIST.INetworkListManager _networkListManager = null;

        /// <summary>
        /// One-element buffer reused for each connectivity read.
        /// </summary>
        private readonly NETWORKLIST.NLM_CONNECTIVITY[] _nlmConnectivity = new NETWORKLIST.NLM_CONNECTIVITY[1];

        private bool _disposed;

        private EventHandler<NetworkConnectivityEventArgs> _networkConnectivityChanged;
    }
}
