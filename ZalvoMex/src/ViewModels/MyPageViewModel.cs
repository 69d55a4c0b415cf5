/*
 * Backs the user's own page: the coin balance, profile nickname and thumbnail, the account list,
 * and a logout command. Each OnOpened pushes into a subject whose throttled requests run
 * GetCoinBalanceAndProfileAsync one at a time, in order. Results are applied on the UI thread by
 * ShowCoinBalanceAndProfile, which raises the change notifications that the read-only properties
 * cannot raise themselves. A failed read yields nulls, so the balance falls back to its
 * placeholder and the profile fields are cleared. Logout sends a ChangeAccountMessage with no
 * user.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.Windows.Input;
using Formula.Services.Platform.Data;
using Formula.View.Core;
using MvvmDialogs;
using ZalvoMex.Cef;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Messages;
using ZalvoMex.Services.WebService;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    public class MyPageViewModel : CALVENIXViewModelBase
    {
        private const int CouponBoxPopupWidth = 480;
        private const int CouponBoxPopupHeight = 720;
        /// <summary>
        /// Shown before a balance arrives and whenever it cannot be read.
        /// </summary>
        private const string DefaultCoinBalance = "-";
        /// <summary>
        /// Refresh requests this close together make one call. The code names no time: the launcher's own choice.
        /// </summary>
        private static readonly TimeSpan CoinRefreshThrottle = TimeSpan.FromMilliseconds(300);

        private readonly ChromiumWebBrowserManager _chromiumWebBrowserManager;
        private readonly Subject<Unit> _coinRefreshRequests = new Subject<Unit>();
        private readonly IDialogService _dialogService;
        private readonly Formula.Services.Log.Handlers.ILogHandler _logHandler;
        private readonly IMainUserInfoService _mainUserInfoService;
        private readonly INavigationViewContext _navigationViewContext;
        private readonly IPurpleBoxService _purpleBoxService;
        private readonly IWebContentsController _webContentsController;

        private string _coinBalance;

        private bool _hasPurpleId;

        private bool _hasPurpleProfileNickName;

        private string _purpleProfileId;

        private string _purpleProfileNickName;

        private System.Windows.Media.Imaging.BitmapImage _purpleProfileThumbnail;

        private ICommand loginCommand;

        private ICommand logoutCommand;

        private ICommand customerSupportCommand;

        private ICommand couponCommand;

        private ICommand purplePiCommand;

        private readonly AccountListViewModel accountListViewModel;

        private ICommand copyPurpleIdCommand;

        private ICommand attendEventCommand;

        private ICommand foundDeclarationCommand;

        private ICommand foundWithdrawalCommand;

        private ICommand purpleCenterCommand;

        public MyPageViewModel(ChromiumWebBrowserManager chromiumWebBrowserManager, IDialogService dialogService, Formula.Services.Log.Handlers.ILogHandler logHandler, IMainUserInfoService mainUserInfoService,
                               INavigationViewContext navigationViewContext, IPurpleBoxService purpleBoxService, IWebContentsController webContentsController, AccountListViewModel accountListViewModel)
        {
            _chromiumWebBrowserManager = chromiumWebBrowserManager;
            _dialogService = dialogService;
            _logHandler = logHandler;
            _mainUserInfoService = mainUserInfoService;
            _navigationViewContext = navigationViewContext;
            _purpleBoxService = purpleBoxService;
            _webContentsController = webContentsController;
            this.accountListViewModel = accountListViewModel;
            // Set on the field directly, so the page starts with the placeholder without raising a
            // notification.
            _coinBalance = DefaultCoinBalance;
            // Throttle passes a request on only after 300 ms without another, so opens at 0, 100
            // and 200 ms lead to one fetch at about 500 ms. Concat runs the fetches one after
            // another so results arrive in request order. ObserveOn moves the result onto the UI
            // thread before the properties change.
            _coinRefreshRequests.Throttle(CoinRefreshThrottle)
                                .Select(_ => Observable.FromAsync(GetCoinBalanceAndProfileAsync)).Concat()
                                .ObserveOn(RxApp.MainThreadScheduler)
                                .Subscribe(x => ShowCoinBalanceAndProfile(x.Item1, x.Item2));
        }

        /// <summary>
        /// The saved accounts the user can switch to.
        /// </summary>
        public AccountListViewModel AccountListViewModel => accountListViewModel;

        public string CoinBalance => _coinBalance;

        public string PurpleProfileNickName => _purpleProfileNickName;

        public bool HasPurpleProfileNickName => _hasPurpleProfileNickName;

        public System.Windows.Media.Imaging.BitmapImage PurpleProfileThumbnail => _purpleProfileThumbnail;

        /// <summary>
        /// Each opening of the page asks for the signed-in user's coin balance and profile.
        /// </summary>
        public override void OnOpened() => _coinRefreshRequests.OnNext(Unit.Default);

        /// <summary>
        /// Signs the user out: the shell ends the session and shows the sign-in.
        /// </summary>
        public ICommand LogoutCommand => logoutCommand ?? (logoutCommand = CommandFactory.Create(() => MessageBus.Current.SendMessage(new ChangeAccountMessage())));

        /// <summary>
        /// The main user's coin balance and profile from the platform; none when they can't be read.
        /// </summary>
        private async Task<Tuple<CoinBalanceInfo, PurpleProfileInfoResponse>> GetCoinBalanceAndProfileAsync()
        {
            try
            {
                // A null MainUser makes the next line throw, and that exception is caught below
                // like any other.
                var user = UserContext.MainUser;
                // The balance is read first, then the profile; if either call fails, both are
                // discarded.
                return Tuple.Create(await user.GetCoinBalanceAsync(), await user.GetPurpleProfileAsync());
            }
            catch (Exception e)
            {
                _logHandler.WriteError($"[MyPageViewModel] coin balance and profile: {e.Message}");
                // Both values become null, which ShowCoinBalanceAndProfile turns into the
                // placeholder and an empty profile.
                return Tuple.Create<CoinBalanceInfo, PurpleProfileInfoResponse>(null, null);
            }
        }

        private void ShowCoinBalanceAndProfile(CoinBalanceInfo coinBalance, PurpleProfileInfoResponse profile)
        {
            // The property name is passed because these properties have no setter. The "N0" format
            // uses the current culture: 12345 shows as "12,345" under en-US.
            this.RaiseAndSetIfChanged(ref _coinBalance, coinBalance?.Balance.ToString("N0") ?? DefaultCoinBalance, nameof(CoinBalance));
            this.RaiseAndSetIfChanged(ref _purpleProfileNickName, profile?.Nickname, nameof(PurpleProfileNickName));
            // An empty or missing nickname counts as none.
            this.RaiseAndSetIfChanged(ref _hasPurpleProfileNickName, !string.IsNullOrEmpty(profile?.Nickname), nameof(HasPurpleProfileNickName));
            // A thumbnail is made only from a non-empty URL; otherwise it is null.
            this.RaiseAndSetIfChanged(ref _purpleProfileThumbnail, string.IsNullOrEmpty(profile?.ProfileImageUrl)
                ? null : new System.Windows.Media.Imaging.BitmapImage(new Uri(profile.ProfileImageUrl)), nameof(PurpleProfileThumbnail));
        }
    }
}
