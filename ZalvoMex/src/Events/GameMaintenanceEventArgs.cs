/*
 * Event data for a game's maintenance: the game, its end time and its status.
 */
using System;
using Formula.Data.Game;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Events
{
    public class GameMaintenanceEventArgs : EventArgs
    {
        private GameInfo _gameInfo;

        private DateTime _endTime;

        private PolicyMaintenanceStatus _status;
    }
}
