using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Services
{
    public partial class GamePurchaseService : IGamePurchaseService
    {
        /// <summary>
        /// Platform API gateway used for the purchase and package queries; set once and never
        /// reassigned.
        /// </summary>
        private readonly Formula.Services.Platform.Services.ApiGate _apiGate;
        private readonly Formula.Services.Log.Handlers.ILogHandler _logHandler;
    }
}
