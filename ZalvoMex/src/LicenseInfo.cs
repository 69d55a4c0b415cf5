/*
 * Serializable record of license fields: user, e-mail, dates, running time, data and status.
 */
using System;

[Serializable]
public class LicenseInfo {
    public int RunningTime; public string UserName; public DateTime Expires; public DateTime MaxBuild; public byte[] UserData; public string EMail; public LicenseStatus State; }
