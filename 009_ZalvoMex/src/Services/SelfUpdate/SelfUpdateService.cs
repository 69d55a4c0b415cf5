using Formula.Core;
using Formula.Core.Handlers;
using Formula.Data.Game;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Purple;
using ZalvoMex.Services.UpdateSystem;
using System;
using System.Reactive.Linq;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Self Update에 대한 서비스입니다.
    /// 최초에 확인이 필요한 <see cref="UpdateRequestType.Check"/>로 체크를 하여 Minor/Major 업데이트를 체크 합니다.
    /// 그 이후에는 Major/Minor 각각의 요청만 체크하여 업데이트를 합니다.
    /// </summary>
    public sealed class SelfUpdateService : SelfUpdateServiceBase, IDisposable, ISelfUpdateService
	{
        #region Private Fields
        /// <summary>
        /// Schedules later update checks; _scheduleTimer holds the current schedule so it can be
        /// disposed.
        /// </summary>
        private readonly ISchedulingService _schedulingService;
        private readonly IProgressContextManager _progressContextManager;
        private readonly IGamePlayMonitor _gamePlayMonitor;
        private IDisposable _scheduleTimer;
        #endregion
    }
}
