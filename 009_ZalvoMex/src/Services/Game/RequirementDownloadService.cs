using Formula.Core;
using Formula.Core.Extensions;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models;
using ZalvoMex.Exceptions;
using ZalvoMex.Functions;
using ZalvoMex.Managers;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Game.Functions;
using ZalvoMex.Services.RequiredPackages;
using ZalvoMex.Services.UpdateSystem;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Downloads prerequisite installers. Each download waits at most TimeoutSeconds.
    /// </summary>
    public class RequirementDownloadService : IRequirementDownloadService
    {
        private const int TimeoutSeconds = 30;

        private readonly IUpdateInfoChecker _updateInfoChecker;
        private readonly IDownloadService _downloadService;
        private readonly IWebView2Service _webView2Service;
        private readonly ILogHandler _logHandler;
    }
}
