/// <summary>
/// Holds key material, a stream cipher and an attempt counter with a fixed limit.
/// </summary>
public class LicenseValidator {
    private readonly KeyMaterial _keyMaterial; private readonly StreamCipher _cipher; private int _attempts; private readonly int _maxAttempts; }
