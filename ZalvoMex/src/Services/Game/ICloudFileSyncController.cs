namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Syncs a game's saved files with the cloud. Written because the run and the progress view
    /// name it; nothing calls a member yet, and no implementation is in the build.
    /// </summary>
    public interface ICloudFileSyncController
    {
    }
}
