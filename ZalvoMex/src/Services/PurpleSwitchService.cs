using System;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services
{
    /// <summary>
    /// _latestSwitchVer is nullable, so a result can carry no version at all.
    /// </summary>
    public class SwitchUpdateCheckResult
    {
        private readonly bool _isNeedUpdate;
        private readonly int? _latestSwitchVer;

        public SwitchUpdateCheckResult(bool isNeedUpdate, int? latestSwitchVer)
        {
            _isNeedUpdate = isNeedUpdate;
            _latestSwitchVer = latestSwitchVer;
        }

        /// <summary>
        /// Whether this launcher switches to the latest switch version.
        /// </summary>
        public bool IsNeedUpdate => _isNeedUpdate;

        public int? LatestSwitchVer => _latestSwitchVer;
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

        public PurpleSwitchService(ILogHandler logHandler, IPurpleCustomFieldProvider purpleCustomFieldProvider, IPurpleLauncherManager purpleLauncherManager,
            IRoleOptionProvider roleOptionProvider)
        {
            _logHandler = logHandler;
            _purpleCustomFieldProvider = purpleCustomFieldProvider;
            _purpleLauncherManager = purpleLauncherManager;
            _random = new Random();
            _roleOptionProvider = roleOptionProvider;
        }

        /// <summary>
        /// The launcher switches to the latest switch version that the custom fields name when the
        /// random draw falls within the switch rate; never while the user's roles stop the
        /// self-update, nor while a newer version of the launcher waits to be started.
        /// </summary>
        public async Task<SwitchUpdateCheckResult> CheckSwitchUpdateAsync()
        {
            var customField = await _purpleCustomFieldProvider.GetAsync().ConfigureAwait(false);
            var latestSwitchVer = customField?.SwitchVersion;
            if (latestSwitchVer == null || _roleOptionProvider.GetNoSelfUpdate() || !_purpleLauncherManager.IsLatestVersion())
            {
                return new SwitchUpdateCheckResult(false, latestSwitchVer);
            }

            int draw;
            lock (_random)
            {
                draw = _random.Next(100);
            }

            _logHandler.Debug($"[PurpleSwitchService] switch version {latestSwitchVer}: draw {draw}, rate {customField.SwitchRate}");
            return new SwitchUpdateCheckResult(draw < customField.SwitchRate, latestSwitchVer);
        }
    }
}
