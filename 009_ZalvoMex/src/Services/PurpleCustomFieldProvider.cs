using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Services;
using ZalvoMex.Handlers;
using ZalvoMex.Services.Contents;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ZalvoMex.Models;
using Formula.Services.Platform.Services.Data.Contents;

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
    }
}
