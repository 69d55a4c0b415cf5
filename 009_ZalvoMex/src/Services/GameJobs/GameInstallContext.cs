using ZalvoMex.Models;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Install context that adds installation options to the update context.
    /// </summary>
    public class GameInstallContext : GameUpdateContext
    {
        private readonly GameInstallationOptions _gameInstallationOptions;
    }
}
