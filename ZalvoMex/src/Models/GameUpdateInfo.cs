/*
 * Internal holder that pairs game info with an update request type.
 */
using Formula.Data.Game;
using Formula.Infrastructure.LogD;

namespace ZalvoMex.Models
{
    internal class GameUpdateInfo
    {
        #region Fields

        private GameInfo _gameInfo;
        private UpdateRequestType _requestType;

        #endregion Fields
    }
}
