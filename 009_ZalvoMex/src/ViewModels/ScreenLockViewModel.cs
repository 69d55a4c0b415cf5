using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using MvvmDialogs;
using ZalvoMex.Constants;
using ZalvoMex.Constants.Strings;
using ZalvoMex.Core.Util;
using ZalvoMex.Handlers;
using ZalvoMex.Messages;
using ZalvoMex.Models;
using ZalvoMex.Models.Enums;
using ZalvoMex.Models.GameModels;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Newsets.View;
using ZalvoMex.Services;
using ZalvoMex.Services.ContextSupplier;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Views;
using ZalvoMex.Views.Dialogs;
using ReactiveUI;
using Splat;
using ZalvoMex.Services.AccountPool;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.LocalApi;
using ZalvoMex.Services.Mapping;
using ZalvoMex.Services.Validation;
using ZalvoMex.Services.View.OverlayHost;
using Formula.View.Converter;
using Formula.Domain.Notices;
using Formula.View.Core;
using Formula.Infrastructure.ApplicationInsights;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// 스크린락 기본 모델 클래스
    /// </summary>
    public class ScreenLockViewModel : CALVENIXViewModelBase
    {
        /// <summary>
        /// Unlock attempts allowed before the unlock flow stops, at most 10.
        /// </summary>
        private const int UnlockTriedCountLimit = 10;
        private readonly IAppInsights _appInsights;

        private readonly AppManager _appManager;

        /// <summary>
        /// Regexes used to reject PINs with consecutive or repeated digits.
        /// </summary>
        private readonly Regex _consecutiveRegex;

        private readonly IDialogService _dialogService;

        private readonly IAdornerHostViewModel _hostScreen;

        private readonly INavigateService _navigateService;

        private readonly IPurpleZoneAgentService _purpleZoneAgentService;

        private readonly Regex _repeatedRegex;

        private string _password;

        private string _passwordMismatchMessage;
        /// <summary>
        /// Counts failed unlock attempts against UnlockTriedCountLimit.
        /// </summary>
        private int _unlockTriedCount;
        private readonly ICommand _authenticateCommand;
        private readonly ICommand _exitCommand;
        private readonly ICommand _restartCommand;
        /// <summary>
        /// Shared screen lock state that this view model reads.
        /// </summary>
        private readonly ScreenLockContext _screenLockContext;
    }
}
