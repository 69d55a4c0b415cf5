/// <summary>
/// Keeps a key, two uint state arrays, a stream position and an index.
/// </summary>
public class StreamCipher {
    private byte[] _key; private uint[] _stateA; private uint[] _stateB; private long _position; private int _index; }
