/*
 * Listens to the Windows Network List Manager for connectivity changes through a COM connection
 * point and republishes them as NetworkConnectivityChanged events. The constructor creates the
 * manager, finds the connection point for INetworkListManagerEvents and registers this object, so
 * COM calls ConnectivityChanged with each new flag set. Dispose unregisters with the stored cookie
 * and drops all subscribers. Each event carries every NetworkConnectivity whose flag is set,
 * translated through ConnectivityFlags by index.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using Formula.Core.Extensions;
using Formula.Core.Handlers;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using ZalvoMex.Events;
using ZalvoMex.Services;
using static NETWORKLIST.NLM_CONNECTIVITY;

namespace ZalvoMex.Managers
{
    /// <summary>
    /// Each value's number is also its index in NetworkManager.ConnectivityFlags; renumbering or
    /// reordering the members breaks that translation.
    /// </summary>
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
        /// <summary>
        /// Kept in a field because FindConnectionPoint takes the GUID by ref.
        /// </summary>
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

        /// <summary>
        /// The flag of each NetworkConnectivity, in the order of its values.
        /// </summary>
        private static readonly NETWORKLIST.NLM_CONNECTIVITY[] ConnectivityFlags =
        {
            NLM_CONNECTIVITY_DISCONNECTED, NLM_CONNECTIVITY_IPV4_NOTRAFFIC, NLM_CONNECTIVITY_IPV6_NOTRAFFIC,
            NLM_CONNECTIVITY_IPV4_SUBNET, NLM_CONNECTIVITY_IPV4_LOCALNETWORK, NLM_CONNECTIVITY_IPV4_INTERNET,
            NLM_CONNECTIVITY_IPV6_SUBNET, NLM_CONNECTIVITY_IPV6_LOCALNETWORK, NLM_CONNECTIVITY_IPV6_INTERNET
        };

        /// <summary>
        /// Subscribes to the Windows network list manager's connectivity events.
        /// </summary>
        public NetworkManager(ILogHandler logHandler, IFreeApiService freeApiService)
        {
            _logHandler = logHandler;
            _freeApiService = freeApiService;
            _networkListManager = (NETWORKLIST.INetworkListManager)new NETWORKLIST.NetworkListManager();
            _eventGuid = typeof(NETWORKLIST.INetworkListManagerEvents).GUID;
            ((IConnectionPointContainer)_networkListManager).FindConnectionPoint(ref _eventGuid, out _connectionPoint);
            // Advise gives COM a reference to this object; the connection point keeps calling it
            // until Dispose unregisters it.
            _connectionPoint.Advise(this, out _cookie);
        }

        public event EventHandler<NetworkConnectivityEventArgs> NetworkConnectivityChanged
        {
            add => _networkConnectivityChanged += value;
            remove => _networkConnectivityChanged -= value;
        }

        /// <summary>
        /// Passes the set flags on as connectivities; no flag at all is Disconnected.
        /// </summary>
        public void ConnectivityChanged(NETWORKLIST.NLM_CONNECTIVITY newConnectivity)
        {
            _nlmConnectivity[0] = newConnectivity;
            _logHandler.Debug($"Network connectivity changed: {newConnectivity}");
            // The disconnected flag is zero, so it can never pass a bitwise test; that is why
            // index 0 is skipped and handled by the equality check. For example, IPv4 internet
            // plus IPv6 no-traffic bits give [IpV6NoTraffic, IpV4Internet], in enum order.
            var connectivities = newConnectivity == NLM_CONNECTIVITY_DISCONNECTED
                ? new[] { NetworkConnectivity.Disconnected }
                : Enumerable.Range(1, ConnectivityFlags.Length - 1).Where(i => (newConnectivity & ConnectivityFlags[i]) != 0).Select(i => (NetworkConnectivity)i).ToArray();
            _networkConnectivityChanged?.Invoke(this, new NetworkConnectivityEventArgs { Connectivities = connectivities });
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            // Unadvise needs the cookie that Advise returned; the _disposed flag keeps a second
            // Dispose from unregistering the same cookie twice.
            _connectionPoint.Unadvise(_cookie);
            _networkConnectivityChanged = null;
        }
    }
}
