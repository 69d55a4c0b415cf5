/*
 * Declares a self-update service that starts and stops an update for a switch version and takes a
 * stage version through UpdateStage; starting yields the update service and whether the update is
 * mandatory.
 */
using System.Threading.Tasks;
using ZalvoMex.Networks;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;

namespace ZalvoMex.Services.SelfUpdate
{
    public class SwitchSelfUpdateStartResult
    {
        private readonly IPurpleUpdateService _purpleUpdateService;
        private readonly bool _isMandatory;
    }

    public interface ISwitchSelfUpdateService
    {
        Task<SwitchSelfUpdateStartResult> StartAsync(int? switchVersion);

        Task StopAsync();

        void UpdateStage(int? switchVersion);
    }

    public class SwitchSelfUpdateService : SelfUpdateServiceBase, ISwitchSelfUpdateService
    {
        private readonly IGamePlayManager _gamePlayManager;
        private readonly IPurpleLauncherManager _purpleLauncherManager;
        /// <summary>
        /// Lock object kept with _pendingStageVersion.
        /// </summary>
        private readonly object _pendingStageSync;
        private int? _pendingStageVersion;
    }
}
