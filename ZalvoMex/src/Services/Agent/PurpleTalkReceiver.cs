using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.WebService;
using Formula.Core.Extensions;
using ZalvoMex.Models;
using ZalvoMex.Core.Enums;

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

        public PurpleTalkReceiver(IMenuBadgeService menuBadgeService, IPurpleBoxService purpleBoxService, IWebContentsController webContentsController, AppManager appManager)
        {
            _menuBadgeService = menuBadgeService;
            _purpleBoxService = purpleBoxService;
            _webContentsController = webContentsController;
            _appManager = appManager;
        }

        public void SetChattingAlarmCount(string count)
        {
            if (int.TryParse(count, out var alarmCount))
                _menuBadgeService.SetTalkMenuBadge(alarmCount);
        }

        /// <summary>
        /// The chat module asks for its token; it gets a new one.
        /// </summary>
        public void GetToken(string arg) => _purpleBoxService.SendPurpleTalkTokenAsync();

        /// <summary>
        /// The chat module sends the user to a page, which opens in the launcher's home browser.
        /// </summary>
        public void GoTo(string url) => _webContentsController.Navigate(BrowserContextName.Home, url);
    }
}
