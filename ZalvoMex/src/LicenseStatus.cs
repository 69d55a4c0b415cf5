/*
 * Status codes are distinct powers of two, with Success as zero.
 */
using System;

[Serializable]
public enum LicenseStatus {
    Success = 0,
    BadHwid = 32,
    RunningTimeOver = 16,
    DateExpired = 8,
    MaxBuildExpired = 64,
    Blacklisted = 4,
    Corrupted = 1,
    Invalid = 2
}
