/*
 * A reactive benchmark service built on the progress context manager, the PurpleBox service, the
 * module service, the dialog message service and a log handler. The service references are
 * readonly. The benchmark dialog status, the running app group code and the module service context
 * are mutable state that can change during the life of the service.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using ArtCore.Core.Constants.Agent;
using ArtCore.Core.Constants.Agent.Inside;
using ArtCore.Core.Constants.Agent.Interface;
using ArtCore.Core.Interface.Agent;
using ArtCore.Ext.Agent.Inside.Configurations;
using ArtCore.Ext.Agent.Inside.Requests;
using ArtCore.Infra.Common;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.Services.Platform.Standalones;
using Newtonsoft.Json;
using ZalvoMex.Core.Constants;
using ZalvoMex.Extensions;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Platform;
using ZalvoMex.Services.MultiSession;
using ZalvoMex.Services.PurpleBox;
using ZalvoMex.Services.UI;
using ZalvoMex.ViewModels.Common;
using ReactiveUI;
using Splat;
using ZalvoMex.Services.PurpleBox.DTO;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 퍼플 벤치마크 서비스 구현 클래스
    /// 사용 전 Setup Method 호출 필요
    /// </summary>
    public class BenchmarkService : ReactiveObject, IBenchmarkService
    {
        #region Fields

        // Services
        private readonly IProgressContextManager _progressContextManager;

        private readonly IPurpleBoxService _purpleBoxService;

        private readonly IModuleService _moduleService;

        private readonly IDialogMessageService _dialogMessageService;
        private readonly ILogHandler _logHandler;
        /// <summary>
        /// Mutable status of the benchmark dialog, changed as the service works.
        /// </summary>
        private BenchmarkDialogStatus _benchmarkDialogStatus;

        /// <summary>
        /// App group code kept as mutable state. It is null until assigned.
        /// </summary>
        private string _runningAppGroupCode;

        /// <summary>
        /// Not readonly, so the module service context can be replaced after construction.
        /// </summary>
        private IModuleServiceContext _moduleServiceContext;

        #endregion Fields
    }
}
