/*
 * Shows the messages of a shared context as the panel's list, and keeps the panel's buttons off
 * for a delay after it shows. Conversations starts as a copy of context.Messages and is reloaded
 * in full on the UI thread whenever the context's collection changes, with HasMessage following
 * its count. ButtonEnableTrigger pushes false into a one-value replay subject and starts a
 * five-second DispatcherTimer. The timer's tick stops it and pushes true, and a view subscribing
 * later still receives the latest value.
 */
using System;
using System.Collections.Specialized;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using System.Windows.Threading;
using DynamicData.Binding;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Services;
using ZalvoMex.Services.PurpleOn;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    public class PurpleOnViewModel : CALVENIXViewModelBase
    {
        private const int ButtonEnableDelaySeconds = 5;

        private readonly DispatcherTimer _buttonEnableDelayTimer;

        /// <summary>
        /// Replays only the latest value; until the trigger first runs, subscribers receive
        /// nothing.
        /// </summary>
        private readonly ReplaySubject<bool> _canButtonEnable;

        private readonly ILogHandler _logHandler;
        private readonly IPurpleOnService _purpleOnService;
        private readonly LanguageChangedHandler _languageChangedHandler;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGameDataService _gameDataService;

        private bool _hasMessage;

        private readonly PurpleOnContext _context;

        private readonly IObservableCollection<PurpleOnNotification> _conversations;

        private ICommand openCommand;

        private ICommand executeCommand;

        private ICommand linkCommand;

        private ICommand buttonEnableTrigger;

        public PurpleOnViewModel(ILogHandler logHandler, IPurpleOnService purpleOnService, LanguageChangedHandler languageChangedHandler,
                                 IGameInfoManager gameInfoManager, IGameDataService gameDataService, PurpleOnContext context)
        {
            _logHandler = logHandler;
            _purpleOnService = purpleOnService;
            _languageChangedHandler = languageChangedHandler;
            _gameInfoManager = gameInfoManager;
            _gameDataService = gameDataService;
            _context = context;
            _canButtonEnable = new ReplaySubject<bool>(1);
            // The first copy of the messages; later changes arrive through the subscription below.
            _conversations = new ObservableCollectionExtended<PurpleOnNotification>(context.Messages);
            // Set on the field directly, so construction raises no change notification.
            _hasMessage = _conversations.Count > 0;
            // Created here, so it ticks on the dispatcher of the thread that builds the view
            // model.
            _buttonEnableDelayTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(ButtonEnableDelaySeconds) };
            _buttonEnableDelayTimer.Tick += (sender, e) =>
            {
                // Stopped on its first tick, so each trigger produces exactly one true.
                _buttonEnableDelayTimer.Stop();
                _canButtonEnable.OnNext(true);
            };
            buttonEnableTrigger = CommandFactory.Create(() =>
            {
                // The buttons turn off at once and turn on again only when the timer ticks.
                _canButtonEnable.OnNext(false);
                _buttonEnableDelayTimer.Start();
            });
            // The agent's notifications reach the context off the UI thread; the panel follows them on it.
            Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                          h => ((INotifyCollectionChanged)context.Messages).CollectionChanged += h,
                          h => ((INotifyCollectionChanged)context.Messages).CollectionChanged -= h)
                      .ObserveOn(RxApp.MainThreadScheduler)
                      .Subscribe(_ =>
                      {
                          // The whole list is replaced with the context's current messages instead
                          // of applying each change one by one.
                          _conversations.Load(_context.Messages);
                          HasMessage = _conversations.Count > 0;
                      });
        }

        public IObservableCollection<PurpleOnNotification> Conversations => _conversations;

        public bool HasMessage { get => _hasMessage; private set => this.RaiseAndSetIfChanged(ref _hasMessage, value); }

        /// <summary>
        /// False while the buttons wait out their delay after the panel shows, then true.
        /// </summary>
        public IObservable<bool> CanButtonEnable => _canButtonEnable;

        /// <summary>
        /// The panel shows: the buttons turn on after the delay.
        /// </summary>
        public ICommand ButtonEnableTrigger => buttonEnableTrigger;
    }
}
