using System;
using System.Runtime.InteropServices;

namespace NETWORKLIST
{
    /// <summary>
    /// Windows Network List Manager (netlistmgr.h), declared here in place of the interop assembly
    /// that a COM reference to its type library generates on Windows; only what NetworkManager uses.
    /// </summary>
    [Flags]
    public enum NLM_CONNECTIVITY
    {
        NLM_CONNECTIVITY_DISCONNECTED = 0,
        NLM_CONNECTIVITY_IPV4_NOTRAFFIC = 0x1,
        NLM_CONNECTIVITY_IPV6_NOTRAFFIC = 0x2,
        NLM_CONNECTIVITY_IPV4_SUBNET = 0x10,
        NLM_CONNECTIVITY_IPV4_LOCALNETWORK = 0x20,
        NLM_CONNECTIVITY_IPV4_INTERNET = 0x40,
        NLM_CONNECTIVITY_IPV6_SUBNET = 0x100,
        NLM_CONNECTIVITY_IPV6_LOCALNETWORK = 0x200,
        NLM_CONNECTIVITY_IPV6_INTERNET = 0x400
    }

    /// <summary>
    /// The manager itself; NetworkManager calls none of its methods, it advises the events
    /// through the connection point.
    /// </summary>
    [ComImport, Guid("DCB00000-570F-4A9B-8D69-199FDBA5723B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INetworkListManager
    {
    }

    /// <summary>
    /// Sink advised on the manager's connection point.
    /// </summary>
    [ComImport, Guid("DCB00001-570F-4A9B-8D69-199FDBA5723B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INetworkListManagerEvents
    {
        void ConnectivityChanged(NLM_CONNECTIVITY newConnectivity);
    }

    /// <summary>
    /// The manager's COM class; new creates it through CoCreateInstance.
    /// </summary>
    [ComImport, Guid("DCB00C01-570F-4A9B-8D69-199FDBA5723B")]
    public class NetworkListManager
    {
    }
}
