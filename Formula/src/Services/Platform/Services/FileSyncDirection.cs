namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Which copy of a save file wins when the cloud's and the PC's conflict.
    /// </summary>
    public enum FileSyncDirection
    {
        FromCloudToPC,
        FromPCToCloud
    }
}
