using Microsoft.Win32;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Reads and writes per-game registry values.
    /// </summary>
    public class GameRegistryHandler
    {
        /// <summary>
        /// Registry value name marking whether a game has been run before.
        /// </summary>
        private const string IsFirstRun = "IsFirstRun";
    }
}
