/*
 * Event data carrying an array of network connectivity values.
 */
using System;
using ZalvoMex.Managers;

namespace ZalvoMex.Events
{
    public class NetworkConnectivityEventArgs : EventArgs
    {
        public NetworkConnectivity[] Connectivities;
    }
}
