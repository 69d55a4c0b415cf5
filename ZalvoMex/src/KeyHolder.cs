/// <summary>
/// Holds a single byte-array key field that can be reassigned.
/// </summary>
public class KeyHolder {
    private byte[] _key; }
