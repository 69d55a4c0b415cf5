/// <summary>
/// Wraps one reassignable byte array of key material.
/// </summary>
public class KeyMaterial {
    private byte[] _bytes; }
