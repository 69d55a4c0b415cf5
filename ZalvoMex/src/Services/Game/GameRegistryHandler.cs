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

        /// <summary>
        /// Marks under the game's uninstall key whether its next run is its first.
        /// </summary>
        public void SetIsFirstRun(Formula.Data.Game.GameInfo gameInfo, bool isFirstRun)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(GameUninstallRegistryService.GetSubKey(gameInfo)))
            {
                key.SetValue(IsFirstRun, isFirstRun ? 1 : 0);
            }
        }
    }
}
