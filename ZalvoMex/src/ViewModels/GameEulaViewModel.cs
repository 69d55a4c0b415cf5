/*
 * Shows one or two terms documents and records the user's consent to them. InitializeAsync stores
 * the user, terms type, app group, target ids and two callbacks, then loads the documents. The
 * load ends in GetInfoFailure when the manager returns none, in DownloadFailure when any
 * document's file is missing, and otherwise shows the first and optional second document and runs
 * the displayed callback. AgreeAsync sends the consent only from the Loaded or ConsentFailure
 * state with the needed boxes checked; on success it runs the agree callback, completes true and
 * closes the adorner. InitializeAsync must run before the commands are used, since they read the
 * fields it sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Formula.Services.Platform.Data;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.SignIn;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    public class GameEulaViewModel : CALVENIXViewModelBase
    {
        private readonly INavigateService _navigateService;
        private readonly ITermsFileManager _termsFileManager;
        private readonly ILogHandler _logHandler;

        private TermsInfo _termsInfo;

        private TermsType _termsType;

        private IEnumerable<string> _targetTermsIds;

        private string _appGroupCode;

        private IPurpleUser _user;

        private EulaStatus _eulaStatus;

        private string _title;

        private TermsInfo _secondTermsInfo;

        private string _termsTitle;

        private string _secondTermsTitle;

        private bool _termsChecked;

        private bool _secondTermsChecked;

        private Action _onAgreeAction;

        private Action _onDisplayedAction;

        private readonly ICommand getHelpCommand;

        private readonly ICommand dontAgreeCommand;

        private readonly ICommand retryAllCommand;

        private readonly ICommand _agreeCommand;

        /// <summary>
        /// True once the user agreed, false when the screen closed before.
        /// </summary>
        private readonly TaskCompletionSource<bool> _completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        /// <summary>
        /// The commands are created here but read _targetTermsIds, _user and _appGroupCode, which
        /// are set only by InitializeAsync.
        /// </summary>
        public GameEulaViewModel(INavigateService navigateService, ITermsFileManager termsFileManager, ILogHandler logHandler)
        {
            _navigateService = navigateService;
            _termsFileManager = termsFileManager;
            _logHandler = logHandler;
            retryAllCommand = CommandFactory.Create(ct => LoadAsync());
            _agreeCommand = CommandFactory.Create(ct => AgreeAsync());
            // Declining only closes the adorner; Completion turns false through OnClosed, not
            // here.
            dontAgreeCommand = CommandFactory.Create(() => _navigateService.CloseAdorner());
        }

        public EulaStatus EulaStatus { get => _eulaStatus; private set => this.RaiseAndSetIfChanged(ref _eulaStatus, value); }

        public TermsInfo TermsInfo { get => _termsInfo; private set => this.RaiseAndSetIfChanged(ref _termsInfo, value); }

        /// <summary>
        /// Null when only one document is to be agreed to.
        /// </summary>
        public TermsInfo SecondTermsInfo { get => _secondTermsInfo; private set => this.RaiseAndSetIfChanged(ref _secondTermsInfo, value); }

        public bool TermsChecked { get => _termsChecked; set => this.RaiseAndSetIfChanged(ref _termsChecked, value); }

        public bool SecondTermsChecked { get => _secondTermsChecked; set => this.RaiseAndSetIfChanged(ref _secondTermsChecked, value); }

        /// <summary>
        /// Loads the documents again, after any failure.
        /// </summary>
        public ICommand RetryAllCommand => retryAllCommand;

        /// <summary>
        /// Records the user's consent once every shown document is checked; the agree action runs after it.
        /// </summary>
        public ICommand AgreeCommand => _agreeCommand;

        /// <summary>
        /// Closes the screen without agreeing.
        /// </summary>
        public ICommand DontAgreeCommand => dontAgreeCommand;

        /// <summary>
        /// True once the user agreed (after the agree action), false when the screen closed before.
        /// </summary>
        public Task<bool> Completion => _completion.Task;

        public override void OnClosed() => _completion.TrySetResult(false);

        /// <summary>
        /// The user's terms of the type, for the app group; the documents load at once.
        /// </summary>
        public Task InitializeAsync(IPurpleUser user, TermsType termsType, string appGroupCode, IEnumerable<string> targetTermsIds, Action onAgreeAction, Action onDisplayedAction)
        {
            _user = user;
            _termsType = termsType;
            _appGroupCode = appGroupCode;
            // A null sequence throws ArgumentNullException here. The array snapshot is the same
            // set of ids later sent with the consent.
            _targetTermsIds = targetTermsIds.ToArray();
            _onAgreeAction = onAgreeAction;
            _onDisplayedAction = onDisplayedAction;
            // The first load's task is returned so the caller can await the documents being shown.
            return LoadAsync();
        }

        private async Task LoadAsync()
        {
            EulaStatus = EulaStatus.Loading;
            var termsInfos = await _termsFileManager.GetTermsInfosAsync(_targetTermsIds);
            // Both a null result and an empty array count as a failure to get the terms
            // information.
            if (termsInfos == null || termsInfos.Length == 0)
            {
                EulaStatus = EulaStatus.GetInfoFailure;
                return;
            }

            // One null entry or one missing file fails the whole load; File.Exists returns false
            // for a null path.
            if (termsInfos.Any(x => x == null || !File.Exists(x.DocumentPath)))
            {
                _logHandler.Debug($"[GameEulaViewModel] {_appGroupCode}: a terms document is missing");
                EulaStatus = EulaStatus.DownloadFailure;
                return;
            }

            // Only the first two documents are shown, yet consent is sent for every target id. For
            // example, with three ids the third document is never displayed.
            TermsInfo = termsInfos[0];
            // ElementAtOrDefault gives null when there is only one document, which removes the
            // second checkbox's requirement in AgreeAsync.
            SecondTermsInfo = termsInfos.ElementAtOrDefault(1);
            EulaStatus = EulaStatus.Loaded;
            _onDisplayedAction?.Invoke();
        }

        private async Task AgreeAsync()
        {
            // && binds tighter than ||. The method returns when the state is neither Loaded nor
            // ConsentFailure, or the first box is unchecked, or a second document exists and its
            // box is unchecked. ConsentFailure is allowed so that agreeing can be retried after a
            // failed send.
            if (EulaStatus != EulaStatus.Loaded && EulaStatus != EulaStatus.ConsentFailure || !TermsChecked || SecondTermsInfo != null && !SecondTermsChecked)
            {
                return;
            }

            // On failure the state changes to ConsentFailure, and the user can press agree again.
            if (!await _user.TermsConsentService.UpdateConsentAsync(_appGroupCode, _targetTermsIds))
            {
                EulaStatus = EulaStatus.ConsentFailure;
                return;
            }

            _onAgreeAction?.Invoke();
            // The completion source runs continuations asynchronously, so code awaiting Completion
            // does not run inside this call ahead of CloseAdorner.
            _completion.TrySetResult(true);
            _navigateService.CloseAdorner();
        }
    }
}
