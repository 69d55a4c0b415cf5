using System.Collections.ObjectModel;
using System.Windows.Input;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using ZalvoMex.Managers;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.PurpleOn;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// 멀티 플레이 화면 뷰모델입니다.
    /// </summary>
    public class MultiPlayViewModel : CALVENIXViewModelBase
    {
        private readonly IGameCharacterManager _gameCharacterManager;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly IGameUserCharacterHandler _gameUserCharacterHandler;
        private readonly IGameUserContext _gameUserContext;
        private readonly IGameUserProvider _gameUserProvider;
        private readonly IIdentificationService _identificationService;
        private readonly ILogHandler _logHandler;
        private readonly INavigateService _navigateService;
        private readonly IProgressContextManager _progressContextManager;
        private readonly IPurpleOnAccountSyncService _purpleOnAccountSyncService;
        private readonly ISubUserInfoService _subUserInfoService;

        /// <summary>
        /// Set on dispose so late events do not update a view that is gone.
        /// </summary>
        private bool _disposed;

        private GameInfo _gameInfo;

        /// <summary>
        /// The game user flag and the multi account flag together decide which buttons show.
        /// </summary>
        private bool _hasGameUser;

        private bool _hasMultiAccount;

        /// <summary>
        /// Tooltip text for managing multiplayer accounts.
        /// </summary>
        private string _multiplayManagementTooltipText;

        private ObservableCollection<GameUser> _multiPlayUsers;

        private IProgressContext _progressContext;

        private bool _showButton;

        private IUpdateStatusContext _updateStatusContext;

        private ICommand viewGameButtonClickedCommand;

        private ICommand multiAccountButtonClickedCommand;

        private ICommand changeTitleClickedCommand;

        private ICommand checkedPlayCommand;
    }
}
