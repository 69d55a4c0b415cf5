using ZalvoMex.Core.Constants;
using ZalvoMex.Core.Domain.Services.Generic;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Setting;
using ZalvoMex.States;
using ZalvoMex.Views.Containers;

namespace ZalvoMex.Services.Menu
{
    /// <summary> 기본 메뉴를 관리하는 일을 합니다. </summary>
    public partial class DefaultMenuHandler : IDefaultMenuHandler
    {
        /// <summary>
        /// App group code that stands for all games.
        /// </summary>
        private const string AppGroupCodeAll = "all";

        private readonly IGameChecker _gameChecker;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IMyGameService _myGameService;
        private readonly INavigationViewContext _navigationViewContext;
        /// <summary>
        /// The default menu, set by SetDefaultMenu and returned by GetDefaultMenu.
        /// </summary>
        private NavigationBarMenu _defaultMenu;
    }
}
