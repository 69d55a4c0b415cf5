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

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// In-app notification panel whose buttons turn on after a delay.
    /// </summary>
    public class PurpleOnViewModel : CALVENIXViewModelBase
    {
        /// <summary>
        /// Buttons stay off for 5 seconds after showing to avoid accidental clicks.
        /// </summary>
        private const int ButtonEnableDelaySeconds = 5;

        private readonly DispatcherTimer _buttonEnableDelayTimer;

        /// <summary>
        /// A replay subject, so late subscribers still get the current enabled state.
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
    }
}
