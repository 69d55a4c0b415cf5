using ZalvoMex.Common.Collection;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Managers;
using Formula.Data.Game;
using Formula.Services.CALVENIXMenu;

namespace ZalvoMex.Services.Menu
{
    /// <summary>
    /// Works out where to navigate when entry comes from uninstall, shortcuts or the store.
    /// </summary>
    public class EntryFlowNavigator : IEntryFlowNavigator
    {
        /// <summary>
        /// App group code that selects all games rather than one group.
        /// </summary>
        private const string AppGroupCodeAll = "all";

        private readonly IGameChecker _gameChecker;
        private readonly IGameContext _gameContext;
        private readonly IGameInfoManager _gameInfoManager;
        /// <summary>
        /// Used to check membership in My Games before choosing a route.
        /// </summary>
        private readonly IMyGameService _myGameService;
        private readonly INavigationViewContext _navigationViewContext;
    }
}
