using ZalvoMex.Models;
using Formula.Data.Menu;
using ZalvoMex.Data.Game;
using ZalvoMex.Managers;

namespace ZalvoMex.Services.Menu
{
    /// <summary>
    /// Builds and applies the entry menu from the resolved entry flow.
    /// </summary>
    public class EntryMenuHandler : IEntryMenuHandler
    {
        private readonly IEntryFlowNavigator _entryFlowNavigator;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly INavigationViewContext _navigationViewContext;

        /// <summary>
        /// Set by SetEntryMenu, applied by ApplyEntryMenu and reset by Clear.
        /// </summary>
        private EntryFlow _entryFlow;
    }
}
