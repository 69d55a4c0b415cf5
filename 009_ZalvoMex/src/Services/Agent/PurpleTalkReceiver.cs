using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.WebService;
using Formula.Agents.Extensions;
using Formula.Core.Extensions;
using ZalvoMex.Models;
using Formula.Services.Platform.Data.NicoTalkTool;
using static Formula.Core.Extensions.ProcessExtensions;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 퍼플톡 리시버
    /// </summary>
    public class PurpleTalkReceiver : IPurpleTalkReceiver
    {
        /// <summary>
        /// Updates the menu badge with the chat alarm count.
        /// </summary>
        private readonly IMenuBadgeService _menuBadgeService;

        private readonly IPurpleBoxService _purpleBoxService;

        private readonly IWebContentsController _webContentsController;

        private readonly AppManager _appManager;
    }
}
