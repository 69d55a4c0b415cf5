/*
 * Shares one fetch of Purple's custom fields among all callers by caching the task itself until
 * Invalidate clears it. When the role option turns off the mobile configuration, the cached task
 * simply yields null.
 */
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Services;
using ZalvoMex.Handlers;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ZalvoMex.Models;

namespace ZalvoMex.Services
{
    /// <summary>
	/// 퍼플 커스텀 필드 제공자를 나타냅니다.
	/// </summary>
    public class PurpleCustomFieldProvider : IPurpleCustomFieldProvider
    {
        private readonly object _lock;

        private readonly ILogHandler _logHandler;

        private readonly IMaintenanceHandler _maintenanceHandler;
        private readonly IRoleOptionProvider _roleOptionProvider;

        /// <summary>
        /// 퍼플 사용자 정의 필드 작업을 나타냅니다.
        /// </summary>
        private Task<AppConfigPurpleDataResult> _purpleCustomFieldTask;

        public PurpleCustomFieldProvider(ILogHandler logHandler, IMaintenanceHandler maintenanceHandler, IRoleOptionProvider roleOptionProvider)
        {
            _lock = new object();
            _logHandler = logHandler;
            _maintenanceHandler = maintenanceHandler;
            _roleOptionProvider = roleOptionProvider;
        }

        /// <summary>
        /// 퍼플 앱 설정의 커스텀 필드를 한 번 가져와 보관합니다. 모바일 설정을 끄는 권한이면 가져오지 않고 null을 반환합니다.
        /// </summary>
        public Task<AppConfigPurpleDataResult> GetAsync()
        {
            lock (_lock)
            {
                if (_purpleCustomFieldTask == null)
                {
                    _logHandler.Debug("[PurpleCustomFieldProvider] the purple custom fields are fetched");
                    // The task is cached and not its result: a task that fails stays cached and is
                    // returned again until Invalidate.
                    _purpleCustomFieldTask = _roleOptionProvider.GetNoMobileConfig() ? Task.FromResult<AppConfigPurpleDataResult>(null) : _maintenanceHandler.GetPurpleMaintenanceAsync();
                }

                return _purpleCustomFieldTask;
            }
        }

        public void Invalidate()
        {
            lock (_lock)
            {
                // Only the cache is cleared; a task already handed out keeps running, and the next
                // GetAsync starts a new fetch.
                _purpleCustomFieldTask = null;
            }
        }
    }
}
