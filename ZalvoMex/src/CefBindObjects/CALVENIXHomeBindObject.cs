/*
 * An object bound into a browser page under the name in Name. It passes the page's requests on to
 * services given at construction. RequestActiveBuild hands the game code to the active build
 * service, which sends the answer back to the page.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Security.Policy;
using System.Windows;
using System.Windows.Media.TextFormatting;
using CefSharp;
using Formula.Services.Log.Handlers;
using Newtonsoft.Json;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.WebService;
using ReactiveUI.Legacy;
using Splat;

namespace ZalvoMex.CefBindObjects
{
    public class CALVENIXHomeBindObject : BindObjectBase
    {
        public const string Name = "calvenixHomeBindObject";

        private readonly string _browserName;
        private readonly IActiveBuildService _activeBuildService;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGameChecker _gameChecker;
        private readonly IPurpleBoxService _purpleBoxService;
        private readonly IWebContentsController _webContentsController;

        /// <summary>
        /// Every dependency is passed in and none is looked up here. The browser name is kept
        /// alongside them.
        /// </summary>
        public CALVENIXHomeBindObject(string browserName, IActiveBuildService activeBuildService, IGameInfoManager gameInfoManager, IGameChecker gameChecker, IPurpleBoxService purpleBoxService, IWebContentsController webContentsController)
        {
            _browserName = browserName;
            _activeBuildService = activeBuildService;
            _gameInfoManager = gameInfoManager;
            _gameChecker = gameChecker;
            _purpleBoxService = purpleBoxService;
            _webContentsController = webContentsController;
        }

        /// <summary>
        /// The page asks for a game code's active build; the answer comes to its SetActiveBuild.
        /// </summary>
        public void RequestActiveBuild(string gameCode) => _activeBuildService.SendActiveBuild(gameCode);
    }
}
