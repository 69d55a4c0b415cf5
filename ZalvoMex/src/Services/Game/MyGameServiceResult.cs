/*
 * Result holding the scanned game configs and whether a refresh more button is visible.
 */
using System.Collections.Generic;
using Formula.Data.Game;

namespace ZalvoMex.Services.Game
{
    public class MyGameServiceResult
    {
        private IEnumerable<IGameConfig> _scanedGames;
        private bool _refreshMoreButtonVisible;
    }
}
