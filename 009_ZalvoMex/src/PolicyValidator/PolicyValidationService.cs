namespace ZalvoMex.PolicyValidator
{
    using Formula.Data.Game;
    using Formula.Services.Log;
    using Formula.Services.Log.Handlers;
    using Formula.Services.Platform.Data.MobileWeb.Response;
    using Formula.Services.Platform.Services;

    using ZalvoMex.Managers;
    using ZalvoMex.Models;
    using ZalvoMex.Services;

    /// <summary>
    /// Entry point that builds a validation context and asks validators for the first failed
    /// policy.
    /// </summary>
    public class PolicyValidationService : IPolicyValidationService
    {
        private readonly ApiGate _apiGate;

        private readonly ILogHandler _logHandler;

        private readonly IGameInfoManager _gameInfoManager;

        private readonly IGameDataService _gameDataService;

        private readonly ITermsConfigManager _termsConfigManager;
    }
}
