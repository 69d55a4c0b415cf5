using System;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using ZalvoMex.Networks;

namespace ZalvoMex.Services
{
    /// <summary>
    /// _latestSwitchVer is nullable, so a result can carry no version at all.
    /// </summary>
    public class SwitchUpdateCheckResult
    {
        private readonly bool _isNeedUpdate;
        private readonly int? _latestSwitchVer;
    }

    public interface IPurpleSwitchService
    {
        Task<SwitchUpdateCheckResult> CheckSwitchUpdateAsync();
    }

    public class PurpleSwitchService : IPurpleSwitchService
    {
        private readonly ILogHandler _logHandler;
        private readonly IPurpleCustomFieldProvider _purpleCustomFieldProvider;
        private readonly IPurpleLauncherManager _purpleLauncherManager;
        /// <summary>
        /// One Random is kept per instance, so repeated checks draw from a single generator instead
        /// of reseeding on each call.
        /// </summary>
        private readonly Random _random;
        private readonly IRoleOptionProvider _roleOptionProvider;
    }
}
