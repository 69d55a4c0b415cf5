using Formula.Core.Logging;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Services;
using Formula.Storage;
using ZalvoMex.Managers;
using ZalvoMex.Services;

namespace ZalvoMex.Infrastructure
{
    public class NcClientFactory : INcClientFactory
    {
        private readonly IFileStorageService _fileStorageService = null;
        private readonly ILogHandler _logHandler = null;
        private readonly IGameInfoManager _gameInfoManager = null;
        private readonly IGameDataService _gameDataService = null;
        private readonly INcIdOAuthService _ncIdOAuthService = null;
        private readonly ITermsConfigManager _termsConfigManager = null;
    }
}
