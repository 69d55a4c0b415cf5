/// <summary>
/// Holds per-session state: key material, counter, flags, status, ticks and a lock object, plus
/// nested server and connection classes, the latter extending the former.
/// </summary>
public class LicenseSession {
    private readonly int _sessionId; private KeyMaterial _key; private int _counter; private uint _flags; private LicenseStatus _status; private ulong _ticks; private readonly object _syncRoot; private readonly KeyMaterial _masterKey;
    public class ServerInfo {
        private string _address; private string _name;
        }
    public class ConnectionInfo : ServerInfo {
        private string _token; private byte[] _data; }
    }
