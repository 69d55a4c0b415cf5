/*
 * Tracks which game of a group the game controls act on, and whether the settings view and the
 * build list are open. Setting GroupId picks the game context's selected game when it belongs to
 * that group, and otherwise the group's GameDataInfo from the game info manager, which is null for
 * an unknown group. A selection-change handler, subscribed in the constructor and removed in
 * DisposeManagedResource, switches GameInfo to a newly selected game of the same group.
 */
using System;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using ZalvoMex.Managers;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ReactiveUI;

namespace ZalvoMex.ViewModels 
{
    public class GameControlViewModel : CALVENIXViewModelBase
    {
        private readonly IGameContext _gameContext;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly ILogHandler _logHandler;
        private readonly IGameSettingStorageService _gameSettingStorageService;

        private bool _isOpenGameSettingView;

        private bool _isOpenGameBuildList;

        private GameInfo _gameInfo;

        private GroupId _groupId;

        private EventHandler<GameInfo> _gameInfoCanUpdateChanged;

        public GameControlViewModel(IGameContext gameContext, IGameInfoManager gameInfoManager, ILogHandler logHandler, IGameSettingStorageService gameSettingStorageService)
        {
            _gameContext = gameContext;
            _gameInfoManager = gameInfoManager;
            _logHandler = logHandler;
            _gameSettingStorageService = gameSettingStorageService;
            // The context holds this handler until DisposeManagedResource removes it, so the view
            // model must be disposed to stop receiving selections.
            _gameContext.CurrentSelectedGameInfoChanged += OnCurrentSelectedGameInfoChanged;
        }

        /// <summary>
        /// The group the controls are for; its game is the one selected in it, else its first.
        /// </summary>
        public GroupId GroupId
        {
            get => _groupId;
            set
            {
                // GameInfo is recomputed even when the group is unchanged.
                this.RaiseAndSetIfChanged(ref _groupId, value);
                var selected = _gameContext.SelectedGameInfo;
                // Example: the selected game belongs to group G and GroupId is set to G, so the
                // selected game is used. If GroupId is set to H, H's GameDataInfo is used, or null
                // when the manager does not know H.
                GameInfo = selected != null && Equals(selected.GroupId, value) ? selected : _gameInfoManager.GetGameGroupInfo(value)?.GameDataInfo;
            }
        }

        public GameInfo GameInfo { get => _gameInfo; private set => this.RaiseAndSetIfChanged(ref _gameInfo, value); }

        public bool IsOpenGameSettingView { get => _isOpenGameSettingView; set => this.RaiseAndSetIfChanged(ref _isOpenGameSettingView, value); }

        public bool IsOpenGameBuildList { get => _isOpenGameBuildList; set => this.RaiseAndSetIfChanged(ref _isOpenGameBuildList, value); }

        protected override void DisposeManagedResource()
        {
            _gameContext.CurrentSelectedGameInfoChanged -= OnCurrentSelectedGameInfoChanged;
            base.DisposeManagedResource();
        }

        /// <summary>
        /// A build chosen in the group becomes the controls' game.
        /// </summary>
        private void OnCurrentSelectedGameInfoChanged(object sender, GameInfo gameInfo)
        {
            // Null selections and games of other groups are ignored; the assignment runs on
            // whichever thread raises the event.
            if (gameInfo != null && Equals(gameInfo.GroupId, _groupId))
            {
                GameInfo = gameInfo;
            }
        }
    }
}
