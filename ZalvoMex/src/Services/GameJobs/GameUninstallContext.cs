/*
 * Holds an uninstall job's force flag and keep pattern on top of the shared job context; the base
 * always gets UpdateMode.None.
 */
namespace ZalvoMex.Services.GameJobs
{
    public class GameUninstallContext : GameJobContext
    {
        private readonly bool _isForceUninstall;
        /// <summary>
        /// Null unless the caller passes a pattern.
        /// </summary>
        private readonly string _keepFilePattern;

        public GameUninstallContext(Formula.Data.Game.GameInfo gameInfo, bool isForceUninstall, string keepFilePattern = null)
            : base(gameInfo, ZalvoMex.Models.UpdateMode.None)
        {
            _isForceUninstall = isForceUninstall;
            _keepFilePattern = keepFilePattern;
        }

        public bool IsForceUninstall => _isForceUninstall;

        public string KeepFilePattern => _keepFilePattern;
    }
}
