namespace ZalvoMex.PolicyValidator
{
    using System.Collections.Concurrent;

    using Formula.Data.Game;
    using Formula.Services.Log;
    using Formula.Services.Log.Handlers;
    using Formula.Services.Platform.Services;

    using ZalvoMex.Core.Enums;
    using ZalvoMex.Models;
    using ZalvoMex.Services;

    /// <summary>
    /// Per-run data for all validators; the shared task cache lets validators reuse one request
    /// instead of each calling the API.
    /// </summary>
    internal sealed class PolicyValidationContext
    {
        private readonly IGameDataService _gameDataService;

        private readonly SharedTaskCache _sharedTasks;

        private readonly UserInfo _userInfo;

        private readonly GameInfo _gameInfo;

        private readonly ApiGate _apiGate;

        private readonly ILogHandler _logHandler;

        private readonly ITermsConfigManager _termsConfigManager;
    }
}
