using ZalvoMex.Models;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Holds the arguments, executable info and manifest needed to launch a game.
    /// </summary>
    public class GameExecuteContext : GameJobContext
    {
        private readonly GameArgumentsInfo _gameArgumentsInfo;
        private readonly GameExeFileInfo _gameExeFileInfo;
        private readonly Formula.Services.Platform.Data.AppConfigPurpleDataResult _manifest;
    }
}
