using System;
using System.Collections.Generic;
using Formula.Data.Game;
using ZalvoMex.Models;

namespace ZalvoMex.Events
{
    public class MyGameDataStatusChangedEventArgs : EventArgs
    {
        private readonly MyGameCategory _category;

        private readonly GameDataStatus _status;

        private readonly IReadOnlyCollection<GameGroupInfo> _gameGroups;
    }
}
